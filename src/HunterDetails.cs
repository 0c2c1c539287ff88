using UnityEngine;

/// <summary>
/// Window with one hunter's details and the buttons (HLineButton, named "Heal", "Train", "Rest",
/// "Weapon", "Close") that send him on a vocation or change his weapon through the PopUp and
/// ChangeWeapon children. Closed windows are moved off screen, not deactivated, so the pop-ups
/// keep what their Start found.
/// </summary>
public class HunterDetails : MonoBehaviour {

	/// The hunter shown; null while closed.
	public HunterInfo hunterToShow;

	UISprite profile;
	UILabel hunterName;
	UILabel level;
	UILabel hp;
	UILabel ap;
	UILabel exp;
	UILabel status;
	UILabel weapon;
	PopUp popUp;
	ChangeWeapon changeWeapon;
	GameObject[] vocationButtons;
	GameObject weaponButton;

	void Awake ()
	{
		profile = transform.FindChild("Profile").GetComponent<UISprite>();
		hunterName = transform.FindChild("Name").GetComponent<UILabel>();
		level = transform.FindChild("Level").GetComponent<UILabel>();
		hp = transform.FindChild("Hp").GetComponent<UILabel>();
		ap = transform.FindChild("Ap").GetComponent<UILabel>();
		exp = transform.FindChild("Exp").GetComponent<UILabel>();
		status = transform.FindChild("Status").GetComponent<UILabel>();
		weapon = transform.FindChild("WeaponDmg").GetComponent<UILabel>();
		popUp = transform.FindChild("PopUp").GetComponent<PopUp>();
		changeWeapon = transform.FindChild("ChangeWeapon").GetComponent<ChangeWeapon>();
		vocationButtons = new GameObject[] { transform.FindChild("Heal").gameObject, transform.FindChild("Train").gameObject, transform.FindChild("Rest").gameObject };
		weaponButton = transform.FindChild("Weapon").gameObject;
	}

	/// <summary>
	/// Off screen is two NGUI screen heights below the centre.
	/// </summary>
	Vector3 HiddenPos ()
	{
		return new Vector3(0, -GameManager.Instance.GuiMan.nguiScreenBorders.y * 2, 0);
	}

	void Start ()
	{
		if (hunterToShow == null)
			transform.localPosition = HiddenPos();
		ClosePopUp();
	}

	/// <summary>
	/// Shows the window for a hunter, in the middle of the screen.
	/// </summary>
	public void Opened (HunterInfo tmpHunter)
	{
		ClosePopUp();
		hunterToShow = tmpHunter;
		transform.localPosition = new Vector3(0, 0, -1);
		UpdateShowingInfo();
		GameManager.Instance.OurInstructor.ExplainCharTab();
	}

	/// <summary>
	/// Redraws the shown hunter; the vocation buttons show only for an Available hunter, the weapon
	/// button only for an Available one that is not unique.
	/// </summary>
	public void UpdateShowingInfo ()
	{
		if (hunterToShow == null)
			return;
		HunterInfo h = hunterToShow;
		profile.spriteName = (h.unique == 1 ? h.hunterName : h.weapon.weaponName) + "Profile";
		profile.MakePixelPerfect();
		hunterName.text = h.hunterName;
		level.text = "Level " + h.level;
		hp.text = "Hp " + h.currentHp + "/" + h.maxHp;
		ap.text = "Ap " + h.currentAp + "/" + h.maxAp;
		exp.text = "Exp " + h.exp.x + "/" + h.exp.y;
		status.text = HunterLine.StatusText(h);
		// Damage as ChangeWeapon shows it: the mean of the hunter's damage times the weapon factor.
		Vector2 dmg = h.basicDamage * GameManager.Instance.WeaponsDmgFactors(h.weapon.weaponName);
		weapon.text = h.weapon.weaponName + " Dmg " + Mathf.RoundToInt((dmg.x + dmg.y)/2);
		bool available = h.status == enStatus.Available;
		foreach (GameObject button in vocationButtons)
		{
			button.SetActive(available);
		}
		weaponButton.SetActive(available && h.unique == 0);
	}

	/// <summary>
	/// Called by HLineButton with its object's name.
	/// </summary>
	public void Clicked (string buttonName)
	{
		if (hunterToShow == null)
			return;
		GameManager.Instance.Dj.ButtonSound();
		bool available = hunterToShow.status == enStatus.Available;
		switch (buttonName)
		{
		case "Heal":
		case "Train":
		case "Rest":
			if (available)
			{
				ClosePopUp();
				enStatus action = enStatus.Resting;
				if (buttonName == "Heal")
					action = enStatus.Healing;
				else if (buttonName == "Train")
					action = enStatus.Training;
				popUp.transform.localPosition = new Vector3(0, 0, -1);
				popUp.Opened(action, hunterToShow);
				GameManager.Instance.OurInstructor.ExplainVocTab();
			}
			break;
		case "Weapon":
			// Unique hunters' weapons are no inventory keys, so ChangeWeapon can't take them.
			if (available && hunterToShow.unique == 0)
			{
				ClosePopUp();
				changeWeapon.transform.localPosition = new Vector3(0, 0, -1);
				changeWeapon.Opened(hunterToShow);
				GameManager.Instance.OurInstructor.ExplainEquipTab();
			}
			break;
		case "Close":
			CloseDetails();
			break;
		}
	}

	/// <summary>
	/// Moves both pop-ups off screen; PopUp.Close and ChangeWeapon.Close call this, so it doesn't
	/// call them back.
	/// </summary>
	public void ClosePopUp ()
	{
		popUp.transform.localPosition = HiddenPos();
		changeWeapon.transform.localPosition = HiddenPos();
	}

	/// <summary>
	/// Closes any pop-up through its own Close, which clears its hunter, then the window; nothing
	/// happens when the window is closed.
	/// </summary>
	public void CloseDetails ()
	{
		if (hunterToShow == null)
			return;
		if (popUp.survivor != null)
			popUp.Close();
		if (changeWeapon.targetHunter != null)
			changeWeapon.Close();
		ClosePopUp();
		hunterToShow = null;
		transform.localPosition = HiddenPos();
	}
}
