/*
 * Tracks one running quest, counts its progress from game events, and shows it on a corner board
 * and on a flag that slides open. SelectNewQuest rolls a random quest type and sets targetValue,
 * with x as progress and y as goal. The public event methods raise x only when their quest type is
 * running, then call QuestCompleted or QuestFailed, which only set flags and the board colour.
 * CheckQuestCompleted later pays the reward and rolls the next quest, or restarts progress after a
 * failure. OpenFlag and CloseFlag start a chain in which FixedUpdate runs fades and tweens, and
 * each finished step calls FadingState to move to the next stage.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour {

	/// <summary>
	/// Values start at 1, so Random.Range(Collect, Annihilate + 1) yields 1 to 7 and 0 means no
	/// quest: no case matches it and the board text becomes empty.
	/// </summary>
	enum questType{Collect = 1, Hunt, Rest, Explore, Counter, Defend, Annihilate};


	private int runningQuestType;
	private int questsSum;		//number of previous quests ended.
	/// <summary>
	/// Highest zone reached; NewZone only ever raises it.
	/// </summary>
	private int currentZone;

	/// <summary>
	/// x is the player's progress and y is the goal; Explore stores its starting zone in x but
	/// checks currentZone against y.
	/// </summary>
	private Vector2 targetValue; 	//this variable changes according to the type of quest.

	//####Vocation quests variables
	private enBuilding[] buildingsArray;
	private enStatus[] vocationArray;
	/// <summary>
	/// Index into buildingsArray for Collect (0 to 6) or into vocationArray for Rest (0 to 2);
	/// other quest types leave the old value in place.
	/// </summary>
	private int typePointer;
	/////////////////////////////

	private bool questCompleted;
	private bool questFailed;			//If the terms for victory become impossible



	private TextMesh questBoard;	//Board in the top right to know the current quest


	//#######FLAG
	private Transform flag;
	private TextMesh flagTitle;
	private TextMesh flagDescription;
	private TextMesh flagGoal;
	private bool showFlag;
	/// <summary>
	/// Game state saved when the flag opens and restored when it closes; FixedUpdate and
	/// FadingState also use it to decide whether to pause time.
	/// </summary>
	private enGameState previousState;
	/////////////////////////////



	//Effect
	GameObject effectPref;
	//

	//Fading Variables
	float timer;
	float timeFading;
	TextMesh textToFade;
	Color startFade;
	Color endFade;
	Color previousColor;
	/// <summary>
	/// Stage counter for FadingState, from 0 (idle) to 7.
	/// </summary>
	int flagState;
	bool fading;
	//

	//Tween Variables
	bool tweenPosUp;
	bool tweenPosDown;
	Vector3 originPos;
	Vector3 newPos;
	float totalSpeed;
	//

	BoxCollider2D colliderReturn;

	//Encapsulation---------------------------------------------------
	public int questLevel{get{return questsSum;}}
	//----------------------------------------------------------------
	void Awake (){

		//#######Setting state variables############
		GameManager.Instance.QuestGiver = this;
		
		buildingsArray = new enBuilding[7];
		buildingsArray[0] = enBuilding.tower; 
		buildingsArray[1] = enBuilding.gadgetstore;
		buildingsArray[2] = enBuilding.graveyard;
		buildingsArray[3] = enBuilding.gunstore;
		buildingsArray[4] = enBuilding.hospital;
		buildingsArray[5] = enBuilding.house;
		buildingsArray[6] = enBuilding.market;
		
		vocationArray = new enStatus[3];
		vocationArray[0] = enStatus.Healing;
		vocationArray[1] = enStatus.Resting;
		vocationArray[2] = enStatus.Training;


		// These lookups must come before LoadGame below, because LoadGame writes questBoard.text
		// through ChangeMiniDescription.
		questBoard = transform.FindChild("BottomRight/Flag/QuestBoard").GetComponent<TextMesh>();
		flag = transform.FindChild("BottomRight/Flag");
		flagTitle = flag.transform.FindChild("Title").GetComponent<TextMesh>();
		flagDescription = flag.transform.FindChild("Description").GetComponent<TextMesh>();
		flagGoal = flag.transform.FindChild("Goal").GetComponent<TextMesh>();



		//####Relative Positioning Code#####
			Transform bottomRight = transform.FindChild("BottomRight");
			// Places BottomRight at the bottom-right corner of the screen in world space; the
			// lines below push it forward to z -1 and lift it by 0.47.
			bottomRight.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width , 0 , 0));

			Vector3 relPos = new Vector3();
			relPos = bottomRight.localPosition;
			relPos.z = -1;
			relPos.y += 0.47f;
			bottomRight.localPosition = relPos;
		/////////////////

		LoadGame();
		showFlag = false;
		// The title starts invisible; FadingState stage 2 fades it in.
		flagTitle.color = Color.clear;

		effectPref = (GameObject)Resources.Load("Effects/WallLight");
		colliderReturn = transform.FindChild("ColliderReturn").GetComponent<BoxCollider2D>();
		// Integer division, so a 1920x1080 screen gives a 19 by 10 collider.
		colliderReturn.size = new Vector2(Screen.width / 100 , Screen.height / 100);
		colliderReturn.enabled = false;


		// Tween endpoints in the flag's local space: the up tween moves to y 4.65 and the down
		// tween returns to 0.
		originPos = new Vector3(0 , 0 , -1);
		newPos = new Vector3(0 , 4.65f , -1);
	
	}

	void SelectNewQuest(){

		// The count is raised before the goals are set, so the first quest uses 1; for example,
		// the third quest rolled as Hunt needs 15 kills.
		questsSum++;

		ClearValues();

		// The int overload excludes its upper bound, giving 1 to 7.
		runningQuestType = Random.Range( (int)questType.Collect , (int)questType.Annihilate + 1);
		questCompleted = false;
		questFailed = false;

		switch (runningQuestType) {
		case (int)questType.Collect:	//coll

			// 0 to 6 matches the seven entries of buildingsArray.
			typePointer = Random.Range(0 , 7);
			targetValue.y = (questsSum * 2);

			break;
		case (int)questType.Hunt:
			
			targetValue.y = 5 * questsSum;
			break;
		case (int)questType.Rest:	//rest

			// 0 to 2 matches the three entries of vocationArray.
			typePointer = Random.Range(0 , 3);
			targetValue.x = 0;
			targetValue.y = 2 * questsSum;


			break;		

		case (int)questType.Explore:
			
			// The goal is two zones beyond the highest zone reached so far; for example,
			// currentZone 3 gives a goal of zone 5.
			targetValue.x = currentZone;
			targetValue.y = targetValue.x + 2;
			break;
		case (int)questType.Counter:

			targetValue.x = 0;
			targetValue.y = 2 * questsSum;
			break;

		case (int)questType.Defend:
			
			targetValue.x = 0;
			targetValue.y = 1 * questsSum;
			break;
		case (int)questType.Annihilate:
			
			targetValue.x = 0;
			targetValue.y = 1 * questsSum;
			break;
		}

	}

	/// <summary>
	/// Counts only the building type chosen by typePointer; unlike Hunt, it does not check
	/// questCompleted, so x can rise above y until the next quest is rolled.
	/// </summary>
	public void OpenedBuilding(enBuilding tmpBType){

		if(runningQuestType == (int)questType.Collect){	//type collect

			if(tmpBType == buildingsArray[typePointer]){

				targetValue.x++;

				ChangeMiniDescription();

				if(targetValue.x >= targetValue.y){
					QuestCompleted();
				}
			
			}

		

		}
	
	}

	public void KilledMonster(){

		if(runningQuestType == (int)questType.Hunt  && !questCompleted){

			targetValue.x++;
			ChangeMiniDescription();

			if(targetValue.x >= targetValue.y){
				QuestCompleted();
			}

		}
	
	}


	//Measured at vocation complete
	public void WentOnVocation(enStatus tmpVType , bool happened){

		// happened tells whether the forbidden vocation took place: each completion without it
		// counts a turn, and one with it marks the quest failed.
		if(runningQuestType == (int)questType.Rest){

			if (tmpVType == vocationArray[typePointer] && !happened){
				targetValue.x++;

				ChangeMiniDescription();

				if(targetValue.x >= targetValue.y){
					QuestCompleted();
				}


			}
			else if(tmpVType == vocationArray[typePointer] && happened){
				QuestFailed();
			}

		}

	}
	



	/// <summary>
	/// The highest zone is recorded even when Explore is not running, so a later Explore quest
	/// bases its goal on it.
	/// </summary>
	public void NewZone(int tmpZone){

		if(currentZone < tmpZone){
			currentZone = tmpZone;
		}

		if(runningQuestType == (int)questType.Explore){
			ChangeMiniDescription();
			// Compares the live zone, not targetValue.x.
			if(currentZone >= targetValue.y){
				QuestCompleted();
			}
		}


	}


	//#####Storming base
	public void EnemiesHitBase(int numOfEnemies){

		// After a failure, further calls are ignored until CheckQuestCompleted clears questFailed.
		if(runningQuestType == (int)questType.Counter && !questFailed && !questCompleted){
			// A turn with zero enemies reaching the base counts; any other number fails the quest.
			if(numOfEnemies == 0){
				targetValue.x++;

				ChangeMiniDescription();

				if(targetValue.x >= targetValue.y){
					QuestCompleted();
				}
			}
			else{
				QuestFailed();
			}

		}
	}

	//#####Defending heroes
	public void HuntersUsed(int numOfHunters){
		
		if(runningQuestType == (int)questType.Defend && !questFailed && !questCompleted){
			// Up to 3 hunters counts a battle; 4 or more fails the quest.
			if(numOfHunters <= 3){
				targetValue.x++;

				ChangeMiniDescription();

				if(targetValue.x >= targetValue.y){
					QuestCompleted();
				}
			}
			else{
				QuestFailed();
			}
			
		}
	}

	//#####Checking heroes movement
	public void HuntersMoved(int numOfHunters){
		
		if(runningQuestType == (int)questType.Annihilate && !questFailed && !questCompleted){
			// Any hunter movement fails the quest; a battle with none counts toward the goal.
			if(numOfHunters > 0){
				QuestFailed();
			}
			else{
				targetValue.x++;

				ChangeMiniDescription();

				if(targetValue.x >= targetValue.y){
					QuestCompleted();
				}

			}

		}
	}

	/// <summary>
	/// Only marks the quest; the reward and the next quest wait for CheckQuestCompleted.
	/// </summary>
	void QuestCompleted(){

		questCompleted = true;
		questBoard.color = Color.green;

	}


	//Checks if the quest is completed at the end of an encounter.
	public int CheckQuestCompleted(){

		if(questCompleted){
			GameManager.Instance.Dj.QuestEndSound();
			// Integer arithmetic from left to right; for questsSum 3 it gives 50 * 360 / 100 =
			// 180, which is 60 per quest level.
			int tmpRet = 50 * (120 * questsSum) / 100;
			// The reward is computed before this call, because SelectNewQuest raises questsSum.
			SelectNewQuest();
			animation.Play("QuestCompleted");
			return tmpRet;
		}
		else if(questFailed){
			// A failure keeps the same quest and goal but restarts progress from zero, which makes
			// the goals consecutive.
			targetValue.x = 0;
			ChangeMiniDescription();
			questBoard.color = Color.white;

			questFailed = false;
		}

		return 0;
	
	}

	void QuestFailed(){

		questBoard.color = Color.red;

		questFailed = true;

	}


	void ClearValues(){
		targetValue = Vector2.zero;
	}

	//Clears the quest user's progress, to create a new user.
	public void ClearManager(){

		// 0 matches no quest type, so no event counts until a new quest is selected.
		runningQuestType = 0;
		questsSum = 0;
		currentZone = 0;
		ClearValues();
	
	}

	public void SaveQuestValues(){
		
		EncryptedPlayerPrefs.SetInt("runningQuestType" , runningQuestType);
		
		EncryptedPlayerPrefs.SetInt("questsSum" , questsSum);
		EncryptedPlayerPrefs.SetInt("currentZone" , currentZone);
		// Saved as ints; the progress and goal values only ever hold whole numbers.
		EncryptedPlayerPrefs.SetInt("targetValuex" , (int)targetValue.x);
		EncryptedPlayerPrefs.SetInt("targetValuey" , (int)targetValue.y);
		EncryptedPlayerPrefs.SetInt("typePointer" , typePointer);

		// Flushes the stored keys, which must match the names LoadGame reads.
		PlayerPrefs.Save();
	}

	public void LoadGame(){

		// continueOption 1 restores the saved quest; any other value rolls a new one, which raises
		// the current questsSum.
		if(GameManager.Instance.dataManager.continueOption == 1){
			runningQuestType = EncryptedPlayerPrefs.GetInt("runningQuestType");
			
			questsSum = EncryptedPlayerPrefs.GetInt("questsSum");
			currentZone = EncryptedPlayerPrefs.GetInt("currentZone");
			targetValue.x = EncryptedPlayerPrefs.GetInt("targetValuex");
			targetValue.y = EncryptedPlayerPrefs.GetInt("targetValuey");
			typePointer = EncryptedPlayerPrefs.GetInt("typePointer");
			ChangeMiniDescription();
		}
		else{
			SelectNewQuest();
			ChangeMiniDescription();
		}


	}

	void ChangeMiniDescription(){
		string str = string.Empty;

		switch (runningQuestType)
		{
		case (int)questType.Collect:
			
			// Uses the capitalised building name here, while FlagDescription uses the enum's own
			// name.
			str = CapitalBuilding(buildingsArray[typePointer]) + " " + targetValue.x.ToString() + "/" + targetValue.y.ToString();
			break;
		case (int)questType.Hunt:
			
			str = "Kills " + targetValue.x.ToString() + "/" + targetValue.y.ToString();
			break;
		case (int)questType.Rest: 
			
			str =  "No " + vocationArray[typePointer].ToString() + " " + targetValue.x.ToString() + "/" + targetValue.y.ToString() + " turns";
			break;		
			
		case (int)questType.Explore:
			
			// Shows the live currentZone rather than targetValue.x.
			str =  "Zone " + currentZone + "/" + targetValue.y.ToString();
			break;
		case (int)questType.Counter:
			
			str =  "Base unharmed " + targetValue.x.ToString() + "/" + targetValue.y.ToString() + " turns";
			break;
			
		case (int)questType.Defend:
			
			str =  "Max 3 hunters " + targetValue.x.ToString() + "/" + targetValue.y.ToString() + " battles";
			break;
		case (int)questType.Annihilate:
			
			str =  "No movement " + targetValue.x.ToString() + "/" + targetValue.y.ToString() + " battles";
			break;
		}
		
		// An unmatched type, such as 0 after ClearManager, leaves the board empty.
		questBoard.text = str;
	}

	void FlagDescription(){

		string str = string.Empty;
		string goal = string.Empty;
		string questTit = string.Empty;

		switch (runningQuestType)
		{
		case (int)questType.Collect:
			
			// The building is added through its enum ToString.
			str = "Our warehouses just \ngot attacked by a group of \nvampires. \nIt is essential that those \nsupplies get replaced. \nThe desired supplies can be \nfound in the " + buildingsArray[typePointer];
			goal = "Clear " + targetValue.y + " " + buildingsArray[typePointer] + "(s)";
			questTit = (questsSum.ToString() + ".Acquisition");

			break;
		case (int)questType.Hunt:
			
			str =  "The undead numbers have \nincreased a lot. You have to \nthin their numbers as soon as \npossible, or they will overrun \nthe base walls. \nI am counting on you!";
			goal = "\nKill " + targetValue.y + " undead of any kind";
			questTit = (questsSum.ToString() + ".Annihilation");
			break;
		case (int)questType.Rest: 
			
			str =  "The base got brutally \nattacked during the night and \nwe suffered many losses. \nConsequently there is \nshortage in certain supplies. \nDo your best not to aggravate \nthe situation.";
			// Takes the vocation name less its "ing" and adds "ed" to build the verb shown in
			// the goal.
			goal =  "Don’t have anyone " + vocationArray[typePointer].ToString().Replace("ing", "") + "ed\nfor " + targetValue.y + " consecutive turn(s)";
			questTit = (questsSum.ToString() + ".Preservation");
			break;		
			
		case (int)questType.Explore:
			
			str =  "Scouts report that the \nundead commanders have \nfallen back. \nNow is your best chance to \npush forward and cover \nmore ground!";
			goal =  "Reach zone number " + targetValue.y;
			questTit = (questsSum.ToString() + ".Exploration");
			break;
		case (int)questType.Counter:
			
			str =  "The situation is crucial. \nThe base walls are currently \nbeing repaired. \nYou and your hunters \nmust not allow anyone to get \nthrough, or our losses \ncould be enormous.";
			goal =  "Don’t let the base get\ndamaged for " + targetValue.y + " consecutive\nturn(s)";
			questTit = (questsSum.ToString() + ".Security");
			break;
			
		case (int)questType.Defend:
			
			str =  "There has been a \ncomplication. Some undead \nhave been summoned within \nthe base walls. \nWe are in need of your men. \nPlease provide as many as \npossible";
			goal =  "Don’t use more than 3\nHunters for " + targetValue.y + " consecutive\nbattle(s)";
			questTit = (questsSum.ToString() + ".The Elite");
			break;
		case (int)questType.Annihilate:
			
			str =  "There’s been a report \nthat the enemy lich lords \nhave placed magical traps all \nover the town. \nI recommend to you to keep\nyour hunters as stationary as \nafter deployment.";
			goal =  "Don’t move any of your \nhunters for " + targetValue.y + " consecutive\nbattle(s)";
			questTit = (questsSum.ToString() + ".Immobility");
			break;
        default:
        break;
		}

		flagDescription.text = str;
		flagGoal.text = goal;
		flagTitle.text = questTit; 
	}

	/// <summary>
	/// Resets the green or red colour left by QuestCompleted or QuestFailed.
	/// </summary>
	public void ShowNewQuest(){

		questBoard.color = Color.white;
		ChangeMiniDescription();
	
	}

	string CapitalBuilding(enBuilding tmpType){
		switch (tmpType){

		case enBuilding.tower: 
			return "Tower";
		case enBuilding.gadgetstore:
			return "Gadgetstore";
		case enBuilding.graveyard:
			return "Graveyard";
		case enBuilding.gunstore:
			return "Gunstore";
		case enBuilding.hospital:
			return "Hospital";
		case enBuilding.house:
			return "House";
		case enBuilding.market:
			return "Market";
		
		default: return string.Empty;
		}
	}

	public bool IsRestQuestOn(){

		// True only for a Rest quest whose forbidden vocation is Resting, the one auto-rest would break.
		if(runningQuestType == (int)questType.Rest && vocationArray[typePointer] == enStatus.Resting){
			return true;
		}

		return false;
	}


	//################FLAG CODE###############

	public void OpenFlag(){
		// Does nothing if the flag is already open or the experience list is shown.
		if(!showFlag && !GameManager.Instance.GuiMan.showExpList){
			GameManager.Instance.Commander.ChangeToSlow();
			showFlag = !showFlag;
			GameManager.Instance.GuiMan.HideStore();
			GameManager.Instance.GuiMan.CloseOptions();
			GameManager.Instance.GuiMan.mainList.CloseHunterDetails();
			// Stops any return tween still running from a previous close.
			tweenPosDown = false;

			// Takes flagState from 0 to 1; the chain then fades the board out (1), fills the flag
			// and fades the title in (2), and tweens the flag up (3), where it waits.
			FadingState();


			// The state is saved before switching to ui so that CloseFlag can restore it.
			previousState =	GameManager.Instance.state;
			GameManager.Instance.state = enGameState.ui;

			colliderReturn.enabled = true;

			//Show the give instruction
			GameManager.Instance.OurInstructor.ExplainQuest();
			GameManager.Instance.Dj.DisableSounds();

		}
	}

	public void CloseFlag(){
		if(showFlag){
			colliderReturn.enabled = false;

			// During battle the up tween never clears itself, so this is where it stops.
			tweenPosUp = false;
			// Moves from stage 3 to 4: the down tween, then the title fade-out (5), the board
			// fade-in (6) and the reset (7).
			FadingState();
			GameManager.Instance.state = previousState;

			showFlag = !showFlag;
			GameManager.Instance.Dj.EnableSounds();

		}
	}

	/// <summary>
	/// Only one text fades at a time; a new call replaces the current fade and restarts its timer
	/// at 0.
	/// </summary>
	void Fade(TextMesh tmpText , Color tmpStart , Color tmpEnd , float tmpTime){
		timer = 0;
		textToFade = tmpText;
		startFade = tmpStart;
		endFade = tmpEnd;
		timeFading = tmpTime;
		fading = true; 
	}


	//Facing Flag Anim update
	void FixedUpdate(){

		if(fading){
			if(timer < 1){
				// The timer runs from 0 to 1 over tmpTime seconds; with 0.5 seconds and a 0.02
				// step it adds 0.04 per step, about 25 steps.
				timer += (Time.fixedDeltaTime * 1 / timeFading);
				textToFade.color = Color.Lerp(startFade , endFade , timer);
			}
			else{
				// When the fade ends, the chain moves to the next FadingState stage.
				fading = false;
				FadingState();
			}
		}

		if(tweenPosUp){
			// The speed is proportional to the remaining distance, so the flag eases out; with a
			// 0.02 step each move covers 10% of the gap and never lands exactly, hence the
			// thresholds below.
			totalSpeed = ((newPos.y - flag.transform.localPosition.y) / 0.2f);
			flag.transform.localPosition = Vector3.MoveTowards(flag.transform.localPosition , newPos , totalSpeed * Time.fixedDeltaTime);
			// In battle the game pauses once the flag is within 0.05 of the target, and tweenPosUp
			// stays set; elsewhere the tween just stops near the target.
			if(previousState == enGameState.battle){
				if(Mathf.Abs(newPos.y - flag.transform.localPosition.y) < 0.05f ){ 
					Time.timeScale = 0;
				}
			}
			else{
				if(Mathf.Abs(newPos.y - flag.transform.localPosition.y) < 0.000005f){
					tweenPosUp = false;
				}
			}
		}
		else if(tweenPosDown){
			// Returns at a constant 12 units per second and then moves from stage 4 to 5.
			flag.transform.localPosition = Vector3.MoveTowards(flag.transform.localPosition , originPos , 12 * Time.fixedDeltaTime);
			if(Mathf.Abs(originPos.y - flag.transform.localPosition.y) < 0.000005f){
				tweenPosDown = false;

				FadingState();
			}
		}

	}


	void FadingState(){

		flagState ++;

		switch(flagState){
		case 1:

			previousColor = questBoard.color;
			// The board's collider stays off from stage 1 until stage 7.
			questBoard.collider2D.enabled = false;
			Fade(questBoard , questBoard.color , Color.clear , .5f);
			
			break;
		case 2:
			
			FlagDescription();
			
			Fade(flagTitle , Color.clear , Color.white , .5f);
			break;
		case 3:
			
			tweenPosUp = true;
			GameManager.Instance.Dj.MoveFlagSound();
			colliderReturn.enabled = true;

			break;
		case 4:

			tweenPosDown = true;
			if(previousState == enGameState.battle){
				// Undoes the pause set by the up tween during battle.
				Time.timeScale = 1;
			}
			GameManager.Instance.Dj.MoveFlagSound();

			break;
		case 5:
			Fade(flagTitle , Color.white , Color.clear , .5f);
			break;
		case 6:
			ChangeMiniDescription();
			// Restores the colour saved in stage 1, for example green after a completion.
			Fade(questBoard , Color.clear , previousColor , .5f);
			break;
			
		case 7:
			
			// Resets the counter so the next OpenFlag starts again at stage 1.
			flagState = 0;
			questBoard.collider2D.enabled = true;
			break;
		}



	}


	/// <summary>
	/// Creates the loaded effect under the quest board, 4 units below it and stretched 20 times
	/// along x.
	/// </summary>
	public void CompletionEffect(){
		GameObject tmpEffect = (GameObject)Instantiate (effectPref);
		tmpEffect.transform.parent = questBoard.transform;
		tmpEffect.transform.localPosition = new Vector3 (0, -4, 0);
		tmpEffect.transform.localScale = new Vector3 (20, 1, 1);
	}

	public int BiggestZone(){
		return currentZone;
	}
}
