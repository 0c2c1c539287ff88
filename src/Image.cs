/*
 * Holds a texture both as given and turned a quarter turn, and returns whichever one the isRotated
 * flag of its attributes selects. The attributes object is kept by reference, so any holder of it
 * sees the orientation changes made here.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class Image
{
	[SerializeField]
	Texture2D m_image;
	[SerializeField]
	Texture2D m_rotatedImage;
	[SerializeField]
	ImageAttributes m_attr;
	
	public Image(Texture2D image,ImageAttributes attr) : this(image, attr, true) {}
	/// <summary>
	/// When isRotated is set, the input counts as the rotated form. startDefault then flips back to
	/// the default orientation, which also swaps the stored width and height.
	/// </summary>
	public Image(Texture2D image, ImageAttributes attr, bool startDefault)
	{
		m_attr = attr;
		
		if (m_attr.isRotated)
		{
			m_rotatedImage = image;
			GenerateDefaultImage();
			
			m_image.name = m_attr.name;
			m_rotatedImage.name = m_attr.name;
			
			if (startDefault) m_attr.ChangeOrientation();
		}
		else
		{
			m_image = image;
			GenerateRotatedImage();

			m_rotatedImage.name = m_attr.name;
			m_image.name = m_attr.name;
		}
	}

	#region public, internal API
	public Texture2D image { get { return m_attr.isRotated ? m_rotatedImage : m_image; } }
	public ImageAttributes attr { get { return m_attr; } }

	public void Dispose()
	{
		UnityEngine.Object.Destroy(m_image);
		UnityEngine.Object.Destroy(m_rotatedImage);
	}

	public void LoadNewImage(Texture2D image)
	{
		Dispose();
		if (m_attr.isRotated)
		{
			m_rotatedImage = image;
			GenerateDefaultImage();
			
			m_image.name = m_attr.name;
			m_rotatedImage.name = m_attr.name;
			
			m_attr.ChangeOrientation();
		}
		else
		{
			m_image = image;
			GenerateRotatedImage();
			
			m_rotatedImage.name = m_attr.name;
			m_image.name = m_attr.name;
		}
	}
	
	/// <summary>
	/// Only the flag flips here, unlike ChangeOrientation, which also swaps the position's width
	/// and height.
	/// </summary>
	public void ChangeRotation()
	{
		m_attr.isRotated = !m_attr.isRotated;
	}

	public void SetDefaultOrientation()
	{
		if (m_attr.isRotated)
			m_attr.ChangeOrientation();
	}
	#endregion

	void GenerateDefaultImage()
	{
		// Inverse of GenerateRotatedImage: a 4x2 rotated texture gives a 2x4 one, and pixel (0,0)
		// comes from rotated (0,1).
		m_image = new Texture2D(m_rotatedImage.height, m_rotatedImage.width);

		for (int i = 0; i < m_rotatedImage.height; i++)
		{
			for (int j = 0; j < m_rotatedImage.width; j++)
			{
				m_image.SetPixel(i,j,m_rotatedImage.GetPixel(j,m_rotatedImage.height-1-i));
			}
		}
		
		m_image.Apply();
	}
	
	void GenerateRotatedImage()
	{
		// Width and height swap. For a 4x2 source, rotated pixel (0,0) copies source (3,0), so
		// source column x becomes rotated row 3-x.
		m_rotatedImage = new Texture2D(m_image.height, m_image.width);
		
		for (int i = 0; i < m_image.height; i++)
		{
			for (int j = 0; j < m_image.width; j++)
			{
				m_rotatedImage.SetPixel(i, j, m_image.GetPixel(m_image.width - 1 - j, i));
			}
		}
		
		m_rotatedImage.Apply();
	}
}
