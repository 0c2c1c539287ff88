using UnityEngine;

/// <summary>
/// Fast-forward button of the consumables tray (BattleManager.fastforward): a tap switches the
/// battle between 1x and 2x; it shows pressedSprite while the battle runs at 2x.
/// </summary>
public class OptionsPopUpButton : MonoBehaviour {

	public Sprite pressedSprite,
				  unpressedSprite;
	SpriteRenderer mySprite;

	void Awake ()
	{
		mySprite = GetComponent<SpriteRenderer>();
	}

	void OnMouseDown ()
	{
		GameManager.Instance.Dj.ButtonSound();
		GameManager.Instance.Commander.ChangeBattleTime();
		SetSprite();
	}

	public void SetSprite ()
	{
		mySprite.sprite = (GameManager.Instance.Commander.battleTime == 2) ? pressedSprite : unpressedSprite;
	}
}
