/*
 * Pages through the commander's battle roster five hunters at a time, using the five fixed
 * HunterButtons found under Position1 to Position5 in Awake. InitializeList resets to page 0, and
 * ChangePage steps one page up or down. Both fill the slots, hide slots past the end of the roster
 * and toggle the up and down ListArrows.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuntersList: MonoBehaviour {

	int page;
	List<HunterButton> huntersOnPage;
	public ListArrows arrowUp;
	public ListArrows arrowDown;
	
	void Awake () 
	{
		huntersOnPage = new List<HunterButton>();
		for (int i = 1; i < 6; i++)
		{
			huntersOnPage.Add(transform.FindChild("Position" + i + "/HunterButton").GetComponent<HunterButton>());
		}
	}
	
	public void InitializeList ()
	{
		page = 0;
		
		for (int i = 0; i < 5; i++)
		{
			// Slot i shows roster entry page*5 + i; with 7 hunters on page 1, slots 0 and 1 show
			// entries 5 and 6 and the other three are hidden.
			if (GameManager.Instance.Commander.huntersInfoInBattle.Count <= page * 5 + i)
			{
				huntersOnPage[i].gameObject.SetActive(false);
			}
			else
			{
				huntersOnPage[i].ChangeInfo(GameManager.Instance.Commander.huntersInfoInBattle[page*5 + i]);
				huntersOnPage[i].gameObject.SetActive(true);
			}
		}
		
		arrowUp.ChangeState(false);
		// (Count - 1) / 5 is the last page index: 7 hunters give 1, while 5 or 0 hunters give 0.
		// The down arrow hides once page reaches it.
		if (page >= (GameManager.Instance.Commander.huntersInfoInBattle.Count -1) / 5 )
		{
			arrowDown.ChangeState(false);
		}
		else
		{
			arrowDown.ChangeState(true);
		}
	}	
	
	public void ChangePage(bool up)
	{
		if (!up)
		{
			page++;
			if (page > 0)
			{
				arrowUp.ChangeState(true);
			}
			if (page >= (GameManager.Instance.Commander.huntersInfoInBattle.Count -1) / 5 )
			{
				arrowDown.ChangeState(false);
			}
		}
		else
		{
			page--;
			if (page == 0)
			{
				arrowUp.ChangeState(false);
			}
			if(page < (GameManager.Instance.Commander.huntersInfoInBattle.Count -1) / 5)
			{
				arrowDown.ChangeState(true);
			}
		}
		
		for (int i = 0; i < 5; i++)
		{
			if (GameManager.Instance.Commander.huntersInfoInBattle.Count <= page * 5 + i)
			{
				huntersOnPage[i].gameObject.SetActive(false);
			}
			else
			{
				huntersOnPage[i].ChangeInfo(GameManager.Instance.Commander.huntersInfoInBattle[page*5 + i]);
				huntersOnPage[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void PlacedHunter (HunterInfo placedHunter)
	{
		// Only the five current slots are checked, so a placed hunter on another page is refreshed
		// when that page is filled again.
		foreach(HunterButton hunter in huntersOnPage)
		{
			if (hunter.hunterToShow == placedHunter)
			{
				hunter.UsedInBattle();
			}
		}
	}
}
