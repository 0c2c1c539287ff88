// Part of the stand-in for the Unity engine: Resources.Load and Application (scene loading, quitting).
using System;

namespace UnityEngine
{
	public static class Resources
	{
		/// The Player's prefab for the path, else a blank placeholder named after the path.
		public static Object Load(string path)
		{
			Object o = Engine.LoadPrefab != null ? Engine.LoadPrefab(path) : null;
			if (o != null) return o;
			// For a path with no asset, Unity's Resources.Load gives null; this stub returns a
			// placeholder instead.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Music/") || path.StartsWith("SoundFx/")) o = new AudioClip();
			else if (path.StartsWith("AnimatorControllers/")) o = new RuntimeAnimatorController();
			else
			{
				bool was = Engine.BuildingAssets;
				Engine.BuildingAssets = true;
				o = new GameObject(name);
				Engine.BuildingAssets = was;
			}
			o.name = name;
			return o;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			int i = Array.IndexOf(Engine.SceneNames, name);
			if (i < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else Engine.pendingLevel = i;
		}
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneNames.Length) Debug.LogError("Level " + index + " couldn't be loaded.");
			else Engine.pendingLevel = index;
		}
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneNames[Engine.LoadedLevel]; } }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// Always NotReachable in this stub; Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
	}
}
