using UnityEngine;

/// <summary>
/// Options window that slides in from the right and writes volume choices to the saved preferences.
/// </summary>
public class StartOptionsMenu : MonoBehaviour {
	Vector3 hidePos,	//Position when off screen
			showPos,	//Position when visible
			hidePosStore;	//Position of StoreManager when visible
	BoxCollider2D colliderReturn; //Collider to return
	StartScreenMenu startMenu;	//StartScreenMenu

	bool moving,	//Window moving to targetPos
		 hiding;	//This window is moving off screen
	bool storeComing;

	Vector3 targetPos;	//Position to move to 
	float movingSpeed,	//Speed to reach  targetPos
		  time;	//	Time to arrive to targetPos

	float music,	//Player music preference
		  sfx;	//Player sfx preference
	int muteM,	//If music is mute
		muteS,	//If sfx is mute
		fullScreen;	//If full screen is active
	TextMesh tip;	//Tip text

	void Start () {
		GameManager.Instance.StartOptions=this;

		//Calculate in which position to put the Options Window
		hidePos=Camera.main.ScreenToWorldPoint(new Vector2(Screen.width+400,Screen.height/2));

		transform.localPosition=hidePos;

		showPos=Camera.main.ScreenToWorldPoint(new Vector2(Screen.width/2,Screen.height/2));
		showPos.z=hidePos.z;
		// This overrides the computed show position, so the window always opens at zero.
		showPos=Vector3.zero;

		//Window return colllider
		colliderReturn=transform.FindChild("OptionsCollider").GetComponent<BoxCollider2D>();
		// Pixels divided by 100 give a collider the size of the screen.
		colliderReturn.size=new Vector2(Screen.width/100,Screen.height/100);
		colliderReturn.enabled=false;

		startMenu=GameObject.Find("StartScreenMenu").GetComponent<StartScreenMenu>();
		time=0.3f;

		LoadOptions();
	}

	void FixedUpdate(){
		if(moving){
			transform.position=Vector3.MoveTowards(transform.position,targetPos,movingSpeed*Time.fixedDeltaTime);

			// The move only ends when x is within this tolerance, so the menu is shown again only
			// once hiding is finished.
			if(Mathf.Abs(targetPos.x-transform.position.x)<0.00000005f){
				moving=false;
				if(hiding){
					hiding = false;
					startMenu.ShowMenu();
				}
			}
		}
	}

	void LoadOptions(){
		music=GameManager.Instance.dataManager.musicVolume;
		sfx=GameManager.Instance.dataManager.sfxVolume;
		muteM=GameManager.Instance.dataManager.muteMusic;
		muteS=GameManager.Instance.dataManager.muteSfx;
		fullScreen=GameManager.Instance.dataManager.fullScreen;

		// 0.08 and 2.57 are the bar's start and length used by VolumePointer, so a volume of 1 sits
		// at the end of the bar.
		transform.FindChild("MusicVolume/Pointer").localPosition=new Vector3(music*2.57f+0.08f,0f,0f);
		transform.FindChild("SfxVolume/Pointer").localPosition=new Vector3(sfx*2.57f+0.08f,0f,0f);
	}

	public void ShowOptionsWindow(){
		targetPos=showPos;

		movingSpeed=Vector3.Distance(transform.position,targetPos)/time;
		moving=true;

		//Enable returm collider
		colliderReturn.enabled=true;
	}


	public void HideOptionsWindow(){
		targetPos=hidePos;
		// This uses localPosition where ShowOptionsWindow uses position, so the speed matches only
		// when the parent sits at the origin.
		movingSpeed=Vector3.Distance(transform.localPosition,targetPos)/time;
		moving=true;

		//Disable return collider
		colliderReturn.enabled=false;
		hiding=true;
	}

	public void ButtonSound(){
		startMenu.ButtonClickedSound();
	}

	public void WindowSound(){
		startMenu.OpenWindowSound();
	}

	public void ChangeVolume(string which, float volume){
		if(which=="MusicVolume"){
			music=volume;
			// Moving a slider always unmutes that channel; 1 means audible and 0 means muted.
			muteM=1;
		}else{
			sfx=volume;
			muteS=1;
		}

		GameManager.Instance.dataManager.SaveMusic(music,sfx,muteM,muteS);	//Save changes
		startMenu.ControlSound();	//Change audio
	}
}
