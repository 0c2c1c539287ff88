// The parts no scene job reaches: Image and ImageAttributes, UIViewport, ParticleSortLayer.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests
{
	// A 4x2 picture whose every pixel is told apart by its coordinates.
	static Texture2D Picture()
	{
		Texture2D t = new Texture2D(4, 2);
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 2; y++)
				t.SetPixel(x, y, new Color(x / 10f, y / 10f, 0.5f, 1f));
		return t;
	}

	// An upright source keeps itself and gets a quarter-turned copy: 2x4, pixel (i,j) from (3-j,i).
	[Fact]
	public void UprightImageGetsAQuarterTurnedCopy()
	{
		Texture2D up = Picture();
		Image image = new Image(up, new ImageAttributes("pic", new Rect(1, 2, 4, 2), false));
		Assert.Same(up, image.image);
		image.ChangeRotation();
		Texture2D turned = image.image;
		Assert.Equal(2, turned.width);
		Assert.Equal(4, turned.height);
		Assert.Equal("pic", turned.name);
		for (int i = 0; i < 2; i++)
			for (int j = 0; j < 4; j++)
				Assert.Equal(up.GetPixel(3 - j, i), turned.GetPixel(i, j));
	}

	// A quarter-turned source rebuilds the upright picture; startDefault then shows it upright,
	// with the attributes' width and height swapped back.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RotatedImageRebuildsTheUprightOne(bool startDefault)
	{
		Texture2D up = Picture();
		Texture2D turned = TurnedCopy(up);
		ImageAttributes attr = new ImageAttributes("pic", new Rect(5, 6, 2, 4), true);
		Image image = new Image(turned, attr, startDefault);
		Assert.Equal(!startDefault, attr.isRotated);
		Assert.Equal(startDefault ? new Rect(5, 6, 4, 2) : new Rect(5, 6, 2, 4), attr.position);
		if (!startDefault)
		{
			Assert.Same(turned, image.image);
			image.ChangeRotation();
		}
		Texture2D rebuilt = image.image;
		Assert.Equal(4, rebuilt.width);
		Assert.Equal(2, rebuilt.height);
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 2; y++)
				Assert.Equal(up.GetPixel(x, y), rebuilt.GetPixel(x, y));
	}

	// The 4x2 picture turned a quarter by hand: 2x4, pixel (i,j) from (3-j,i).
	static Texture2D TurnedCopy(Texture2D up)
	{
		Texture2D t = new Texture2D(2, 4);
		for (int i = 0; i < 2; i++)
			for (int j = 0; j < 4; j++)
				t.SetPixel(i, j, up.GetPixel(3 - j, i));
		return t;
	}

	[Fact]
	public void ChangeOrientationSwapsWidthAndHeight()
	{
		ImageAttributes attr = new ImageAttributes(null, new Rect(3, 7, 100, 40), false);
		attr.ChangeOrientation();
		Assert.True(attr.isRotated);
		Assert.Equal(new Rect(3, 7, 40, 100), attr.position);
		Assert.Equal("no_name_image", attr.name);
	}

	// Every image of the list ends upright; one already upright is left as it is. Dispose then
	// destroys both textures of each image and empties the list.
	[Fact]
	public void TheListTurnsEveryImageUprightThenDisposesThem()
	{
		new Play();
		Texture2D up = Picture();
		Image rotated = new Image(TurnedCopy(up), new ImageAttributes("a", new Rect(0, 0, 2, 4), true), false);
		Image upright = new Image(Picture(), new ImageAttributes("b", new Rect(0, 0, 4, 2), false));
		List<Image> images = new List<Image> { rotated, upright };
		images.SetDefaultOrientation();
		Assert.False(rotated.attr.isRotated);
		Assert.Equal(new Rect(0, 0, 4, 2), rotated.attr.position);
		Assert.Equal(4, rotated.image.width);
		Assert.False(upright.attr.isRotated);
		Assert.Equal(new Rect(0, 0, 4, 2), upright.attr.position);
		List<Texture2D> textures = new List<Texture2D>();
		foreach (Image image in images)
		{
			textures.Add(image.image);
			image.ChangeRotation();
			textures.Add(image.image);
		}
		images.Dispose();
		Engine.Frame();
		Assert.Empty(images);
		Assert.All(textures, t => Assert.True(t == null));
	}

	// The viewport camera covers the screen share between the two corners the source camera sees:
	// on 1140x720, corners at screen (114,540) and (570,180) give the rect (0.1, 0.25, 0.4, 0.5),
	// and the size is fullSize times the rect's height.
	[Fact]
	public void UIViewportFitsItsCameraBetweenTheCorners()
	{
		Play p = new Play().Menu();
		Camera source = new GameObject("Source").AddComponent<Camera>();
		source.transform.position = new Vector3(0, 0, -10);
		float halfWidth = source.orthographicSize * 1140f / 720f;
		GameObject view = new GameObject("View");
		view.AddComponent<Camera>();
		UIViewport viewport = view.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-0.8f * halfWidth, 2.5f, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(0, -2.5f, 0);
		viewport.fullSize = 2f;
		p.Do("wait 0.1");
		Rect r = view.camera.rect;
		Assert.Equal(0.1f, r.x, 3);
		Assert.Equal(0.25f, r.y, 3);
		Assert.Equal(0.4f, r.width, 3);
		Assert.Equal(0.5f, r.height, 3);
		Assert.Equal(1f, view.camera.orthographicSize, 3);
	}

	// The layer and the order go to the object's particles and its direct children's, not further down.
	[Fact]
	public void ParticleSortLayerSetsTheLayerOnItselfAndItsChildren()
	{
		new Play();
		GameObject root = new GameObject("Fx");
		root.AddComponent<ParticleSystem>();
		ParticleSortLayer sorter = root.AddComponent<ParticleSortLayer>();
		GameObject child = new GameObject("Sparks");
		child.AddComponent<ParticleSystem>();
		child.transform.parent = root.transform;
		GameObject grandchild = new GameObject("Smoke");
		grandchild.AddComponent<ParticleSystem>();
		grandchild.transform.parent = child.transform;
		sorter.SetLayer("BattleLayer3", 4);
		Assert.Equal("BattleLayer3", root.particleSystem.renderer.sortingLayerName);
		Assert.Equal("BattleLayer3", child.particleSystem.renderer.sortingLayerName);
		Assert.Equal("Default", grandchild.particleSystem.renderer.sortingLayerName);
		Assert.Equal(4, root.particleSystem.renderer.sortingOrder);
		Assert.Equal(4, child.particleSystem.renderer.sortingOrder);
		Assert.Equal(0, grandchild.particleSystem.renderer.sortingOrder);
	}
}
