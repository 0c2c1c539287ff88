// Stand-in for NGUI 2.x UIGrid: lays its children out in fixed-size cells, in name order when sorted.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0; // cells per line before wrapping; 0 = one line
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = true;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	// Cell i of a line goes right (Horizontal) or down (Vertical); lines stack the other way. Keeps each child's z.
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in NGUITools.Children(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}
