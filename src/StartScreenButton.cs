/*
 * Drives one start-screen button. Pressing shows the pressed sprite and reports the object's name
 * to the menu, and releasing restores the sprite. The Windowed and Fullscreen buttons then re-read
 * the saved fullScreen flag, so the pressed look stays on the active mode.
 */
using UnityEngine;

public class StartScreenButton : MonoBehaviour {
	StartScreenMenu manager;	//Manager script
	public Sprite pressedSprite,	//Pressec sprite
				  unpressedSprite;	//Unpressed sprite
	SpriteRenderer mySprite;	//This button sprite

	void Start () {
		Time.timeScale=1f;
		// These three find the menu by its scene name, and every other button takes it from its
		// grandparent.
		if(name=="Windowed" || name=="Fullscreen" || name=="CloseOptions"){
			manager=GameObject.Find("StartScreenMenu").GetComponent<StartScreenMenu>();
		}else{
			manager=transform.parent.parent.GetComponent<StartScreenMenu>();
		}

		mySprite=GetComponent<SpriteRenderer>();
		unpressedSprite=mySprite.sprite;
		if(name=="Continue" && manager.ShowContinue()){
			mySprite.enabled=true;
			collider2D.enabled=true;
		}

		UpdateButtonGui();
	}
	
	void OnMouseDown(){
		mySprite.sprite=pressedSprite;	//Press button
		manager.ButtonClicked(name);
	}

	void OnMouseUp(){
		mySprite.sprite=unpressedSprite;
		UpdateButtonGui();
	}

	//Check if the button is pressed
	void UpdateButtonGui(){
		if(name=="Windowed"){
			if(GameManager.Instance.dataManager.fullScreen==1){ //Windowed
				mySprite.sprite=pressedSprite;
			}else{
				mySprite.sprite=unpressedSprite;
			}
		}else if(name=="Fullscreen"){
			if(GameManager.Instance.dataManager.fullScreen==0){ //Fullscreen
				mySprite.sprite=pressedSprite;
			}else{
				mySprite.sprite=unpressedSprite;
			}
		}
	}
}
