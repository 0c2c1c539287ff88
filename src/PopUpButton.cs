/*
 * Plays the click sound and sends its name to the parent PopUp.
 */
using UnityEngine;

public class PopUpButton : MonoBehaviour {

	PopUp popUpWindow;

	void OnClick()
	{
		GameManager.Instance.Dj.ButtonSound();
		transform.parent.GetComponent<PopUp>().ButtonClicked(name);
	}
}
