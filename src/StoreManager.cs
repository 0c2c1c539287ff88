/*
 * Moves and fades the store panel in and out, and turns each money button into a coin grant. Start
 * parks the panel above the screen, stores that spot as offPos and plays StoreFade forward.
 * StoreFadeIn plays the same clip backwards from its end. The hiding flag gates each transition,
 * and FadedOut and StoreFadedIn read it to park the panel or to notify the in-game GUI.
 */
using UnityEngine;

public class StoreManager:MonoBehaviour{
	Vector3 offPos,	//Position when off screen
			onPos;	//Position when visible
	bool hiding;	//If this window is deactivating

	BoxCollider2D backCollider;	//Collider to return
 
	void Start () {
		//Put in place
		transform.position=Camera.main.ScreenToWorldPoint(new Vector3(0f,Screen.height*2,0f));
		// Only the height from the screen conversion is kept, and x and z are zeroed so the panel
		// sits centred above the view.
		Vector3 td=transform.localPosition;
		td.x=0f;
		td.z=0f;
		transform.localPosition=td;

		offPos=transform.localPosition;

		//Window return colllider
		backCollider=transform.FindChild("StoreCollider").GetComponent<BoxCollider2D>();
		backCollider.size=new Vector2(Screen.width/100,Screen.height/100);
		backCollider.enabled=false;

		//Perform Fade In
		animation["StoreFade"].speed=1f;
		animation.Play();

		// In game the panel starts marked as hidden, so the first StoreFadeIn call is let through.
		if(GameManager.Instance.state!=enGameState.startMenu){
			hiding=true;
		}
	}

	//Call appopiate method after some money is selected
	public void MoneySelected(string buttonName){
		if(GameManager.Instance.state == enGameState.startMenu){
			// Button names map to coin amounts, for example "20" grants 14000. "NoAds" and unknown
			// names grant nothing but still close the store.
			switch(buttonName){
				case "NoAds":
				break;
				case "5":
				GameManager.Instance.UpgradeMan.AddMoneyFake(2500);
				break;
				case "8":
				GameManager.Instance.UpgradeMan.AddMoneyFake(4000);
				break;
				case "10":
				GameManager.Instance.UpgradeMan.AddMoneyFake(6000);
				break;
				case "20":
				GameManager.Instance.UpgradeMan.AddMoneyFake(14000);
				break;
				case "50":
				GameManager.Instance.UpgradeMan.AddMoneyFake(37500);
				break;
			}
			StoreFadeOut();
		}else{
			switch(buttonName){
				case "NoAds":
				break;
				case "5":
				GameManager.Instance.Player.AddMoneyFake(2500);
				break;
				case "8":
				GameManager.Instance.Player.AddMoneyFake(4000);
				break;
				case "10":
				GameManager.Instance.Player.AddMoneyFake(6000);
				break;
				case "20":
				GameManager.Instance.Player.AddMoneyFake(14000);
				break;
				case "50":
				GameManager.Instance.Player.AddMoneyFake(37500);
				break;
			}
			GameManager.Instance.GuiMan.HideStore();
		}
	}

	//Call to perform fade in
	public void StoreFadeIn(){
		// In game a fade-in runs only while hidden, so repeated calls while the store is visible
		// do nothing, while in the start menu it replays every time.
		if(GameManager.Instance.state == enGameState.startMenu || hiding){
			hiding=false;
			backCollider.enabled=true;
			if(GameManager.Instance.state==enGameState.startMenu){
				transform.localPosition=new Vector3(0f,0f,0f);
			}else{
				transform.localPosition=new Vector3(0f,0f,9f);
			}
			animation["StoreFade"].speed=-1f;
			animation["StoreFade"].time=animation["StoreFade"].length;
			animation.Play();
		}
	}

	//Call to perform fade out
	public void StoreFadeOut(){
		if(!hiding){
			hiding=true;
			backCollider.enabled=false;
			if(GameManager.Instance.state!=enGameState.startMenu){
				GameManager.Instance.GuiMan.StoreFadedOut();
			}
			animation["StoreFade"].speed=1f;
			animation.Play();
		}
	}

	//Called on fade out completion
	public void FadedOut(){
		if(hiding && GameManager.Instance.state==enGameState.startMenu){
			transform.position=offPos;
			GameManager.Instance.UpgradeMan.ShowUpgradeWindow();
		}else if(hiding){
			transform.position=offPos;
		}
	}

	//Called on fade in completion
	public void StoreFadedIn(){
		if(GameManager.Instance.state!=enGameState.startMenu && !hiding){
			GameManager.Instance.GuiMan.StoreFadedIn();
		}
	}
}
