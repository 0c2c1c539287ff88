/*
 * Stores an image's name, rectangle and orientation flag, and ChangeOrientation flips the flag
 * while swapping the rectangle's width and height.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class ImageAttributes
{
	public string name;
	public Rect position;
	public bool isRotated;

	ImageAttributes() : this("texture", new Rect(), false) {}
	public ImageAttributes(string name, Rect position, bool isRotated)
	{
		// A null or empty name falls back to a fixed placeholder.
		if (string.IsNullOrEmpty(name))
		{
			this.name = "no_name_image";
		}
		else
		{
			this.name = name;
		}
		
		this.position = position;
		this.isRotated = isRotated;
	}

	public void ChangeOrientation()
	{
		isRotated = !isRotated;
		position = new Rect(position.x, position.y, position.height, position.width);
	}
}
