/*
 * Closes the window that owns the clicked return collider, chosen by the object's name. The store
 * collider picks its handler by game state.
 */
using UnityEngine;

public class ColliderReturn : MonoBehaviour {
	void OnMouseDown(){
		if(name=="UpgradeCollider"){
			GameManager.Instance.UpgradeMan.HideUpgradeWindow();
		}else if(name=="OptionsCollider"){
			GameManager.Instance.StartOptions.HideOptionsWindow();
		}else if(name=="StoreCollider"){
			if(GameManager.Instance.state==enGameState.startMenu){
				GameManager.Instance.UpgradeMan.HideStore();
			}else{
				GameManager.Instance.GuiMan.HideStore();
			}
		}
	}
}
