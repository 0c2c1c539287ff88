using UnityEngine;

/// <summary>
/// Splash object that fades in the loading text, loads the start screen and survives scene loads
/// until level 0 loads or the player taps.
/// </summary>
public class Background : MonoBehaviour {
	AudioSource attachedAudio;	//Audio to control
	public Color loadColor;	//Color of UI
	public TextMesh loading;	//Loading text
	public TextMesh story;	//Story text

	bool loadingAction;	//Loading string must be written
	float timer,	//Tieme for fading of UI
		  timeFading;	//Time duration for UI fading

	bool waitForTap=false;

	void Start () {
		// The tap collider stays off until level 3 loads, so early clicks do nothing.
		collider2D.enabled=false;

		// Kept across loads so its loading and story texts and its audio stay usable by
		// StartScreenMenu.
		DontDestroyOnLoad(this.gameObject);
		loading=transform.FindChild("Loading").GetComponent<TextMesh>();
		story=transform.FindChild("Story").GetComponent<TextMesh>();

		loadColor=loading.color;	//Store UI color
		loading.color=Color.clear;
		story.color=Color.clear;

		//Put in place text
		loading.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(0f,0f,10f));
		
		//Start UI loading action
		timeFading=0.8f;
		timer=0f;
		loadingAction=true;
	}
	
	void Update () {
		if(loadingAction){
			if(timer < 1f){
				// Timer goes from 0 to 1 over timeFading seconds; with 0.8 and a 0.02 step that is
				// 40 frames.
				timer+=(Time.fixedDeltaTime*1)/timeFading;
				loading.color = Color.Lerp(Color.clear,loadColor,timer);	//Lerp color over time
			}else{
				loadingAction=false;
				Application.LoadLevel("StartScreen");	//Load first scene
			}
		}
	}

	void OnLevelWasLoaded(int level){
		// Only level 3 waits for a tap; level 0 removes this object.
		if(level==3){
			waitForTap=true;
			collider2D.enabled=true;
			transform.FindChild("Loading").GetComponent<TextMesh>().text="Tap to continue";
		}else if(level == 0){
			Destroy(this.gameObject);	//Destroy Background after all loading is ready
		}
	}

	void OnMouseUp(){
		if(waitForTap){
			// Audio is turned off before the object is destroyed.
			GetComponent<AudioSource>().enabled=false;
			GameManager.Instance.GuiMan.AfterTap();
			Destroy(this.gameObject);
		}
	}
}
