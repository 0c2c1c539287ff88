using UnityEngine;

/// <summary>
/// Start menu state machine. A button sets actionToDo and plays a fade, and the fade's end calls
/// FadeFinished, which runs that action.
/// </summary>
public class StartScreenMenu : MonoBehaviour {
	//Flags
	bool showContinue,	//This player has an unfinished Game
		 hidden,	//Screen menu is not visible
		 loadingAction,		//UI must fade to load game
		 difficultyButtons,		//Difficulty buttons appear insted of menu buttons
		 showCredits,	//Credits are aoout to show
		 hideCredits;	//Credits are aboute to hide
	enStartMenu actionToDo;	//Choice the player just made
	TextMesh loading;		//Loading UI
	TextMesh story;			//Story UI
	string newGameStory,	//Story text to show when a new game started
		   continueStory;	//Story text to show when returning from the capital city
	Color loadingColor;	//UI color
	float timer,	//UI fading time
		  timeFading;	//Targer fading time

	AudioSource startMenuAudio,	//To play background music
				startMenuSfx;	//To play sound fx
	
	AudioClip buttonSound,	//Sound of button
			  buyUpgradeSound,	//Sound of buy in shop (uppgrades)
			  openWindow;	//Sound of  open a window
	
	bool sfxOff;
	SpriteRenderer normalB,	//Normal difficulty button
				  hardB,	//Hard difficulty button	
				  nightB,	//Nightmare difficultu button
				  credits;	//Credits image
	GameObject diffButtons,	//Button of difficulty
			   menubuttons;
	Vector3 	//Position of "Buttons" (menu buttons)
		menuButtonPos,	
		diffButtonPos;	//Position of "DiffButtons" (difficulty buttons)
	
	//On script call
	void Awake () {
		//Get stuff from scene
		Background back=GameObject.Find("Background").GetComponent<Background>();
		// Texts belong to the persistent Background, so Background must still be in the scene when
		// this runs.
		loading=back.loading;
		story=back.story;

		//Set Background UI values
		loadingColor=back.loadColor;
		loading.color=Color.clear;
		story.color=Color.clear;
		timeFading=0.8f;

		actionToDo=enStartMenu.None;

		//Get and Control music
		startMenuSfx=Camera.main.GetComponent<AudioSource>();
		startMenuAudio=GameObject.Find("Background").GetComponent<AudioSource>();
		// Volumes are set before playback starts, so music never plays at the wrong level.
		ControlSound();
		startMenuAudio.Play();

		//Get sounds from resources folder
		buttonSound=(AudioClip)Resources.Load("SoundFx/Misc/clickButton");
		buyUpgradeSound=(AudioClip)Resources.Load("SoundFx/Misc/buyUpgrade");
		openWindow=(AudioClip)Resources.Load("SoundFx/Misc/openWindow");

		showContinue=GameManager.Instance.dataManager.continueOption==1;	//Check if player has Unfinished game

		//Story descriptions
		newGameStory="Greetings my lord. I just got word that you\n"+
						" have been nominated \"Prime Exorcist\",which means that \n"+
						"your mission is to locate and vanquish Dracula.\n\n"+
						"Van Helsing will provide information and intelligence\n"+
						"to aid you.Try following his directions and it won't be long \n"+
						"before you find Dracula.\n\n And one more thing.\n"+
						"Don't waste your Hunters or your resources.\n"+
						"Your actions in this life might affect the next one...";
		continueStory="Welcome back. I noticed you've made\n"+
						"some progress with your mission.\n"+
						"Keep up the good work.\n\n"+
						"I'd like to remind you to check your Hunters' \n" +
						"Health and status before heading to combat.\n" +
						" It would also be wise to check your quest once more.\n\n" +
						"Good luck my lord...";
		//Set stopy UI
		story.text=newGameStory;

		credits = transform.FindChild("Credits").GetComponent<SpriteRenderer>();
		credits.color=Color.clear;

		//Difficulty buttons
		diffButtons=GameObject.Find("DiffButtons");
		// An x of 5000 parks the buttons off screen instead of disabling them.
		diffButtons.transform.localPosition=new Vector3(5000f,0f,0f);	//Mandandote off the screen
		animation.Play("FadeDiffButtons");	//Fading in

		//Menu buttons
		menubuttons=GameObject.Find("Buttons");
		// Playing the clip backwards from its end fades the buttons in.
		animation["FadeButtons"].speed=-1f;
		animation["FadeButtons"].time=animation["FadeButtons"].length;
		animation.Play("FadeButtons");	

		//If nightmare difficulty has not been finished, disable nightmare buttons
		if(GameManager.Instance.dataManager.finishedMode<2){	
			SpriteRenderer night=GameObject.Find("DiffButtons/Nightmare").GetComponent<SpriteRenderer>();
			night.enabled=false;
			night.collider2D.enabled=false;
			//Move back button to center
			GameObject.Find("DiffButtons/Back").transform.localPosition=new Vector3(0f,-1.2f,0f);
		}

		//Position of menu and deficculty buttons
		menuButtonPos=new Vector3(0f,0.9f,0f);
		diffButtonPos=new Vector3(0f,0.3f,0f);
	}

	void Start(){
		//Position texts
		loading.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(0f,0f,10f));
		story.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,10f));
	}

	//Control music volume
	public void ControlSound(){
		//Music
		if(GameManager.Instance.dataManager.muteMusic==0){
			startMenuAudio.volume=0;
		}else{
			startMenuAudio.volume=GameManager.Instance.dataManager.musicVolume;
		}

		//Sfx
		if(GameManager.Instance.dataManager.muteSfx==0){
			startMenuSfx.volume=0;
		}else{
			startMenuSfx.volume=GameManager.Instance.dataManager.sfxVolume;
		}
	}

	//Sound when clicking a window
	public void ButtonClickedSound(){
		startMenuSfx.PlayOneShot(buttonSound);
	}

	//Sound when opening a window
	public void OpenWindowSound(){
		startMenuSfx.PlayOneShot(openWindow);
	}

	//Sound when buying an upgrade
	public void BuyUpgradeSound(){
		startMenuSfx.PlayOneShot(buyUpgradeSound);
	}

	//Player has an unfinished game
	public bool ShowContinue(){
		if(showContinue){
			// The menu is moved down 0.6 to make room for Continue, and the change persists in
			// menuButtonPos for later restores.
			menuButtonPos+=new Vector3(0f,-0.6f,0f);
			menubuttons.transform.localPosition=menuButtonPos;
		}
		return showContinue;
	}

	public void ButtonClicked(string buttonName){
		if(buttonName=="Continue"){
			OpenWindowSound();
			actionToDo=enStartMenu.Continue;
			if(showContinue){
				animation["FadeButtons"].speed=1f;
				animation.Play("FadeButtons");
			}
		}else if(buttonName=="NewGame"){
			OpenWindowSound();
			actionToDo=enStartMenu.NewGame;
			animation["FadeButtons"].speed=1f;
			animation.Play("FadeButtons");
		}else if(buttonName=="Upgrades"){
			OpenWindowSound();
			actionToDo=enStartMenu.Upgrades;
			animation["FadeButtons"].speed=1f;
			animation.Play("FadeButtons");
		}else if(buttonName=="Options"){
			OpenWindowSound();
			actionToDo=enStartMenu.Options;
			animation["FadeButtons"].speed=1f;
			animation.Play("FadeButtons");
		}else if(buttonName=="Exit"){
			OpenWindowSound();
			actionToDo=enStartMenu.Exit;
			animation["FadeButtons"].speed=1f;
			animation.Play("FadeButtons");
			// Exit quits at once without waiting for the fade.
			Application.Quit();
		}else if(buttonName=="Credits"){
			OpenWindowSound();
			actionToDo=enStartMenu.Credits;
			animation["FadeButtons"].speed=1f;
			animation.Play("FadeButtons");
		}else if(buttonName=="Normal"){
			OpenWindowSound();
			actionToDo=enStartMenu.Normal;
			animation["FadeDiffButtons"].speed=1f;
			animation.Play("FadeDiffButtons");
		}else if(buttonName=="Hard"){
			OpenWindowSound();
			actionToDo=enStartMenu.Hard;
			animation["FadeDiffButtons"].speed=1f;
			animation.Play("FadeDiffButtons");
		}else if(buttonName=="Nightmare"){
			OpenWindowSound();
			actionToDo=enStartMenu.Nightmare;
			animation["FadeDiffButtons"].speed=1f;
			animation.Play("FadeDiffButtons");
		}else if(buttonName=="Back"){
			OpenWindowSound();
			actionToDo=enStartMenu.Back;
			animation["FadeDiffButtons"].speed=1f;
			animation.Play("FadeDiffButtons");
		}else if(buttonName=="Fullscreen"){
			ButtonClickedSound();
			GameManager.Instance.dataManager.ChangeScreenSize(enScreenSize.fullscreen);
		}else if(buttonName=="Windowed"){
			ButtonClickedSound();
			GameManager.Instance.dataManager.ChangeScreenSize(enScreenSize.windowed);
		}else if(buttonName=="CloseOptions"){
			ButtonClickedSound();
			GameManager.Instance.StartOptions.HideOptionsWindow();
		}
	}

	//Generic method called when a screen must perform an action after fade out
	public void FadeFinished(){
		DoActionClicked();
	}

	//Calles when returning from Options or UpgradeWindow
	public void ShowMenu(){
		transform.localPosition=Vector3.zero;
		animation["FadeButtons"].speed=-1f;
		animation["FadeButtons"].time=animation["FadeButtons"].length;
		// This plays the default clip, not the FadeButtons clip named by the lines above it.
		animation.Play();
	}

	//Called to perform action make determined by each button clicked
	void DoActionClicked(){
		// hidden toggles every time, so the same action both opens the window and marks the menu
		// visible again.
		if(actionToDo==enStartMenu.Upgrades){	//Show upgrades
			if(!hidden){
				// Moves the menu 420 pixels past the left edge while the window is open.
				transform.position=Camera.main.ScreenToWorldPoint(new Vector2((-Screen.width/2)-420,Screen.height/2));
				GameManager.Instance.UpgradeMan.ShowUpgradeWindow();
			}
			hidden=!hidden;

		}else if(actionToDo == enStartMenu.Options){	//Show options
			if(!hidden){
				transform.position=Camera.main.ScreenToWorldPoint(new Vector2((-Screen.width/2)-420,Screen.height/2));
				GameManager.Instance.StartOptions.ShowOptionsWindow();
			}
			hidden=!hidden;

		}else if(actionToDo == enStartMenu.Exit){	//Close App
			Application.Quit();

		}else if(actionToDo == enStartMenu.Continue){	//Start the game with new Game action
			timer=0f;
			loadingAction=true;

		}else if(actionToDo==enStartMenu.NewGame){	//Normal difficulty
			menubuttons.transform.localPosition=new Vector3(5000f,0f,0f);
			// A player who has finished no mode skips the difficulty choice and starts on Normal.
			if(GameManager.Instance.dataManager.finishedMode==0){	//Load difficulty
				timer=0f;
				actionToDo=enStartMenu.Normal;
				loadingAction=true;
			}else{
				diffButtons.transform.localPosition=diffButtonPos;
				animation["FadeDiffButtons"].speed=-1f;
				animation["FadeDiffButtons"].time=animation["FadeDiffButtons"].length;
				animation.Play("FadeDiffButtons");
			}
		}else if(actionToDo == enStartMenu.Normal){	//Load difficulty
			timer=0f;
			loadingAction=true;
		}else if(actionToDo==enStartMenu.Hard){	//Load difficulty
			timer=0f;
			loadingAction=true;
		}else if(actionToDo==enStartMenu.Nightmare){	//Load difficulty
			timer=0f;
			loadingAction=true;
		}else if(actionToDo==enStartMenu.Back){	//Return to the initial menu

		}else if(actionToDo==enStartMenu.Credits){	//Show credits
			timer=0f;
			showCredits=true;
			menubuttons.transform.localPosition=new Vector3(5000f,0f,0f);
		}
	}

	//Show the inital menu button
	public void BackToMainMenu(){
		// Called at the end of the difficulty fade; Back restores the menu and a difficulty starts
		// loading.
		if(actionToDo==enStartMenu.Back){
			actionToDo=enStartMenu.None;
			diffButtons=GameObject.Find("DiffButtons");
			diffButtons.transform.localPosition=new Vector3(5000f,0f,0f);	//Return differnce buttons from possition 
			menubuttons.transform.localPosition=menuButtonPos;	//Return initial menu buttons to position
			animation["FadeButtons"].speed=-1f;
			animation["FadeButtons"].time=animation["FadeButtons"].length;
			animation.Play();

		}else if(actionToDo==enStartMenu.Hard){	//Change to hard difficulty
			DoActionClicked();

		}else if(actionToDo==enStartMenu.Normal){	//Change to normal difficulty
			DoActionClicked();

		}else if(actionToDo==enStartMenu.Nightmare){	//Change difficulty to nightmare
			DoActionClicked();
		}
	}

	//UI fader
	void Update () {
		// The texts fade in over timeFading, then the chosen scene loads.
		if(loadingAction){	//New game over
			if(timer < 1f){
				// Advances by the frame time, so the fade lasts timeFading seconds.
				timer+=(Time.deltaTime*1)/timeFading;
				loading.color = Color.Lerp(Color.clear,loadingColor,timer);
				if(actionToDo ==enStartMenu.Continue){	//Show continue story
					story.text=continueStory;
				}else{
					story.text=newGameStory;	//Show new game story
				}
				story.color = Color.Lerp(Color.clear,loadingColor,timer);
			}else{	//Fading finished
				loadingAction=false;
				// Sorting layers are raised so the fade stays on top while the Game scene loads.
				GameObject.Find("Background/EntryScreen").GetComponent<SpriteRenderer>().sortingLayerName="Second";	//Enter level
				loading.renderer.sortingLayerName="AboveAll";
				story.renderer.sortingLayerName="AboveAll";
				if(actionToDo==enStartMenu.Continue){
					// Continue keeps the saved run; new games delete temp data and store mode 1, 2
					// or 3.
					GameManager.Instance.dataManager.Consequences();
					GameManager.Instance.InstantiateGame();
					Application.LoadLevel("Game");
				}else if(actionToDo==enStartMenu.Normal){
					GameManager.Instance.dataManager.DeleteTempData();
					GameManager.Instance.dataManager.SavePlayingMode(1);
					GameManager.Instance.InstantiateGame();
					Application.LoadLevel("Game");
				}else if(actionToDo==enStartMenu.Hard){
					GameManager.Instance.dataManager.DeleteTempData();
					GameManager.Instance.dataManager.SavePlayingMode(2);
					GameManager.Instance.InstantiateGame();
					Application.LoadLevel("Game");
				}else if(actionToDo==enStartMenu.Nightmare){
					GameManager.Instance.dataManager.DeleteTempData();
					GameManager.Instance.dataManager.SavePlayingMode(3);
					GameManager.Instance.InstantiateGame();
					Application.LoadLevel("Game");
				}
			}
		//Show Credits
		}else if(showCredits){
			if(timer < 1f){
				timer+=(Time.deltaTime*1)/timeFading;
				credits.color = Color.Lerp(Color.clear,loadingColor,timer);
				// The collider lets a tap on the credits hide them; see OnMouseDown.
				collider2D.enabled=true;
			}else{
				showCredits=false;
				collider2D.enabled=true;
			}
		//Hide Credits
		}else if(hideCredits){
			if(timer < 1f){
				timer+=(Time.deltaTime*1)/timeFading;
				credits.color = Color.Lerp(loadingColor,Color.clear,timer);
			}else{
				hideCredits=false;
				// Menu buttons come back only once the credits have fully faded out.
				menubuttons.transform.localPosition=menuButtonPos;
				animation["FadeButtons"].speed=-1f;
				animation["FadeButtons"].time=animation["FadeButtons"].length;
				animation.Play();
			}
		}
	}

	//Hide Credits
	void OnMouseDown(){
		// The collider is turned off first so one tap hides the credits only once.
		collider2D.enabled=false;
		showCredits=false;
		actionToDo=enStartMenu.None;
		timer=Mathf.Max(0f,1f-timer);
		hideCredits=true;
	}
}
