using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town's list of the player's hunters: a line (HunterLine) for each in a table that slides in
/// and out from the left screen edge ("List", with its "Tab"), and the hunter details window.
/// In battle the whole object moves off screen rather than being deactivated, since
/// NotificationMan and the pop-ups are its children.
/// </summary>
public class MainList : MonoBehaviour {

	public HunterDetails hunterDetails;

	List<HunterLine> lines;
	Transform list;
	UITable table;
	UIPanel dragPanel;
	GameObject hunterLinePref;
	bool showList = true;

	/// Width of the list; closed, only the tab on its right edge stays on screen.
	const float listWidth = 260;

	void Awake ()
	{
		lines = new List<HunterLine>();
		list = transform.FindChild("List");
		table = list.FindChild("DragPanel/Table").GetComponent<UITable>();
		dragPanel = list.FindChild("DragPanel").GetComponent<UIPanel>();
		hunterDetails = transform.FindChild("HunterDetails").GetComponent<HunterDetails>();
	}

	/// <summary>
	/// One line per hunter the game starts with.
	/// </summary>
	void Start ()
	{
		hunterLinePref = Resources.Load("Lines/HunterLine") as GameObject;
		// Clip window as wide as the list and as high as the screen, under its top edge.
		dragPanel.clipRange = new Vector4(listWidth/2, -GameManager.Instance.GuiMan.nguiScreenBorders.y/2, listWidth, GameManager.Instance.GuiMan.nguiScreenBorders.y);
		foreach (HunterInfo hunter in GameManager.Instance.Player.hunters)
		{
			NewLine(hunter);
		}
		RepositionLines();
		PlaceList();
	}

	void NewLine (HunterInfo hunter)
	{
		HunterLine line = NGUITools.AddChild(table.gameObject, hunterLinePref).GetComponent<HunterLine>();
		line.ChangeInfo(hunter);
		lines.Add(line);
	}

	/// <summary>
	/// Names the lines "000", "001"... in list order, since the table lays them out by name.
	/// </summary>
	void RepositionLines ()
	{
		for (int i = 0; i < lines.Count; i++)
		{
			lines[i].name = i.ToString("000");
		}
		table.Reposition();
	}

	public void AddHunterToList (HunterInfo hunter)
	{
		if (hunterLinePref == null)
			return;
		NewLine(hunter);
		RepositionLines();
	}

	/// <summary>
	/// Drops the hunter's line, and the details when they show him.
	/// </summary>
	public void RemoveFromList (HunterInfo hunter)
	{
		if (hunterDetails.hunterToShow == hunter)
			hunterDetails.CloseDetails();
		HunterLine line = lines.Find(l => l.hunterToShow == hunter);
		if (line != null)
		{
			lines.Remove(line);
			// Unparented first, so the table no longer lays it out before Destroy takes effect.
			line.transform.parent = null;
			Destroy(line.gameObject);
			RepositionLines();
		}
	}

	public void UpdateHLine (HunterInfo hunter)
	{
		foreach (HunterLine line in lines)
		{
			if (line.hunterToShow == hunter)
				line.UpdateLine();
		}
	}

	/// <summary>
	/// Redraws every line and the open details; openList also opens the list (after a battle).
	/// </summary>
	public void UpdateTab (bool openList)
	{
		foreach (HunterLine line in lines)
		{
			line.UpdateLine();
		}
		hunterDetails.UpdateShowingInfo();
		if (openList && !showList)
			ToggleList();
	}

	/// <summary>
	/// Opens or closes the list; the tab calls it too.
	/// </summary>
	public void ToggleList ()
	{
		showList = !showList;
		PlaceList();
	}

	/// <summary>
	/// Open, the list's top-left corner is the screen's; closed, it moves its width to the left.
	/// </summary>
	void PlaceList ()
	{
		Vector2 borders = GameManager.Instance.GuiMan.nguiScreenBorders;
		list.localPosition = new Vector3(-borders.x/2 - (showList ? 0 : listWidth), borders.y/2, 0);
	}

	/// <summary>
	/// In battle the list goes two screen widths to the left and the details close; in town it
	/// comes back.
	/// </summary>
	public void HideListInBattle ()
	{
		if (GameManager.Instance.state == enGameState.battle)
		{
			CloseHunterDetails();
			transform.localPosition = new Vector3(-GameManager.Instance.GuiMan.nguiScreenBorders.x * 2, 0, 0);
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Closes the details and any pop-up over them; GameManager.state is left alone.
	/// </summary>
	public void CloseHunterDetails ()
	{
		hunterDetails.CloseDetails();
	}
}
