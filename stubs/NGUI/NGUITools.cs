// Stand-in for NGUI 2.x NGUITools (AddChild), plus the widget-bounds sums NGUI's layout needs.
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab under the parent, at the prefab's own local position and scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = prefab.transform.localPosition;
			t.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}

	// Rectangle covered by the enabled widgets of t's active hierarchy, in the space of t's parent; false when none.
	internal static bool Bounds(Transform t, out float x0, out float y0, out float x1, out float y1)
	{
		x0 = y0 = float.MaxValue; x1 = y1 = float.MinValue;
		if (!t.gameObject.activeSelf) return false;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null && w.enabled)
		{
			Vector2 o = w.pivotOffset;
			x0 = o.x; y0 = o.y; x1 = o.x + 1f; y1 = o.y + 1f;
		}
		foreach (Transform c in t)
		{
			float a, b, e, f;
			if (!Bounds(c, out a, out b, out e, out f)) continue;
			x0 = Mathf.Min(x0, a); y0 = Mathf.Min(y0, b); x1 = Mathf.Max(x1, e); y1 = Mathf.Max(y1, f);
		}
		if (x0 > x1) return false;
		Vector3 p = t.localPosition, s = t.localScale;
		float ax = p.x + s.x * x0, bx = p.x + s.x * x1, ay = p.y + s.y * y0, by = p.y + s.y * y1;
		x0 = Mathf.Min(ax, bx); x1 = Mathf.Max(ax, bx); y0 = Mathf.Min(ay, by); y1 = Mathf.Max(ay, by);
		return true;
	}

	// Children of t in name order (ordinal), skipping inactive ones when asked.
	internal static System.Collections.Generic.List<Transform> Children(Transform t, bool sorted, bool hideInactive)
	{
		var list = new System.Collections.Generic.List<Transform>();
		foreach (Transform c in t) if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		return sorted ? list.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList() : list;
	}
}
