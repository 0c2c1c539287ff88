// The tests' way into the game: a fresh GameManager and PlayerPrefs file, the Player booted and
// seeded, its commands, and shortcuts from the boot to a new game in town.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	static readonly string[] Tips = { "firstBattle", "townFirstTime", "firstQuestOpen", "firstCharWinOpen", "firstEquip", "firstVoc",
		"allMonstersPassed", "zombiePassed", "skelPassed", "deathPassed", "vampPassed", "lichPassed", "dracPassed",
		"fgadget", "fmarket", "fhouse", "fhospital", "fgrave", "ftower", "fgunstore" };
	readonly StringWriter output = new StringWriter();
	readonly Commands commands;

	// seed: Random.seed once booted; tips: leave the tutorial on; prefs: the saved state before the game
	// starts (EncryptedPlayerPrefs values).
	public Play(int seed = 2, bool tips = false, Action prefs = null)
	{
		Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		if (!tips)
			foreach (string key in Tips)
				PlayerPrefs.SetInt(key, 1);
		if (prefs != null)
			prefs();
		typeof(GameManager).GetField("Instance").SetValue(null, Activator.CreateInstance(typeof(GameManager), true));
		Commands.Boot();
		UnityEngine.Random.seed = seed;
		commands = new Commands(output);
	}

	public static GameManager Game { get { return GameManager.Instance; } }
	public static PlayerInfo Player { get { return GameManager.Instance.Player; } }

	// The undead on the battle field, dead or alive.
	public static Enemy[] Enemies
	{
		get
		{
			var list = new System.Collections.Generic.List<Enemy>();
			foreach (Transform monster in GameObject.Find("Enemies").transform)
				list.Add(monster.FindChild("Body").GetComponent<Enemy>());
			return list.ToArray();
		}
	}

	// Runs commands, one a line; returns what they printed.
	public string Do(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
			commands.Execute(line);
		return output.ToString();
	}

	public string Show()
	{
		return Do("show");
	}

	// The text shown at a path, or null.
	public string Text(string path)
	{
		foreach (string line in Show().Split('\n'))
			if (line.StartsWith(path + ": "))
				return line.Substring(path.Length + 2).TrimEnd('\r');
		return null;
	}

	// The Player's path of an object, by child index ("City/#5").
	public static string At(Component c)
	{
		string path = "";
		Transform t = c.transform;
		for (; t.parent != null; t = t.parent)
		{
			int i = 0;
			foreach (Transform sibling in t.parent)
			{
				if (sibling == t)
					break;
				i++;
			}
			path = "/#" + i + path;
		}
		return t.name + path;
	}

	// Opens the town cell (a semicovered building), with a battle or not.
	public Building Open(float x, float y, bool battle)
	{
		Building b = GameManager.Instance.Mayor.buildingsList[new Vector2(x, y)];
		b.battleChance = battle ? 101 : 0;
		Do("click " + At(b), "wait 2");
		return b;
	}

	// Places the first hunter of the battle list on a tile ("3,3").
	public void Place(string tile, int line = 0)
	{
		Do("drag Panel/BattleList/DragPanel/Table/#" + line + " Tiles/" + tile, "wait 0.2");
	}

	// From the boot to the start menu.
	public Play Menu()
	{
		Do("wait 2");
		return this;
	}

	// From the boot to the town of a new game at a difficulty the menu offers ("Normal" needs none).
	public Play Town(string difficulty = null)
	{
		Menu();
		Do("click StartScreenMenu/Buttons/NewGame", "wait 1");
		if (difficulty != null)
			Do("click StartScreenMenu/DiffButtons/" + difficulty, "wait 1");
		Do("wait 2", "click Background", "wait 1.5");
		return this;
	}
}

// The running quest, set as a saved game would hold it: type (1 Collect .. 7 Annihilate), pointer
// (building or vocation), progress and goal.
public static class Quest
{
	public static void Set(int type, int pointer, int x, int y)
	{
		QuestManager q = GameManager.Instance.QuestGiver;
		typeof(QuestManager).GetField("runningQuestType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(q, type);
		typeof(QuestManager).GetField("typePointer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(q, pointer);
		typeof(QuestManager).GetField("targetValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(q, new Vector2(x, y));
	}
}
