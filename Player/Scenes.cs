// The Player's scene builder: the objects, components and inspector values of "SetCamera",
// "PreScene" and "StartScreen" (the "Game" scene is in GameScene.cs), and the helpers they share.
using UnityEngine;

public static partial class Scenes
{
	static float screenW, screenH; // the screen in world units of the main camera

	/// <summary>
	/// Runs as the engine's scene hook (Commands.Boot assigns it), so any scene name not listed
	/// here builds nothing.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			// The "SetCamera" scene holds only the main camera and its SetCamera component.
			case "SetCamera": MainCamera().AddComponent<SetCamera>(); break;
			case "PreScene": PreScene(); break;
			case "StartScreen": StartScreen(); break;
			case "Game": Game(); break;
		}
	}

	// An object under parent (a root when null) at a local position, with unit scale.
	internal static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The parent is set before the position, so x, y and z are local to it, and the scale is
		// reset to one.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one;
		return go;
	}

	// A blank placeholder sprite named after what it stands for.
	internal static Sprite Art(string name)
	{
		// The sprite has no texture; its name alone tells which art it stands for.
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	internal static SpriteRenderer Spr(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Art(sprite);
		return r;
	}

	internal static BoxCollider2D Box(GameObject go, float w, float h)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	// An NGUI collider (pixels).
	internal static BoxCollider Box3(GameObject go, float w, float h)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1);
		return box;
	}

	internal static TextMesh Text(GameObject go, string text)
	{
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		t.color = Color.white;
		return t;
	}

	// An NGUI sprite; NGUI 2.x sizes a widget by its scale.
	internal static UISprite USprite(GameObject go, string sprite, float w = 1, float h = 1)
	{
		// The scale is the widget's size in pixels, so a later localScale change resizes it; for
		// example, 260 x 720 gives the list background.
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = sprite;
		go.transform.localScale = new Vector3(w, h, 1);
		return s;
	}

	internal static UILabel Label(GameObject go, string text)
	{
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	// A sprite button with a collider: StartScreenButton's and the like.
	static GameObject Button(string name, GameObject parent, float x, float y, float w = 1.8f, float h = 0.5f)
	{
		// The sprite is the name plus "Button" (for example "Continue" gives "ContinueButton").
		// The 2D collider defaults to 1.8 x 0.5 world units.
		GameObject go = Go(name, parent, x, y);
		Spr(go, name + "Button");
		Box(go, w, h);
		return go;
	}

	static GameObject StartButton(string name, GameObject parent, float x, float y)
	{
		GameObject go = Button(name, parent, x, y);
		// The pressed sprite follows the same naming, for example "ContinuePressed".
		go.AddComponent<StartScreenButton>().pressedSprite = Art(name + "Pressed");
		return go;
	}

	// A screen-sized collider behind a window: a tap beside the window closes it.
	static void ReturnCollider(string name, GameObject window)
	{
		// Sitting at z 1 puts it behind the window's own children, which stay at z 0. It is sized
		// from screenW and screenH, so MainCamera must have run before this.
		GameObject back = Go(name, window, 0, 0, 1);
		back.AddComponent<ColliderReturn>();
		Box(back, screenW, screenH);
	}

	// "Main Camera": orthographic, 100 pixels a unit up to 1140 x 720, as PixelPerfectCamera sets it.
	static GameObject MainCamera()
	{
		// At z -10 the camera looks toward +z, so objects with a greater z sit further back.
		GameObject go = Go("Main Camera", null, 0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		float aspect = (float)Screen.width / Screen.height;
		// The width is capped at 1140 and the height at 720 pixels. At 1280 x 720 the aspect is
		// about 1.78, which is above 1.5, so the height is 1140 / 1.78 = 641.25 pixels, or 6.41
		// units, and the width is 11.4 units. At 1024 x 768 the aspect is 1.33, so the height is
		// 7.2 units and the width 9.6.
		screenH = (aspect <= 1.5f ? Mathf.Min(Screen.height, 720) : Mathf.Min(Screen.width, 1140) / aspect) / 100f;
		screenW = screenH * aspect;
		// orthographicSize is half the visible height.
		cam.orthographicSize = screenH / 2;
		return go;
	}

	static void PreScene()
	{
		MainCamera().AddComponent<AudioSource>();
		// At z -5 the background sits between the camera and the scene, and its screen-sized box
		// takes every tap.
		GameObject back = Go("Background", null, 0, 0, -5);
		back.AddComponent<Background>();
		back.AddComponent<AudioSource>();
		Box(back, screenW, screenH);
		Text(Go("Loading", back), "Loading...");
		Text(Go("Story", back), "");
		// At z 1 the entry screen sits behind the two texts.
		Spr(Go("EntryScreen", back, 0, 0, 1), "EntryScreen");
	}

	static void StartScreen()
	{
		MainCamera().AddComponent<AudioSource>();
		GameObject menu = Go("StartScreenMenu");
		menu.AddComponent<StartScreenMenu>();
		// The first clip becomes the default. Each clip calls its function at its end, 0.5 seconds
		// in.
		Animations.Add(menu, Animations.Clip("FadeButtons", 0.5f, 0.5f, "FadeFinished"), Animations.Clip("FadeDiffButtons", 0.5f, 0.5f, "BackToMainMenu"));
		// A screen-sized blocker that starts disabled.
		Box(menu, screenW, screenH).enabled = false;
		Spr(Go("Credits", menu, 0, 0, -1), "Credits");
		GameObject buttons = Go("Buttons", menu, 0, 0.9f);
		string[] names = { "Continue", "NewGame", "Upgrades", "Options", "Credits", "Exit" };
		for (int i = 0; i < names.Length; i++)
			StartButton(names[i], buttons, 0, 0.6f - 0.6f * i);
		// The hidden Continue button can't be hit, since a tap needs an enabled collider.
		GameObject cont = buttons.transform.FindChild("Continue").gameObject;
		cont.GetComponent<SpriteRenderer>().enabled = false;
		cont.GetComponent<BoxCollider2D>().enabled = false;
		GameObject diff = Go("DiffButtons", menu, 0, 0.3f);
		names = new[] { "Normal", "Hard", "Nightmare", "Back" };
		for (int i = 0; i < names.Length; i++)
			StartButton(names[i], diff, 0, -0.6f * i);

		GameObject options = Go("Options");
		options.AddComponent<StartOptionsMenu>();
		ReturnCollider("OptionsCollider", options);
		foreach (string bar in new[] { "Music", "Sfx" })
		{
			GameObject volume = Go(bar + "Volume", options, -1.4f, bar == "Music" ? 0.8f : 0f);
			// The 2.8-wide bar is centred 1.365 units to the right of the pointer, so the bar
			// starts at x = -0.035, at the pointer.
			GameObject b = Button(bar + "Bar", volume, 1.365f, 0, 2.8f, 0.3f);
			b.AddComponent<VolumePointer>();
			Button("Pointer", volume, 0, 0, 0.3f, 0.5f).AddComponent<VolumePointer>();
			Go("Dummy", volume);
		}
		StartButton("Fullscreen", options, -1, -1);
		StartButton("Windowed", options, 1, -1);
		StartButton("CloseOptions", options, 0, -1.8f);

		// Both windows are built as roots; Store(null) gives the store no parent here.
		Upgrades();
		Store(null);
	}

	// The upgrade window: four columns of four tiers, texts, money, buy, close and resets.
	static void Upgrades()
	{
		GameObject window = Go("Upgrades");
		UpgradeManager man = window.AddComponent<UpgradeManager>();
		man.purchased = Art("UpgradePurchased");
		man.purchasedSel = Art("UpgradePurchasedSelected");
		man.available = Art("UpgradeAvailable");
		man.availableSel = Art("UpgradeAvailableSelected");
		string[] columns = { "HuntersUpgrade", "LevelUpgrade", "WeaponsUpgrade", "LifeUpgrade" };
		for (int c = 0; c < 4; c++)
		{
			// Columns stand at x -3.3, -1.1, 1.1 and 3.3. Their tiers step down 0.9 units from y
			// 2.
			GameObject column = Go(columns[c], window, -3.3f + 2.2f * c, 2f);
			for (int i = 0; i < 4; i++)
			{
				GameObject tier = Button("Background" + i, column, 0, -0.9f * i, 0.8f, 0.8f);
				tier.AddComponent<UpgradeButton>();
				// The foreground sits just in front of its tier, and its name joins the column and
				// the tier, for example "HuntersUpgrade0".
				Spr(Go("Foreground", tier, 0, 0, -0.1f), columns[c] + i);
			}
			// At z 0.1 the connection is drawn behind the tiers.
			Spr(Go("Connection", column, 0, 0, 0.1f), "Connection");
		}
		Text(Go("Description", window, -2, -2), "");
		Text(Go("Price", window, 2, -2), "");
		GameObject money = Go("Money", window, 4, 3);
		money.AddComponent<UpgradeButton>();
		Box(money, 1.5f, 0.5f);
		Text(Go("Num", money), "");
		foreach (string name in new[] { "Buy", "Close" })
		{
			GameObject b = Button(name, window, name == "Buy" ? 3.3f : 5f, name == "Buy" ? -3f : 3f, 1.2f, 0.5f);
			UpgradeButton u = b.AddComponent<UpgradeButton>();
			u.pressed = Art(name + "Pressed");
			// The unpressed sprite is the one Button made, for example "BuyButton".
			u.unpressed = b.GetComponent<SpriteRenderer>().sprite;
		}
		foreach (string name in new[] { "Reset", "ResetMoney" })
		{
			// Reset and ResetMoney get a collider but no sprite.
			GameObject b = Go(name, window, name == "Reset" ? -5 : -3.8f, -3.2f);
			b.AddComponent<UpgradeButton>();
			Box(b, 1f, 0.4f);
		}
		ReturnCollider("UpgradeCollider", window);
	}

	// The money store, under parent (the main camera in Game): pack buttons over a return collider.
	static void Store(GameObject parent)
	{
		GameObject store = Go("Store", parent);
		store.AddComponent<StoreManager>();
		// StoreFadedIn fires at the start of the clip and FadedOut at its end.
		Animations.Add(store, Animations.Clip("StoreFade", 0.5f, 0f, "StoreFadedIn", 0.5f, "FadedOut"));
		ReturnCollider("StoreCollider", store);
		string[] packs = { "NoAds", "5", "8", "10", "20", "50" };
		for (int i = 0; i < packs.Length; i++)
		{
			// The six packs run from x -2.5 to 2.5, one unit apart.
			GameObject pack = Go(packs[i], store, -2.5f + 1f * i, 0);
			pack.AddComponent<StoreButton>();
			Spr(pack, "Store" + packs[i]);
			Box(pack, 0.9f, 1.2f);
		}
	}
}
