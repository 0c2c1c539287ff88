// The battle's controls: consumables, fast-forward, moving a hunter, the in-game store and options.
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleControlsTests
{
	/// <summary>
	/// Path prefix of the consumables tray; each test appends an item name, and a drag command puts
	/// a space between that source path and its target.
	/// </summary>
	const string Tray = "Main Camera/Consumables/BottomLeft/";

	// Zone 1 prices: Dmg 180, Exp 120, Hp 240, Smite 360 (base x zone x 1.2).
	[Fact]
	public void ConsumablesDraggedOntoTheFieldTakeEffectAndArePaid()
	{
		// The prefs action runs before the GameManager is created, so the game starts with 2000
		// money to pay the four consumables.
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt("playerMoney", 2000)).Town();
		p.Open(0, 1, true);
		p.Place("3,3");
		Hunter h = Play.Game.Commander.huntersFighting[0];
		// Each "wait 0.2" gives the game frames to handle the drop before the asserts read its
		// state.
		p.Do("drag " + Tray + "Dmg Tiles/2,5", "wait 0.2");
		Assert.True(h.boostDamage);
		Assert.Equal(2000 - 180, Play.Player.money);
		// The Exp boost is dropped on the hunter's own container, addressed by child index through
		// Play.At, not on a tile.
		p.Do("drag " + Tray + "Exp " + Play.At(h.transform.parent), "wait 0.2");
		Assert.True(h.info.boostExp);
		// Paid so far: 180 + 120 = 300.
		Assert.Equal(2000 - 300, Play.Player.money);
		// A known low hp lets the heal be checked as exactly half maxHp, with integer division.
		h.info.currentHp = 10;
		p.Do("drag " + Tray + "Hp Tiles/1,1", "wait 0.2");
		Assert.Equal(10 + h.info.maxHp / 2, h.info.currentHp);
		// Paid so far: 300 + 240 = 540.
		Assert.Equal(2000 - 540, Play.Player.money);
		// The wait lets undead walk into the grid; the NotEmpty check keeps the later Assert.All
		// from passing on an empty array.
		p.Do("wait 8");
		Enemy[] inGrid = Play.Enemies.Where(e => e.inGrid && !e.dead).ToArray();
		Assert.NotEmpty(inGrid);
		p.Do("drag " + Tray + "Smite Tiles/4,4", "wait 0.2");
		// Smite dropped on one tile kills every undead in the grid, not only those near 4,4.
		Assert.All(inGrid, e => Assert.True(e.dead));
		Assert.Equal(2000 - 900, Play.Player.money);
		// Paid in total: 540 + 360 = 900, and the money board shows the same figure.
		Assert.Equal((2000 - 900).ToString(), p.Text("Main Camera/Boards/Money"));
	}

	[Fact]
	public void FastforwardDoublesTheBattleSpeedAndBack()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		// One click sets both the engine time scale and the commander's battle speed to 2, and
		// swaps the button sprite.
		p.Do("click " + Tray + "Fastforward", "wait 0.2");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal(2f, Play.Game.Commander.battleTime);
		Assert.Equal("FastforwardPressed", GameObject.Find(Tray + "Fastforward").GetComponent<SpriteRenderer>().sprite.name);
		// A second click on the same button turns both values back to 1.
		p.Do("click " + Tray + "Fastforward", "wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Play.Game.Commander.battleTime);
	}

	// Placing costs 2 Ap, a step to a side tile 1 more; a tile two steps away is refused.
	[Fact]
	public void MovingAPlacedHunterOneTileCostsOneAp()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		p.Place("3,3");
		Hunter h = Play.Game.Commander.huntersFighting[0];
		string container = Play.At(h.transform.parent);
		// Tile 3,5 is two columns away, so the hunter stays on 3,3 and keeps its Ap.
		p.Do("drag " + container + " Tiles/3,5", "wait 0.2");
		Assert.Equal(new Vector2(3, 3), h.myTile);
		Assert.Equal(2, h.info.currentAp);
		// A single side step is accepted and costs one Ap, taking it from 2 to 1.
		p.Do("drag " + container + " Tiles/2,3", "wait 0.2");
		Assert.Equal(new Vector2(2, 3), h.myTile);
		Assert.Equal(1, h.info.currentAp);
		// The tile dictionary follows the move: the new tile holds the hunter and the old one is
		// emptied.
		Assert.Same(h, Play.Game.Commander.battleTiles[new Vector2(2, 3)].hunterOnTile);
		Assert.Null(Play.Game.Commander.battleTiles[new Vector2(3, 3)].hunterOnTile);
		Assert.Equal(1, Play.Game.Commander.huntersMoved);
	}

	// The money button opens the store; a pack adds to the run's money; a tap beside it closes it.
	[Fact]
	public void StorePacksAddMoneyInGame()
	{
		Play p = new Play().Town();
		// Opening the store from town puts the game in the ui state.
		p.Do("click Main Camera/Money", "wait 1");
		Assert.Equal(enGameState.ui, Play.Game.state);
		// Pack 8 adds 4000, which is saved, shown on the board, and closes the store back to town.
		p.Do("click Main Camera/Store/8", "wait 1");
		Assert.Equal(4000, Play.Player.money);
		Assert.Equal(4000, EncryptedPlayerPrefs.GetInt("playerMoney"));
		Assert.Equal("4000", p.Text("Main Camera/Boards/Money"));
		Assert.Equal(enGameState.town, Play.Game.state);
		p.Do("click Main Camera/Money", "wait 1");
		Assert.True(Play.Game.GuiMan.showStore);
		// StoreCollider is the area beside the packs; tapping it closes the store without any
		// purchase.
		p.Do("click Main Camera/Store/StoreCollider", "wait 1");
		Assert.False(Play.Game.GuiMan.showStore);
		Assert.Equal(enGameState.town, Play.Game.state);
		Assert.Equal(4000, Play.Player.money);
	}

	// The options pause a battle once open; each toggle is saved; closing them resumes the battle;
	// the instructions open from them and keep the battle paused until a tap on them closes them.
	[Fact]
	public void OptionsDuringABattlePauseToggleAndResume()
	{
		Play p = new Play().Town();
		p.Open(0, 1, true);
		const string O = "Panel/Options/";
		p.Do("click Panel/OptionButton", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(enGameState.ui, Play.Game.state);
		// The flags are read first because each click flips whatever value was saved.
		bool blood = Play.Player.showBlood, rest = Play.Player.autoRest, equip = Play.Player.autoEquip;
		p.Do("click " + O + "OptionsMusic", "click " + O + "OptionsSfx", "click " + O + "ToggleBlood", "click " + O + "AutoRest", "click " + O + "AutoEquip");
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("muteMusic"));
		Assert.Equal(0f, Camera.main.GetComponent<AudioSource>().volume);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("muteSfx"));
		Assert.Equal(!blood, Play.Player.showBlood);
		Assert.Equal(blood ? 0 : 1, EncryptedPlayerPrefs.GetInt("showBlood"));
		Assert.Equal(!rest, Play.Player.autoRest);
		Assert.Equal(rest ? 1 : 0, EncryptedPlayerPrefs.GetInt("autoRest"));
		Assert.Equal(!equip, Play.Player.autoEquip);
		Assert.Equal(equip ? 1 : 0, EncryptedPlayerPrefs.GetInt("autoEquip"));
		// A second click on the option button closes the options and resumes the battle at normal
		// speed.
		p.Do("click Panel/OptionButton", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(enGameState.battle, Play.Game.state);
		// The instructions are instantiated as a clone under PopUpPanel, and the battle stays
		// paused while they are open.
		p.Do("click Panel/OptionButton", "wait 1", "click " + O + "OptionsI", "wait 0.2");
		Assert.NotNull(GameObject.Find("Panel/PopUpPanel/Instructions(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		// The OptionsI button inside the clone closes it and restores the battle state.
		p.Do("click Panel/PopUpPanel/Instructions(Clone)/OptionsI", "wait 0.2");
		Assert.Null(GameObject.Find("Panel/PopUpPanel/Instructions(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(enGameState.battle, Play.Game.state);
	}
}
