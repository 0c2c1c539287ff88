// Scene parts of the game's own list, details, boards, options and fast-forward classes, built as the
// inspector would set them up.
using UnityEngine;

public static class GameParts
{
	// An empty child at a local position.
	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		return Scenes.Go(name, parent, x, y);
	}

	// A child with one component.
	static T Child<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		return Child(parent, name, x, y).AddComponent<T>();
	}

	// An NGUI button: a sprite named after it with a box collider of the given size.
	static GameObject Button(GameObject parent, string name, float x, float y, float w, float h)
	{
		GameObject go = Child(parent, name, x, y);
		go.AddComponent<UISprite>().spriteName = name;
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return go;
	}

	// The town list: "List" (tab, background, "DragPanel/Table" of lines) and "HunterDetails"
	// with its "PopUp" and "ChangeWeapon"; the closed windows wait off screen.
	public static void BuildMainList(GameObject mainList)
	{
		mainList.AddComponent<MainList>();

		GameObject list = Child(mainList, "List", -570, 360);
		GameObject back = Child(list, "Background", 130, -360);
		Scenes.USprite(back, "ListBackground", 260, 720);
		back.AddComponent<BoxCollider>();
		back.AddComponent<UIDragPanelContents>();
		back.AddComponent<ListBack>();
		GameObject tab = Button(list, "Tab", 280, -60, 40, 120);
		tab.AddComponent<GUIButton>();
		UIButtonMessage toggle = tab.AddComponent<UIButtonMessage>();
		toggle.target = mainList;
		toggle.functionName = "ToggleList";
		GameObject dragPanel = Child(list, "DragPanel", 0, 0);
		dragPanel.AddComponent<UIPanel>();
		dragPanel.AddComponent<UIDraggablePanel>();
		Child<UITable>(dragPanel, "Table", 0, 0).columns = 1;

		GameObject details = Child(mainList, "HunterDetails", 0, -1440);
		details.AddComponent<HunterDetails>();
		GameObject detailsBack = Child(details, "Background", 0, 0);
		Scenes.USprite(detailsBack, "DetailsBackground", 500, 400);
		detailsBack.AddComponent<BoxCollider>();
		Child<UISprite>(details, "Profile", -180, 120);
		string[] labels = { "Name", "Level", "Hp", "Ap", "Exp", "Status", "WeaponDmg" };
		for (int i = 0; i < labels.Length; i++)
			Child<UILabel>(details, labels[i], -40, 160 - 30 * i);
		string[] buttons = { "Heal", "Train", "Rest", "Weapon" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = Button(details, buttons[i], -165 + 110 * i, -140, 100, 50);
			button.AddComponent<HLineButton>();
			button.AddComponent<GUIButton>();
		}
		GameObject close = Button(details, "Close", 220, 170, 50, 50);
		close.AddComponent<HLineButton>();
		close.AddComponent<GUIButton>();

		BuildPopUp(details);
		BuildChangeWeapon(details);
	}

	// PopUp: labels, the day picker "PointBar" ("Marker", "Days/1".."Days/6", "Dummy"), "Send" and "Close".
	static void BuildPopUp(GameObject details)
	{
		GameObject popUp = Child(details, "PopUp", 0, -1440);
		popUp.AddComponent<PopUp>();
		GameObject back = Child(popUp, "Background", 0, 0);
		Scenes.USprite(back, "PopUpBackground", 400, 300);
		back.AddComponent<BoxCollider>();
		Child<UILabel>(popUp, "Title", 0, 110);
		Child<UILabel>(popUp, "Reason", 0, 80);
		Child<UILabel>(popUp, "CurrentNum", 0, 50);
		GameObject bar = Child(popUp, "PointBar", 0, -20);
		bar.AddComponent<UISprite>().spriteName = "PointBar";
		GameObject marker = Button(bar, "Marker", -122, 0, 40, 40);
		marker.AddComponent<Marker>();
		GameObject days = Child(bar, "Days", 0, 0);
		for (int i = 1; i <= 6; i++)
			Button(days, i.ToString(), -122 + 47 * (i - 1), 0, 40, 40).AddComponent<DayBar>();
		Child(bar, "Dummy", 0, 0);
		Button(popUp, "Send", -80, -110, 120, 50).AddComponent<PopUpButton>();
		Button(popUp, "Close", 80, -110, 120, 50).AddComponent<PopUpButton>();
	}

	// ChangeWeapon: one ChWButton per inventory weapon ("Num", "Dmg"), and "Close"; no other children,
	// since ChangeWeapon takes every child but "Close" for a weapon button.
	static void BuildChangeWeapon(GameObject details)
	{
		GameObject changeWeapon = Child(details, "ChangeWeapon", 0, -1440);
		changeWeapon.AddComponent<ChangeWeapon>();
		string[] weapons = { "Sniper", "Shotgun", "Sword", "Machinegun", "Handgun" };
		for (int i = 0; i < weapons.Length; i++)
		{
			GameObject button = Button(changeWeapon, weapons[i], 0, 120 - 55 * i, 300, 50);
			button.GetComponent<UISprite>().spriteName = "WeaponLine";
			button.AddComponent<ChWButton>();
			Child<UILabel>(button, "Num", 90, 0);
			Child<UILabel>(button, "Dmg", 130, 0);
		}
		Button(changeWeapon, "Close", 0, -170, 120, 50).AddComponent<ChWButton>();
	}

	// "Lines/HunterLine": the list's line prefab, 260 x 64 from its top-left corner; null for any
	// other path. Prefabs.Load builds it as an asset and keeps it.
	public static GameObject BuildPrefab(string path)
	{
		if (path != "Lines/HunterLine")
			return null;
		GameObject line = new GameObject("HunterLine");
		line.AddComponent<HunterLine>();
		line.AddComponent<UIDragPanelContents>();
		BoxCollider box = line.AddComponent<BoxCollider>();
		box.center = new Vector3(130, -32, 0);
		box.size = new Vector3(260, 64, 1);
		Scenes.USprite(Child(line, "Background", 0, 0), "LineBackground", 260, 64).pivot = UIWidget.Pivot.TopLeft;
		Child<UISprite>(line, "Profile", 32, -32);
		Child<UILabel>(line, "Name", 70, -14);
		Child<UILabel>(line, "Level", 240, -14);
		Child<UILabel>(line, "Status", 70, -50);
		GameObject health = Child(line, "HealthBar", 6, -60);
		health.AddComponent<HealthBar>();
		Child<UISprite>(health, "Foreground", 0, 0).pivot = UIWidget.Pivot.Bottom;
		Child<UISprite>(Child(line, "ExpBar", 70, -60), "Foreground", 0, 0).pivot = UIWidget.Pivot.Left;
		GameObject ap = Child(line, "Ap", 150, -32);
		for (int i = 0; i <= 5; i++)
			Child<UISprite>(ap, i.ToString(), 14 * i, 0).spriteName = "ApPip";
		return line;
	}

	// The boards: "Score", "Money", "BaseLife" totals, each with its "Change".
	public static void BuildBoards(GameObject boards)
	{
		boards.AddComponent<ScoreNMoney>();
		string[] names = { "Score", "Money", "BaseLife" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject total = Child(boards, names[i], 0, -0.4f * i);
			total.AddComponent<TextMesh>();
			Child(total, "Change", 1.2f, 0).AddComponent<TextMesh>();
		}
	}

	// The options window (off screen until opened), its "OptionsOpen" clip whose end calls
	// EndTransition, its AtlasButtons, and the "OptionButton" that opens and closes it, a sibling
	// in the screen's top-right corner.
	public static void BuildOptionsMenu(GameObject window)
	{
		window.AddComponent<OptionsMenu>();
		Animations.Add(window, Animations.Clip("OptionsOpen", 0.5f, 0.5f, "EndTransition"));

		GameObject colliderReturn = Scenes.Go("ColliderReturn", window, 0, 0, 10);
		colliderReturn.AddComponent<BoxCollider>().size = new Vector3(1140, 720, 1);
		colliderReturn.AddComponent<AtlasButton>();
		GameObject back = Child(window, "Background", 0, 0);
		Scenes.USprite(back, "OptionsBackground", 400, 460);
		string[] buttons = { "OptionsMusic", "OptionsSfx", "ToggleBlood", "AutoRest", "AutoEquip", "OptionsI", "OptionsQuit" };
		for (int i = 0; i < buttons.Length; i++)
			Button(window, buttons[i], 0, 180 - 60 * i, 300, 50).AddComponent<AtlasButton>();

		GameObject optionButton = Button(window.transform.parent.gameObject, "OptionButton", 530, 310, 70, 70);
		optionButton.AddComponent<AtlasButton>();
		optionButton.AddComponent<GUIButton>();
	}

	// The fast-forward button: its sprite shows 1x or 2x.
	public static void BuildFastForward(GameObject button)
	{
		OptionsPopUpButton fastforward = button.AddComponent<OptionsPopUpButton>();
		fastforward.unpressedSprite = Scenes.Art("Fastforward");
		fastforward.pressedSprite = Scenes.Art("FastforwardPressed");
		button.AddComponent<SpriteRenderer>().sprite = fastforward.unpressedSprite;
		button.AddComponent<BoxCollider2D>();
	}
}
