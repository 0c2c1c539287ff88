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

	/// <summary>
	/// Only in the battle state, so a tap under a paused window can't restart the clock.
	/// </summary>
	void OnMouseDown ()
	{
		if (GameManager.Instance.state == enGameState.battle)
		{
			GameManager.Instance.Dj.ButtonSound();
			GameManager.Instance.Commander.ChangeBattleTime();
			SetSprite();
		}
	}

	public void SetSprite ()
	{
		mySprite.sprite = (GameManager.Instance.Commander.battleTime == 2) ? pressedSprite : unpressedSprite;
	}
}
