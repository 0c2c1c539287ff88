// The rules the jobs rest on: weapons, enemy scaling, rest days, quest failure, upgrades, zones,
// and the save and reload of a run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static WeaponInfo Weapon(string type)
	{
		return (WeaponInfo)Activator.CreateInstance(typeof(WeaponInfo).Assembly.GetType(type));
	}

	// An enemy of the battle, with every tile emptied so that only what the test places counts.
	static Enemy EmptyBoardAndAnEnemy(Play p, int index = 0)
	{
		p.Open(0, 1, true);
		foreach (BattleTile tile in Play.Game.Commander.battleTiles.Values)
			tile.enemyOnTile.Clear();
		return GameObject.Find("Enemies").transform.GetChild(index).FindChild("Body").GetComponent<Enemy>();
	}

	// From column 4 a weapon reaches the tiles min..max columns ahead, never column 10 or beyond;
	// the Shotgun also reaches the two diagonal tiles two columns ahead.
	[Theory]
	[InlineData("Handgun", 1, 4, false)]
	[InlineData("Shotgun", 1, 2, true)]
	[InlineData("Sniper", 3, 7, false)]
	[InlineData("Sword", 1, 1, false)]
	[InlineData("Machinegun", 1, 3, false)]
	[InlineData("Crossbow", 3, 7, false)]
	[InlineData("Katana", 1, 1, false)]
	public void WeaponsReachTheirRangeAheadAndStopBeforeColumnTen(string type, int min, int max, bool wide)
	{
		Play p = new Play().Town();
		Enemy enemy = EmptyBoardAndAnEnemy(p);
		WeaponInfo weapon = Weapon(type);
		Dictionary<Vector2, BattleTile> tiles = Play.Game.Commander.battleTiles;
		var targets = new List<Vector2>();
		for (int d = 1; d <= 9; d++)
			targets.Add(new Vector2(3, 4 + d));
		targets.Add(new Vector2(2, 6));
		targets.Add(new Vector2(4, 6));
		foreach (Vector2 at in targets)
		{
			tiles[at].enemyOnTile.Add(enemy);
			weapon.UpdateRange(new Vector2(3, 4));
			int d = (int)at.y - 4;
			bool inRange = at.x == 3 ? d >= min && d <= max && at.y < 10 : wide;
			Assert.True(inRange == weapon.CheckRange(new Vector2(3, 4)), type + " at " + at);
			tiles[at].enemyOnTile.Clear();
		}
	}

	// Single-target weapons take the enemy on the nearest occupied tile, even when one further
	// ahead stands closer in x; spread weapons take every enemy in range.
	[Theory]
	[InlineData("Handgun", 1, 2, false)]
	[InlineData("Machinegun", 1, 2, false)]
	[InlineData("Crossbow", 3, 4, false)]
	[InlineData("Shotgun", 1, 2, true)]
	[InlineData("Sniper", 3, 4, true)]
	public void SingleTargetWeaponsTakeTheNearestRow(string type, int near, int far, bool all)
	{
		Play p = new Play().Town();
		Enemy first = EmptyBoardAndAnEnemy(p);
		Enemy second = GameObject.Find("Enemies").transform.GetChild(1).FindChild("Body").GetComponent<Enemy>();
		Dictionary<Vector2, BattleTile> tiles = Play.Game.Commander.battleTiles;
		tiles[new Vector2(3, 1 + near)].enemyOnTile.Add(first);
		tiles[new Vector2(3, 1 + far)].enemyOnTile.Add(second);
		first.transform.position = new Vector3(9, 0, 0);
		second.transform.position = new Vector3(0.5f, 0, 0);
		WeaponInfo weapon = Weapon(type);
		weapon.UpdateRange(new Vector2(3, 1));
		List<Enemy> hit = weapon.FindEnemies(new Vector2(3, 1), 0);
		Assert.Equal(all ? new[] { first, second } : new[] { first }, hit.ToArray());
	}

	// A hit is the roll times the weapon's factor split over its attacks, doubled on a crit
	// (a roll under the crit chance plus the player's bonus).
	[Theory]
	[InlineData("Handgun", 1.5f)]
	[InlineData("Shotgun", 4.5f)]
	[InlineData("Sniper", 5.4f)]
	[InlineData("Sword", 4.5f)]
	[InlineData("Machinegun", 9f / 11f)]
	[InlineData("Crossbow", 3f)]
	[InlineData("Katana", 3f)]
	public void WeaponDamageSplitsTheRollAndCritsDouble(string type, float perHit)
	{
		new Play().Town();
		WeaponInfo weapon = Weapon(type);
		Play.Player.bonusCrit = -weapon.criticalChance;
		Assert.Equal(perHit, weapon.CalculateDamage(new Vector2(6, 6)), 4);
		Play.Player.bonusCrit = 101 - weapon.criticalChance;
		Assert.Equal(2 * perHit, weapon.CalculateDamage(new Vector2(6, 6)), 4);
	}

	// The hunter details show the mean damage times the factor of the weapon held (18-22 is 20).
	[Theory]
	[InlineData("Sword", "Sword Dmg 60")]
	public void HunterDetailsShowTheDamageOfTheWeaponHeld(string weapon, string shown)
	{
		Play p = new Play().Town();
		Play.Player.hunters[0].ChangeWeapon(weapon);
		p.Do("click Panel/MainList/List/DragPanel/Table/#0", "wait 0.2");
		Assert.Equal(shown, p.Text("Panel/MainList/HunterDetails/WeaponDmg"));
	}

	// Enemies grow with the zone (their level) and the playing mode: each mode past Normal adds a
	// further 25% then 50%, cut to whole numbers. Dracula keeps the life saved on the player, and
	// only his maximum grows.
	[Theory]
	[InlineData(0, 1, 1, 22, 110, 110)]
	[InlineData(1, 2, 2, 45, 150, 150)]
	[InlineData(4, 3, 3, 72, 609, 609)]
	[InlineData(5, 2, 2, 150, 3750, 1234)]
	public void EnemiesScaleWithZoneAndMode(int race, int zone, int mode, int damage, int maxHp, int hp)
	{
		new Play().Town();
		Play.Game.dataManager.playingMode = mode;
		Play.Player.draculaLife = 1234;
		EnemyInfo info = new EnemyInfo(race, zone);
		Assert.Equal(damage, info.damage);
		Assert.Equal(maxHp, info.maxHp);
		Assert.Equal(hp, info.hp);
	}

	// Rest days: markets >= hunters gives 1, markets < hunters/2 gives 3, else 2 (the start value);
	// a notification only when the value changes.
	[Theory]
	[InlineData(3, 3, 1)]
	[InlineData(0, 3, 3)]
	[InlineData(1, 5, 3)]
	[InlineData(1, 3, 2)]
	[InlineData(2, 5, 2)]
	public void RestDaysFollowMarketsAndTeamSize(int markets, int hunters, int days)
	{
		Play p = new Play().Town();
		Play.Player.buildingsFound[enBuilding.market] = markets;
		while (Play.Player.hunters.Count < hunters)
			Play.Player.hunters.Add(new HunterInfo("Extra"));
		Assert.Equal(days, Play.Player.CheckRestDays());
		Assert.Equal(days, Play.Player.CheckRestDays());
		Play.Game.GuiMan.notiMan.Notify();
		int notes = p.Show().Split('\n').Count(l => l.Contains("Resting days -> " + days));
		Assert.Equal(days == 2 ? 0 : 1, notes);
	}

	// A quest broken in a turn earns nothing, keeps its level and starts its count again:
	// a Rest quest by its forbidden vocation, Base unharmed by an enemy at the base, Max 3 hunters
	// by a fourth, No movement by a move.
	[Theory]
	[InlineData(3, 0, "No Healing 0/2 turns")]
	[InlineData(3, 2, "No Training 0/2 turns")]
	[InlineData(5, 0, "Base unharmed 0/2 turns")]
	[InlineData(6, 0, "Max 3 hunters 0/2 battles")]
	[InlineData(7, 0, "No movement 0/2 battles")]
	public void BrokenQuestEarnsNothingAndStartsAgain(int type, int pointer, string board)
	{
		Play p = new Play().Town();
		Quest.Set(type, pointer, 1, 2);
		HunterInfo h = Play.Player.hunters[0];
		QuestManager quest = Play.Game.QuestGiver;
		if (type == 3 && pointer == 0)
			Play.Player.HealSurvivor(h, 2);
		else if (type == 3)
			Play.Player.TrainSurvivor(h, 2);
		else if (type == 5)
			Play.Game.Commander.enemiesAttackedBase = 1;
		else if (type == 6)
			quest.HuntersUsed(4);
		else
			quest.HuntersMoved(1);
		p.Open(0, 1, false);
		Assert.Equal(board, p.Text("Main Camera/QuestManager/BottomRight/Flag/QuestBoard"));
		Assert.Equal(1, quest.questLevel);
		Assert.Equal(0, Play.Player.money);
		Assert.Equal(50, Play.Player.score);
	}

	// Each category's four tiers cost their price; tiers below the one on offer show Purchased.
	[Theory]
	[InlineData("HuntersUpgrade", "upgradeHunters", 1400, 2100, 3500, 5600)]
	[InlineData("LevelUpgrade", "upgradeLevel", 1000, 1500, 2500, 4000)]
	[InlineData("WeaponsUpgrade", "upgradeWeapons", 400, 600, 1000, 1600)]
	[InlineData("LifeUpgrade", "upgradeLife", 800, 1200, 2000, 3200)]
	public void UpgradeTiersCostTheirPrices(string category, string key, int p0, int p1, int p2, int p3)
	{
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt(key, 3)).Menu();
		p.Do("click StartScreenMenu/Buttons/Upgrades", "wait 2");
		int[] prices = Enumerable.Range(0, 4).Select(i => GameObject.Find("Upgrades/" + category + "/Background" + i).GetComponent<UpgradeButton>().price).ToArray();
		Assert.Equal(new[] { p0, p1, p2, p3 }, prices);
		p.Do("click Upgrades/" + category + "/Background3", "wait 0.2");
		Assert.Equal("Price: " + p3, p.Text("Upgrades/Price"));
		p.Do("click Upgrades/" + category + "/Background1", "wait 0.2");
		Assert.Equal("Purchased", p.Text("Upgrades/Price"));
	}

	// The Buy button takes strictly more money than the price: 1400 does not buy the 1400 tier.
	[Theory]
	[InlineData(1400, false)]
	[InlineData(1401, true)]
	public void BuyNeedsMoreMoneyThanThePrice(int money, bool buys)
	{
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt("playerMoney", money)).Menu();
		p.Do("click StartScreenMenu/Buttons/Upgrades", "wait 2", "click Upgrades/HuntersUpgrade/Background0", "wait 0.2");
		Assert.Equal(buys, GameObject.Find("Upgrades/Buy").collider2D.enabled);
		p.Do("click Upgrades/Buy", "wait 0.5");
		Assert.Equal(buys ? 1 : 0, EncryptedPlayerPrefs.GetInt("upgradeHunters"));
		Assert.Equal(buys ? 1 : money, EncryptedPlayerPrefs.GetInt("playerMoney"));
	}

	// The tiers bought shape a new game: tier n gives n+1 hunters (the last adds Razor) of level
	// n+1, 100 more base life a tier, and a Machinegun, Shotgun, Sniper, Sword in turn.
	[Theory]
	[InlineData(1, 2, 2, 300, new[] { "Machinegun" })]
	[InlineData(3, 4, 4, 500, new[] { "Machinegun", "Shotgun", "Sniper" })]
	[InlineData(4, 5, 5, 600, new[] { "Machinegun", "Shotgun", "Sniper", "Sword" })]
	public void UpgradeTiersShapeANewGame(int tier, int hunters, int level, int life, string[] weapons)
	{
		new Play(prefs: () =>
		{
			foreach (string key in new[] { "upgradeHunters", "upgradeLevel", "upgradeWeapons", "upgradeLife" })
				EncryptedPlayerPrefs.SetInt(key, tier);
			EncryptedPlayerPrefs.SetInt("autoEquip", 1);
		}).Town();
		Assert.Equal(hunters, Play.Player.hunters.Count);
		Assert.All(Play.Player.hunters, h => Assert.Equal(level, h.level));
		Assert.Equal(tier == 4, Play.Player.hunters.Any(h => h.hunterName == "Razor"));
		Assert.Equal(life, Play.Player.currentCathedralHp);
		Assert.Equal(weapons.OrderBy(w => w), Play.Player.inventory.Where(w => w.Value > 0 && w.Key != "Handgun").Select(w => w.Key).OrderBy(w => w));
		Assert.All(weapons, w => Assert.Equal(1, Play.Player.inventory[w]));
	}

	// The zone is 1 inside the 4x4 block around the bunker and grows by one a cell beyond it;
	// the battle chance is 15 a zone.
	[Theory]
	[InlineData(0, 1, 1)]
	[InlineData(-1, 1, 2)]
	[InlineData(1, -1, 2)]
	[InlineData(4, 2, 2)]
	public void ZoneGrowsFromTheBunkerAndSetsTheBattleChance(int x, int y, int zone)
	{
		new Play().Town();
		Building b = Play.Game.Mayor.buildingsList[new Vector2(x, y)];
		Assert.Equal(zone, b.zone);
		Assert.Equal(15 * zone, b.battleChance);
	}

	// A saved run comes back whole on Continue in a fresh game on the same prefs file.
	[Fact]
	public void ContinueRestoresTheSavedRunAndTown()
	{
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt("upgradeHunters", 1)).Town();
		Dictionary<Vector2, Building> town = Play.Game.Mayor.buildingsList;
		town[new Vector2(0, 1)].myType = enBuilding.house;
		town[new Vector2(0, 2)].myType = enBuilding.gunstore;
		town[new Vector2(-1, 1)].myType = enBuilding.tower;
		Quest.Set(1, 0, 0, 2);
		p.Open(0, 1, false);
		p.Open(0, 2, false);
		p.Open(-1, 1, false);
		Play.Player.hunters[1].currentHp = 120;
		Play.Player.TrainSurvivor(Play.Player.hunters[2], 2);
		Play.Game.SaveGame();
		string file = Engine.PrefsFile;
		string[] hunters = Play.Player.hunters.Select(h => h.hunterName + " " + h.level + " " + h.weapon.weaponName + " " + h.currentHp + " " + h.status + " " + h.onVocation).ToArray();
		var inventory = new Dictionary<string, int>(Play.Player.inventory);
		int life = Play.Player.currentCathedralHp, score = Play.Player.score, money = Play.Player.money;
		var opened = town.Where(b => b.Value.state == eStateOfBuildings.uncovered).Select(b => b.Key + " " + b.Value.myType).OrderBy(s => s).ToArray();
		var states = town.ToDictionary(b => b.Key, b => b.Value.state);
		string board = p.Text("Main Camera/QuestManager/BottomRight/Flag/QuestBoard");

		Play q = new Play(prefs: () => Engine.PrefsFile = file).Menu();
		q.Do("click StartScreenMenu/Buttons/Continue", "wait 3", "click Background", "wait 1");
		Assert.Equal(enGameState.town, Play.Game.state);
		Assert.Equal(hunters, Play.Player.hunters.Select(h => h.hunterName + " " + h.level + " " + h.weapon.weaponName + " " + h.currentHp + " " + h.status + " " + h.onVocation).ToArray());
		Assert.Equal(inventory, Play.Player.inventory);
		Assert.Equal(life, Play.Player.currentCathedralHp);
		Assert.Equal(score, Play.Player.score);
		Assert.Equal(money, Play.Player.money);
		town = Play.Game.Mayor.buildingsList;
		Assert.Equal(opened, town.Where(b => b.Value.state == eStateOfBuildings.uncovered).Select(b => b.Key + " " + b.Value.myType).OrderBy(s => s).ToArray());
		Assert.Equal(states, town.ToDictionary(b => b.Key, b => b.Value.state));
		Assert.Equal(1, Play.Player.buildingsFound[enBuilding.tower]);
		Assert.Equal(1, Play.Player.buildingsFound[enBuilding.house]);
		Assert.Equal("Tower 1/2", board);
		Assert.Equal(board, q.Text("Main Camera/QuestManager/BottomRight/Flag/QuestBoard"));
		Assert.Equal(1, Play.Game.QuestGiver.questLevel);
	}
}
