// Part of the stand-in for the Unity engine: Input, fed by the host through Engine.SetPointer/SetButton/PressKey/Scroll.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, F = 102, P = 112, S = 115 }

	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool button, down, up;
		internal static float scroll;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		internal static void EndFrame() { down = up = false; scroll = 0; keys.Clear(); }
		internal static void Reset() { EndFrame(); button = false; pointer = Vector3.zero; }

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k); }
		/// <summary>
		/// True only on the press frame, like GetKeyDown; Unity's GetKey stays true while the key
		/// is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0f; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
	}
}
