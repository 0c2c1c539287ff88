/*
 * Shows one hunter's portrait, name, level, health, experience and action points in a list row,
 * and spawns a hunter container when pressed. ChangeInfo is the entry point: it looks up the child
 * widgets, binds the HunterInfo and fills every display. It then calls UsedInBattle, which greys
 * the row and hides its bars if the hunter is already in battle. A press outside the ui state
 * disables drag scrolling and hands the hunter to a new HunterContainer under BattleField/Hunters;
 * hovering turns scrolling back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class HunterButton : MonoBehaviour {
	
	public HunterInfo hunterToShow;
	public GameObject hunterPref;

	int spriteOrder;
	HealthBar myHealthbar;
	List <GameObject> ApBars;
	UISprite mySprite;
	UISprite expBar;
	UISprite background;
	UILabel hunterName;
	UILabel level;

	Transform hunterParent;

	bool picked;
	bool newPress;

	UIDragPanelContents dragPanelContents;

	void FindValues ()
	{
		myHealthbar = transform.FindChild("HealthBar").GetComponent<HealthBar>();
		// ApBars is rebuilt on every FindValues call, so ChangeInfo starts from an empty list
		// before FindApBars adds six entries.
		ApBars = new List<GameObject>();
		mySprite = transform.FindChild("Profile").GetComponent<UISprite>();
		hunterName = transform.FindChild("Name").GetComponent<UILabel>();
		expBar = transform.FindChild("ExpBar/Foreground").GetComponent<UISprite>();
		level = transform.FindChild("Level").GetComponent<UILabel>();
		background = transform.FindChild("Background").GetComponent<UISprite>();
		hunterParent = GameObject.Find("BattleField/Hunters").transform;
		
		dragPanelContents = GetComponent<UIDragPanelContents>();
	}

	void OnPress (bool isPressed) 
	{
		// Disabling the drag contents stops the list from scrolling with this press; OnHover
		// re-enables it.
		if (isPressed && GameManager.Instance.state != enGameState.ui)
		{
			dragPanelContents.enabled = false;
			// A hunter already in battle spawns nothing.
			if (hunterToShow != null && !hunterToShow.inBattle)
			{
				GameObject HunterCont = (GameObject)Instantiate(hunterPref);
				HunterCont.transform.parent = hunterParent;
				
				HunterContainer hc = HunterCont.GetComponent<HunterContainer>();
				hc.HunterPicked(hunterToShow);
			}
		}
	}
	
	void OnHover (bool isOver) 
	{
		if (isOver)
		{
		dragPanelContents.enabled = true;
		}
	}
	
	void OnMouseOver()
	{
	}
	
	void OnDrag (Vector2 dragVector)
	{
	}

	void FindApBars ()
	{
		// There are six pips, named "0" to "5"; pip i shows only while i < currentAp, so currentAp
		// = 3 leaves pips 0, 1 and 2 visible.
		for (int i = 0; i <= 5; i++ )
		{
			GameObject go = transform.FindChild("Ap").FindChild (i.ToString()).gameObject;
			ApBars.Add(go);
			if (i >= hunterToShow.currentAp)
			{
				go.SetActive(false);
			}
		}
	}
	
	void UpdateApBars()
	{
		for (int i = 0; i <= 5; i++)
	    {
			if (i >= hunterToShow.currentAp)
			{
				ApBars[i].SetActive(false);
			}
			else
			{
				ApBars[i].SetActive(true);
			}
		}
	}

	void UpdateSprite ()
	{
		// unique == 1 uses the sprite named after the hunter, otherwise the one named after the
		// weapon, with "Profile" appended in both cases.
		if (hunterToShow.unique == 1)
		{
			mySprite.spriteName = hunterToShow.hunterName.ToString() + "Profile";
		}
		else
		{
			mySprite.spriteName = hunterToShow.weapon.weaponName.ToString() + "Profile";
		}
		mySprite.MakePixelPerfect();
	}

	public void ChangeInfo (HunterInfo newInfo)
	{
		// FindValues must run first so the widget fields exist before anything below writes to
		// them.
		FindValues();
		hunterToShow = newInfo;
		hunterName.text = hunterToShow.hunterName;
		
		FindApBars();
		UpdateApBars();

		UpdateSprite();
		// Multiplying by 1.0f forces float division, so 30 of 40 HP gives 0.75.
		myHealthbar.UpdateHealth(hunterToShow.currentHp/(hunterToShow.maxHp * 1.0f));
		// exp.x over exp.y becomes the bar's x scale, e.g. (25, 100) gives 0.25.
		expBar.transform.localScale = new Vector3(hunterToShow.exp.x/hunterToShow.exp.y,1,1);
		level.text = hunterToShow.level.ToString();

		UsedInBattle();
	}

	public void UsedInBattle ()
	{
		if (hunterToShow.inBattle)
		{
			mySprite.color = Color.grey;
			// ApBars[0]'s parent is the "Ap" child, so this hides or shows every pip at once.
			ApBars[0].transform.parent.gameObject.SetActive(false);
			background.color = Color.grey;
			myHealthbar.gameObject.SetActive(false);
			expBar.transform.parent.gameObject.SetActive(false);
			level.gameObject.SetActive(false);
		}
		else
		{
			mySprite.color = Color.white;
			background.color = Color.white;
			myHealthbar.gameObject.SetActive(true);
			ApBars[0].transform.parent.gameObject.SetActive(true);
			expBar.transform.parent.gameObject.SetActive(true);
			level.gameObject.SetActive(true);
		}
	}
}
