// Stand-in for NGUI 2.x UIDragPanelContents: presses and drags on this object scroll its UIDraggablePanel while enabled.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel; // none set: the nearest one among the parents

	UIDraggablePanel Panel()
	{
		for (Transform t = transform.parent; draggablePanel == null && t != null; t = t.parent) draggablePanel = t.GetComponent<UIDraggablePanel>();
		return draggablePanel;
	}

	void OnPress(bool pressed) { if (enabled && Panel() != null) draggablePanel.Press(pressed); }

	void OnDrag(Vector2 delta) { if (enabled && Panel() != null) draggablePanel.Drag(delta); }
}
