/*
 * A plain C# singleton, created by the static Instance initializer, that holds the global game
 * state, a player data manager and a Facebook handler, plus references to scene managers. Several
 * of these references are filled from outside, as GUIManager.Awake does for GuiMan.
 * InstantiateGame has to run before PickRandomName or PutInUsedList: it builds the survivor name
 * pool, creates the player and marks existing hunters' names as used. GoToBattle switches state to
 * battle and starts the GUI transition, and MoveTown and EndBlackTransition later branch on that
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class GameManager
{
    public CityConstructor Mayor;
    public PlayerInfo Player;
    public BattleManager Commander;
    public CamController CamController;
    public GUIManager GuiMan;
    public QuestManager QuestGiver;
    public UpgradeManager UpgradeMan;
    public StartOptionsMenu StartOptions;
    public Instructor OurInstructor;

    public List<HunterInfo> generalHunterList;

    List<string> survivorName;
    List<string> usedName;

    #region "STATE"
    public enGameState state = enGameState.startMenu;
    private Vector3 townPos;
    #endregion "STATE"

    public Vector2 screenTargetScale;
    public float aspectRatioDiv;

    public AudioManager Dj;
    public PixelPerfectCamera zoomCamera;

	// DATA:
	public PlayerData dataManager; 
    public FBManager fbHandler;

    // mouse over:
    public bool overHunterList;

    /// <summary>
    /// The private constructor keeps Instance as the only instance.
    /// </summary>
    private GameManager()
    {
        dataManager = new PlayerData();
        fbHandler = new FBManager();
    }

    public static GameManager Instance = new GameManager();
	
	
    public void InstantiateGame()
    {
        InsertSvNames();
        usedName = new List<string>();
        Player = new PlayerInfo();
        
        // SetUsefulValues reads Camera.main, so a main camera must exist when InstantiateGame
        // runs.
        SetUsefulValues();
        state = enGameState.town;
        foreach (HunterInfo tempHunter in Player.hunters)
        {
            PutInUsedList(tempHunter.hunterName);
        }
    }

    void SetUsefulValues()
    {
        screenTargetScale = new Vector2(960, 640);
        float targetRatio = screenTargetScale.x / screenTargetScale.y;
        // The target ratio is 960/640 = 1.5. A 16:9 screen (about 1.778) gives about 1.185, and a
        // 3:2 screen gives exactly 1.
        aspectRatioDiv = Camera.main.aspect / targetRatio;
    }
	
    public void GoToBattle()
    {
        Dj.PlayBattleMusic(Commander.IsDraculaComing());
        state = enGameState.battle;
        GuiMan.ScreenTransition(true);
        GuiMan.notiMan.HideNotiMan();
    }

    public void MoveTown()
    {
        // GoToBattle sets the battle state before the transition, so this branch runs on the way
        // into battle. It saves the camera's town position, moves the camera to local (5000, 0,
        // -10) and initialises the battle. Until that first save, the town branch restores
        // Vector3.zero.
        if (state == enGameState.battle)
        {
            townPos = Camera.main.transform.position;
            Camera.main.transform.localPosition = new Vector3(5000, 0, -10);
            Commander.InitilizeBattle();
        }
        else
        {
            Camera.main.transform.position = townPos;
        }
    }

    public void GoToTown()
    {
        state = enGameState.town;
    }

    public void EndBlackTransition()
    {
        if (state == enGameState.town)
        {
            GuiMan.notiMan.ShowNotiMan();
            Player.GetTreasures();
            Dj.PlayTownMusic();
        }
        else
        {
            OurInstructor.ExplainBattle();
        }
    }

    /// <summary>
    /// Drag is allowed only in town, when no GUI button is pressed and the camera is not zoomed in.
    /// </summary>
    public bool ClickNDrag()
    {
        return state == enGameState.town && !GuiMan.buttonPressed && !zoomCamera.zoomIn;
    }

    public float WeaponsDmgFactors(string weaponName)
    {
        switch (weaponName)
        {
            case "Handgun":
                return 1;
            case "MachineGun":
                return 1.5f;
            case "Sword":
                return 3;
            case "Sniper":
                return 0.9f;
            // Unknown weapon names get 1.5, the same factor as MachineGun.
            default:
                return 1.5f;
        }
    }

    public void ClearWholeGame()
    {
        Player.ClearPlayerInfo();
        Commander.ClearBattleManager();
    }

    public void SaveGame()
    {
        Player.SaveGame();
        Mayor.SaveOpenedBuildings();
        QuestGiver.SaveQuestValues();
    }

    #region Survivor names

    void InsertSvNames()
    {
        survivorName = new List<string>();
        survivorName.Add("Darin");
        survivorName.Add("Norberto");
        survivorName.Add("Perry");
        survivorName.Add("Gaston");
        survivorName.Add("Garret");
        survivorName.Add("Leandro");
        survivorName.Add("Avery");
        survivorName.Add("Armando");
        survivorName.Add("Ned");
        survivorName.Add("Guillermo");
        survivorName.Add("Gustavo");
        survivorName.Add("Thad");
        survivorName.Add("Charley");
        survivorName.Add("Hung");
        survivorName.Add("Mark");
        survivorName.Add("Mitch");
        survivorName.Add("Alejandro");
        survivorName.Add("Raul");
        survivorName.Add("Fidel");
        survivorName.Add("Keith");
        survivorName.Add("Palmer");
        survivorName.Add("Francesco");
        survivorName.Add("Amado");
        survivorName.Add("Antwan");
        survivorName.Add("Vincent");
        survivorName.Add("Kurtis");
        survivorName.Add("Sid");
        survivorName.Add("Scottie");
        survivorName.Add("Maximo");
        survivorName.Add("Willy");
        survivorName.Add("Eli");
        survivorName.Add("Chris");
        survivorName.Add("Lincoln");
        survivorName.Add("Graig");
        survivorName.Add("Jerrod");
        survivorName.Add("Robert");
        survivorName.Add("Marc");
        survivorName.Add("Nathaniel");
        survivorName.Add("Monty");
        survivorName.Add("Zachariah");
        survivorName.Add("Everette");
        survivorName.Add("Dante");
        survivorName.Add("Rodney");
        survivorName.Add("Eric");
        survivorName.Add("Tad");
        survivorName.Add("Chi");
        survivorName.Add("Emanuel");
        survivorName.Add("Wesley");
        survivorName.Add("Enoch");
    }
    /// <summary>
    /// Names are drawn without repeats until the 49-name pool is empty. After that, a call moves a
    /// random used name back into the pool, and the next call takes that same name out again.
    /// </summary>
    public string PickRandomName()
    {
        string name = string.Empty;
        if (survivorName.Count > 0)
        {
           name = survivorName[Random.Range(0, survivorName.Count)];
            survivorName.Remove(name);
            usedName.Add(name);
        }
        else
        {
            name = usedName[Random.Range(0, usedName.Count)];
            usedName.Remove(name);
            survivorName.Add(name);
        }

        return name;
    }

    /// <summary>
    /// The name is added to usedName even when it was not in the pool, so usedName can hold a name
    /// more than once.
    /// </summary>
    public void PutInUsedList(string tmpName)
    {
        if (survivorName.Contains(tmpName))
        {
            survivorName.Remove(tmpName);
        }
        usedName.Add(tmpName);
    }

    #endregion
}
