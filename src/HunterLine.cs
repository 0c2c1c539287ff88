using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hunter's line in the town list: profile, name, level, health and exp bars, AP pips and what
/// he is doing; clicking it opens his details.
/// </summary>
public class HunterLine : MonoBehaviour {

	public HunterInfo hunterToShow;

	HealthBar myHealthbar;
	List<GameObject> apBars;
	UISprite mySprite;
	UISprite expBar;
	UILabel hunterName;
	UILabel level;
	UILabel status;

	/// <summary>
	/// Looks up the child widgets by name, once.
	/// </summary>
	void FindValues ()
	{
		if (apBars != null)
			return;
		myHealthbar = transform.FindChild("HealthBar").GetComponent<HealthBar>();
		mySprite = transform.FindChild("Profile").GetComponent<UISprite>();
		hunterName = transform.FindChild("Name").GetComponent<UILabel>();
		level = transform.FindChild("Level").GetComponent<UILabel>();
		status = transform.FindChild("Status").GetComponent<UILabel>();
		expBar = transform.FindChild("ExpBar/Foreground").GetComponent<UISprite>();
		apBars = new List<GameObject>();
		// Six pips, children Ap/0 to Ap/5.
		for (int i = 0; i <= 5; i++)
		{
			apBars.Add(transform.FindChild("Ap/" + i).gameObject);
		}
	}

	public void ChangeInfo (HunterInfo newInfo)
	{
		hunterToShow = newInfo;
		UpdateLine();
	}

	/// <summary>
	/// Redraws the line from the hunter's current values.
	/// </summary>
	public void UpdateLine ()
	{
		FindValues();
		hunterName.text = hunterToShow.hunterName;
		level.text = hunterToShow.level.ToString();
		if (hunterToShow.unique == 1)
		{
			mySprite.spriteName = hunterToShow.hunterName + "Profile";
		}
		else
		{
			mySprite.spriteName = hunterToShow.weapon.weaponName + "Profile";
		}
		mySprite.MakePixelPerfect();
		for (int i = 0; i <= 5; i++)
		{
			apBars[i].SetActive(i < hunterToShow.currentAp);
		}
		myHealthbar.UpdateHealth(hunterToShow.currentHp/(hunterToShow.maxHp * 1.0f));
		expBar.transform.localScale = new Vector3(hunterToShow.exp.x/hunterToShow.exp.y, 1, 1);
		status.text = StatusText(hunterToShow);
		// A hunter away on a vocation is greyed out.
		mySprite.color = (hunterToShow.status == enStatus.Available) ? Color.white : Color.grey;
	}

	/// <summary>
	/// "Available", or the vocation with the days left: onVocation.x counts the days done and y is
	/// the length, so 1 of 3 gives "Healing 2 days".
	/// </summary>
	public static string StatusText (HunterInfo hunter)
	{
		if (hunter.status == enStatus.Available)
			return "Available";
		int daysLeft = Mathf.RoundToInt(hunter.onVocation.y - hunter.onVocation.x);
		return hunter.status + " " + daysLeft + (daysLeft == 1 ? " day" : " days");
	}

	/// <summary>
	/// Opens the details in town only, and not when the press went to a button (GUIButton).
	/// </summary>
	void OnClick ()
	{
		if (!GameManager.Instance.GuiMan.buttonPressed && GameManager.Instance.state == enGameState.town)
		{
			GameManager.Instance.Dj.ButtonSound();
			GameManager.Instance.GuiMan.mainList.hunterDetails.Opened(hunterToShow);
		}
	}
}
