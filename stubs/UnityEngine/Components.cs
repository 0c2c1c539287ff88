// Part of the stand-in for the Unity engine: Camera, Screen, renderers, sprites, textures, text, audio, colliders and 2D raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Every camera is treated as orthographic looking down +z.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// The enabled camera on an active object named "Main Camera".
		public static Camera main
		{
			get
			{
				// Unity finds the main camera by the MainCamera tag. Here the camera is found by
				// the object's name.
				foreach (Camera c in allCameras) if (c.name == "Main Camera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				var l = new List<Camera>();
				foreach (GameObject g in Engine.Objects)
					foreach (Component c in g.components)
						if (c is Camera cam && cam.isActiveAndEnabled) l.Add(cam);
				return l.ToArray();
			}
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height == 0 ? 1f : r.width / r.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			float vx = (p.x - r.x) / r.width, vy = (p.y - r.y) / r.height;
			return new Vector3(c.x + (vx * 2 - 1) * orthographicSize * aspect, c.y + (vy * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			float vx = ((p.x - c.x) / (orthographicSize * aspect) + 1) / 2, vy = ((p.y - c.y) / orthographicSize + 1) / 2;
			return new Vector3(r.x + vx * r.width, r.y + vy * r.height, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = nearClipPlane;
			return new Ray(ScreenToWorldPoint(p), Vector3.forward);
		}
	}

	public static class Screen
	{
		internal static int w = 1140, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen;
		/// <summary>
		/// Unity lists the display's supported modes. Here the list is always this one fixed entry,
		/// whatever SetResolution was given.
		/// </summary>
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1140, height = 720, refreshRate = 60 } }; } }
		public static void SetResolution(int width, int height, bool full) { w = width; h = height; fullScreen = full; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component { }

	/// Art is blank: a sprite is a named placeholder.
	public class Sprite : Object { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	/// A real pixel array.
	public class Texture2D : Texture
	{
		Color[] pixels;
		int w, h;
		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[w * h]; }
		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
		/// <summary>
		/// This does nothing here, where Unity uploads the changed pixels to the GPU. GetPixel
		/// already sees SetPixel's changes without it.
		/// </summary>
		public void Apply() { }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// Nothing is heard: the source plays what it is given and remembers it.
	public class AudioClip : Object
	{
		public float length;
	}
	public static class AudioSettings
	{
		public static double dspTime { get { return Engine.realTime; } }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop, playOnAwake = true;
		double startedAt;
		bool playing;
		internal override void OnAwake() { if (playOnAwake && clip != null) Play(); }
		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null) return false;
				if (loop || clip.length <= 0) return true;
				return Engine.realTime < startedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			}
		}
		public void Play() { playing = true; startedAt = Engine.realTime; }
		public void PlayScheduled(double time) { playing = true; startedAt = time; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Both PlayOneShot overloads ignore their arguments and play nothing. Unity plays the clip
		/// once over the current one. isPlaying is unaffected.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
		public Vector2 offset { get { return center; } set { center = value; } }
		internal bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + (Vector3)Vector2.Scale(center, s);
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		/// The rays the scripts cast look along z, so this is a point test at the origin: the
		/// enabled BoxCollider2D on an active object under the point whose layer is in the mask,
		/// nearest to the camera (smallest world z) first.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestZ = float.PositiveInfinity;
			foreach (GameObject g in Engine.Objects)
			{
				if ((layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				foreach (Component c in g.components)
					if (c is BoxCollider2D b && b.enabled && !b.destroyed && b.Contains(origin) && g.transform.position.z < bestZ)
					{
						bestZ = g.transform.position.z;
						best = new RaycastHit2D { collider = b, point = origin };
					}
			}
			return best;
		}
	}
}
