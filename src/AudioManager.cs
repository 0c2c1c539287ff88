using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages audio in game
/// Has all music and sound effects as AudioClips
/// </summary>
public class AudioManager : MonoBehaviour {

	public AudioSource music;		//Audio component to play music
	public AudioSource soundFx;		//Audio component to play sound effects
	public AudioSource voices;		//Audio component to play voices

	//Music pieces
	private AudioClip battleMusic;
	private AudioClip menuMusic1;
	private AudioClip menuMusic2;
	private AudioClip battleIntro;
	private AudioClip winMusic;
	private AudioClip lostMusic;
	private AudioClip draculaTheme;
	private AudioClip victory;

	//Sound effects
	private AudioClip machinegun;
	private AudioClip handgun;
	private AudioClip shotgun;
	private AudioClip sniper;
	private AudioClip sword;
	private AudioClip crossbow;

	private AudioClip lich;
	private AudioClip skeleton;
	private AudioClip vampire;
	private AudioClip zombie;
	private AudioClip deathKnight;

	private AudioClip hospital;
	private AudioClip graveyard;
	private AudioClip house;
	private AudioClip gunstore;
	private AudioClip gadgetstore;
	private AudioClip tower;
    private AudioClip market;

	private AudioClip allyDeath;
	private AudioClip enemyDeath;

	private AudioClip attackBase;
	private AudioClip notificationSound;
	private AudioClip buttonSound;
	private AudioClip openWindowSound;
	private AudioClip completeQuest;
	private AudioClip moveFlag;
	private AudioClip powerUpSound;
	
	private AudioClip laughDracula1;
	private AudioClip laughDracula2;

	//Variables
	public bool battle;
	public int mute;
	public int muteFx;
	public float musicV;
	public float sfxV;

	//Voices
	private List<AudioClip> normalVoices;
	private List<AudioClip> draculaVoices;
	private bool unableToSpeak;



	// Use this for initialization
	void Awake () {
	
		// Registers this manager with the game manager before anything else in Awake, so other
		// objects can reach it as Dj from their own Start.
		GameManager.Instance.Dj = this;
		music = Camera.main.GetComponent<AudioSource>();		//Get music AudioSource
		soundFx = transform.gameObject.AddComponent<AudioSource>();		//Add sound effects AudioSource
		// Voices play on a child object named "Voices", so this prefab must keep that child and
		// its AudioSource.
		voices = transform.FindChild("Voices").GetComponent<AudioSource>();
		musicV = GameManager.Instance.dataManager.musicVolume;
        sfxV = GameManager.Instance.dataManager.sfxVolume;
        mute = GameManager.Instance.dataManager.muteMusic;
        muteFx = GameManager.Instance.dataManager.muteSfx;

		//Check for music and sound volume
		//Mute, set music and sfx volume to zero
		if (mute == 0)
			music.volume = 0;
		//Unmute, set music and sfx volume to the value before the mute
		else
			music.volume = musicV;
		// Sound effects and voices share one mute flag and one volume, so they are always muted or
		// restored together.
		if (muteFx == 0){			//Check both for sfx or voices
			soundFx.volume = 0;
			voices.volume = 0;
		}
		//Unmute, set music and sfx volume to the value before the mute
		else{
			soundFx.volume = sfxV;
			voices.volume = sfxV;
		}
	}

	/// <summary>
	/// Clips are loaded here rather than in Awake, so a play method called before this Start runs
	/// has a null clip to work with.
	/// </summary>
	void Start(){

		battleMusic = (AudioClip) Resources.Load("Music/BattleMusic");		//Get the soundtrack for the battle scene
		battleIntro = (AudioClip) Resources.Load("Music/BattleIntro");			//Get the intro for the battle scene soundtrack
		menuMusic1 = (AudioClip) Resources.Load("Music/MenuMusic1");			//Get the soundtrack for the main menu scene
        menuMusic2 = (AudioClip) Resources.Load("Music/MenuMusic2");            //Get the second version for the main menu soundtrack
		winMusic = (AudioClip) Resources.Load("Music/WinMusic");
		lostMusic = (AudioClip) Resources.Load("Music/LostMusic");
		draculaTheme = (AudioClip) Resources.Load("Music/DraculaTheme");
		victory = (AudioClip) Resources.Load("Music/VictoryTheme");

		//Sound effects clips
		machinegun = (AudioClip) Resources.Load("SoundFx/machinegun");
		handgun = (AudioClip) Resources.Load("SoundFx/handgun");
		sniper = (AudioClip) Resources.Load("SoundFx/sniper");
		sword = (AudioClip) Resources.Load("SoundFx/sword");
		shotgun = (AudioClip) Resources.Load("SoundFx/shotgun");
		crossbow = (AudioClip) Resources.Load("SoundFx/crossbow");
		lich = (AudioClip) Resources.Load("SoundFx/lich");
		skeleton = (AudioClip) Resources.Load("SoundFx/skeleton");
		vampire = (AudioClip) Resources.Load("SoundFx/vampire");
		zombie = (AudioClip) Resources.Load("SoundFx/zombie");
		deathKnight = (AudioClip) Resources.Load("SoundFx/deathKnight");
		allyDeath = (AudioClip) Resources.Load("SoundFx/Deaths/playerdeath");
		enemyDeath = (AudioClip) Resources.Load("SoundFx/Deaths/enemyDeath");
		tower = (AudioClip) Resources.Load("SoundFx/Buildings/tower");
        hospital = (AudioClip) Resources.Load("SoundFx/Buildings/hospital");
        graveyard = (AudioClip) Resources.Load("SoundFx/Buildings/graveyard");
        house = (AudioClip) Resources.Load("SoundFx/Buildings/house");
        gunstore = (AudioClip) Resources.Load("SoundFx/Buildings/gunstore");
        gadgetstore = (AudioClip) Resources.Load("SoundFx/Buildings/gadgetstore");
        market = (AudioClip) Resources.Load("SoundFx/Buildings/market");
		notificationSound = (AudioClip) Resources.Load("SoundFx/Misc/notification");
		buttonSound = (AudioClip) Resources.Load("SoundFx/Misc/clickButton");
		openWindowSound = (AudioClip) Resources.Load("SoundFx/Misc/openWindow");
		attackBase = (AudioClip) Resources.Load("SoundFx/Deaths/enemyPass");
		completeQuest = (AudioClip) Resources.Load("SoundFx/Misc/quest1");
		moveFlag = (AudioClip) Resources.Load("SoundFx/Misc/flag1");
		powerUpSound = (AudioClip) Resources.Load("SoundFx/Misc/PowerUp");
		laughDracula1 = (AudioClip) Resources.Load("SoundFx/Misc/Laugh1");
		laughDracula2 = (AudioClip) Resources.Load("SoundFx/Misc/Laugh2");


		//Load normal voices
		normalVoices = new List<AudioClip>();
		// Builds six clips per speaker, in the order lines 1 to 5, then Death. Hunters 1 to 6 fill
		// indexes 0 to 35.
		for (int i = 1; i <= 6; i++){
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/1"));
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/2"));
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/3"));
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/4"));
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/5"));
			normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Hunter"+i+"/Death"));
		}
		
		// Dylan takes speaker slot 6 (indexes 36 to 41) and Razor slot 7 (indexes 42 to 47).
		// HunterNormalVoice relies on this order.
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/1"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/2"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/3"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/4"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/5"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dylan/Death"));
		
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/1"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/2"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/3"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/4"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/5"));
		normalVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Razor/Death"));
		
		//Load dracula voices
		draculaVoices = new List<AudioClip>();
		// Uses the same six-clip layout as the hunters, so index 5 is the death line.
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/1"));
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/2"));
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/3"));
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/4"));
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/5"));
		draculaVoices.Add((AudioClip) Resources.Load("SoundFx/Voices/Dracula/Death"));

	}
	
	public void PlayMenuMusic(){
		
		music.clip = menuMusic1;
		music.Play();
	}
	
	public void PlayTownMusic(){
		
		music.clip = menuMusic2;
		music.Play();
	}

	/// <summary>
	/// Adds intro music to the battle soundtrack, then plays battle music
	/// </summary>
	public void PlayBattleMusic(bool draculaComing){

		// Battle music is scheduled on the DSP clock to follow the intro, which plays at once as a
		// one-shot on the same source.
		if (!draculaComing)
		{
			music.Stop();
			music.clip = battleMusic;
			
			//Set the time for the battle music to start playing, after intro is over
			music.PlayScheduled(AudioSettings.dspTime + battleIntro.length-0.08f);
			music.PlayOneShot(battleIntro);
		}
		else {
			//Dracula is coming, change track
			music.Stop();
			music.clip = draculaTheme;
			music.PlayOneShot(draculaTheme);
			DraculaVoice(false);
		}
	}

    /// <summary>
    /// Play proper open building sound
    /// </summary>
    /// <param name="buildingType">buildingType according to the enum enBuilding</param>
    public void OpenBuildingSound(enBuilding buildingType){

        switch(buildingType){

            case enBuilding.tower:
                soundFx.PlayOneShot(tower, 1);
                break;
            
            case enBuilding.gadgetstore:
                soundFx.PlayOneShot(gadgetstore, 1);
                break;
            
            case enBuilding.graveyard:
                soundFx.PlayOneShot(graveyard, 1);
                break;
            
            case enBuilding.gunstore:
                soundFx.PlayOneShot(gunstore, 1);
                break;
            
            case enBuilding.hospital:
                soundFx.PlayOneShot(hospital, 1);
                break;
            
            case enBuilding.house:
                soundFx.PlayOneShot(house, 1);
                break;
            
            case enBuilding.market:
                soundFx.PlayOneShot(market, 1);
                break;
        }
    }

    /// <summary>
    /// Called when a creature dies
    /// Set to whether the monster died or your creature
    /// According to that, a different sound is played
    /// </summary>
    /// <param name="monsterDies">Will be true when a monster dies</param>
	public void PlayDeathSound(bool monsterDies){

		// While sounds are disabled, death sounds are skipped rather than queued.
		if (!unableToSpeak){
			//if monster dies, set enemy sound
			if (monsterDies)
				soundFx.PlayOneShot(enemyDeath, 1);
			//if your creature, set ally sound
			else
				soundFx.PlayOneShot(allyDeath, 1);
		}
		
	}
	
	/// <summary>
	/// Plays sound of specific hit on a monsters body
	/// </summary>
	/// <param name="creatureName">Name of the creature, will be same as Sprite name</param>
	public void PlayHitSound(string creatureName){
		
		if (!unableToSpeak){
			//Sort between normal units attacks and bosses attacks
			switch(creatureName){
			//NORMAL UNITS
			case "Handgun":

				// The random pitch stays on the soundFx source, so later one-shots on it, such as
				// crossbow or building sounds, play at the last pitch chosen here.
				soundFx.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				soundFx.PlayOneShot(handgun, 1);
				break;
			case "Shotgun":

				soundFx.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				soundFx.PlayOneShot(shotgun, 1);
				break;
			case "Machinegun":

				soundFx.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				soundFx.PlayOneShot(machinegun, 1);
				break;
			case "Sniper":

				soundFx.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				soundFx.PlayOneShot(sniper, 1);
				break;
			case "Sword":

				soundFx.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
				soundFx.PlayOneShot(sword, 1);
				break;
			case "Crossbow":

				soundFx.PlayOneShot(crossbow, 1);
				break;
				
			//BOSSES
			case "Razor":
				
				// Razor reuses the sword hit, and Dracula reuses the skeleton hit.
				soundFx.PlayOneShot(sword, 1);
				break;
				
			//MONSTERS
			case "Vampire":

				soundFx.PlayOneShot(vampire, 1);
				break;
			case "Zombie":

				soundFx.PlayOneShot(zombie, 1);
				break;
			case "Skeleton":

				soundFx.PlayOneShot(skeleton, 1);
				break;
			case "DeathKnight":

				soundFx.PlayOneShot(deathKnight, 1);
				break;
			case "Lich":

				soundFx.PlayOneShot(lich, 1);
				break;

			case "Dracula":

				soundFx.PlayOneShot(skeleton, 1);
				break;
			}
		}
	}
	
	/// <summary>
	/// Changes to the exit music, depending on whether you won or lost
	/// </summary>
	/// <param name="won">Determines if you won or lost</param>
	public void EndBattleMusic(bool won){

		// Stops the looping track so the end clip plays alone. The end clip is a one-shot and does
		// not loop.
		music.Stop();

		if (won)
			music.PlayOneShot(winMusic, 1);
		else 
			music.PlayOneShot(lostMusic, 1);
	}
	
	public void VictoryMusic(){
		
		music.Stop();
		music.PlayOneShot(victory, 1);
	}
	
	/// <summary>
	/// Toggles music only. It follows the same 0 = muted rule as Awake and restores musicV when
	/// unmuting.
	/// </summary>
	public void MuteMusic(){
		
		if (mute != 0){
			mute = 0;
			music.volume = 0;
		}
		else{
			mute = 1;
			music.volume = musicV;
		}
	}

	/// <summary>
	/// Toggles sound effects and voices together. Unmuting restores sfxV, the value loaded in
	/// Awake.
	/// </summary>
	public void MuteSoundFx(){
		
		if (muteFx == 0){
			muteFx = 1;
			soundFx.volume = sfxV;
			voices.volume = sfxV;
		}
		else{
			muteFx = 0;
			soundFx.volume = 0;
			voices.volume = 0;
		}
	}
	
	public void PlayNotifSound(){
		
		soundFx.PlayOneShot(notificationSound, 1);
	}

	/// <summary>
	/// Plays the sound whenever a monster attacks the player base
	/// </summary>
	public void AttackBaseSound(){
		
		if (!unableToSpeak){
			soundFx.PlayOneShot(attackBase, 1);
		}
	}
	
	public void MoveFlagSound(){
		
		if (!unableToSpeak){
			soundFx.PlayOneShot(moveFlag, 1);
		}
	}
	
	public void QuestEndSound(){
		
		soundFx.PlayOneShot(completeQuest, 1);
	}

	/// <summary>
	/// Plays the sound of a pressed button
	/// </summary>
	public void ButtonSound(){
		
		if (!unableToSpeak){
			soundFx.PlayOneShot(buttonSound, 1);
		}
	}

	/// <summary>
	/// General open window sound, will play when anything is opening
	/// </summary>
	public void OpenWindowSound(){
	
		if (!unableToSpeak){
			soundFx.PlayOneShot(openWindowSound, 1);
		}
	}
	
	/// <summary>
	/// Play PowerUp sound
	/// </summary>
	public void UsePowerUp(){
		
		if (!unableToSpeak){
			soundFx.PlayOneShot(powerUpSound, 1);
		}
	}
	
	/// <summary>
	/// Plays one of two random laughing sounds
	/// </summary>
	public void DraculaLaugh(){
		
		if (!unableToSpeak){
			// The integer Range excludes its upper bound, so this picks 0 or 1 with equal chance.
			int random = UnityEngine.Random.Range(0, 2);
			
			if (random == 0)
				soundFx.PlayOneShot(laughDracula1, 1);
			else
				soundFx.PlayOneShot(laughDracula2, 1);
		}
	}
	
	/// <summary>
	/// Play random sound of dracula choosen from the list of sounds
	/// </summary>
	/// <param name="dead">If true, Dracula dies and his death voice gets played</param>
	public void DraculaVoice(bool dead){
		
		if (!unableToSpeak){
			if (dead){
				// Index 5 is the death line in the six-clip layout.
				voices.PlayOneShot(draculaVoices[5], 1);
			}
			else {
				// The integer Range yields 0 to 4, so a live line never picks the death clip at
				// index 5.
				int random = UnityEngine.Random.Range(0, 5);	
				voices.PlayOneShot(draculaVoices[random], 1);
			}
		}
	}
	
	/// <summary>
	/// hunterVoice picks a six-clip speaker group: 0 to 5 are hunters, 6 is Dylan, 7 is Razor.
	/// Values outside 0 to 7 index outside the list. For example, hunterVoice 2 with dead set gives
	/// index 2*6+5 = 17, and a live line gives an index from 12 to 16.
	/// </summary>
	public void HunterNormalVoice(int hunterVoice, bool dead){
		
		if (!unableToSpeak){
			if (dead){
				voices.PlayOneShot(normalVoices[hunterVoice*6+5], 1);
			}
			else {
				// The integer Range excludes its upper bound, so a live line stays within indexes
				// 0 to 4 of the speaker group and never reaches the death clip.
				int random = UnityEngine.Random.Range(0, 5);	
				voices.PlayOneShot(normalVoices[hunterVoice*6+random], 1);
			}
		}
	}

	/// <summary>
	/// Function to disable sounds inside animation event
	/// It gets disabled when you are not sure whether the soundFx will be heard
	/// </summary>
	public void DisableSounds(){

		// The flag is set before the sources are disabled and cleared only after they are enabled
		// again. This way the guarded methods skip playing for the whole time a source is off.
		unableToSpeak = true;
		soundFx.enabled = false;
		voices.enabled = false;
	}

	/// <summary>
	/// Function to reenable sounds in animation event
	/// </summary>
	public void EnableSounds(){
		
		// This re-enables the sources first and clears the flag last, the reverse order of
		// DisableSounds.
		soundFx.enabled = true;
		voices.enabled = true;
		unableToSpeak = false;
	}
}
