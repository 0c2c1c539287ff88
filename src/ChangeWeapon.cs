/*
 * Weapon-swap popup: each ChWButton shows one weapon's stock and expected damage, and ChangeWeapon
 * refreshes them for a chosen hunter. Opened stores the hunter and calls UpdateButton on every
 * button. A click goes back up through the parent's ButtonClicked, which swaps the weapon, adjusts
 * inventory counts, refreshes the main GUI and closes. The button's GameObject name is the
 * inventory key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChWButton : MonoBehaviour {

	UILabel num;
	UILabel dmg;
	UISprite back;
	void Start () 
	{
		// The "Close" button has no Num or Dmg children, so its fields stay null; ChangeWeapon
		// leaves it out of the list UpdateButton is called on.
		if(name != "Close")
		{
			num = transform.FindChild("Num").GetComponent<UILabel>();
			dmg = transform.FindChild("Dmg").GetComponent<UILabel>();
			back = GetComponent<UISprite>();
		}
	}

	public void UpdateButton(string tmpDmg, string weaponName)
	{
		num.text = GameManager.Instance.Player.inventory[name].ToString();
		dmg.text = tmpDmg;
		// "EQ" overwrites the stock count for the weapon the hunter already holds.
		if(weaponName == name)
		{
			num.text = "EQ";
		}

		if(GameManager.Instance.Player.inventory[name] <= 0)
		{
			back.color = Color.grey;
		}
		else
		{
			back.color = Color.white;
		}

		// Disabling the collider stops OnClick, so the equipped weapon and any weapon with zero or
		// less in stock can't be picked.
		if(weaponName == name || GameManager.Instance.Player.inventory[name] <= 0)
		{
			collider.enabled = false;
		}
		else
		{
			collider.enabled = true;
		}
	}

	void OnClick()
	{
		GameManager.Instance.Dj.ButtonSound();
		// The parent must carry ChangeWeapon, and this name must be "Close" or an inventory key.
		transform.parent.GetComponent<ChangeWeapon>().ButtonClicked(name);
	}

	void OnPress(bool Pressed)
	{
		if(name != "Close")
		{
			if(Pressed)
				back.spriteName = "WeaponLineSel";
			else
				back.spriteName = "WeaponLine";
		}
	}
}

public class ChangeWeapon : MonoBehaviour {

	public HunterInfo targetHunter;
	string weaponChoosed;
	List<ChWButton> weaponButtons;

	// Use this for initialization
	void Start () {
		weaponButtons = new List<ChWButton>();

		// Only direct children are collected, and every one except "Close" must have a ChWButton.
		foreach(Transform tmp in transform)
		{
			if(tmp.name != "Close")
				weaponButtons.Add(tmp.GetComponent<ChWButton>());
		}
	}
	
	public void Opened(HunterInfo hunterChanging)
	{
		targetHunter = hunterChanging;

		foreach(ChWButton tmp in weaponButtons)
		{
			// TargetHunterDmg reads targetHunter, so it has to be set first, as on the line above.
			tmp.UpdateButton(TargetHunterDmg(tmp.name), hunterChanging.weapon.weaponName);
		}
	}

	public void ButtonClicked(string buttonName)
	{
		if(buttonName == "Close")
		{
			Close();
		}
		else
		{
			// Close sets targetHunter to null, so weapon clicks that arrive after closing change
			// nothing.
			if(targetHunter != null)
			{
				/// Return the weapon back to the inventory.
				GameManager.Instance.Player.inventory[targetHunter.weapon.weaponName] += 1;
				/// Change weapon
				targetHunter.ChangeWeapon(buttonName);
				/// Lower num of weapon.
				GameManager.Instance.Player.inventory[buttonName] -= 1;
				/// Update the line in main screen
				GameManager.Instance.GuiMan.UpdateHLine(targetHunter);
				/// Update the screen for detailed infomation.
				GameManager.Instance.GuiMan.mainList.hunterDetails.UpdateShowingInfo();
				/// Voice of course
				GameManager.Instance.Dj.HunterNormalVoice(targetHunter.voice, false);

				/// We close when changing only, so user can have multiple changes.
				Close();
			}
		}
	}

	public void Close()
	{
		targetHunter = null;
		GameManager.Instance.GuiMan.mainList.hunterDetails.ClosePopUp();
	}

	/// <summary>
	/// Multiplies hunter damage modifiers by the weapon given
	/// </summary>
	public string TargetHunterDmg(string weapon)
	{
		Vector2 dmg = targetHunter.basicDamage * GameManager.Instance.WeaponsDmgFactors(weapon);
		// Averages the scaled min and max, e.g. basicDamage (10,20) with factor 1.5 gives (15,30),
		// so 22.5, which Mathf.RoundToInt rounds to even, giving 22.
		return Mathf.RoundToInt((dmg.x + dmg.y)/2).ToString();
	}
}
