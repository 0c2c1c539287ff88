using UnityEngine;

/// <summary>
/// The in-game options window (GUIManager.options): it comes to the screen centre with its
/// "OptionsOpen" animation, whose event at the end calls EndTransition, and goes back off screen
/// when closed. Its buttons are AtlasButtons that report to GUIManager.OptionsButtonClicked.
/// </summary>
public class OptionsMenu : MonoBehaviour {

	void Start ()
	{
		transform.localPosition = HiddenPos();
	}

	/// <summary>
	/// Off screen is two NGUI screen heights above the centre.
	/// </summary>
	Vector3 HiddenPos ()
	{
		return new Vector3(0, GameManager.Instance.GuiMan.nguiScreenBorders.y * 2, 0);
	}

	public void OpenOptions ()
	{
		transform.localPosition = new Vector3(0, 0, -2);
		animation["OptionsOpen"].speed = 1f;
		animation["OptionsOpen"].time = 0;
		animation.Play("OptionsOpen");
	}

	public void CloseOptions ()
	{
		animation.Stop();
		transform.localPosition = HiddenPos();
	}

	/// <summary>
	/// Animation event at the end of "OptionsOpen": the state turns to ui and a battle pauses.
	/// </summary>
	void EndTransition ()
	{
		GameManager.Instance.GuiMan.OptionsEndTransition();
	}
}
