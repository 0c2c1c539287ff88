// The town's jobs: opening buildings and the new turn, the hunter details, quests, tips, the camera.
using System.Linq;
using UnityEngine;
using Xunit;

public class TownTests
{
	/// <summary>
	/// Path prefix of the hunter list's rows; the tests add "#" and an index to click one hunter's
	/// row.
	/// </summary>
	const string Line = "Panel/MainList/List/DragPanel/Table/";

	// Each treasure, then the new turn: zone 1 gives 50 build points, the neighbours open, the run is saved.
	[Theory]
	[InlineData(enBuilding.tower, 250, 1, 0)]
	[InlineData(enBuilding.gadgetstore, 200, 1, 1)]
	[InlineData(enBuilding.graveyard, 200, 1, 0)]
	[InlineData(enBuilding.hospital, 200, 1, 0)]
	[InlineData(enBuilding.house, 200, 2, 0)]
	[InlineData(enBuilding.market, 200, 1, 0)]
	public void OpeningABuildingGivesItsTreasureAndANewTurn(enBuilding type, int baseLife, int hunters, int crit)
	{
		Play p = new Play().Town();
		// Forcing the type of zone (0, 1) before opening fixes which treasure is found. Starting
		// from 200 base life, the tower adds 50 for 250, the house brings a second hunter and the
		// gadget store 1 crit; the others leave these at their start values.
		Play.Game.Mayor.buildingsList[new Vector2(0, 1)].myType = type;
		p.Open(0, 1, false);
		Assert.Equal(1, Play.Player.buildingsFound[type]);
		Assert.Equal(baseLife, Play.Player.currentCathedralHp);
		Assert.Equal(hunters, Play.Player.hunters.Count);
		Assert.Equal(crit, Play.Player.bonusCrit);
		Assert.Equal(50, Play.Player.score);
		Assert.Equal("50", p.Text("Main Camera/Boards/Score"));
		// The neighbour (-1, 1) turns semicovered, and score, base life and hunter count are saved
		// as playerScore, baseHp and huntersNum with the same values.
		Assert.Equal(eStateOfBuildings.semicovered, Play.Game.Mayor.buildingsList[new Vector2(-1, 1)].state);
		Assert.Equal(50, EncryptedPlayerPrefs.GetInt("playerScore"));
		Assert.Equal(baseLife, EncryptedPlayerPrefs.GetInt("baseHp"));
		Assert.Equal(hunters, EncryptedPlayerPrefs.GetInt("huntersNum"));
	}

	// A gunstore's weapon goes to the list of notifications, and auto-equip hands it to the hunter.
	[Fact]
	public void GunstoreWeaponIsNotifiedAndAutoEquipped()
	{
		Play p = new Play().Town();
		Play.Game.Mayor.buildingsList[new Vector2(0, 1)].myType = enBuilding.gunstore;
		p.Open(0, 1, false);
		// The first hunter now holds the found weapon, so its inventory count is 0, while the
		// Handgun goes back to the inventory as 1; the notification reads "+ " and then the weapon
		// name.
		string weapon = Play.Player.hunters[0].weapon.weaponName;
		Assert.NotEqual("Handgun", weapon);
		Assert.Equal(0, Play.Player.inventory[weapon]);
		Assert.Equal(1, Play.Player.inventory["Handgun"]);
		Assert.Contains("+ " + weapon, p.Show());
	}

	// Auto-rest sends a spent hunter to rest, unless the running quest forbids resting;
	// a No Healing quest does not hold it back.
	[Theory]
	[InlineData(0, 0, true)]
	[InlineData(3, 1, false)]
	[InlineData(3, 0, true)]
	public void AutoRestSendsSpentHuntersToRestUnlessTheQuestForbidsIt(int quest, int vocation, bool rests)
	{
		Play p = new Play().Town();
		// Quest 3 is the Rest quest: vocation 1 forbids resting, vocation 0 (healing) does not,
		// and quest 0 runs with no quest set.
		if (quest != 0)
			Quest.Set(quest, vocation, 0, 2);
		// Leaving one Ap is what makes the hunter count as spent when the new turn comes.
		Play.Player.hunters[0].currentAp = 1;
		p.Open(0, 1, false);
		Assert.Equal(rests ? enStatus.Resting : enStatus.Available, Play.Player.hunters[0].status);
	}

	[Fact]
	public void HunterDetailsRestHealTrainAndChangeWeapon()
	{
		Play p = new Play(prefs: () => { EncryptedPlayerPrefs.SetInt("upgradeHunters", 2); EncryptedPlayerPrefs.SetInt("upgradeWeapons", 2); EncryptedPlayerPrefs.SetInt("autoEquip", 1); }).Town();
		HunterInfo[] h = Play.Player.hunters.ToArray();
		const string D = "Panel/MainList/HunterDetails/";
		// Rest keeps its default length of 3 days in onVocation.y, while healing is set to 3 days
		// on the day bar and training to 2.
		p.Do("click " + Line + "#0", "wait 0.2", "click " + D + "Rest", "wait 0.2", "click " + D + "PopUp/Send", "wait 0.2");
		Assert.Equal(enStatus.Resting, h[0].status);
		Assert.Equal(3f, h[0].onVocation.y);
		h[1].currentHp = 50;
		p.Do("click " + Line + "#1", "wait 0.2", "click " + D + "Heal", "wait 0.2", "click " + D + "PopUp/PointBar/Days/3", "click " + D + "PopUp/Send", "wait 0.2");
		Assert.Equal(enStatus.Healing, h[1].status);
		Assert.Equal(3f, h[1].onVocation.y);
		// Changing to the Shotgun takes it from the inventory, leaving 0, and returns the Handgun
		// as 1.
		p.Do("click " + Line + "#2", "wait 0.2", "click " + D + "Weapon", "wait 0.2", "click " + D + "ChangeWeapon/Shotgun", "wait 0.2");
		Assert.Equal("Shotgun", h[2].weapon.weaponName);
		Assert.Equal(0, Play.Player.inventory["Shotgun"]);
		Assert.Equal(1, Play.Player.inventory["Handgun"]);
		p.Do("click " + D + "Train", "wait 0.2", "click " + D + "PopUp/PointBar/Days/2", "click " + D + "PopUp/Send", "wait 0.2");
		Assert.Equal(enStatus.Training, h[2].status);
		Assert.Equal("Training", p.Text(D + "Status").Split(' ')[0]);
		// Three new turns: the rest (3 days with 3 hunters and no market) ends with full Ap.
		h[0].currentAp = 1;
		// Training (2 days) ends after the second new turn while resting still runs. The third
		// turn ends resting with Ap back to its maximum from the 1 set above, and ends the 3-day
		// healing.
		p.Open(0, 2, false);
		p.Open(1, 0, false);
		Assert.Equal(enStatus.Available, h[2].status);
		Assert.Equal(enStatus.Resting, h[0].status);
		p.Open(1, 3, false);
		Assert.Equal(enStatus.Available, h[0].status);
		Assert.Equal(h[0].maxAp, h[0].currentAp);
		Assert.Equal(enStatus.Available, h[1].status);
	}

	// The Rest quest's goal names the vocation it forbids ("Trained", not "Traed").
	[Theory]
	[InlineData(0, "Healed")]
	[InlineData(1, "Rested")]
	[InlineData(2, "Trained")]
	public void FlagShowsTheQuestAndItsGoal(int vocation, string verb)
	{
		Play p = new Play().Town();
		// Quest 3 with vocation 0, 1 or 2 names Healed, Rested or Trained. Tapping the board puts
		// the game in ui state; the expected goal escapes the backslash, so the text holds a
		// literal backslash and n after the verb, not a line break.
		Quest.Set(3, vocation, 0, 2);
		p.Do("click Main Camera/QuestManager/BottomRight/Flag/QuestBoard", "wait 2");
		Assert.Equal(enGameState.ui, Play.Game.state);
		Assert.Equal("1.Preservation", p.Text("Main Camera/QuestManager/BottomRight/Flag/Title"));
		Assert.StartsWith("Don’t have anyone " + verb + "\\n", p.Text("Main Camera/QuestManager/BottomRight/Flag/Goal"));
		// ColliderReturn closes the board and gives back town state.
		p.Do("click Main Camera/QuestManager/ColliderReturn", "wait 2");
		Assert.Equal(enGameState.town, Play.Game.state);
	}

	// A Collect quest counts the buildings of its kind; completing it pays 60, plus 50% on Normal.
	[Fact]
	public void QuestProgressAndReward()
	{
		Play p = new Play().Town();
		// Quest 1 here asks for two towers, so the board reads "Tower 1/2" after the first one
		// opens.
		Quest.Set(1, 0, 0, 2);
		Play.Game.Mayor.buildingsList[new Vector2(0, 1)].myType = enBuilding.tower;
		Play.Game.Mayor.buildingsList[new Vector2(0, 2)].myType = enBuilding.tower;
		p.Open(0, 1, false);
		Assert.Equal("Tower 1/2", p.Text("Main Camera/QuestManager/BottomRight/Flag/QuestBoard"));
		// The second tower completes the quest and raises questLevel to 2. The reward of 90 goes
		// to both money and score, so score is 50 + 50 + 90 = 190.
		p.Open(0, 2, false);
		Assert.Equal(2, Play.Game.QuestGiver.questLevel);
		Assert.Equal(50 + 50 + 90, Play.Player.score);
		Assert.Equal(90, Play.Player.money);
	}

	[Fact]
	public void TutorialTipsStepThroughOnTaps()
	{
		// With tips on, the instructor's collider takes taps. Five taps reach the end, which
		// disables the collider, stores townFirstTime as 1 and leaves the game in town state.
		Play p = new Play(tips: true).Town();
		Instructor teacher = Play.Game.OurInstructor;
		Assert.True(teacher.collider.enabled);
		for (int i = 0; i < 5; i++)
			p.Do("click Panel/Instructor", "wait 1");
		Assert.False(teacher.collider.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("townFirstTime"));
		Assert.Equal(enGameState.town, Play.Game.state);
	}

	[Fact]
	public void DraggingMovesTheTownWithoutOpeningABuilding()
	{
		Play p = new Play().Town();
		Vector3 before = GameObject.Find("City").transform.position;
		// Dragging from one building to another moves City to the right; score stays 0, which
		// shows that no building was opened.
		p.Do("drag City/#6 City/#3", "wait 0.2");
		Assert.True(GameObject.Find("City").transform.position.x > before.x);
		Assert.Equal(0, Play.Player.score);
	}

	[Fact]
	public void ScrollingZoomsTheTown()
	{
		Play p = new Play().Town();
		Camera zoom = GameObject.Find("ZoomCamera").GetComponent<Camera>();
		float size = zoom.orthographicSize;
		// A scroll of 1 lowers the zoom camera's orthographic size, so it shows a smaller area.
		p.Do("scroll 1", "wait 0.2");
		Assert.True(zoom.orthographicSize < size);
	}
}
