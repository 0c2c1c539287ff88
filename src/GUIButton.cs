using UnityEngine;

public class GUIButton : MonoBehaviour {

	/// <summary>
	/// Sets the GUI manager's flag while held and clears it on release.
	/// </summary>
	void OnPress(bool pressed)
	{
		if(pressed)
		{
			/// Prevents HunterLine from being called in functions.
			GameManager.Instance.GuiMan.buttonPressed = true;
		}
		else
		{
			GameManager.Instance.GuiMan.buttonPressed = false;
		}
	}
}
