/*
 * Builds a scrollable list with one button for each hunter in the commander's battle roster, and
 * slides it on or off screen. Start caches the table and panels, sizes the background and clip
 * range from the screen borders, then hides the list. InitializeList fills the list and shows it.
 * ToggleBattleList(false) moves it 190 units left and destroys every button. PlacedHunter
 * refreshes the button whose hunter was placed, and battleList holds the spawned buttons between
 * these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleList : MonoBehaviour {
	
	List <HunterButton> battleList;
	UITable table;
	UIPanel dragPanel;
	UIDraggablePanel draggablePanel;
	
	GameObject hunterButPref;
	
// Use this for initialization
	void Start () 
	{
		battleList = new List<HunterButton>();
		table = transform.FindChild("DragPanel/Table").GetComponent<UITable>();
		hunterButPref = Resources.Load("Lines/HunterButton") as GameObject;
		
		dragPanel = transform.FindChild("DragPanel").GetComponent<UIPanel>();
		draggablePanel = transform.FindChild("DragPanel").GetComponent<UIDraggablePanel>();
		
		transform.FindChild("Background").GetComponent<UISprite>().cachedTransform.localScale = new Vector3(1,GameManager.Instance.GuiMan.nguiScreenBorders.y/6 + 6, 1);
		
		dragPanel.clipRange = new Vector4(85,-(GameManager.Instance.GuiMan.nguiScreenBorders.y/2) + 10, 180, (GameManager.Instance.GuiMan.nguiScreenBorders.y));
		
		ToggleBattleList(false);
	}
	
	public void InitializeList ()
	{
		int x = 0;
		foreach (HunterInfo hunter in GameManager.Instance.Commander.huntersInfoInBattle)
		{
			HunterButton hunterButton = (NGUITools.AddChild(table.gameObject,hunterButPref).GetComponent<HunterButton>());
			hunterButton.ChangeInfo(hunter);
			
			// Padding to three digits makes the names sort as strings in the order they were
			// added, e.g. x = 7 gives "007" and x = 42 gives "042"; from 100 up the plain number
			// is used.
			if (x < 10) 
			{
				hunterButton.name = "00" + x;
			} else if (x < 100){
				hunterButton.name = "0" + x;
			} else
			{
				hunterButton.name = x.ToString();
			}
			
			battleList.Add(hunterButton);
			
			x++;
		}
		// Reposition lays out the new children; the drag panel is then reset and moved to a fixed
		// offset before the list is shown.
		table.Reposition();
		draggablePanel.ResetPosition();
		dragPanel.transform.localPosition = new Vector3(1,-10, -1);
		ToggleBattleList(true);
	}
	
	public void PlacedHunter (HunterInfo placedHunter)
	{
		foreach(HunterButton hunter in battleList)
		{
			// Matching is by reference, so only a button built from that same HunterInfo object is
			// refreshed.
			if (hunter.hunterToShow == placedHunter)
			{
				hunter.UsedInBattle();
			}
		}
	}

	public void ToggleBattleList (bool show)
	{
		if (show)
		{
			transform.localPosition = new Vector3(-GameManager.Instance.GuiMan.nguiScreenBorders.x/2, GameManager.Instance.GuiMan.nguiScreenBorders.y/2, 0);
		}
		else
		{
			// The hidden position is the shown one shifted 190 units left, and hiding destroys
			// every button, so InitializeList must run again to refill the list.
			transform.localPosition = new Vector3(-GameManager.Instance.GuiMan.nguiScreenBorders.x/2, GameManager.Instance.GuiMan.nguiScreenBorders.y/2, 0) - new Vector3(190, 0, 0);
			ClearList();
		}
	}
	
	void ClearList ()
	{
		int Max = battleList.Count;
		GameObject go = null;
		
		// Index 0 is removed each pass, so Max captures the count before the loop shrinks the
		// list.
		for(int i = 0; i < Max; i++) 
		{
			go = battleList[0].gameObject;
			battleList.RemoveAt(0);
			Destroy( go );
		}
		
		battleList.Clear();
	}
}
