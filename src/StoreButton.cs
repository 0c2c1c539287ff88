/*
 * On press it plays a click through the start-menu or in-game sound owner, and on release it sends
 * its name to the parent StoreManager.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour {
	void OnMouseUp(){
		transform.parent.GetComponent<StoreManager>().MoneySelected(name);	//Send information about money button clicked
	}

	void OnMouseDown(){
		if(GameManager.Instance.state==enGameState.startMenu){
			GameManager.Instance.UpgradeMan.ButtonSound();
		}else{
			GameManager.Instance.Dj.ButtonSound();
		}
	}
}
