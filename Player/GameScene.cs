// The Player's "Game" scene: the town, the battle grid, the cameras, the NGUI panel and the
// managers, with the inspector values the scripts read.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The order of steps matters: Panel is built before GameFinished because the Share button
	/// needs it as its message target. The fast-forward button exists before the BattleManager
	/// reads its OptionsPopUpButton. Tiles must run before the loop that finds "Tiles" by name.
	/// </summary>
	static void Game()
	{
		GameObject cam = MainCamera();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<IndieEffects>();
		cam.AddComponent<ColorBalance>();
		cam.AddComponent<PixelPerfectCamera>();
		cam.AddComponent<InputControler>();
		cam.AddComponent<CamController>();
		GameObject panel = Panel();
		// The boards hang off the main camera near its top-left corner, half a unit in from the
		// left edge and 0.3 down from the top.
		GameParts.BuildBoards(Go("Boards", cam, -screenW / 2 + 0.5f, screenH / 2 - 0.3f, 10));
		GameFinished(cam, panel);
		Store(cam);
		GameObject consumables = Go("Consumables", cam);
		consumables.AddComponent<Consumables>();
		GameObject tray = Go("BottomLeft", consumables);
		string[] items = { "Dmg", "Exp", "Hp", "Smite" };
		for (int i = 0; i < items.Length; i++)
		{
			// The consumable buttons sit 0.7 apart in the bottom-left tray: Dmg at x 0, Exp at
			// 0.7, Hp at 1.4, Smite at 2.1.
			GameObject item = Button(items[i], tray, 0.7f * i, 0, 0.6f, 0.6f);
			item.AddComponent<ConsumeButton>();
			Text(Go("Label", item, 0, -0.25f, -0.1f), "");
		}
		// With four items this gives 0.7 * 4 + 0.2 = 3.0, one slot past Smite plus a 0.2 gap.
		GameObject fast = Go("Fastforward", tray, 0.7f * items.Length + 0.2f, 0);
		GameParts.BuildFastForward(fast);
		GameObject money = Button("Money", cam, screenW / 2 - 1f, screenH / 2 - 0.3f, 1.5f, 0.5f);
		// Adds 10 to the depth Button gave the money button, leaving its x and y where they were.
		money.transform.localPosition += new Vector3(0, 0, 10);
		money.AddComponent<TestMoney>();
		Quests(cam);
		// A full-screen box at depth 5 in front of the main camera, so taps can land on it across
		// the whole view.
		GameObject cover = Go("InstructorCollider", cam, 0, 0, 5);
		cover.AddComponent<IntructorCollider>();
		Box(cover, screenW, screenH);

		// Its orthographic size is half the screen height, so it frames the same height as the
		// screen.
		GameObject zoom = Go("ZoomCamera", null, 0, 0, -10);
		Camera zc = zoom.AddComponent<Camera>();
		zc.orthographic = true;
		zc.orthographicSize = screenH / 2;
		zoom.AddComponent<PixelPerfectCamera>();
		// The NGUI camera: a unit a pixel, 720 high, so the panel's widgets sit at their pixel positions.
		GameObject ui = Go("Camera", null, 0, 0, -10);
		Camera uc = ui.AddComponent<Camera>();
		uc.orthographic = true;
		uc.orthographicSize = 360;

		// Must come before the tile loop below, since GameObject.Find("Tiles") returns null when
		// no such object exists yet.
		Tiles();
		GameObject field = Go("BattleField");
		Go("Hunters", field);
		// The glow sits at x 5000, the same far-off x as the tile grid, away from the town.
		GameObject glow = Go("WhiteBox", field, 5000, -0.4f, 0.5f);
		Spr(glow, "WhiteBox");
		// The GlowGrid clip has no events, and Animations.Add turns off automatic play, so the
		// glow stays still until a script plays it.
		Animations.Add(glow, Animations.Clip("GlowGrid", 1f));
		Go("Enemies");
		BattleManager commander = Go("BattleManager").AddComponent<BattleManager>();
		commander.monster = Prefabs.Scene("Monster");
		commander.fastforward = fast.GetComponent<OptionsPopUpButton>();
		// Tiles are added in child order, lane by lane, so each lane's 13 tiles follow the
		// previous lane's in the list.
		foreach (Transform tile in GameObject.Find("Tiles").transform)
			commander.tileList.Add(tile.GetComponent<BattleTile>());
		Town();
		GameObject dj = Go("AudioManager");
		dj.AddComponent<AudioManager>();
		Go("Voices", dj).AddComponent<AudioSource>();
	}

	// The end-of-game screens and their button, off screen until a game ends.
	static void GameFinished(GameObject cam, GameObject panel)
	{
		// The end screens hang in front of the main camera at depth 10, behind one full-screen
		// box.
		GameObject end = Go("GameFinished", cam, 0, 0, 10);
		end.AddComponent<GameFinished>();
		Box(end, screenW, screenH);
		foreach (string name in new[] { "Win", "Lose", "SemiBlack", "HardUnlocked", "HellUnlocked", "DylanUnlocked" })
		{
			// Only SemiBlack is set back by 0.5 from the other screens; all the others sit at
			// depth 0.
			GameObject screen = Go(name, end, 0, 0, name == "SemiBlack" ? 0.5f : 0f);
			Spr(screen, name);
			screen.AddComponent<FadeTool>();
		}
		GameObject score = Go("Score", end);
		Text(score, "");
		score.AddComponent<FadeTool>();
		GameObject button = Button("MainMenu", end, 0, 0, 2f, 0.6f);
		// Replaces the position Button set, keeping x and y at 0 but moving the button 2 toward
		// the camera so it sits in front of the screens.
		button.transform.localPosition = new Vector3(0, 0, -2);
		button.AddComponent<GameFinishedCollider>().pressedSprite = Art("MainMenuPressed");
		Spr(Go("Label", button, 0, 0, -0.1f), "MainMenuLabel");
		GameObject share = Button("Share", end, 2.5f, 0, 1.2f, 0.6f);
		// Repeats the x of 2.5 because this assignment replaces the whole local position, bringing
		// Share to the same depth of -2 as MainMenu.
		share.transform.localPosition = new Vector3(2.5f, 0, -2);
		// A tap on Share sends "FacebookButton" to the panel object, which carries the GUIManager.
		UIButtonMessage message = share.AddComponent<UIButtonMessage>();
		message.target = panel;
		message.functionName = "FacebookButton";
	}

	// The quest flag at the screen's bottom-right (placed by QuestManager) and its return collider.
	static void Quests(GameObject cam)
	{
		GameObject quests = Go("QuestManager", cam, 0, 0, 10);
		quests.AddComponent<QuestManager>();
		// In the 1.2-second QuestCompleted clip, CompletionEffect fires at 0.3 s and ShowNewQuest
		// at 1.0 s.
		Animations.Add(quests, Animations.Clip("QuestCompleted", 1.2f, 0.3f, "CompletionEffect", 1f, "ShowNewQuest"));
		GameObject flag = Go("Flag", Go("BottomRight", quests));
		GameObject board = Go("QuestBoard", flag, -1.6f, 0.2f);
		Text(board, "");
		Box(board, 3f, 0.5f);
		board.AddComponent<QuestButtons>();
		Text(Go("Title", flag, -2.5f, -1.2f), "");
		Text(Go("Description", flag, -2.5f, -2f), "");
		Text(Go("Goal", flag, -2.5f, -3f), "");
		// A second QuestButtons on a full-screen box at depth 1, behind the quest board.
		GameObject back = Go("ColliderReturn", quests, 0, 0, 1);
		Box(back, screenW, screenH);
		back.AddComponent<QuestButtons>();
	}

	// "Panel": GUIManager and the NGUI windows, in pixels from the screen centre.
	static GameObject Panel()
	{
		GameObject panel = Go("Panel");
		GUIManager gui = panel.AddComponent<GUIManager>();
		Go("Lists", panel);
		GameObject mainList = Go("MainList", panel);
		GameParts.BuildMainList(mainList);
		// NotificationMan sits 330 pixels right of the centre, and its clip rectangle is 400 wide
		// and the full 720 high.
		GameObject noti = Go("NotificationMan", mainList, 330, 0);
		noti.AddComponent<NotificationMan>();
		noti.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 400, 720);
		Go("NotificationGrid", noti);
		GameObject options = Go("Options", panel);
		GameParts.BuildOptionsMenu(options);
		// This only works after BuildOptionsMenu has added the OptionsMenu; called earlier,
		// GetComponent would return null.
		gui.options = options.GetComponent<OptionsMenu>();

		GameObject end = Go("EndBattleScreen", panel);
		Animations.Add(end, Animations.Clip("EndBattleFade", 0.5f));
		Box3(end, 1140, 720);
		Label(Go("Modifier", end, -150, 280), "");
		Label(Go("Reward", end, 150, 280), "");
		// The inner panel clips the experience list to 700 by 480, centred 10 pixels below the
		// screen centre.
		GameObject list = Go("Panel", end, 0, 0, -1);
		list.AddComponent<UIPanel>().clipRange = new Vector4(0, -10, 700, 480);
		list.AddComponent<UIDraggablePanel>();
		// Grid rows stack vertically 90 pixels apart, starting 200 above the clipped panel's
		// centre.
		GameObject grid = Go("Grid", list, 0, 200);
		grid.AddComponent<ExpList>();
		UIGrid g = grid.AddComponent<UIGrid>();
		g.arrangement = UIGrid.Arrangement.Vertical;
		g.cellHeight = 90;
		GameObject cont = Go("Continue", end, 0, -300, -1);
		USprite(cont, "ContinueButton");
		cont.AddComponent<AtlasButton>();
		Box3(cont, 200, 60);

		// The black screen starts at alpha 0 and its 0-to-1 tween starts disabled, so nothing
		// shows until a script enables the 0.5-second fade.
		GameObject black = Go("BlackScreen", Go("PopUpPanel", panel, 0, 0, -5));
		black.AddComponent<BlackScreen>();
		USprite(black, "BlackScreen").alpha = 0;
		TweenAlpha tween = black.AddComponent<TweenAlpha>();
		tween.from = 0;
		tween.to = 1;
		tween.duration = 0.5f;
		tween.enabled = false;
		Box3(black, 1140, 720);

		GameObject battle = Go("BattleList", panel);
		battle.AddComponent<BattleList>();
		GameObject drag = Go("DragPanel", battle);
		drag.AddComponent<UIPanel>();
		drag.AddComponent<UIDraggablePanel>();
		Go("Table", drag).AddComponent<UITable>().columns = 1;
		USprite(Go("Background", battle, 90, 0, 1), "BattleListBackground", 1, 6);

		// Instructor sits closest to the camera in the panel, at -10, over a box covering the full
		// 1140 by 720.
		GameObject teacher = Go("Instructor", panel, 0, 0, -10);
		teacher.AddComponent<Instructor>();
		Box3(teacher, 1140, 720);
		return panel;
	}

	// 5 lanes of 13 tiles in lane order, on layer 8, laid out by UIGrid in front of the battle camera.
	static void Tiles()
	{
		// The x offset of -4.8 is six 0.8-wide cells, so with 13 per line the seventh column lands
		// at x 5000 and the row spans 4995.2 to 5004.8.
		GameObject tiles = Go("Tiles", null, 5000 - 4.8f, 1.6f, 0);
		UIGrid grid = tiles.AddComponent<UIGrid>();
		grid.maxPerLine = 13;
		grid.cellWidth = 0.8f;
		grid.cellHeight = 1f;
		Sprite step = Art("TileStep"), range = Art("TileRange");
		for (int lane = 1; lane <= 5; lane++)
			for (int col = 1; col <= 13; col++)
			{
				// Tiles are named "lane,col", so lane 3, column 5 is "3,5".
				GameObject tile = Go(lane + "," + col, tiles);
				tile.layer = 8;
				BattleTile bt = tile.AddComponent<BattleTile>();
				bt.step = step;
				bt.range = range;
				tile.AddComponent<SpriteRenderer>();
				Box(tile, 0.8f, 1f);
			}
	}

	// The town: CityConstructor with its building prefab, sprites and the grid points Mp1-Mp3
	// (one cell along each axis), so the bunker at cell (2,2) lands at the screen centre.
	static void Town()
	{
		GameObject city = Go("City");
		CityConstructor mayor = city.AddComponent<CityConstructor>();
		mayor.buildingPref = Prefabs.Scene("Building");
		mayor.Mp1 = Go("Mp1", city, 0, 0);
		mayor.Mp2 = Go("Mp2", city, 0.9f, -0.5f);
		mayor.Mp3 = Go("Mp3", city, -0.9f, -0.5f);
		// The order here sets each sprite's index in buildingSprite, so "hospital" is 0 and
		// "bunker" is 7.
		string[] names = { "hospital", "gadgetstore", "graveyard", "market", "gunstore", "house", "fortress", "bunker", "road", "covered" };
		mayor.buildingSprite = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++)
			mayor.buildingSprite[i] = Art(names[i]);
	}
}
