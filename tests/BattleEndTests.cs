// The ends of a game: Dracula's fight and the win screen with its unlocks, a game lost, and the
// game-over screen's Facebook share.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleEndTests
{
	const string End = "Main Camera/GameFinished/";

	static Color Shade(string picture)
	{
		return GameObject.Find(End + picture).GetComponent<SpriteRenderer>().color;
	}

	// Dracula comes at quest level 21 (5% a level); with 1 life left the hunter's first hit kills him.
	[Fact]
	public void KillingDraculaWinsDoublesTheScoreAndUnlocksHardAndDylan()
	{
		Play p = new Play().Town();
		p.Open(0, 1, false);
		typeof(QuestManager).GetField("questsSum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Play.Game.QuestGiver, 21);
		Play.Player.draculaLife = 1;
		p.Open(0, 2, true);
		Assert.Contains(Play.Enemies, e => e.info.undeadName == "Dracula");
		int before = Play.Player.score;
		p.Place("5,1");
		p.Do("wait 30");
		Assert.True(Play.Game.Commander.deadDracula);
		int battle = Play.Game.Commander.huntersFighting.Sum(h => h.info.expEarned);
		Assert.True(battle > 0);
		Assert.Equal(2 * (before + battle), Play.Player.score);
		Assert.Equal(Color.white, Shade("Win"));
		Assert.Equal(Color.clear, Shade("Lose"));
		Assert.EndsWith("Total Score: " + Play.Player.score, p.Text(End + "Score"));
		Assert.Equal(Color.white, Shade("HardUnlocked"));
		Assert.Equal(Color.white, Shade("DylanUnlocked"));
		Assert.Equal(Color.clear, Shade("HellUnlocked"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("finishedMode"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("continueOption"));
		p.Do("wait 8", "click " + End + "MainMenu", "wait 3");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(enGameState.startMenu, Play.Game.state);
	}

	// No hunter placed and 1 base life: the first undead through ends the game; the start
	// menu's store works afterwards.
	[Fact]
	public void BaseDestroyedLosesTheGameAndTheStartMenuStoreWorksAfter()
	{
		Play p = new Play().Town();
		p.Open(0, 1, false);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("continueOption"));
		Assert.Equal(Play.Player.hunters.Count, EncryptedPlayerPrefs.GetInt("huntersNum"));
		Play.Player.currentCathedralHp = 1;
		p.Open(0, 2, true);
		p.Do("wait 40");
		Assert.Equal(0, Play.Player.currentCathedralHp);
		Assert.Equal(Color.white, Shade("Lose"));
		Assert.Equal(Color.clear, Shade("Win"));
		Assert.StartsWith("The base has been destroyed!", p.Text(End + "Score"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("continueOption"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("huntersNum"));
		p.Do("wait 8", "click " + End + "MainMenu", "wait 3");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(enGameState.startMenu, Play.Game.state);
		p.Do("click StartScreenMenu/Buttons/Upgrades", "wait 2", "click Upgrades/Money", "wait 1");
		Assert.True(GameObject.Find("Store/StoreCollider").GetComponent<BoxCollider2D>().enabled);
		p.Do("click Store/5", "wait 1");
		Assert.Equal(2500, EncryptedPlayerPrefs.GetInt("playerMoney"));
		Assert.Equal("2500", p.Text("Upgrades/Money/Num"));
	}

	// The share button reaches GUIManager.FacebookButton and FBManager: the login is refused, nothing is posted.
	[Fact]
	public void ShareOnTheGameOverScreenReachesFacebookWithoutAThrow()
	{
		Play p = new Play().Town();
		Play.Player.currentCathedralHp = 1;
		p.Open(0, 1, true);
		p.Do("wait 40");
		Assert.Equal(Color.white, Shade("Lose"));
		Engine.Errors.Clear();
		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		string said;
		try { said = p.Do("click " + End + "Share", "wait 1"); }
		finally { Console.SetError(err); }
		Assert.Equal("", said);
		Assert.Empty(Engine.Errors);
		Assert.False(FB.IsLoggedIn);
		Assert.DoesNotContain("FB.Feed", log.ToString());
		Assert.Equal(fbAction.none, Play.Game.fbHandler.afterLogin);
	}
}
