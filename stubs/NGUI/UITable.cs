// Stand-in for NGUI 2.x UITable: lays its children out by the size of their widgets, in rows of `columns`, in name order when sorted.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }

	public int columns = 0; // children per row; 0 = one row
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero; // space around each child
	public bool sorted = true;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	// Each child's widgets fill a cell: cells run left to right, rows run down (or up), a row as tall as its tallest child.
	public void Reposition()
	{
		List<Transform> list = NGUITools.Children(transform, sorted, hideInactive);
		float y = 0f;
		for (int i = 0; i < list.Count; )
		{
			int n = columns > 0 ? Mathf.Min(columns, list.Count - i) : list.Count - i;
			float x = 0f, h = 0f;
			for (int k = i; k < i + n; k++)
			{
				Transform t = list[k];
				Vector3 p = t.localPosition;
				float x0, y0, x1, y1;
				if (!NGUITools.Bounds(t, out x0, out y0, out x1, out y1)) { x0 = x1 = p.x; y0 = y1 = p.y; }
				x0 -= p.x; x1 -= p.x; y0 -= p.y; y1 -= p.y; // relative to the child's origin
				float py = direction == Direction.Down ? -(y + padding.y) - y1 : y + padding.y - y0;
				t.localPosition = new Vector3(x + padding.x - x0, py, p.z);
				x += x1 - x0 + padding.x * 2f;
				h = Mathf.Max(h, y1 - y0);
			}
			y += h + padding.y * 2f;
			i += n;
		}
	}
}
