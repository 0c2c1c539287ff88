/*
 * Extension methods on a List<Image>: one disposes each image and then empties the list, and the
 * other applies SetDefaultOrientation to each image.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

public static class ImageExtensions
{
	public static void Dispose(this List<Image> images)
	{
		for (int i = 0; i < images.Count; i++) {
			images[i].Dispose();
		}

		images.Clear();
	}

	public static void SetDefaultOrientation(this List<Image> images)
	{
		for (int i = 0; i < images.Count; i++) {
			images[i].SetDefaultOrientation();
		}
	}
}
