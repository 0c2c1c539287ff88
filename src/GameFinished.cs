/*
 * End-of-game overlay: Start finds each child FadeTool and hides it. It then sizes the dimming
 * backdrop and a disabled 2D collider from the screen size. PlayerWon or PlayerLost moves the
 * overlay into view and fades in the outcome art, the dim layer and the score text. Both start
 * ActivateCollider, which turns the collider on after a delay.
 */
using UnityEngine;
using System.Collections;

public class GameFinished : MonoBehaviour {
	
	/// There could be two outcome, so need to hold two windows.
	FadeTool winScreen;
	FadeTool loseScreen;
	FadeTool score;
	FadeTool semiBlackScreen;
	FadeTool hardUnlocked;
	FadeTool hellUnlocked;
	FadeTool dylanUnlocked;

	BoxCollider2D myCol;

	void Start ()
	{
		winScreen = transform.FindChild("Win").GetComponent<FadeTool>();
		loseScreen = transform.FindChild("Lose").GetComponent<FadeTool>();
		score = transform.FindChild("Score").GetComponent<FadeTool>();
		semiBlackScreen = transform.FindChild("SemiBlack").GetComponent<FadeTool>();
		hardUnlocked = transform.FindChild("HardUnlocked").GetComponent<FadeTool>();
		hellUnlocked = transform.FindChild("HellUnlocked").GetComponent<FadeTool>();
		dylanUnlocked = transform.FindChild("DylanUnlocked").GetComponent<FadeTool>();
		winScreen.InitializeColor(Color.clear);
		loseScreen.InitializeColor(Color.clear);
		score.InitializeTextColor(Color.clear, "");
		semiBlackScreen.InitializeColor(Color.clear);
		hardUnlocked.InitializeColor(Color.clear);
		hellUnlocked.InitializeColor(Color.clear);
		dylanUnlocked.InitializeColor(Color.clear);

		// Screen.width/200 is integer division, e.g. 1920 gives 9, so the x passed in is -9.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(-Screen.width/200, Screen.height/200, 10));

		myCol = GetComponent<BoxCollider2D>();
		// Integer division again: a 1920x1080 screen gives a size of 19 by 10.
		myCol.size = new Vector3(Screen.width/100, Screen.height/100, 1);
		// Stays off until ActivateCollider enables it, so input is not taken while the screens
		// fade in.
		myCol.enabled = false;

		semiBlackScreen.transform.localScale = new Vector3(Screen.width/10, Screen.height/10, 1);
		winScreen.transform.localPosition = new Vector3(0, 3, 1);
		loseScreen.transform.localPosition = new Vector3(0, 3, 1);
	}

	public void PlayerWon()
	{
		// Moves the overlay from its Start position into place in front of the camera.
		transform.localPosition = new Vector3(0, 0, 10);
		winScreen.StartFade(.5f, Color.clear, Color.white);
		semiBlackScreen.StartFade(.5f, Color.clear, new Color(0,0,0, .8f));

		// The unlock banners show only if the finished mode changed during this run; Normal shows
		// hard mode and Dylan, Hard shows hell mode.
		if(GameManager.Instance.dataManager.finishedModeChanged && GameManager.Instance.dataManager.finishedMode == (int)(enMode.Normal))
		{
			/// Unlock hard mode and dylan
			hardUnlocked.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 11));
			dylanUnlocked.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 11));
			hardUnlocked.StartFade(.5f, Color.clear, Color.white);	
			dylanUnlocked.StartFade(.5f, Color.clear, Color.white);		
		}
		else if(GameManager.Instance.dataManager.finishedModeChanged && GameManager.Instance.dataManager.finishedMode == (int)(enMode.Hard))
		{
			/// Unlock hell mode
			hellUnlocked.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 11));
			hellUnlocked.StartFade(.5f, Color.clear, Color.white);
		}

		StartCoroutine("ActivateCollider");
		/// Show score
		score.renderer.sortingLayerName = "AboveAll";
		// The win screen sits at y 3, so the score lands at 3 - 4.28 - 0.52 = -1.8.
		score.transform.localPosition = new Vector3(0, winScreen.transform.localPosition.y - 4.28f - .52f, -1.5f);
		score.StartFade(.5f, Color.clear, Color.white, 
		                "Dracula is finally dead! The great Evil is gone thanks to you!\n" + 
						 "But don't let your guard down yet. Killing Dracula was the first step.\n" + 
						 "More trials will come soon....\n\n" +
		                "Total Score: " + GameManager.Instance.Player.score);
	}

	public void PlayerLost()
	{
		transform.localPosition = new Vector3(0, 0, 10);
		semiBlackScreen.StartFade(.5f, Color.clear, new Color(0,0,0, .8f));
		loseScreen.StartFade(.5f, Color.clear, Color.white);
		StartCoroutine("ActivateCollider");
		/// Show score
		score.renderer.sortingLayerName = "AboveAll";
		score.transform.localPosition = new Vector3(0, loseScreen.transform.localPosition.y - 4.28f - .52f, -1.5f);
		score.StartFade(.5f, Color.clear, Color.white, 
		                "The base has been destroyed! Humanity will perish...\n" +
		                "Is this the end...?\n\n " +
		                "Total Score: " + GameManager.Instance.Player.score);
	}

	/// <summary>
	/// Both outcome methods start this by name, so the collider wakes 8 seconds after the fade
	/// begins.
	/// </summary>
	IEnumerator ActivateCollider()
	{
		yield return new WaitForSeconds(8);
		collider2D.enabled = true;
	}
}
