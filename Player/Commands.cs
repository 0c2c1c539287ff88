// The Player's typed commands (click, drag, key, scroll, wait, show, list, quit), one a line,
// delivered to the running game as the Unity player would deliver taps and keys.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Commands
{
	readonly TextWriter output;

	public Commands(TextWriter output)
	{
		this.output = output;
	}

	// Points the engine at the Player's scenes and prefabs and loads "SetCamera".
	public static void Boot()
	{
		Engine.BuildScene = Scenes.Build;
		Engine.LoadPrefab = Prefabs.Load;
		Engine.Start();
		// A fixed seed, so that a run of the same commands plays the same game.
		UnityEngine.Random.seed = 2;
	}

	// Runs one command; false once the game is over (quit, or the game quit itself).
	public bool Execute(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		float n;
		KeyCode key;
		GameObject go;
		switch (command)
		{
			case "":
				break;
			case "quit":
				return false;
			case "click":
				if ((go = Find(arg)) != null && Active(go))
					Release(Press(go), true);
				break;
			case "drag":
				Drag(arg);
				break;
			case "key":
				if (Enum.TryParse(arg, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
				{
					Engine.PressKey(key);
					Engine.Frame();
				}
				else
					output.WriteLine("unknown key: " + arg);
				break;
			case "scroll":
				if (Number(arg, out n))
				{
					Engine.Scroll(n);
					Engine.Frame();
				}
				break;
			case "wait":
				if (Number(arg, out n))
					Engine.Run(n);
				break;
			case "show":
				foreach (GameObject o in Engine.Objects)
				{
					if (!o.activeInHierarchy)
						continue;
					TextMesh mesh = o.GetComponent<TextMesh>();
					UILabel label = o.GetComponent<UILabel>();
					if (mesh != null && mesh.color.a > 0)
						Print(o, mesh.text);
					if (label != null && label.enabled && label.color.a > 0)
						Print(o, label.text);
				}
				break;
			case "list":
				if ((go = Find(arg)) == null)
					break;
				int i = 0;
				foreach (Transform child in go.transform)
				{
					Vector3 p = child.localPosition;
					output.WriteLine(string.Format(CultureInfo.InvariantCulture, "#{0} {1} {2} ({3:0.##}, {4:0.##}, {5:0.##})",
						i++, child.name, child.gameObject.activeSelf ? "on" : "off", p.x + 0f, p.y + 0f, p.z + 0f));
				}
				if (i == 0)
					output.WriteLine("no children");
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
		return !Engine.QuitRequested;
	}

	bool Number(string arg, out float n)
	{
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
			return true;
		output.WriteLine("not a number: " + arg);
		return false;
	}

	// "drag A B": press on A, move over B in a few frames (OnMouseDrag, OnDrag to A), release on B.
	void Drag(string arg)
	{
		for (int i = arg.IndexOf(' '); i > 0; i = arg.IndexOf(' ', i + 1))
		{
			GameObject from = Resolve(arg.Substring(0, i)), to = Resolve(arg.Substring(i + 1).Trim());
			if (from == null || to == null)
				continue;
			if (!Active(from))
				return;
			Vector3 start = ScreenPosition(from), end = ScreenPosition(to), last = start;
			from = Press(from);
			for (int step = 1; step <= 5; step++)
			{
				Vector3 p = Vector3.Lerp(start, end, step / 5f);
				Engine.SetPointer(p);
				Send(from, "OnMouseDrag", null);
				Send(from, "OnDrag", (Vector2)(p - last));
				last = p;
				Engine.Frame();
			}
			Release(from, false);
			return;
		}
		output.WriteLine("no objects at: " + arg);
	}

	// The button goes down over the object; the object gets the mouse and NGUI messages only when a tap can hit it.
	// Returns the object that took the press (null when none), which gets the drag and release.
	GameObject Press(GameObject go)
	{
		Engine.SetPointer(ScreenPosition(go));
		Engine.SetButton(true);
		if (!Hittable(go))
		{
			output.WriteLine("no enabled collider: " + PathOf(go));
			go = null;
		}
		Send(go, "OnMouseDown", null);
		Send(go, "OnPress", true);
		Engine.Frame();
		return go;
	}

	void Release(GameObject go, bool click)
	{
		Engine.SetButton(false);
		Send(go, "OnMouseUp", null);
		Send(go, "OnPress", false);
		if (click)
			Send(go, "OnClick", null);
		Engine.Frame();
	}

	static void Send(GameObject go, string message, object arg)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		if (arg == null)
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// Only an object with an enabled collider takes taps, as in Unity.
	static bool Hittable(GameObject go)
	{
		if (go == null)
			return false;
		Collider box = go.GetComponent<Collider>();
		Collider2D box2D = go.GetComponent<Collider2D>();
		return (box != null && box.enabled) || (box2D != null && box2D.enabled);
	}

	// The object's screen position through the camera that draws it: the NGUI "Camera" under "Panel".
	static Vector3 ScreenPosition(GameObject go)
	{
		Transform root = go.transform;
		while (root.parent != null)
			root = root.parent;
		Camera cam = Camera.main;
		if (root.name == "Panel")
			foreach (GameObject o in Engine.Roots)
				if (o.name == "Camera" && o.GetComponent<Camera>() != null)
					cam = o.GetComponent<Camera>();
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector3(p.x, p.y, 0);
	}

	GameObject Find(string path)
	{
		GameObject go = Resolve(path);
		if (go == null)
			output.WriteLine("no object at: " + path);
		return go;
	}

	// The object at a path from a root ("Panel/MainList/..."), inactive ones too; "#n" is the n-th child.
	static GameObject Resolve(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject root in Engine.Roots)
		{
			if (root.name != names[0])
				continue;
			Transform t = root.transform;
			for (int i = 1; i < names.Length && t != null; i++)
			{
				int n;
				if (names[i].StartsWith("#") && int.TryParse(names[i].Substring(1), out n))
					t = n >= 0 && n < t.childCount ? t.GetChild(n) : null;
				else
					t = t.Find(names[i]);
			}
			if (t != null)
				return t.gameObject;
		}
		return null;
	}

	bool Active(GameObject go)
	{
		if (!go.activeInHierarchy)
			output.WriteLine("not active: " + PathOf(go));
		return go.activeInHierarchy;
	}

	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	void Print(GameObject go, string text)
	{
		if (!string.IsNullOrEmpty(text))
			output.WriteLine(PathOf(go) + ": " + text.Replace("\n", "\\n"));
	}
}
