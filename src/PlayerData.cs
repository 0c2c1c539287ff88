/*
 * Keeps the player's saved progress and settings in memory and moves them to and from Unity
 * PlayerPrefs, mostly through EncryptedPlayerPrefs. The constructor sets the EncryptedPlayerPrefs
 * keys and then loads the long-lived data: money, score, options, upgrades, modes and audio
 * settings. Several operations first read the instructor flags into fields, wipe all stored prefs
 * with PlayerPrefs.DeleteAll, and then write back only what should survive. A second set of keys
 * holds the state of a run in progress, including hunters, weapon stock, base and Dracula life.
 * LoadTempData reads that state back only when continueOption is 1, and Consequences shrinks saved
 * values when doingBattle is still 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerData  {

	/// <summary>
	/// Persistent player values, loaded in LoadData and written by the Save methods; option and
	/// mute flags are stored as ints, not bools.
	/// </summary>
	public int playerMoney, playerScore, autoRest, autoEquip, showBlood, upgradeHunters, upgradeLife, upgradeWeapons, 
	upgradeLevel, continueOption, finishedMode, playingMode;
	public float musicVolume, sfxVolume;
	public int muteMusic, muteSfx;
	/// <summary>
	/// Filled only by LoadTempData when a saved run can be continued; until then they keep the int
	/// default of 0.
	/// </summary>
	public int baseLife, draculaLife;
	public List<HunterInfo> hunters;
	/// <summary>
	/// Weapon name to count; the constructor adds all five names so later indexer reads of these
	/// names find a key.
	/// </summary>
	public Dictionary<string, int> inventory;
	/// <summary>
	/// Set by SaveFinishedMode: true only when that call raised finishedMode.
	/// </summary>
	public bool finishedModeChanged;
	public int firstUpgrade;
	/// <summary>
	/// Instructor flags, kept in plain PlayerPrefs rather than EncryptedPlayerPrefs; outside this
	/// class they can only be changed through SetInstructorVars.
	/// </summary>
	int firstBattle, townFirstTime, firstQuestOpen, firstCharWinOpen, firstEquip, firstVoc,
	allMonstersPassed,  zombiePassed, skelPassed, deathPassed, vampPassed, lichPassed, dracPassed,
	fgadget, fmarket, fhouse, fhospital, fgrave, ftower, fgunstore;
	public int fullScreen;
	public int firstMusicSave;
	/// <summary>
	/// 1 while a battle is under way; Consequences uses it to penalise a session that ended without
	/// clearing it.
	/// </summary>
	public int doingBattle;


	public PlayerData (){

		hunters = new List<HunterInfo>();
		inventory = new Dictionary<string, int>();
		inventory.Add ("Sniper", 0);
		inventory.Add ("Shotgun", 0);
		inventory.Add ("Sword", 0);
		inventory.Add ("Machinegun", 0);
		inventory.Add ("Handgun", 0);

		//Encrypted Prefs
		EncryptedPlayerPrefs.keys = new string[5];
		// The keys are assigned before LoadData so they are in place for the EncryptedPlayerPrefs
		// reads that follow.
		EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";
		LoadData();
	}

	//Guardamos los datos sobre los huevos a mostrar en Gadget y tutorial
	public void SaveInstructor(){
		// Plain PlayerPrefs keys named after each field, read back under the same names by
		// LoadInstructor.
		PlayerPrefs.SetInt ("firstBattle", firstBattle);
		PlayerPrefs.SetInt ("townFirstTime", townFirstTime);
		PlayerPrefs.SetInt ("firstQuestOpen", firstQuestOpen);
		PlayerPrefs.SetInt ("firstCharWinOpen", firstCharWinOpen);
		PlayerPrefs.SetInt ("firstEquip", firstEquip);
		PlayerPrefs.SetInt ("firstVoc", firstVoc);
		PlayerPrefs.SetInt ("allMonstersPassed", allMonstersPassed);
		PlayerPrefs.SetInt ("zombiePassed", zombiePassed);
		PlayerPrefs.SetInt ("skelPassed", skelPassed);
		PlayerPrefs.SetInt ("deathPassed", deathPassed);
		PlayerPrefs.SetInt ("vampPassed", vampPassed);
		PlayerPrefs.SetInt ("lichPassed", lichPassed);
		PlayerPrefs.SetInt ("dracPassed", dracPassed);
		PlayerPrefs.SetInt ("fgadget", fgadget);
		PlayerPrefs.SetInt ("fmarket", fmarket);
		PlayerPrefs.SetInt ("fhouse", fhouse);
		PlayerPrefs.SetInt ("fhospital", fhospital);
		PlayerPrefs.SetInt ("fgrave", fgrave);
		PlayerPrefs.SetInt ("ftower", ftower);
		PlayerPrefs.SetInt ("fgunstore", fgunstore);
		PlayerPrefs.Save();
	}

	//Cargamos los datos sobre los huevos a mostrar en Gadget y tutorial
	public void LoadInstructor(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so flags never saved read as 0.
		firstBattle = PlayerPrefs.GetInt("firstBattle");
		townFirstTime = PlayerPrefs.GetInt("townFirstTime");
		firstQuestOpen = PlayerPrefs.GetInt("firstQuestOpen");
		firstCharWinOpen = PlayerPrefs.GetInt("firstCharWinOpen");
		firstEquip = PlayerPrefs.GetInt ("firstEquip");
		firstVoc = PlayerPrefs.GetInt ("firstVoc");
		allMonstersPassed = PlayerPrefs.GetInt ("allMonstersPassed");
		zombiePassed = PlayerPrefs.GetInt ("zombiePassed");
		skelPassed = PlayerPrefs.GetInt ("skelPassed");
		deathPassed = PlayerPrefs.GetInt ("deathPassed");
		vampPassed = PlayerPrefs.GetInt ("vampPassed");
		lichPassed = PlayerPrefs.GetInt ("lichPassed");
		dracPassed = PlayerPrefs.GetInt ("dracPassed");
		fgadget = PlayerPrefs.GetInt ("fgadget");
		fmarket = PlayerPrefs.GetInt ("fmarket");
		fhouse = PlayerPrefs.GetInt ("fhouse");
		fhospital = PlayerPrefs.GetInt ("fhospital");
		fgrave = PlayerPrefs.GetInt ("fgrave");
		ftower = PlayerPrefs.GetInt ("ftower");
		fgunstore = PlayerPrefs.GetInt ("fgunstore");
	}
	//Cargamos la info del player (acumulada, no tiene que ver con resultados de batallas concretas)
	private void LoadData(){
		// Stored in plain PlayerPrefs; it reads 0 on a fresh install, which selects the default
		// audio branch.
		firstMusicSave = PlayerPrefs.GetInt("firstMusicSave");
		if(firstMusicSave == 0){
			// First run: both volumes start at 0.5 and both mute flags at 1, and these are written
			// at once so the next launch takes the else branch.
			musicVolume = 0.5f;
			sfxVolume = 0.5f;
			muteMusic = 1;
			muteSfx = 1;
			firstMusicSave = 1;
			PlayerPrefs.SetInt("firstMusicSave", firstMusicSave);
			EncryptedPlayerPrefs.SetFloat("musicV", musicVolume);
			EncryptedPlayerPrefs.SetFloat("sfxV", sfxVolume);
			EncryptedPlayerPrefs.SetInt("muteMusic", muteMusic);
			EncryptedPlayerPrefs.SetInt("muteSfx", muteSfx);
			PlayerPrefs.Save();
		}else{
			musicVolume = EncryptedPlayerPrefs.GetFloat("musicV");
			sfxVolume = EncryptedPlayerPrefs.GetFloat("sfxV");
			muteMusic = EncryptedPlayerPrefs.GetInt("muteMusic");
			muteSfx = EncryptedPlayerPrefs.GetInt("muteSfx");
		}
		playerMoney = EncryptedPlayerPrefs.GetInt("playerMoney");
		playerScore = EncryptedPlayerPrefs.GetInt("playerScore");
		autoRest = EncryptedPlayerPrefs.GetInt("autoRest");
		autoEquip = EncryptedPlayerPrefs.GetInt("autoEquip");
		showBlood = EncryptedPlayerPrefs.GetInt("showBlood");
		upgradeHunters = EncryptedPlayerPrefs.GetInt("upgradeHunters");
		upgradeLife = EncryptedPlayerPrefs.GetInt("upgradeLife");
		upgradeWeapons = EncryptedPlayerPrefs.GetInt("upgradeWeapons");
		upgradeLevel = EncryptedPlayerPrefs.GetInt("upgradeLevel");
		continueOption = EncryptedPlayerPrefs.GetInt("continueOption");
		finishedMode = EncryptedPlayerPrefs.GetInt("finishedMode");
		playingMode = EncryptedPlayerPrefs.GetInt("playingMode");
		firstUpgrade = EncryptedPlayerPrefs.GetInt("firstUpgrade");
		// fullScreen, like firstMusicSave, uses plain PlayerPrefs, matching ChangeScreenSize and
		// SaveData.
		fullScreen = PlayerPrefs.GetInt("fullScreen");
		doingBattle = EncryptedPlayerPrefs.GetInt("doingBattle");
	}

	public void SaveMusic(float mOff, float sOff, int muteM, int muteS){
		// Updates the fields and the stored values together so memory and storage stay in step.
		musicVolume = mOff;
		sfxVolume = sOff;
		muteMusic = muteM;
		muteSfx = muteS;
		EncryptedPlayerPrefs.SetFloat("musicV", musicVolume);
		EncryptedPlayerPrefs.SetFloat("sfxV", sfxVolume);
		EncryptedPlayerPrefs.SetInt("muteMusic", muteMusic);
		EncryptedPlayerPrefs.SetInt("muteSfx", muteSfx);
		PlayerPrefs.Save ();
	}

	//Dinero
	public void SaveMoney(int moneySave){
		playerMoney = moneySave;
		EncryptedPlayerPrefs.SetInt ("playerMoney", playerMoney);
		PlayerPrefs.Save ();
	}

	//Score
	public void SaveScore(int scoreSave){
		playerScore = scoreSave;
		EncryptedPlayerPrefs.SetInt ("playerScore", playerScore);
		PlayerPrefs.Save ();
	}

	//Opciones player
	public void SaveEncryptedPlayerPrefs(int ar, int ae, int sb){
		autoRest = ar;
		autoEquip = ae;
		showBlood = sb;
		EncryptedPlayerPrefs.SetInt ("autoRest", autoRest);
		EncryptedPlayerPrefs.SetInt ("autoEquip", autoEquip);
		EncryptedPlayerPrefs.SetInt ("showBlood", showBlood);
		PlayerPrefs.Save ();
	}

	//Guardamos musica, dinero, score y opciones del player
	public void SavePermaData(){
		EncryptedPlayerPrefs.SetFloat("musicV", musicVolume);
		EncryptedPlayerPrefs.SetFloat("sfxV", sfxVolume);
		EncryptedPlayerPrefs.SetInt("muteMusic", muteMusic);
		EncryptedPlayerPrefs.SetInt("muteSfx", muteSfx);
		EncryptedPlayerPrefs.SetInt("playerMoney", playerMoney);
		EncryptedPlayerPrefs.SetInt("playerScore", playerScore);
		EncryptedPlayerPrefs.SetInt("autoRest", autoRest);
		EncryptedPlayerPrefs.SetInt("autoEquip", autoEquip);
		EncryptedPlayerPrefs.SetInt("showBlood", showBlood);
		PlayerPrefs.Save();
	}

	//Guardamos las mejoras realizadas
	public void SaveUpgrades(int uH, int uLi, int uW, int uLe){
		upgradeHunters = uH;
		upgradeLife = uLi;
		upgradeWeapons = uW;
		upgradeLevel = uLe;

		EncryptedPlayerPrefs.SetInt("upgradeHunters", upgradeHunters);
		EncryptedPlayerPrefs.SetInt("upgradeLife", upgradeLife);
		EncryptedPlayerPrefs.SetInt("upgradeWeapons", upgradeWeapons);
		EncryptedPlayerPrefs.SetInt("upgradeLevel", upgradeLevel);
		PlayerPrefs.Save();
	}

	//Guardamos si continue option es 0 no se puede continuar la partida, 1 quiere decir que se puede continuar la partida.
	public void SaveContinueOption(int cont){
		continueOption = cont;
		EncryptedPlayerPrefs.SetInt ("continueOption", continueOption);
		// Clearing the continue flag also resets playingMode to 0, so a run that cannot be
		// continued leaves no active mode behind.
		if(continueOption == 0){playingMode = 0; EncryptedPlayerPrefs.SetInt("playingMode", playingMode);}
		PlayerPrefs.Save();
	}

	//SAVE ALL
	private void SaveData(){
		EncryptedPlayerPrefs.SetFloat("musicV", musicVolume);
		EncryptedPlayerPrefs.SetFloat("sfxV", sfxVolume);
		EncryptedPlayerPrefs.SetInt("muteMusic", muteMusic);
		EncryptedPlayerPrefs.SetInt("muteSfx", muteSfx);
		EncryptedPlayerPrefs.SetInt("playerMoney", playerMoney);
		EncryptedPlayerPrefs.SetInt("autoRest", autoRest);
		EncryptedPlayerPrefs.SetInt("autoEquip", autoEquip);
		EncryptedPlayerPrefs.SetInt("showBlood", showBlood);
		EncryptedPlayerPrefs.SetInt("upgradeHunters", upgradeHunters);
		EncryptedPlayerPrefs.SetInt("upgradeLife", upgradeLife);
		EncryptedPlayerPrefs.SetInt("upgradeWeapons", upgradeWeapons);
		EncryptedPlayerPrefs.SetInt("upgradeLevel", upgradeLevel);
		EncryptedPlayerPrefs.SetInt("continueOption", continueOption);
		EncryptedPlayerPrefs.SetInt("playingMode", playingMode);
		EncryptedPlayerPrefs.SetInt("finishedMode", finishedMode);
		EncryptedPlayerPrefs.SetInt("firstUpgrade", firstUpgrade);
		PlayerPrefs.SetInt("firstMusicSave", firstMusicSave);
		PlayerPrefs.SetInt("fullScreen", fullScreen);
		EncryptedPlayerPrefs.SetInt ("doingBattle", doingBattle);
		PlayerPrefs.Save();
	}

	//Borramos la info temporal de la partida (usado al dar al boton de back en la escena BattleWin, si continue option es 1 se borraba la info de la partida anterior)
	public void DeleteTempData(){
		// DeleteAll erases the instructor flags too, so they are read into fields first and
		// written back by SaveInstructor afterwards.
		LoadInstructor ();
		PlayerPrefs.DeleteAll ();
		// After SaveData restores the fields, the calls below overwrite continueOption (and so
		// playingMode), score and doingBattle with 0.
		SaveData ();
		SaveContinueOption (0);
		SaveScore (0);
		SaveInstructor ();
		SaveDoingBattle (0);
	}

	//Borra los datos tmp que corresponden con decisiones tomadas durante una partida al empezar una nueva partida
	public void ClearDataForNewGame(){
		// Same sequence as DeleteTempData with the last two saves swapped; they write different
		// keys, so the order does not change the result.
		LoadInstructor ();
		PlayerPrefs.DeleteAll ();
		SaveData ();
		SaveContinueOption (0);
		SaveScore (0);
		SaveDoingBattle (0);
		SaveInstructor ();
	}

	//Guardamos las variables que afectan a las partidas a realizar de manera temporal (hasta que se pierda o se gane la batalla)
	//y ponemos continueOption a 1 para poder continuar la partida.
	public void SaveTmpData(int baseHp, List<HunterInfo> huntersL, Dictionary<string, int> inventoryL, int draculaHp, int tmpScore){
		// Flags are read, prefs wiped and flags restored before the run state is written, so run
		// keys from an earlier run with more hunters do not linger.
		LoadInstructor ();
		PlayerPrefs.DeleteAll ();
		SaveInstructor ();
		// Marks the run as continuable; LoadTempData reads the run keys only when this is 1.
		continueOption = 1;
		EncryptedPlayerPrefs.SetInt("continueOption", continueOption);
		EncryptedPlayerPrefs.SetInt("baseHp", baseHp);
		EncryptedPlayerPrefs.SetInt("huntersNum", huntersL.Count);
		// Each hunter's keys are built from its index, e.g. hunter 2's name goes under
		// "hunter2name"; huntersNum tells the loader how many indices to read.
		for(int i = 0; i < huntersL.Count; i++){
			EncryptedPlayerPrefs.SetString("hunter"+i+"name",huntersL[i].hunterName);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"apMax",huntersL[i].maxAp);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"apCur",huntersL[i].currentAp);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"hpMax",huntersL[i].maxHp);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"hpCur",huntersL[i].currentHp);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"level",huntersL[i].level);
			// Experience is kept as the integer part of exp.x only; the fraction and exp.y are not
			// stored.
			EncryptedPlayerPrefs.SetInt("hunter"+i+"exp",(int)huntersL[i].exp.x);
			EncryptedPlayerPrefs.SetFloat("hunter"+i+"basicDmgx",huntersL[i].basicDamage.x);
			EncryptedPlayerPrefs.SetFloat("hunter"+i+"basicDmgy",huntersL[i].basicDamage.y);
			EncryptedPlayerPrefs.SetString("hunter"+i+"weapon",huntersL[i].weapon.weaponName);
			// The status is stored as its ToString name and handed back to InitializeHunter as a
			// string.
			EncryptedPlayerPrefs.SetString("hunter"+i+"status",huntersL[i].status.ToString ());
			EncryptedPlayerPrefs.SetInt("hunter"+i+"onVocationx",(int)huntersL[i].onVocation.x);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"onVocationy",(int)huntersL[i].onVocation.y);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"reward",huntersL[i].reward);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"uniqueInt",huntersL[i].unique);
			EncryptedPlayerPrefs.SetInt("hunter"+i+"voice",huntersL[i].voice);
		}
		// The dictionary indexer throws KeyNotFoundException if inventoryL lacks any of the five
		// names.
		EncryptedPlayerPrefs.SetInt("machinegun",inventoryL["Machinegun"]);
		EncryptedPlayerPrefs.SetInt("shotgun",inventoryL["Shotgun"]);
		EncryptedPlayerPrefs.SetInt("handgun",inventoryL["Handgun"]);
		EncryptedPlayerPrefs.SetInt("sniper",inventoryL["Sniper"]);
		EncryptedPlayerPrefs.SetInt("sword",inventoryL["Sword"]);
		EncryptedPlayerPrefs.SetInt("draculaHp",draculaHp);
		// The run's score replaces playerScore both in memory and in storage.
		playerScore = tmpScore;
		EncryptedPlayerPrefs.SetInt("playerScore",playerScore);
		PlayerPrefs.Save();
	}

	public void LoadTempData(){
		// With continueOption at any other value the method does nothing, leaving hunters,
		// inventory and the life fields as they were.
		if(continueOption == 1){
			baseLife = EncryptedPlayerPrefs.GetInt("baseHp");
			// A missing count reads as 0, giving an empty hunter list.
			int hunterNum = EncryptedPlayerPrefs.GetInt("huntersNum");
			// A fresh list replaces the old one, so hunters added earlier in this session are
			// dropped rather than duplicated.
			hunters = new List<HunterInfo>();
			for(int i = 0; i < hunterNum; i++){
				HunterInfo hiData = new HunterInfo();
				string hName = EncryptedPlayerPrefs.GetString("hunter"+i+"name");
				int hApMax = EncryptedPlayerPrefs.GetInt("hunter"+i+"apMax");
				int hApCur = EncryptedPlayerPrefs.GetInt("hunter"+i+"apCur");
				int hHpMax = EncryptedPlayerPrefs.GetInt("hunter"+i+"hpMax");
				int hHpCur = EncryptedPlayerPrefs.GetInt("hunter"+i+"hpCur");
				int hLvl = EncryptedPlayerPrefs.GetInt("hunter"+i+"level");
				string hWp = EncryptedPlayerPrefs.GetString("hunter"+i+"weapon");
				int hExp = EncryptedPlayerPrefs.GetInt("hunter"+i+"exp");
				Vector2 hDmg = new Vector2(EncryptedPlayerPrefs.GetFloat("hunter"+i+"basicDmgx"),EncryptedPlayerPrefs.GetFloat("hunter"+i+"basicDmgy"));
				// Defaults are given here for status ("Resting") and vocation (0, 5), used when
				// those keys are absent.
				string hStatus = EncryptedPlayerPrefs.GetString("hunter"+i+"status", "Resting");
				Vector2 hVoc = new Vector2(EncryptedPlayerPrefs.GetInt("hunter"+i+"onVocationx",0),EncryptedPlayerPrefs.GetInt("hunter"+i+"onVocationy",5));
				int hReward = EncryptedPlayerPrefs.GetInt("hunter"+i+"reward");
				int hUnique = EncryptedPlayerPrefs.GetInt("hunter"+i+"uniqueInt");
				int hVoice =  EncryptedPlayerPrefs.GetInt("hunter"+i+"voice");
				// Values are read in save order but passed by position, so this argument order
				// must match InitializeHunter's parameters.
				hiData.InitializeHunter (hName, hApMax, hApCur, hHpMax, hHpCur, hLvl, hWp, hExp, 
				                         hDmg, hStatus, hVoc, hReward, hUnique, hVoice);
				hunters.Add (hiData);
			}
			// The indexer assigns or adds, so this works whether or not the key already exists.
			inventory ["Machinegun"] = EncryptedPlayerPrefs.GetInt("machinegun");
			inventory ["Shotgun"] =  EncryptedPlayerPrefs.GetInt("shotgun");
			inventory ["Handgun"] =  EncryptedPlayerPrefs.GetInt("handgun");
			inventory ["Sniper"] =  EncryptedPlayerPrefs.GetInt("sniper");
			inventory ["Sword"] =  EncryptedPlayerPrefs.GetInt("sword");
			draculaLife = EncryptedPlayerPrefs.GetInt("draculaHp");
		}
	}


	/// <summary>
	/// mOff and sOff are int flags and go into the mute fields; the volume floats are not changed
	/// here.
	/// </summary>
	public void SaveInGameData(int scoreSave, int moneySave, int sb, int ar, int ae, int mOff, int sOff){
		playerScore = scoreSave;
		playerMoney = moneySave;
		showBlood = sb;
		autoRest = ar;
		autoEquip = ae;
		muteMusic = mOff;
		muteSfx = sOff;
		// SaveData then persists the fields it covers and flushes PlayerPrefs.
		SaveData ();
	}

	public void SavePlayingMode(int mode){
		playingMode = mode;
		EncryptedPlayerPrefs.SetInt("playingMode", playingMode);
		PlayerPrefs.Save ();
	}

	public void SaveFinishedMode(){
		// finishedMode only ever rises: with finishedMode 1 and playingMode 2 it becomes 2 and the
		// flag is true; with playingMode 1 or lower nothing is written and the flag is false.
		if (finishedMode < playingMode) {
			finishedModeChanged = true;
			finishedMode = playingMode;
			EncryptedPlayerPrefs.SetInt ("finishedMode", finishedMode);
			PlayerPrefs.Save ();
		} else {
			finishedModeChanged = false;
		}
	}

	public void ExplainUpgrades(){
		// Stored as 1 and read back by LoadData, so callers can check firstUpgrade to avoid
		// repeating the explanation.
		firstUpgrade = 1;
		EncryptedPlayerPrefs.SetInt ("firstUpgrade", firstUpgrade);
		PlayerPrefs.Save ();
	}

	public void SetInstructorVars(int fB, int tFT, int fQO, int fCWO, int fE, int fV, int aMP, int zP, 
	                              int sP, int dP, int vP, int lP, int dracP, int fG, int fM, int fH, 
	                              int fHos, int fGr, int fT, int fGuns){
		// Assigns by name, not by parameter position, then persists all twenty flags at once
		// through SaveInstructor.
		firstBattle=fB; townFirstTime=tFT; firstQuestOpen=fQO; firstCharWinOpen=fCWO; firstEquip=fE;
		firstVoc=fV; allMonstersPassed=aMP; zombiePassed=zP; skelPassed=sP; dracPassed=dracP;
		vampPassed=vP; lichPassed=lP; deathPassed=dP; fgadget=fG; fmarket=fM; fhouse=fH; fhospital=fHos;
		fgrave=fGr; ftower=fT; fgunstore=fGuns;

		SaveInstructor ();
	}

	public void ChangeScreenSize(int size){
		// Nothing happens when the size is unchanged; otherwise the new value is saved before the
		// "SetCamera" scene is loaded by name.
		if (fullScreen != size) {
			fullScreen = size;
			PlayerPrefs.SetInt ("fullScreen", fullScreen);
			PlayerPrefs.Save ();
			Application.LoadLevel ("SetCamera");
		}
	}

	public void SaveDoingBattle(int value){
		// Writes at once so the flag survives an abrupt exit and Consequences can see it on the
		// next check.
		doingBattle = value;
		EncryptedPlayerPrefs.SetInt ("doingBattle", doingBattle);
		PlayerPrefs.Save ();
	}

	/*Dar una penalización al jugador por haber perdido su sesión. (Pérdida del 15% del crédito, del score y del 15% de la vida de 
	las bases.)*/
	public void Consequences(){
		// Acts only when a battle was marked as running; clearing the flag below means the penalty
		// is applied once per flagged session.
		if(doingBattle == 1){
			//Hay que aplicar las penalizaciones necesarias.
			//15% de credito y score y 15% de vida de las bases.
			playerMoney = Mathf.RoundToInt(playerMoney*0.85f);
			playerScore = Mathf.RoundToInt (playerScore*0.85f);
			EncryptedPlayerPrefs.SetInt ("playerMoney", playerMoney);
			EncryptedPlayerPrefs.SetInt ("playerScore", playerScore);
			// The base life is taken from the stored run key, not from baseLife, and written back
			// the same way: a stored 200 becomes 170.
			int bHp = Mathf.RoundToInt(EncryptedPlayerPrefs.GetInt("baseHp")*0.85f);
			EncryptedPlayerPrefs.SetInt("baseHp",bHp);
			doingBattle = 0;
			EncryptedPlayerPrefs.SetInt("doingBattle",doingBattle);
			PlayerPrefs.Save();
			
		}
	}

}
