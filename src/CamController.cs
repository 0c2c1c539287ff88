/*
 * Moves the Mayor object by a drag offset scaled by the zoom camera's size ratio, keeping it
 * inside a box sized from QuestGiver.BiggestZone(). The class registers itself with GameManager in
 * Awake.
 */
using UnityEngine;

public class CamController : MonoBehaviour {

	public float dragMeter;

	void Awake ()
	{
		GameManager.Instance.CamController = this;
	}	
	
	// Update is called once per frame
	void Update () {
	}

	public void DragCameraTo (Vector3 pos)
	{
		if (pos != Vector3.zero)
		{
			Vector3 tmpPos = GameManager.Instance.Mayor.transform.position;
			float tmpCam = GameManager.Instance.zoomCamera.DivOfSizes();
			tmpPos = tmpPos + pos*tmpCam;
			// For example, BiggestZone() = 2 clamps x to -9..9 and y to -3.6..6.2.
			tmpPos.x = Mathf.Clamp( tmpPos.x, -(GameManager.Instance.QuestGiver.BiggestZone() + 1) * 3, (GameManager.Instance.QuestGiver.BiggestZone() + 1) * 3);
			tmpPos.y = Mathf.Clamp( tmpPos.y, -(GameManager.Instance.QuestGiver.BiggestZone()) * 1.8f, (GameManager.Instance.QuestGiver.BiggestZone()) * 1.8f + 2.6f);
			// dragMeter accumulates across calls until InputControler resets it on release; the
			// position changes only after more than 0.1 units of total drag.
			dragMeter += Mathf.Abs(pos.x) + Mathf.Abs(pos.y);
			if (dragMeter > 0.1f)
			{
				GameManager.Instance.Mayor.drag = true;
				GameManager.Instance.Mayor.transform.position = tmpPos;
			}
		}
	}
}
