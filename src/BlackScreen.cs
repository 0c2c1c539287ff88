/*
 * Drives a full-screen fade with a TweenAlpha. TweenScreen fades in, and the callback chain then
 * runs ScreenColorBlack and EndTransition in that order.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour 
{
	private UISprite mySprite;
	public float fadeSpeed;
	public bool fading;
	TweenAlpha tweenA;
	
	void Start()
	{
        mySprite = GetComponent<UISprite>();
        // Scales the sprite to half the screen width and height in pixels.
        mySprite.transform.localScale = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        tweenA = GetComponent<TweenAlpha>();
	}

    public void AfterTabChanges()
    {
        tweenA.from = 1.0f;
        tweenA.Play();
    }

	public void TweenScreen()
	{
		tweenA.eventReceiver = gameObject;
		// When the first fade finishes, the tween calls ScreenColorBlack by name on this object.
		tweenA.callWhenFinished = "ScreenColorBlack";
		tweenA.Toggle();
	}

	public void ScreenColorBlack()
	{
        // Leaves the battle or clears it while the screen is covered. Then it toggles the fade
        // back and arranges for EndTransition to run at the end.
        if(GameManager.Instance.state != enGameState.battle)
        {
			GameManager.Instance.GuiMan.ClearBattle();
        }
        else
        {
			GameManager.Instance.MoveTown();
        }
        
		GameManager.Instance.GuiMan.DisableRedEffect();
		GameManager.Instance.GuiMan.mainList.HideListInBattle();
		tweenA.callWhenFinished = "EndTransition";
		tweenA.Toggle();
	}
	
	public void EndTransition()
	{
		// Turns off the collider so input reaches the scene again once the fade is done.
		collider.enabled = false;
		GameManager.Instance.EndBlackTransition();
	}

	public void HalfBlackScreen()
	{
		tweenA.callWhenFinished = "GameOverScreen";
        // Starts this fade from half opacity rather than from the tween's usual start value.
        tweenA.from = 0.5f;
		tweenA.Play();
	}
	
	private void Error()
	{
		Debug.Log("Awaken");
	}
}
