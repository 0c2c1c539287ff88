/*
 * Routes a clicked button by its object name: "Continue" returns to town, anything else goes to
 * options.
 */
using UnityEngine;

public class AtlasButton : MonoBehaviour 
{
	void OnClick()
	{
		if(name == "Continue")
		{
			GameManager.Instance.GoToTown();
			GameManager.Instance.GuiMan.ScreenTransition(false);
		}
		else 
		{
			GameManager.Instance.GuiMan.OptionsButtonClicked(name);
		}
	}
}
