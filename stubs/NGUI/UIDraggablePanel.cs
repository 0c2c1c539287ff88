// Stand-in for NGUI 2.x UIDraggablePanel: scrolls a clipped UIPanel's contents by moving the panel while its clip window stays put.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one; // axes a drag moves along
	public bool restrictWithinPanel = true;
	public bool repositionClipping = false; // set: the contents are put back at the clip window's top-left on the next LateUpdate

	UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Moves the panel by `relative` and its clip window the opposite way, so the window stays where it was.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x; cr.y -= relative.y;
		panel.clipRange = cr;
	}

	// Offset that brings the contents inside the clip window (top-left aligned when `always`, or when they fit).
	Vector3 Fit(bool always)
	{
		float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue, a, b, c, d;
		foreach (Transform t in transform)
			if (NGUITools.Bounds(t, out a, out b, out c, out d)) { x0 = Mathf.Min(x0, a); y0 = Mathf.Min(y0, b); x1 = Mathf.Max(x1, c); y1 = Mathf.Max(y1, d); }
		if (x0 > x1) return Vector3.zero;
		Vector4 cr = panel.clipRange;
		float l = cr.x - cr.z / 2f, r = cr.x + cr.z / 2f, bot = cr.y - cr.w / 2f, top = cr.y + cr.w / 2f;
		float dx = 0f, dy = 0f;
		if (always || x1 - x0 <= r - l || x0 > l) dx = l - x0; else if (x1 < r) dx = r - x1;
		if (always || y1 - y0 <= top - bot || y1 < top) dy = top - y1; else if (y0 > bot) dy = bot - y0;
		return new Vector3(dx, dy, 0f);
	}

	public void ResetPosition() { MoveRelative(Fit(true)); }

	public void RestrictWithinBounds() { MoveRelative(Fit(false)); }

	public void Press(bool pressed) { if (!pressed && restrictWithinPanel) RestrictWithinBounds(); }

	public void Drag(Vector2 delta) { MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f)); }

	void LateUpdate()
	{
		if (!repositionClipping) return;
		repositionClipping = false;
		ResetPosition();
	}
}
