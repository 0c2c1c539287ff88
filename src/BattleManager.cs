using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class BattleManager : MonoBehaviour {

	public Transform TileMan;
	public GameObject monster;
	public GameObject enemiesParent;
	public GameObject huntersParent;

	public Dictionary<Vector2, BattleTile> battleTiles;
	public List<BattleTile> tileList;

	private int deadEnemies = 0;
	private int numOfEnemies = 0;
	private int testEnemiesInGame = 0;
	public int enemiesAttackedBase = 0;
	public int huntersMoved = 0;
	//number of hunters currently in the battle
	private int huntersInBattle = 0;

	//this array contains all the enemies that are in the battle in the current tile
	private List<Enemy> enemiesInBattle;
	public List<HunterInfo> huntersInfoInBattle;
	public List<Hunter> huntersFighting;

	//Dictionary for Animator controller of each hunter in the battle
	public Dictionary<string, RuntimeAnimatorController> animatorList;
	private BattleList battleHList;
	public Consumables SalesMan;

	private List<BattleTile> highlightedTiles;
	private List<BattleTile> stepLightedTiles;

	public bool deadDracula = false;
	private bool draculaOn = false;

	//Battle Particles
	public GameObject hunterDeathPref;
	public GameObject hunterHealPref;
	public GameObject hunterBloodPref;
	public GameObject hunterLichHit;

	//Time Management
	public float battleTime = 1;
	public bool ableToChangeTime = false;
	public OptionsPopUpButton fastforward;

	void Awake() {


		GameManager.Instance.Commander = this;
		
		
		//Time Management
		battleTime = 1;
		ableToChangeTime = false;
		
		TileMan = GameObject.Find("Tiles").transform;
		
		
		//generates the grid and all material related to the battle field
		CreateGrid();

		
		// parent badies are placed on
		huntersParent = GameObject.Find("Hunters");
		// parent enemies are placed on
		enemiesParent = GameObject.Find("Enemies");


		//initalize the list that contains all the enemies that are in the battle in the current temp array list
		enemiesInBattle = new List<Enemy>();
		
		//creates a list of the available hunters that are able to battle
		huntersInfoInBattle = new List<HunterInfo>();
		
		//dictionary of animator controller to assign to every hunter
		animatorList = new Dictionary<string, RuntimeAnimatorController>();
		MakeAnimatorConList();
		
		battleHList = GameObject.Find("Panel/BattleList").GetComponent<BattleList>();
		
		huntersFighting = new List<Hunter>();
		
		SalesMan = GameObject.Find("Consumables").GetComponent<Consumables>();
		
		//initializing the hightedTiles array in which there are the tiles hightlighted
		highlightedTiles = new List<BattleTile>();
		stepLightedTiles = new List<BattleTile>();
		
		// Loading Battle Particles
		hunterDeathPref = Resources.Load( "Death/AllyDeath") as GameObject;	
		hunterHealPref = Resources.Load( "Effects/HealAura") as GameObject;
		hunterBloodPref = Resources.Load("Hits/HunterBlood") as GameObject;
		hunterLichHit = Resources.Load("Hits/LichHit") as GameObject;
	}

	/// <summary>
	/// Builds battleTiles keyed by (line, column); every child of TileMan must carry a BattleTile,
	/// or the coordinate assignment throws.
	/// </summary>
	void CreateGrid() //1-9 lines, 1-13 columns
	{
		
		//holds the current temp tile		
		BattleTile tmpTile=null;
		
		//holds the coordinates of the current tile
		battleTiles = new Dictionary<Vector2, BattleTile>();
		int currentLine = 1;
		int currentColumnt = 1;
		
		// Coordinates follow child order under TileMan, 13 tiles per line, so the child order must
		// match the visual layout; a missing or extra child shifts every later tile to the wrong
		// coordinates.
		foreach(Transform child in TileMan) {
			tmpTile = child.GetComponent<BattleTile>();			
			tmpTile.mCords = new Vector2(currentLine, currentColumnt);
			// Add throws on a duplicate key, which only happens if the line counter wraps onto
			// coordinates already used.
			battleTiles.Add(tmpTile.mCords, tmpTile);
			
			// Columns 10 to 13 get a "9" inserted before the column number in the object name, so
			// tile (2,11) is named "2,911"; only the name changes, the dictionary key stays
			// (2,11).
			if(currentColumnt==10 ||currentColumnt==11 ||currentColumnt==12 ||currentColumnt==13)
			{	
				child.name = currentLine.ToString()+",9"+currentColumnt.ToString();
			}
			else
			{
				child.name = currentLine.ToString()+","+currentColumnt.ToString();
			}
			currentColumnt++;
			
			//disable collider on the last columns since enemies are not supposed to appear there visually
			if( currentColumnt>10 ) 
			{
				tmpTile.collider2D.enabled = false;
			}
			if(currentColumnt==14) 
			{
				currentLine++;
				currentColumnt=1;
			}
			
			
		}

	
		// Called after the names change, so the NGUI grid lays the tiles out with their new names.
		TileMan.GetComponent<UIGrid>().Reposition();
	}
	
	
	public void InitilizeBattle() {
		
		//This is where we start the battle
		//It is necessary to initialize once, not every time the scene loads!
		
		//here we get the rest of the available hunter list
		GameManager.Instance.dataManager.SaveDoingBattle(1);
		foreach(HunterInfo info in GameManager.Instance.Player.hunters)
		{
			if(info.status==enStatus.Available && info.currentAp>=2 )
			{
				huntersInfoInBattle.Add(info);
			}
		}
		
		//create the list of the battle
		battleHList.InitializeList();
		
		//Spawn Enemies
		int currentZone = GameManager.Instance.Player.lastClickedZone; //Zone [0-4]

		
		// Zone 0 gives 3 enemies and zone 4 gives 7, before any boss is added.
		numOfEnemies = 3 + currentZone;
		
		//spawning enemies into battle *******************************************************
		
		int line = 0;
		GameObject tmpBody = null;
		Enemy tmpEnemy = null;
		
		//For the Zone Record
		string monsterList = string.Empty;
		int monsterPassed = 0;
		
		for(int i = 1 ; i <= numOfEnemies; i++)
		{
			//Randomize Line to spawn
			line = UnityEngine.Random.Range(1,6); // Lane [1-5]
			
			// Instantiate enemy in scene			
			tmpBody = (GameObject)Instantiate(monster);
			tmpBody.transform.parent = enemiesParent.transform;
			tmpEnemy = tmpBody.transform.FindChild("Body").GetComponent<Enemy>();
			
			
			//Randomize the location 
			tmpBody.transform.position = AddInLane(line);
			
			//Randomize Monster Type
			monsterPassed = DefineMonsterType(currentZone);
			// Each type is appended as digits with no separator, so three monsters of types 0, 1,
			// 2 give the string "012".
			monsterList += monsterPassed.ToString();
			
			tmpEnemy.InitializeEnemy(monsterPassed, line, currentZone);
			
			enemiesInBattle.Add(tmpEnemy);
		}
		
		GameManager.Instance.OurInstructor.monstersPassing = monsterList;
		
		//Adding Dracula
		if(draculaOn)
		{
			// Appending the int 5 adds the character '5' to the record string, matching the type
			// passed to InitializeEnemy below.
			GameManager.Instance.OurInstructor.monstersPassing += 5;
			
			// numOfEnemies is raised before the wave starts so that StartEnemyWave also marches
			// the boss and the clear check counts it.
			numOfEnemies++;
			line = UnityEngine.Random.Range(1,6); // Lane [1-5]
			
			tmpBody = (GameObject)Instantiate(monster);
			tmpBody.transform.parent = enemiesParent.transform;
			tmpEnemy = tmpBody.transform.FindChild("Body").GetComponent<Enemy>();
				
			tmpBody.transform.position = AddInLane(line);
			
			tmpEnemy.InitializeEnemy(5, line, currentZone);
			enemiesInBattle.Add(tmpEnemy);
		}
		
		//Start the Wave!
		StartCoroutine("StartEnemyWave");
		
		// Update the consumables menu with Player Resources
		SalesMan.ToggleConsumables();
		SalesMan.EnableConsumables();
		
		ableToChangeTime = true;
		
	}
	
	//Dracula will now come in battle 10% more each time you kill him. At level 0 he will come 10% of the time and at level 10 he will always come.
	public bool IsDraculaComing() {
		int vChances = GameManager.Instance.Player.GetDraculaChance();
		// Range(0,101) gives 0 to 100, so a chance of 0 never spawns the boss and a chance of 101
		// or more always does; a chance of 100 misses only on a roll of 100.
		draculaOn = UnityEngine.Random.Range(0, 101) < vChances;
			
		return draculaOn;
	}
	
	/// <summary>
	/// Types are returned by zone: zone 1 gives only 0, zone 2 gives 0 or 1, zone 3 gives 0 to 2,
	/// zone 4 gives 1 to 3, and zone 5 and up, or any zone below 1 including 0, gives 2 to 4.
	/// Integer Range excludes its upper bound throughout.
	/// </summary>
	int DefineMonsterType(int zoneToSpawn) {
		int i = UnityEngine.Random.Range(0,101);
		if(zoneToSpawn == 1) {
			// Lane 1 has common zombies
			return 0;
		}else if(zoneToSpawn == 2) {
		// Lane 2 zombies, vampires and dkts
			return UnityEngine.Random.Range(0,2);
		}else if(zoneToSpawn == 3) {
		// Lane 3 zombies, vampires, lich and dkt
			return UnityEngine.Random.Range(0,3);
		}else if (zoneToSpawn == 4) { //lane 4 only has harder mobs
			return UnityEngine.Random.Range(1,4);
		}
		else if(zoneToSpawn >= 5) {
		// Lane 5 skeletal dkts and lich
			return UnityEngine.Random.Range(2,5);
		}
		//Super lane
		return UnityEngine.Random.Range(2,5);
	}
	
	Vector3 AddInLane(int lane) {
		// Enemies spawn on column 13 of the lane, the rightmost tile; the lane must be 1 to 5 for
		// the key to exist.
		return battleTiles[new Vector2(lane, 13)].transform.position;
	}
	
	//creates the wave of enemies
	IEnumerator StartEnemyWave () {
		int movingEnemyId = 0;
		testEnemiesInGame = 0;

    	for(int i = movingEnemyId ; i < numOfEnemies; i++)
    	{
			enemiesInBattle[movingEnemyId].ZombiesMarch();
			movingEnemyId++;
			yield return new WaitForSeconds(1.65f);
    	}
	
		// Only reached if the first loop stopped early; it marches any remaining enemies at once
		// without delay.
		if(movingEnemyId!=numOfEnemies )
		{
			for(int i = movingEnemyId ; i < numOfEnemies; i++)
    		{
				enemiesInBattle[movingEnemyId].ZombiesMarch();
				movingEnemyId++;
    		}
		}
		
		//if the wave ended set the test field to the temp
		testEnemiesInGame = movingEnemyId;
	}
	
	//checks if all the enemies are dead
	public void CheckBattleEnd() {
		
		//Game Lose - done by monster 
		if(GameManager.Instance.Player.currentCathedralHp<=0)
		{
			// Resets time to normal speed and locks the toggle first, so the end screens never run
			// at double speed.
			SetBattleTime();
			
			BattleExpSum();
			GameManager.Instance.Player.SaveOptions();
			GameManager.Instance.dataManager.ClearDataForNewGame();
			
			ClearBattlefield();
			
			battleHList.ToggleBattleList(false);
			SalesMan.DisableConsumables();
			
			GameManager.Instance.GuiMan.GameOverEffect(false);
			
			GameManager.Instance.Dj.EndBattleMusic(GameManager.Instance.Player.currentCathedralHp>0);
		}
		//Dracula was killed!
		else if(deadDracula){
			SetBattleTime();
			
			BattleExpSum();	
			ClearBattlefield();
		
			GameManager.Instance.Player.KilledDracula();
			
			battleHList.ToggleBattleList(false);
			
			GameManager.Instance.dataManager.SaveFinishedMode();
			GameManager.Instance.Player.SaveOptions();
			
			GameManager.Instance.dataManager.ClearDataForNewGame();
			
			SalesMan.DisableConsumables();
			
			GameManager.Instance.GuiMan.GameOverEffect(true);
				
			GameManager.Instance.Dj.VictoryMusic();
		}
		//Wave is Clear
		else if(deadEnemies==numOfEnemies || deadEnemies ==testEnemiesInGame ) {
			SetBattleTime();
			
			GameManager.Instance.GuiMan.showExpList = true;
			GameManager.Instance.QuestGiver.HuntersUsed(huntersFighting.Count);
			GameManager.Instance.QuestGiver.HuntersMoved(huntersMoved);
			// Goes through GameManager.Instance.Commander, which Awake points at this object, so
			// it resets this field.
			GameManager.Instance.Commander.huntersMoved=0;
			
			SalesMan.DisableConsumables();
			
			//Give Experience
			GameManager.Instance.GuiMan.ShowExpList();
			
			ClearBattlefield();

			//Battle Fade Out
			GameManager.Instance.Dj.EndBattleMusic(GameManager.Instance.Player.currentCathedralHp>0);
		}
	}
	
	/// <summary>
	/// Clears tiles before destroying objects; enemy and hunter objects are destroyed at the end of
	/// the frame, so their children still exist briefly.
	/// </summary>
	void ClearBattlefield() {
		//Clear tiles
		foreach(KeyValuePair<Vector2, BattleTile> kpv in battleTiles) {
			battleTiles[kpv.Key].ClearTile();
		}
		
		//Clear All Enemies
		foreach(Transform child in enemiesParent.transform) {
			Destroy(child.gameObject);
		}
		
		//Clear All Hunters
		foreach(Transform child in huntersParent.transform) {
			Destroy(child.gameObject);
		}
		
		enemiesInBattle.Clear();
		// The dead count is reset so that the next battle's clear check starts from zero.
		deadEnemies = 0;
		
		//Clear HunterInfo
		huntersInfoInBattle.Clear();
	}

	//Ends the battle: clears the array of hunters in battle, closes the battle list and the consumables
	public void EndBattle()
	{
		//here we free the hunters and return them to their inventory
		for(int i=0;i<=huntersFighting.Count-1;i++)
		{
			huntersFighting[i].info.inBattle = false;
			// Clearing info after the flag is reset means these Hunter objects must not be used
			// again until they are placed anew.
			huntersFighting[i].info = null;
		}
		
		huntersFighting.Clear();
		
		GameManager.Instance.GuiMan.mainList.UpdateTab(true);
		
		//close the list of hunters in battle
		battleHList.ToggleBattleList(false);
		
		//disable the use of consumables
		SalesMan.ToggleConsumables();
		
		GameManager.Instance.GuiMan.showExpList = false;
	}

	public void EnemyDied() {
		deadEnemies++;
		CheckBattleEnd();
	}

	//when an enemy hits the base report it to the quests
	public void EnemyHitBase() {
		enemiesAttackedBase++;

		GameManager.Instance.QuestGiver.EnemiesHitBase(enemiesAttackedBase);
	}
	
	//called when a hunter is killed in the battle
	public void HunterDied(Hunter tmpHunter)
	{

		//indicate at the tile that the hunter has died
		battleTiles[tmpHunter.myTile].HunterDied();
		
		//add it to the wasted list
		GameManager.Instance.GuiMan.RemoveFromList(tmpHunter.info);
		
		//Subtract ap from Player
		GameManager.Instance.Player.HunterDied(tmpHunter.info);
	}

	// Utility functions
	public void ClearBattleManager() {
		//RESET ALL NEEDED VARIABLES IF NECESSARY
		battleTiles.Clear();
		tileList.Clear();
		enemiesInBattle.Clear();
		huntersInfoInBattle.Clear();
		huntersFighting.Clear();
		animatorList.Clear();
	}

	// Utility function
	public int BattleExpSum() {

		int retVal = 0;
		foreach(Hunter vHunter in huntersFighting) {
			// Sums only hunters placed this battle, including dead ones, since huntersFighting is
			// not filtered.
			retVal += vHunter.info.expEarned;
		}
		
		GameManager.Instance.Player.GetBattleExp(retVal);
		GameManager.Instance.Player.ApplyBattleScore();
		GameManager.Instance.Player.GetMoneyFromBattle();
		
		return retVal;
	}

	//called when a hunter is placed at the battle
	public void HunterPlaced(Hunter hunterPlaced) {
		huntersFighting.Add(hunterPlaced);
			//calls the battle hunter list to update the currently placed hunter
		battleHList.PlacedHunter(hunterPlaced.info);
		
	}

	public void HunterMoved(Vector2 hunterPrevTile)
	{
		huntersMoved++;
		GameManager.Instance.QuestGiver.HuntersMoved(huntersMoved);
	}
	
	void KillAllEnemies() {
		for(int i=0; i<enemiesInBattle.Count; i++) {
			enemiesInBattle[i].Smited();
		}
	}
	
	public void UseConsumables(string consumableName) {
		GameManager.Instance.Dj.UsePowerUp();
		int vPrice = 0;
		// Power up hunters for the rest of battle
		switch(consumableName) {
		case "Dmg":
			vPrice = 150;
			// Buy gates each power-up; if it returns false nothing is applied. The sound from
			// UsePowerUp plays even on a failed or unknown purchase.
			if(GameManager.Instance.Player.Buy(vPrice)) {
				foreach(Hunter vHunter in huntersFighting) {
					if(!vHunter.info.dead)
						vHunter.BoostDmg();
				}
			}
			break;
		case "Exp":
			vPrice = 100;
			if(GameManager.Instance.Player.Buy(vPrice)) {
				foreach(Hunter vHunter in huntersFighting) {
					if(!vHunter.info.dead)
						vHunter.BoostExp();
				}
			}
			break;
		case "Hp":
			vPrice = 200;
			if(GameManager.Instance.Player.Buy(vPrice)) {
				foreach(Hunter vHunter in huntersFighting) {
					if(!vHunter.info.dead) {
						vHunter.BoostLife();
					}
				}
			}
			break;
		case "Smite":
			vPrice = 300;
			
			if(GameManager.Instance.Player.Buy(vPrice))
				KillAllEnemies();
			break;
		default:
			// Fail condition
			break;
		}
	}
	
	public void HighlightRange(Hunter pickedHunter, BattleTile centerTile) {
		
		// Clears the previous highlight first so that only one hunter's range is shown at a time.
		UnHighlightRange();
		

		Vector2 tmpPosition = centerTile.mCords;

		//for loop highlights frontal tiles within range

		for(int i=pickedHunter.info.weapon.minRange;i<=pickedHunter.info.weapon.maxRange;i++)
		{
			//DONT ATTACK THE BASE DIRECTLY
			if(tmpPosition.y+i < 10) {
				Vector2 battleTilePos = new Vector2(tmpPosition.x, tmpPosition.y+i);
				
				if(battleTiles.ContainsKey(battleTilePos)) {
					highlightedTiles.Add(battleTiles[battleTilePos]);
					battleTiles[battleTilePos].HighlightTile();
				}
			}
			//implementation of Shotgun wide shot
			if(pickedHunter.info.weapon.weaponName=="Shotgun" && tmpPosition.y+2 < 10) {
				for(int k=-1;k<=1;k+=2) {
					Vector2 shotgunWideShot = new Vector2(tmpPosition.x+k,tmpPosition.y+2);
					if(battleTiles.ContainsKey(shotgunWideShot))
					{
						highlightedTiles.Add(battleTiles[shotgunWideShot]);
						battleTiles[shotgunWideShot].HighlightTile();
					}
				}
			}
		}
	}

	//Highlights the tile the hunter can step 1 tile around him
	public void HighlightStep(Vector2 centerTileCords)
	{
		//holds the tmp tile to check for availability
		BattleTile tmpTile;
		
		//first unhighlight all the currently lighted tiles
		UnHighlightStep();
		
		//tile on top
		Vector2 tilePosition = new Vector2(centerTileCords.x,centerTileCords.y+1);
		
		if(battleTiles.ContainsKey(tilePosition))
		{
			tmpTile = battleTiles[tilePosition];
			if(tmpTile.engaged==false)
			{
				stepLightedTiles.Add(tmpTile);
				tmpTile.SteplightTile();
			}
		}
		
		//tile 2 bottom
		tilePosition = new Vector2(centerTileCords.x,centerTileCords.y-1);
		
		if(battleTiles.ContainsKey(tilePosition))
		{
			tmpTile = battleTiles[tilePosition];
			if(tmpTile.engaged==false)
			{
				stepLightedTiles.Add(tmpTile);
				tmpTile.SteplightTile();
			}
		}
		
		//tile left
		tilePosition = new Vector2(centerTileCords.x-1,centerTileCords.y);
		
		if(battleTiles.ContainsKey(tilePosition))
		{
			tmpTile = battleTiles[tilePosition];
			if(tmpTile.engaged==false)
			{
				stepLightedTiles.Add(tmpTile);
				tmpTile.SteplightTile();
			}
		}
		
		//tile right
		tilePosition = new Vector2(centerTileCords.x+1,centerTileCords.y);
		
		if(battleTiles.ContainsKey(tilePosition))
		{
			tmpTile = battleTiles[tilePosition];
			if(tmpTile.engaged==false)
			{
				stepLightedTiles.Add(tmpTile);
				tmpTile.SteplightTile();
			}
		}
	}
	
	public void UnHighlightStep()
	{
		foreach (BattleTile battleTile in stepLightedTiles)
		{
			battleTile.UnSteplightTile();
		}
		
		stepLightedTiles.Clear();
	}
	
	public void UnHighlightRange()
	{
		foreach (BattleTile battleTile in highlightedTiles)
		{
			battleTile.UnHighlightTile();

		}
		highlightedTiles.Clear();
	}

	//Create the dictionary of the animation browser
	private void MakeAnimatorConList()
	{
		//Add the library for the amimator for all weapons
		animatorList.Add("Handgun", Resources.Load("AnimatorControllers/HandgunController") as RuntimeAnimatorController);
		animatorList.Add("Shotgun", Resources.Load("AnimatorControllers/ShotgunController") as RuntimeAnimatorController);
		animatorList.Add("Sword", Resources.Load("AnimatorControllers/SwordController") as RuntimeAnimatorController);
		animatorList.Add("Sniper", Resources.Load("AnimatorControllers/SniperController") as RuntimeAnimatorController);
		animatorList.Add("Machinegun", Resources.Load("AnimatorControllers/MachinegunController") as RuntimeAnimatorController);
		
		//Add the library for the animator of the characters
		animatorList.Add("Dylan", Resources.Load("AnimatorControllers/DylanController") as RuntimeAnimatorController);
		animatorList.Add("Razor", Resources.Load("AnimatorControllers/RazorController") as RuntimeAnimatorController);
		
		//Add the library for the animator of the monsters
		animatorList.Add("Zombie", Resources.Load("AnimatorControllers/ZombieController") as RuntimeAnimatorController);
		animatorList.Add("Vampire", Resources.Load("AnimatorControllers/VampireController") as RuntimeAnimatorController);
		animatorList.Add("DeathKnight", Resources.Load("AnimatorControllers/DeathKnightController") as RuntimeAnimatorController);
		animatorList.Add("Lich", Resources.Load("AnimatorControllers/LichController") as RuntimeAnimatorController);
		animatorList.Add("Skeleton", Resources.Load("AnimatorControllers/SkeletonController") as RuntimeAnimatorController);
		animatorList.Add("Dracula", Resources.Load("AnimatorControllers/DraculaController") as RuntimeAnimatorController);
	}
	
	public void WriteOnBattleField(string texty) {
	}
	
	public void WriteOnBattleField2(string texty) {
	}
	
	public void ChangeBattleTime() {
		
		if(ableToChangeTime) {
			// Toggles between 1x and 2x; game sounds are muted while at 2x.
			if(battleTime == 1) {
				battleTime = 2;
				GameManager.Instance.Dj.DisableSounds();
			}else{
				battleTime = 1;
				GameManager.Instance.Dj.EnableSounds();
			}
			Time.timeScale = battleTime;
		}
	}
	
	void SetBattleTime() {
		ableToChangeTime = false;
		battleTime = 1;
		Time.timeScale = battleTime;
		fastforward.SetSprite();
		GameManager.Instance.Dj.EnableSounds();
	}
	
	public void ChangeToSlow() {
		if(ableToChangeTime) {
			battleTime = 1;
			Time.timeScale = battleTime;
			fastforward.SetSprite();
		}
	}
}
