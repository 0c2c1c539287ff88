// The Player's prefabs: the assets Resources.Load asks for and the ones the scenes' inspector
// fields point at ("#Monster", "#Hunter", "#Building"), each built once as an asset.
using System.Collections.Generic;
using UnityEngine;
using static Scenes;

/// <summary>
/// Assets are built on first request and then served from the cache for every later request of the
/// same path.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// The cache is keyed by the full requested path, "#" prefix included.
	/// </summary>
	static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

	// Engine.LoadPrefab: GameParts' prefabs first, then the Player's; null leaves the engine's placeholder.
	public static Object Load(string path)
	{
		Object asset;
		if (cache.TryGetValue(path, out asset))
			return asset;
		// Animator controllers come from Animations and are built without raising the
		// BuildingAssets flag.
		if (path.StartsWith("AnimatorControllers/"))
			asset = Animations.ForPath(path);
		else
		{
			bool building = Engine.BuildingAssets; // a prefab can ask for another while it is built
			Engine.BuildingAssets = true;
			// GameParts only answers "Lines/HunterLine"; every other path falls through to Build.
			// The finally block restores the outer flag, even when a nested Load has set it or a
			// build throws.
			try { asset = GameParts.BuildPrefab(path) ?? Build(path); }
			finally { Engine.BuildingAssets = building; }
		}
		// A null result is not cached, so a path with no asset is looked up again on each request.
		if (asset != null)
			cache[path] = asset;
		return asset;
	}

	// A prefab an inspector field points at.
	public static GameObject Scene(string name)
	{
		// For a name Build does not list, this returns null, since Build only answers "#" paths
		// found in its switch.
		return (GameObject)Load("#" + name);
	}

	static GameObject Build(string path)
	{
		// LastIndexOf returns -1 when there is no slash, so "#Monster" keeps its whole text. The
		// name is only used by the hit, death and effect branch.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		GameObject go;
		switch (path)
		{
			case "#Monster":
				go = new GameObject("Monster");
				Animations.Add(go, Animations.Clip("AttackBase", 1f));
				// Figure returns the Body child, so Enemy sits on Body and not on the Monster
				// root.
				Figure(go, "Undead").AddComponent<Enemy>();
				return go;
			case "#Hunter":
				go = new GameObject("HunterContainer");
				go.AddComponent<HunterContainer>();
				Box(go, 0.8f, 1f);
				Figure(go, "Hunter").AddComponent<Hunter>();
				GameObject aura = Go("Aura", go);
				// Both auras are built switched off.
				foreach (string color in new[] { "Red", "Purple" })
				{
					GameObject a = Go(color, aura);
					Spr(a, color + "Aura");
					a.SetActive(false);
				}
				GameObject ap = Go("Ap", go, -0.3f, 0.95f);
				for (int i = 0; i <= 5; i++)
					Spr(Go("Ap" + i, ap, 0.12f * i, 0), "Ap");
				return go;
			case "#Building":
				go = new GameObject("Building");
				go.AddComponent<Building>();
				go.AddComponent<SpriteRenderer>();
				Box(go, 1.6f, 0.9f);
				return go;
			case "Lines/HunterButton":
				go = new GameObject("HunterButton");
				// This loads "#Hunter" while this prefab is still being built, which is the nested
				// request Load guards the BuildingAssets flag against.
				go.AddComponent<HunterButton>().hunterPref = Scene("Hunter");
				go.AddComponent<UIDragPanelContents>();
				Box3(go, 170, 90);
				GameObject health = Go("HealthBar", go, -78, -40);
				health.AddComponent<HealthBar>();
				Bar(health, 6, 80, UIWidget.Pivot.Bottom);
				USprite(Go("Profile", go, -40, 0), "Profile", 64, 64);
				USprite(Go("Background", go, 0, 0, 1), "HunterButtonBackground", 170, 90);
				Label(Go("Name", go, 30, 25), "");
				Label(Go("Level", go, 70, -20), "");
				Bar(Go("ExpBar", go, 0, -35), 80, 6, UIWidget.Pivot.Left);
				Pips(go, 0, 0);
				return go;
			case "Lines/ExpHunterLine":
				go = new GameObject("ExpHunterLine");
				go.AddComponent<ExpLine>();
				// The first clip, TweenExpLine, becomes the Animation's default clip.
				Animations.Add(go, Animations.Clip("TweenExpLine", 0.5f), Animations.Clip("TweenExpLvlUp", 0.8f));
				USprite(Go("Profile", go, -260, 0), "Profile", 64, 64);
				Bar(Go("HealthBar", go, -215, -35), 6, 70, UIWidget.Pivot.Bottom);
				Bar(Go("ExpBar", go, -180, -30), 200, 8, UIWidget.Pivot.Left);
				Label(Go("Name", go, -120, 20), "");
				GameObject level = Go("Level", go, -30, 20);
				Label(level, "");
				USprite(Go("LevelUp", level), "LevelUp").gameObject.AddComponent<UISpriteAnimation>();
				Label(Go("NewExp", go, 100, 0), "");
				Label(Go("NewStats", go, 220, 0), "");
				Pips(go, -120, -10);
				return go;
			case "PopUps/Notification":
				go = new GameObject("Notification");
				Label(Go("Label", go), "");
				USprite(Go("Background", go, 0, 0, 1), "Notification", 360, 46);
				return go;
			case "PopUps/Tip":
				go = new GameObject("Tip");
				go.AddComponent<Tip>();
				go.AddComponent<UISprite>();
				return go;
			case "PopUps/UpgradeTip":
				go = new GameObject("UpgradeTip");
				Spr(go, "UpgradeTip");
				go.AddComponent<FadeTool>();
				Box(go, 6f, 1f);
				return go;
			case "PopUps/QuitWarning":
				go = new GameObject("QuitWarning");
				go.AddComponent<QuitWarning>();
				go.AddComponent<UIPanel>();
				USprite(Go("Background", go, 0, 0, 1), "QuitWarning", 500, 250);
				foreach (string button in new[] { "QuitValid", "QuitCancel" })
				{
					GameObject b = Go(button, go, button == "QuitValid" ? -100 : 100, -70);
					USprite(b, button);
					b.AddComponent<AtlasButton>();
					Box3(b, 160, 60);
				}
				return go;
			case "PopUps/Instructions":
				go = new GameObject("Instructions");
				go.AddComponent<UISprite>().spriteName = "Instructions";
				// A tap on the picture closes it, as the options' OptionsI does.
				GameObject close = Go("OptionsI", go);
				close.AddComponent<AtlasButton>();
				Box3(close, 1140, 720);
				return go;
			case "PopUps/ConsumableSprite":
				go = new GameObject("ConsumableSprite");
				go.AddComponent<SpriteRenderer>();
				return go;
		}
		// Other unknown paths return null here.
		if (!path.StartsWith("Hits/") && !path.StartsWith("Death/") && !path.StartsWith("Effects/"))
			return null;
		// A hit, death or effect: one clip on an Animator that removes it at the end.
		go = new GameObject(name);
		Spr(go, name);
		// Only CrossbowHit gets a DestroySelf event and a DylanHit; every other hit, death or
		// effect calls DestroyMe and gets a Hit. The event fires at 0.48 s of the 0.5-second clip.
		bool dylan = name == "CrossbowHit";
		go.AddComponent<Animator>().runtimeAnimatorController = Animations.Effect(name, dylan ? "DestroySelf" : "DestroyMe");
		if (dylan)
			go.AddComponent<DylanHit>();
		else
			go.AddComponent<Hit>();
		return go;
	}

	// A battle figure's "Body" (sprite, Animator), "HealthBar" and "Shadow".
	static GameObject Figure(GameObject root, string sprite)
	{
		GameObject body = Go("Body", root);
		Spr(body, sprite);
		body.AddComponent<Animator>();
		GameObject health = Go("HealthBar", root, -0.3f, 0.85f);
		health.AddComponent<HealthBar>();
		Spr(Go("Background", health), "HealthBarBackground");
		Spr(Go("Foreground", health, 0, 0, -0.01f), "HealthBarForeground");
		Spr(Go("Shadow", root, 0, -0.5f, 0.1f), "Shadow");
		return body;
	}

	// An NGUI bar: a container sized w x h whose "Foreground" the scripts scale from 0 to 1.
	static void Bar(GameObject bar, float w, float h, UIWidget.Pivot pivot)
	{
		// The container's scale sets the bar's size: Bar(health, 6, 80, ...) makes a bar 6 wide
		// and 80 tall. The foreground sprite takes the bar's name, here "HealthBarForeground".
		bar.transform.localScale = new Vector3(w, h, 1);
		USprite(Go("Foreground", bar), bar.name + "Foreground").pivot = pivot;
	}

	// Action point pips "Ap/0".."Ap/5".
	static void Pips(GameObject line, float x, float y)
	{
		GameObject ap = Go("Ap", line, x, y);
		// Six pips 12 apart, 10 by 10 each, from x 0 to 60 relative to the "Ap" container.
		for (int i = 0; i <= 5; i++)
			USprite(Go(i.ToString(), ap, 12 * i, 0), "ApPip", 10, 10);
	}
}
