using UnityEngine;

public class HLineButton : MonoBehaviour {

	HunterLine target;
	/// Called when button from HunterLine gets pressed that is infact an image behind it.
	void OnClick()
	{
		/// Clicked won't get called in HunterLine script, as it won't be pressed.
		GameManager.Instance.GuiMan.mainList.hunterDetails.Clicked(name);
	}
}
