// The battle's jobs: placing hunters, the wave, the exp list and back to town; and the rules that
// clear the board, the notifications and the boosted exp.
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void BattleIsFoughtClearedAndLeadsBackToTown()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		Assert.Equal(enGameState.battle, Play.Game.state);
		Assert.Equal(4, GameObject.Find("Enemies").transform.childCount);
		p.Place("3,3");
		HunterInfo h = Play.Player.hunters[0];
		Assert.True(h.inBattle);
		Assert.Equal(2, h.currentAp);
		p.Do("wait 60");
		Assert.Equal(enGameState.ui, Play.Game.state);
		Assert.Equal("Panel/EndBattleScreen/Panel/Grid/000/Name: " + h.hunterName, p.Show().Split('\n').First(l => l.Contains("Grid/000/Name")).TrimEnd('\r'));
		Assert.Equal(0, GameObject.Find("Enemies").transform.childCount);
		p.Do("click Panel/EndBattleScreen/Continue", "wait 2");
		Assert.Equal(enGameState.town, Play.Game.state);
		Assert.True(h.exp.x > 0 || h.level > 1);
		Assert.True(Play.Player.score > 50);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("doingBattle"));
	}

	// After a battle, columns 10 to 13 still take no hunter.
	[Fact]
	public void ColumnsTenToThirteenStayOffAfterABattle()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		p.Place("3,3");
		p.Do("wait 60", "click Panel/EndBattleScreen/Continue", "wait 2");
		Assert.Equal(enGameState.town, Play.Game.state);
		foreach (BattleTile tile in Play.Game.Commander.battleTiles.Values)
			Assert.Equal(tile.mCords.y < 10, tile.collider2D.enabled);
	}

	// The notification rows of the last turn go when a battle starts.
	[Fact]
	public void OldNotificationRowsAreRemovedForABattle()
	{
		Play p = new Play().Town();
		Play.Game.Mayor.buildingsList[new Vector2(0, 1)].myType = enBuilding.house;
		p.Open(0, 1, false);
		Transform grid = GameObject.Find("Panel/MainList/NotificationMan/NotificationGrid").transform;
		Assert.True(grid.childCount > 0);
		p.Open(0, 2, true);
		Assert.Equal(0, grid.childCount);
	}

	// The Exp boost doubles each gain once (10, 10, 10 make 60, not 140).
	[Fact]
	public void ExpBoostDoublesEachGainOnce()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		p.Place("3,3");
		Hunter hunter = Play.Game.Commander.huntersFighting[0];
		hunter.info.boostExp = true;
		for (int i = 0; i < 3; i++)
			hunter.GetExp(10);
		Assert.Equal(60, hunter.info.expEarned);
	}
}
