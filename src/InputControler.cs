/*
 * Each frame, when ClickNDrag() allows it, turns left-mouse drags into camera moves and resets the
 * drag state on release; the P key toggles pause.
 */
using UnityEngine;

public class InputControler : MonoBehaviour {
	Vector3 prePos;
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.Instance.ClickNDrag())
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				prePos.z = 0;
			}
		
			if (Input.GetMouseButton(0))
			{
				// The world-space delta since the previous frame is passed on, then prePos
				// advances so each frame sends only its own step.
				Vector3 dragVector = (Camera.main.ScreenToWorldPoint(Input.mousePosition));
				dragVector.z = 0;
				GameManager.Instance.CamController.DragCameraTo((dragVector - prePos));
				prePos = dragVector;
			}

			if (Input.GetMouseButtonUp(0))
			{
				GameManager.Instance.CamController.dragMeter = 0;
				GameManager.Instance.Mayor.drag = false;
			}
		}

		if (Input.GetKeyDown(KeyCode.P))
		{
			// A timeScale of 0 is set back to 1; any other value, such as 2 from
			// PixelPerfectCamera's F key, becomes 0.
			if (Time.timeScale == 0) Time.timeScale = 1;
			else Time.timeScale = 0;
		}
	}
}
