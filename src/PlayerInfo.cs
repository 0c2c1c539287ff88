/*
 * Holds one player's campaign state: the cathedral's hit points, the hunter roster, weapon stock,
 * counts of each building found, score, money and option flags. The constructor seeds every
 * inventory and building key with zero before LoadGame, either restoring a saved run or building a
 * new one. Building and battle events feed pending build and battle points, which are later folded
 * into score and money. GetTreasures dispatches the opened building's reward and then ends the
 * turn through NewTurn. NewTurn advances every resting, healing or training hunter, pays quest
 * rewards, auto-equips and auto-rests, then saves through GameManager.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo
{
	public int currentCathedralHp;
	public List<HunterInfo> hunters;								// player available hunters
	public Dictionary<string, int> inventory;						// list of weapons
	public Dictionary<enBuilding, int> buildingsFound;				// buildings found during gameplay
	/// <summary>
	/// Scratch list rebuilt on every AutoEquipHunters call, holding available hunters that still
	/// carry a Handgun.
	/// </summary>
	private List<HunterInfo> unEquiped;
	
	/// <summary>
	/// Length in days given to a newly rested hunter; CheckRestDays recalculates it from markets
	/// against roster size.
	/// </summary>
	private int restDays;
	private int healPerDay;
	private int expPerDay;						
	public int expBonusInBattle;			// bonnus exp for each battle when gadgetstore was found
	public int bonusCrit;					// crit chance % increase when gadgetstore found
	
	public enBuilding openedBuilding;		// stores the last clicked building
	/// <summary>
	/// Zone of the last explored building; Buy also scales prices by it.
	/// </summary>
	public int lastClickedZone;
	public bool continueGame;
	
	private int playerScore;			
	private int battlePoints;				// dealth with during battle
	private int buildsPoints;				// gathered during exploring
	private int playerMoney;				// exp in bank
	/// <summary>
	/// Battle rewards not yet added to playerMoney; GetMoneyFromBattle moves them across and resets
	/// this to 0.
	/// </summary>
	private int battleMoney;
	
	public bool showBlood;
	public bool autoRest;
	public bool autoEquip;
	public bool musicOff;
	public bool sfxOff;
	
	/// <summary>
	/// Unlock levels read from the data manager, used only while building a new game.
	/// </summary>
	private int startingHunters;
	private int startingLevel;
	private int startingWeapons;
	private int startingLife;
	
	public int draculaLife;
	
	public PlayerInfo () 
	{
		hunters = new List<HunterInfo>();
		unEquiped = new List<HunterInfo>();
		
		// Every weapon key must exist before LoadGame and FindUnusedWeapons index it, since the
		// dictionary indexer throws on a missing key.
		inventory = new Dictionary<string, int>();
		inventory.Add("Sniper", 0);
		inventory.Add("Shotgun", 0);
		inventory.Add("Sword", 0);
		inventory.Add("Machinegun", 0);
		inventory.Add("Handgun", 0);
		
		buildingsFound = new Dictionary<enBuilding, int>();
		buildingsFound.Add(enBuilding.tower, 0);
		buildingsFound.Add(enBuilding.gadgetstore, 0);
		buildingsFound.Add(enBuilding.graveyard, 0);
		buildingsFound.Add(enBuilding.gunstore, 0);
		buildingsFound.Add(enBuilding.hospital, 0);
		buildingsFound.Add(enBuilding.house, 0);
		buildingsFound.Add(enBuilding.market, 0);

		restDays = 2;
		// Default boss life; a new game scales it by playing mode, and a resumed game keeps it
		// only when the saved value is not positive.
		draculaLife = 3000;
		
		LoadGame();
		// Runs after LoadGame so the autoEquip flag and the roster are already loaded.
		AutoEquipHunters();
	}
	
	public int score
	{
		get{return playerScore;}
	}
	
	public int money
	{
		get{return playerMoney;}
	}
	#region BUILDINGS
	public void FoundGadgetstore()
	{
		buildingsFound[enBuilding.gadgetstore]++;
		bonusCrit++;
		expBonusInBattle+=5;
	}
	
	public void FoundChurch()
	{
		currentCathedralHp+=50;
		GameManager.Instance.GuiMan.boardsManager.UpdateBaseLife(currentCathedralHp, 50);
		buildingsFound[enBuilding.tower]++;
	}
	
	public void FoundGraveyard()
	{
		buildingsFound[enBuilding.graveyard]++;
	}
	
	public void FoundGunstore()
	{
		// Random.value lies in 0 to 1 inclusive, so one of the four branches always sets a name;
		// each covers a quarter of the range and a Handgun is never granted.
		float sortedNum = UnityEngine.Random.value;
		string weaponName = string.Empty;
		
		if (sortedNum<=0.25f)
		{
			weaponName = "Sniper";
		}
		else if (sortedNum<=0.5f)
		{
			weaponName = "Machinegun";
		}
		else if (sortedNum<=0.75f)
		{
			weaponName = "Shotgun";
		}
		else if (sortedNum<=1.0f)
		{
			weaponName = "Sword";
		}
		inventory[weaponName]++;
		
		GameManager.Instance.GuiMan.notiMan.AddNotification("+ "+weaponName, true);
		buildingsFound[enBuilding.gunstore]++;
	}
	
	public void FoundHouse()
	{
		hunters.Add(new HunterInfo(GameManager.Instance.PickRandomName()));
		GameManager.Instance.GuiMan.AddHunterToList(hunters.Last());
		GameManager.Instance.GuiMan.notiMan.AddNotification("Rescued "+hunters[hunters.Count-1].hunterName, true);
		buildingsFound[enBuilding.house]++;
		// A new hunter changes the roster size, which CheckRestDays compares against the market
		// count.
		CheckRestDays();
	}
	
	public void FoundHospital()
	{
		buildingsFound[enBuilding.hospital]++;
	}
	
	public void FoundMarket()
	{
		buildingsFound[enBuilding.market]++;
		CheckRestDays();
	}
	#endregion
	
	#region HUNTER
	public int CheckRestDays()
	{
		// Kept so a notification appears only when the rest length actually changes.
		int lastChance = restDays;
		
		if (buildingsFound[enBuilding.market]>=hunters.Count)
		{
			restDays = 1;
		}
		else if (buildingsFound[enBuilding.market]<(hunters.Count/2))
		{
			restDays = 3;
		}
		else
		{
			restDays = 2;
		}
		
		if (restDays!=lastChance)
		{
			GameManager.Instance.GuiMan.notiMan.AddNotification("Resting days -> "+restDays, true);
		}
		return restDays;
	}
	
	public void RestSurvivor(HunterInfo hunter)
	{
		hunter.status = enStatus.Resting;
		// The y component holds the total duration and x starts at 0.
		hunter.onVocation = new Vector2(0, (float)restDays);
		GameManager.Instance.GuiMan.UpdateHLine(hunter);
	}
	
	public void HealSurvivor(HunterInfo hunter, int tmpDays)
	{
		hunter.status = enStatus.Healing;
		hunter.onVocation = new Vector2(0, (float)tmpDays);
		// With no hospitals found the reward is always 0, because the building count multiplies
		// the result.
		hunter.reward = ValueGenerator(buildingsFound[enBuilding.hospital], tmpDays);
		GameManager.Instance.GuiMan.UpdateHLine(hunter);
	}
	
	public void TrainSurvivor(HunterInfo hunter, int tmpDays)
	{
		hunter.status = enStatus.Training;
		hunter.onVocation = new Vector2(0, (float)tmpDays);
		hunter.reward = ValueGenerator(buildingsFound[enBuilding.graveyard], tmpDays);
		GameManager.Instance.GuiMan.UpdateHLine(hunter);
	}
	
	public void NewTurn()
	{
		float tmpValue = 0;
		int lastLvl = 0;
		string tmpText = string.Empty;
		int healers = 0;
		int rest = 0;
		int trainers = 0;
			
		foreach (HunterInfo h in hunters)
		{
			if (h.status == enStatus.Healing)
			{
				tmpValue = h.Heal();
				if (tmpValue>0)
				{
					GameManager.Instance.GuiMan.notiMan.AddNotification(h.hunterName+"[33CC33] +"+tmpValue+" Hp[-]", false);
				}
				healers++;
			}
			else if (h.status == enStatus.Resting)
			{
				tmpValue = h.Rest();
				if (tmpValue>0)
				{
					GameManager.Instance.GuiMan.notiMan.AddNotification(h.hunterName+"[41F5F5] +"+tmpValue+" Ap[-]", false);
				}
				rest++;
			}
			else if (h.status == enStatus.Training)
			{
				// Level before training, compared afterwards to detect a level-up caused by Train.
				lastLvl = h.level;
				tmpValue = h.Train();
				if (tmpValue>0)
				{
					tmpText = h.hunterName+"[9900CC] +"+tmpValue+" Exp[-]";
					GameManager.Instance.GuiMan.notiMan.AddNotification(tmpText, false);
					if ((h.level-lastLvl)>0)
					{
						GameManager.Instance.GuiMan.notiMan.AddNotification(h.hunterName+"[9900CC] LEVEL UP![-]", false);
					}
				}
				trainers++;
			}
		}
		
		// Each status reports only whether at least one hunter was in it this turn, not how many.
		GameManager.Instance.QuestGiver.WentOnVocation(enStatus.Healing, (healers>0));
		GameManager.Instance.QuestGiver.WentOnVocation(enStatus.Resting, (rest>0));
		GameManager.Instance.QuestGiver.WentOnVocation(enStatus.Training, (trainers>0));

		int questReward = GameManager.Instance.QuestGiver.CheckQuestCompleted();
		// The bonus is playingMode times 50 percent: a reward of 100 in mode 2 becomes 100 +
		// 100*2*50/100 = 200.
		questReward += (questReward * GameManager.Instance.dataManager.playingMode * 50 / 100);
		playerScore += questReward;
		GameManager.Instance.GuiMan.boardsManager.UpdateScore(playerScore, questReward, true);
		playerMoney += questReward;
		GameManager.Instance.GuiMan.boardsManager.UpdateMoney(playerMoney, questReward);
		
		// Equipping and resting run after the hunters have advanced, so newly rested hunters start
		// counting next turn.
		AutoEquipHunters();
		AutoRestHunters();
		GameManager.Instance.GuiMan.mainList.UpdateTab(false);
		
		GameManager.Instance.SaveGame();
		GameManager.Instance.dataManager.SaveDoingBattle(0);
		GameManager.Instance.GuiMan.notiMan.Notify();
	}
	#endregion
	
	#region BASE AND SURVIVORS LIFE
	public void BaseTakeDmg(int tmpDmg)
	{
		currentCathedralHp-=tmpDmg;
		// Clamped at 0; the UI still receives the full unclamped damage as the change.
		if (currentCathedralHp<0)
		{
			currentCathedralHp=0;
		}
		GameManager.Instance.GuiMan.boardsManager.UpdateBaseLife(currentCathedralHp,-tmpDmg);
	}
	
	private int ValueGenerator(int numOfBuildings, int numOfDays)
	{
		// Random.Range with integers excludes 13, giving a base of 8 to 12. For example, a base of
		// 10, 2 buildings and 3 days give 10*2*3*130/100 = 78.
		return UnityEngine.Random.Range(8,13)*numOfBuildings*numOfDays*(100+(numOfDays*10))/100;
	}
	
	public void HunterDied(HunterInfo dead)
	{
		// Unknown hunters are ignored.
		if (hunters.Contains(dead))
		{
			hunters.Remove(dead);
		}
	}
	#endregion
	
	#region TREASURES
	public bool ExtraWeapons()
	{
		// Handgun counts too, and auto-equip raises it whenever a hunter trades a handgun away.
		foreach(KeyValuePair<string, int> tmpInventoryItem in inventory)
		{
			if (tmpInventoryItem.Value!=0)
			{
				return true;
			}
		}
		return false;
	}
	
	public void GetTreasures()	
	{
		// Enum values without a case give no reward but still run the rest of the turn.
		switch (openedBuilding)
		{
		    case enBuilding.gadgetstore:
		        FoundGadgetstore();
		        break;
			case enBuilding.tower:
				FoundChurch();
				break;
		    case enBuilding.graveyard:
		        FoundGraveyard();
		        break;
			case enBuilding.gunstore:
				FoundGunstore();
				break;
		    case enBuilding.hospital:
		        FoundHospital();
		        break;
		    case enBuilding.house:
		        FoundHouse();
		        break;
		    case enBuilding.market:
		        FoundMarket();
		        break;
		}
		GameManager.Instance.OurInstructor.ExplainBuildings(openedBuilding);
		GameManager.Instance.Dj.OpenBuildingSound(openedBuilding);
			
		GameManager.Instance.QuestGiver.OpenedBuilding(openedBuilding);
		GameManager.Instance.QuestGiver.NewZone(lastClickedZone);
		GameManager.Instance.QuestGiver.EnemiesHitBase(GameManager.Instance.Commander.enemiesAttackedBase);
		// Reset after reporting so the next turn's attacks are counted from zero.
		GameManager.Instance.Commander.enemiesAttackedBase = 0;
		// Applied before NewTurn so the save inside NewTurn includes the build points.
		ApplyBuildScore();
		NewTurn();
	}
	#endregion
	
	#region GAME DATA
	public void ClearPlayerInfo()
	{
		hunters.Clear();
		// Removes the keys themselves, not just their counts; money is left untouched.
		inventory.Clear();
		buildingsFound.Clear();
		playerScore = 0;
		GameManager.Instance.dataManager.ClearDataForNewGame();
	}
	
	public void SaveGame()
	{
		GameManager.Instance.dataManager.SaveTmpData(currentCathedralHp, hunters, inventory, draculaLife, playerScore);
		SaveOptions();
	}
	
	public void SaveOptions()
	{
		int _blood = 0;
		// Blood is stored as 1 for on, but autoRest and autoEquip below are stored inverted, 0 for
		// on; LoadGame reads them with the same encoding.
		if (showBlood)	{	_blood = 1;		} else {  _blood = 0;   }
		
		int _rest = 1;
		if (autoRest)	{	_rest = 0;		}  else {  _rest = 1;   }
		
		int _equip = 1;
		if (autoEquip)	{	_equip = 0;		}  else {  _equip = 1;   }
		
		GameManager.Instance.dataManager.SaveInGameData(playerScore, playerMoney, _blood, _rest, _equip, GameManager.Instance.Dj.mute, GameManager.Instance.Dj.muteFx);
	}
	
	public void LoadGame () 
	{	
		if (GameManager.Instance.dataManager.continueOption == 1)	// resumed game
		{
			GameManager.Instance.dataManager.LoadTempData();

			currentCathedralHp = GameManager.Instance.dataManager.baseLife;
			// Copied into a new list so the roster is not the data manager's own list.
			hunters = new List<HunterInfo>(GameManager.Instance.dataManager.hunters);
			
			// The saved inventory must contain all five keys or this indexer throws.
			inventory["Machinegun"] = GameManager.Instance.dataManager.inventory["Machinegun"];
			inventory["Shotgun"] = GameManager.Instance.dataManager.inventory["Shotgun"];
			inventory["Handgun"] = GameManager.Instance.dataManager.inventory["Handgun"];
			inventory["Sniper"] = GameManager.Instance.dataManager.inventory["Sniper"];
			inventory["Sword"] = GameManager.Instance.dataManager.inventory["Sword"];
			
			int tmpDrac = GameManager.Instance.dataManager.draculaLife;
			if (tmpDrac>0)
			{
				draculaLife = tmpDrac;
			}
		}
		else	// new game
		{
			startingHunters = GameManager.Instance.dataManager.upgradeHunters;
			startingLevel = GameManager.Instance.dataManager.upgradeLevel;
			startingWeapons = GameManager.Instance.dataManager.upgradeWeapons;
			startingLife = GameManager.Instance.dataManager.upgradeLife;
			
			int teamSize = startingHunters;
			// With 4 unlocked, Razor takes one slot. The random-hunter loop below runs teamSize +
			// 1 times, so the roster always ends at startingHunters + 1; for example 4 with Dylan
			// unlocked gives Razor, Dylan and 3 random hunters.
			if (teamSize==4)
			{
				HunterInfo razor = new HunterInfo("Razor", startingLevel);
				hunters.Add(razor);
				teamSize=3;
			}
			if (GameManager.Instance.dataManager.finishedMode>=1)
			{
				teamSize--;
				HunterInfo dylan = new HunterInfo("Dylan", startingLevel);
				hunters.Add(dylan);
			}
				
			for (int i = 0; i <= teamSize; i++)
			{
				HunterInfo hunter = new HunterInfo(GameManager.Instance.PickRandomName(), startingLevel);
				hunters.Add(hunter);
			}
			
			// Each life upgrade adds 100, so startingLife 2 gives 400.
			currentCathedralHp = 200+(100*startingLife);
			// Weapon unlocks are cumulative tiers: level 3 grants a Machinegun, a Shotgun and a
			// Sniper.
			if (startingWeapons>=1)	{	inventory["Machinegun"]++; 	}
			if (startingWeapons>=2)	{	inventory["Shotgun"]++;	}
			if (startingWeapons>=3)	{	inventory["Sniper"]++;	}
			if (startingWeapons==4)	{	inventory["Sword"]++;	}
			
			for (int i = 0; i < GameManager.Instance.dataManager.playingMode; i++) 
			{
				// Compounds with integer math: mode 3 gives 3000, then 3000 + 750 = 3750, then
				// 3750 + 1875 = 5625.
				draculaLife = Mathf.RoundToInt(draculaLife + (draculaLife*i*25/100));
			}
		}
		
		// Money and score are read in both branches, so a new game keeps the stored values.
		playerMoney = GameManager.Instance.dataManager.playerMoney;
		
		playerScore = GameManager.Instance.dataManager.playerScore;
		
		showBlood = GameManager.Instance.dataManager.showBlood==1;
		autoRest = GameManager.Instance.dataManager.autoRest==0;
		autoEquip = GameManager.Instance.dataManager.autoEquip==0;
	}
	#endregion
	
	#region BATTLE
	public void GetBattleExp(int tmpPoints)
	{
		battlePoints+=tmpPoints;
		// The same points feed both the score pool and the money pool, and each is emptied
		// separately.
		battleMoney+=tmpPoints;
	}
	
	public void ApplyBattleScore()
	{
		// Mode 1 adds nothing and each further mode adds 50 percent: 200 points in mode 2 give
		// 300.
		int tmpBattlePoints = battlePoints + ((GameManager.Instance.dataManager.playingMode-1)*50*battlePoints/100);

		playerScore+=tmpBattlePoints;
		GameManager.Instance.GuiMan.boardsManager.UpdateScore(playerScore, tmpBattlePoints, false);
		battlePoints=0;
	}
	
	public void ApplyBuildScore()
	{
		int tmpBuildPoints = buildsPoints + ((GameManager.Instance.dataManager.playingMode-1)*50*buildsPoints/100);

		playerScore+=tmpBuildPoints;
		GameManager.Instance.GuiMan.boardsManager.UpdateScore(playerScore, tmpBuildPoints, false);
		buildsPoints = 0;
	}
	
	public void IncreaseBuildPoints(int tmpZone)
	{
		// Zone 3 adds 150 points, which wait in buildsPoints until ApplyBuildScore.
		buildsPoints+=(50*tmpZone);
		lastClickedZone = tmpZone;
	}
	
	public void GetMoneyFromBattle()
	{
		playerMoney+=battleMoney;
		GameManager.Instance.GuiMan.boardsManager.UpdateMoney(playerMoney, battleMoney);
		battleMoney=0;
	}

	public bool Buy(int price)
	{
		// Price 100 in zone 3 costs 360. The check is strict, so exactly 360 money fails, and zone
		// 0 makes everything free whenever money is positive.
		int tmpPrice = price*lastClickedZone*120/100;
		if (playerMoney>tmpPrice)
		{
			playerMoney-=tmpPrice;
			GameManager.Instance.GuiMan.boardsManager.UpdateMoney(playerMoney, -tmpPrice);
			return true;
		}
		return false;
	}
	#endregion
	
	#region PREFERENCES
	public void ToggleBlood()
	{
		showBlood = !showBlood;
	}
	
	public void ToggleAutoRest()
	{
		autoRest = !autoRest;
	}
	
	public void ToggleAutoEquip()
	{
		autoEquip = !autoEquip;
	}
	#endregion
	
	public void AddMoneyFake(int moneyClicked)
	{
		playerMoney+=moneyClicked;
		GameManager.Instance.GuiMan.boardsManager.UpdateMoney(playerMoney, moneyClicked);
		// Saved at once, unlike other money changes, which wait for SaveGame.
		GameManager.Instance.dataManager.SaveMoney(playerMoney);
		if (GameManager.Instance.GuiMan.previousState==enGameState.battle)
		{
			GameManager.Instance.Commander.SalesMan.AffortToConsume();
		}
	}
	
	private void AutoEquipHunters()
	{
		if (autoEquip)
		{
			unEquiped.Clear();

			foreach (HunterInfo h in hunters)
			{
				// Only idle hunters still holding a Handgun receive upgrades, served in list
				// order.
				if (h.weapon.weaponName=="Handgun" && h.status==enStatus.Available)
				{
					unEquiped.Add(h);
				}
			}
			// The order sets priority: Shotguns are handed out first and Machineguns last.
			FindUnusedWeapons("Shotgun");
			FindUnusedWeapons("Sniper");
			FindUnusedWeapons("Sword");
			FindUnusedWeapons("Machinegun");
		}
	}
	
	private void FindUnusedWeapons(string weaponName)
	{
		if (unEquiped.Count>0)
		{
			int weaponInvetory = inventory[weaponName];
			if (weaponInvetory>0)
			{
				// The bound is read before the loop decrements the count, so each unit is handed
				// out at most once.
				for (int i = 0; i < weaponInvetory; i++)
				{
					if (unEquiped.Count>0)
					{
						unEquiped[0].ChangeWeapon(weaponName);
						unEquiped.RemoveAt(0);
	
						inventory[weaponName]--;
						// The swapped-out handgun returns to stock, keeping the weapon total
						// constant.
						inventory["Handgun"]++;
					}
					else
					{
						break;
					}
				}
			}
		}
	}
	
	private void AutoRestHunters()
	{
		// Skipped entirely while a rest quest is active.
		if (autoRest && !GameManager.Instance.QuestGiver.IsRestQuestOn())
		{
			foreach (HunterInfo h in hunters)
			{
				// Only idle hunters with at most 1 Ap are sent to rest.
				if (h.status==enStatus.Available && h.currentAp<=1)
				{
					RestSurvivor(h);
				}
			}
		}
	}
	
	public int GetDraculaChance()
	{
		// Quest level 4 gives 20.
		return GameManager.Instance.QuestGiver.questLevel*5;
	}
	public void FinishedLoadBuilds()
	{
		// Reapplies one crit point and 5 bonus exp per gadgetstore counted, matching
		// FoundGadgetstore; calling it twice doubles the bonuses.
		for (int i = 0; i < buildingsFound[enBuilding.gadgetstore]; i++)
		{
			bonusCrit++;
			expBonusInBattle+=5;
		}
	}
	#region CONDITIONS
	public void KilledDracula()
	{
		playerScore = playerScore*2;
		// The new score is even, so the reported gain equals exactly the score before doubling.
		GameManager.Instance.GuiMan.boardsManager.UpdateScore(playerScore, playerScore/2, false);
	}
	#endregion
}
