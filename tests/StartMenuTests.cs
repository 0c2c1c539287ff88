// The start menu's jobs: the boot, new games, Continue, credits, options, upgrades and the store.
using UnityEngine;
using Xunit;

public class StartMenuTests
{
	[Fact]
	public void BootWaitsForATapThenOpensTheTown()
	{
		Play p = new Play().Menu();
		// After New Game the loader stops in scene 3 with a tap prompt, and the hunter list is not
		// built until that tap.
		p.Do("click StartScreenMenu/Buttons/NewGame", "wait 3");
		Assert.Equal("Tap to continue", p.Text("Background/Loading"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Null(GameObject.Find("Panel/MainList/List"));
		// The tap removes the loading text, shows the list and puts the game in town state with
		// 200 base life; row 000 shows the first hunter's name.
		p.Do("click Background", "wait 1");
		Assert.Null(p.Text("Background/Loading"));
		Assert.True(GameObject.Find("Panel/MainList").activeSelf);
		Assert.Equal(enGameState.town, Play.Game.state);
		Assert.Equal("200", p.Text("Main Camera/Boards/BaseLife"));
		Assert.Equal(Play.Player.hunters[0].hunterName, p.Text("Panel/MainList/List/DragPanel/Table/000/Name"));
	}

	// Difficulties past Normal are offered once a mode is finished; each scales Dracula's life.
	[Theory]
	[InlineData("Normal", 1, 3000)]
	[InlineData("Hard", 2, 3750)]
	[InlineData("Nightmare", 3, 5625)]
	public void NewGameAtEachDifficulty(string difficulty, int mode, int draculaLife)
	{
		// Setting finishedMode to 2 before start makes all three cases playable. Dracula's life is
		// 3000 on Normal, 3750 (3000 × 1.25) on Hard and 5625 (3750 × 1.5) on Nightmare; every new
		// run also holds Dylan and sets continueOption to 1.
		new Play(prefs: () => EncryptedPlayerPrefs.SetInt("finishedMode", 2)).Town(difficulty);
		Assert.Equal(mode, EncryptedPlayerPrefs.GetInt("playingMode"));
		Assert.Equal(draculaLife, Play.Player.draculaLife);
		Assert.Contains(Play.Player.hunters, h => h.hunterName == "Dylan");
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("continueOption"));
	}

	[Fact]
	public void ContinueAfterQuittingMidBattleCostsFifteenPercent()
	{
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt("playerMoney", 1000)).Town();
		// Opening zone (0, 1) with true starts a battle, and the quit pop-up then leaves it for
		// scene 2, the start menu.
		p.Open(0, 1, true);
		Assert.Equal(enGameState.battle, Play.Game.state);
		p.Do("click Panel/OptionButton", "wait 1", "click Panel/Options/OptionsQuit", "wait 1");
		p.Do("click Panel/PopUpPanel/#1/QuitValid", "wait 3");
		Assert.Equal(2, Application.loadedLevel);
		// Continuing takes 15% off both money and base life, so 1000 becomes 850 and 200 becomes
		// 170, and doingBattle is reset to 0.
		p.Do("click StartScreenMenu/Buttons/Continue", "wait 3", "click Background", "wait 1");
		Assert.Equal(850, Play.Player.money);
		Assert.Equal(170, Play.Player.currentCathedralHp);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("doingBattle"));
	}

	[Fact]
	public void CreditsShowAndHideOnATap()
	{
		Play p = new Play().Menu();
		// While the credits show, their sprite is nearly opaque and the buttons sit at x = 5000; a
		// tap anywhere on the menu fades the credits to 0 and returns the buttons to x = 0.
		p.Do("click StartScreenMenu/Buttons/Credits", "wait 2");
		GameObject menu = GameObject.Find("StartScreenMenu");
		Assert.True(menu.transform.FindChild("Credits").GetComponent<SpriteRenderer>().color.a > 0.9f);
		Assert.Equal(5000f, GameObject.Find("Buttons").transform.localPosition.x);
		p.Do("click StartScreenMenu", "wait 2");
		Assert.Equal(0f, menu.transform.FindChild("Credits").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, GameObject.Find("Buttons").transform.localPosition.x);
	}

	[Fact]
	public void OptionsSetVolumeAndScreenSize()
	{
		Play p = new Play().Menu();
		p.Do("click StartScreenMenu/Buttons/Options", "wait 2");
		// Dragging the pointer onto the Dummy end sets music volume to 0, to two decimals, in both
		// the data manager and the stored musicV value; closing brings the menu back to x = 0.
		p.Do("drag Options/MusicVolume/Pointer Options/MusicVolume/Dummy", "wait 0.5");
		Assert.Equal(0f, GameManager.Instance.dataManager.musicVolume, 2);
		Assert.Equal(0f, EncryptedPlayerPrefs.GetFloat("musicV"), 2);
		p.Do("click Options/CloseOptions", "wait 2");
		Assert.Equal(0f, GameObject.Find("StartScreenMenu").transform.localPosition.x);
		// A new screen size reloads the camera scene, which sets the resolution, and comes back to the menu.
		p.Do("click StartScreenMenu/Buttons/Options", "wait 2", "click Options/Windowed", "wait 3");
		// The screen mode is kept in plain PlayerPrefs, not the encrypted store. Windowed gives a
		// screen 1140 pixels wide and ends back in scene 2, where Fullscreen can be picked again.
		Assert.Equal(enScreenSize.windowed, PlayerPrefs.GetInt("fullScreen"));
		Assert.False(Screen.fullScreen);
		Assert.Equal(1140, Screen.width);
		Assert.Equal(2, Application.loadedLevel);
		p.Do("click StartScreenMenu/Buttons/Options", "wait 2", "click Options/Fullscreen", "wait 3");
		Assert.Equal(enScreenSize.fullscreen, PlayerPrefs.GetInt("fullScreen"));
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void UpgradesSelectBuyAndReset()
	{
		// With 2000 money the first hunter upgrade costs 1400, which leaves 600 both on screen and
		// in storage, with upgradeHunters at 1.
		Play p = new Play(prefs: () => EncryptedPlayerPrefs.SetInt("playerMoney", 2000)).Menu();
		p.Do("click StartScreenMenu/Buttons/Upgrades", "wait 2");
		p.Do("click Upgrades/HuntersUpgrade/Background0", "wait 0.2");
		Assert.Equal("Price: 1400", p.Text("Upgrades/Price"));
		p.Do("click Upgrades/Buy", "wait 0.5");
		Assert.Equal("600", p.Text("Upgrades/Money/Num"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("upgradeHunters"));
		Assert.Equal(600, EncryptedPlayerPrefs.GetInt("playerMoney"));
		// Buying the second level with 600 left does not change upgradeHunters, and Reset then
		// returns it to 0.
		p.Do("click Upgrades/HuntersUpgrade/Background1", "wait 0.2", "click Upgrades/Buy", "wait 0.5");
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("upgradeHunters"));
		p.Do("click Upgrades/Reset", "wait 0.5");
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("upgradeHunters"));
	}

	[Fact]
	public void StorePacksAddMoneyInTheStartMenu()
	{
		Play p = new Play().Menu();
		// Money opens the store from the upgrades screen; pack 20 leaves 14000 both on the label
		// and in storage, without starting a run.
		p.Do("click StartScreenMenu/Buttons/Upgrades", "wait 2", "click Upgrades/Money", "wait 1");
		p.Do("click Store/20", "wait 1");
		Assert.Equal("14000", p.Text("Upgrades/Money/Num"));
		Assert.Equal(14000, EncryptedPlayerPrefs.GetInt("playerMoney"));
	}
}
