using UnityEngine;

/// <summary>
/// Snaps a marker onto one of six day bars; index 0 to 5 stands for days 1 to 6, capped at maxDay.
/// </summary>
public class Marker : MonoBehaviour {

	DayBar[] daysPos;
	Vector3 mousePos;
	Transform dummy;
	/// Dont know why but i need to use other script for UILabels
	PopUp target;
	int maxDay;
	// Use this for initialization
	void Start () 
	{
		daysPos = new DayBar[6];
		Transform days = transform.parent.FindChild("Days");
		for(int count = 0; count < 6; count++)
		{
			daysPos[count] = days.FindChild((count+1).ToString()).GetComponent<DayBar>();
		}
		dummy = transform.parent.FindChild("Dummy");
		target = transform.parent.parent.GetComponent<PopUp>();
	}
	
	public void InitToDay(int day, int tmpMaxDay)
	{
		maxDay = tmpMaxDay;
		if(day > tmpMaxDay)
		{
			day = tmpMaxDay;
		}
		// Expects a zero-based day; PopUp passes numberOfDays - 1.
		DayClicked(daysPos[Mathf.RoundToInt(day)].transform.localPosition);
	}

	void OnDrag(Vector2 dragVector)
	{
		// Only near-horizontal drags move the marker; vertical movement of a pixel or more is
		// ignored.
		if(dragVector.y < 1f && dragVector.y > -1f)
		{
			/// I didnt believe i had to do this, and there was no localPosition getter, so had to do all this
			dummy.position = GameManager.Instance.GuiMan.cameraOfUI.ScreenToWorldPoint(Input.mousePosition);
			// Each day is 47 local units wide starting at x = -122, so x = -28 gives day 2.
			float day = (122 + dummy.localPosition.x)/(122 - 75);
			if(day < 0)
			{
				day = 0;
			}
			else if (day > 5)
			{
				day = 5;
			}
			if(day > maxDay) day = maxDay;
			DayClicked(daysPos[Mathf.RoundToInt(day)].transform.localPosition);
		}
	}

	public void DayClicked(Vector3 pos)
	{
		int tmpIndex = Mathf.RoundToInt((122 + pos.x)/(122 - 75));
		if(tmpIndex < 0)
		{
			tmpIndex = 0;
		}
		else if (tmpIndex > 5)
		{
			tmpIndex = 5;
		}
		// A clamped day also moves the marker to that day's bar, not to the click point.
		if(tmpIndex > maxDay)
		{
			tmpIndex = maxDay;
			pos = daysPos[Mathf.RoundToInt(tmpIndex)].transform.localPosition;
		}
		transform.localPosition = pos;
		// Sends a one-based day count to the pop-up.
		target.UpdateVars(tmpIndex + 1);
	}

}
