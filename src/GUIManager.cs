/*
 * Coordinates the game's on-screen panels (hunter list, options, instructions, store,
 * end-of-battle experience list and quit warning) and the black and red screen transitions, and
 * registers itself on the GameManager singleton in Awake. The show flags track which panels are
 * open. Some panels close others when opening, and a set showExpList flag blocks options,
 * instructions and the store. An opening panel saves GameManager.Instance.state into previousState
 * and switches to ui, and closing restores it; when the saved state was battle, Time.timeScale is
 * 0 while the panel is open and 1 again on close.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour
{
    public Transform playerLists;
    public UITable table;
    public bool buttonPressed = false;
    public bool showOptions;
    public bool showInstructions;
    public bool showExpList;
    public bool showStore;
    public enGameState previousState;
    public NotificationMan notiMan;
    public MainList mainList;
    BlackScreen blackTransition;
    ColorBalance redTransition;
    IndieEffects redTransitionCoo;
    ExpList endBattleList;
    UIPanel gameOverPanel;
    GameObject popUpParent;
    GameObject optionsPopUp;
    GameObject instructionsPref;
    GameObject instructionsPopUp;
    public Camera cameraOfUI;
    public ScoreNMoney boardsManager;
    public OptionsMenu options;
    BoxCollider2D colliderReturn;
    GameFinished gameFinishedMan;
    StoreManager store;
    public Vector2 nguiScreenBorders;
    GameObject quitWarningPref;
    QuitWarning quitWarningPop;

    void Awake()
    {
        // Lets GameManager methods such as GoToBattle and EndBlackTransition reach this instance
        // through GuiMan.
        GameManager.Instance.GuiMan = this;
        playerLists = transform.FindChild("Lists");
        mainList = transform.FindChild("MainList").GetComponent<MainList>();
        notiMan = mainList.transform.FindChild("NotificationMan").GetComponent<NotificationMan>();
        endBattleList = transform.FindChild("EndBattleScreen/Panel/Grid").GetComponent<ExpList>();

        blackTransition = transform.FindChild("PopUpPanel/BlackScreen").GetComponent<BlackScreen>();
        // The red battle effect is two main-camera components; they stay disabled until
        // BattleTransition turns them on and DisableRedEffect turns them off.
        redTransitionCoo = (IndieEffects)Camera.main.GetComponent<IndieEffects>();
        redTransition = (ColorBalance)Camera.main.GetComponent<ColorBalance>();
        redTransitionCoo.enabled = false;
        redTransition.enabled = false;
        // The black screen's collider stays off until ScreenTransition turns it on at the start of
        // a transition.
        blackTransition.collider.enabled = false;

        popUpParent = transform.FindChild("PopUpPanel").gameObject;
		boardsManager = GameObject.Find("Main Camera/Boards").GetComponent<ScoreNMoney>();
        gameFinishedMan = GameObject.Find("Main Camera/GameFinished").GetComponent<GameFinished>();
        store = GameObject.Find("Main Camera/Store").GetComponent<StoreManager>();
        cameraOfUI = GameObject.Find("Camera").GetComponent<Camera>();
        // The NGUI area is a fixed 720 units tall, and its width follows the UI camera's aspect;
        // for example, aspect 1.5 gives 1080 x 720.
        nguiScreenBorders = new Vector2((cameraOfUI.aspect * 720), 720);
    }

    void Start()
    {
        previousState = enGameState.town;
        // The prefabs are loaded once here and are later spawned under popUpParent with
        // NGUITools.AddChild.
        instructionsPref = (GameObject)Resources.Load("PopUps/Instructions");
        quitWarningPref = (GameObject)Resources.Load("PopUps/QuitWarning");
        blackTransition.gameObject.SetActive(false);
        mainList.gameObject.SetActive(false);
    }

    public void AfterTap()
    {
        blackTransition.gameObject.SetActive(true);
        // ToggleList runs once while the list object is still inactive and once after it is
        // activated.
        mainList.ToggleList();
        mainList.gameObject.SetActive(true);
        mainList.ToggleList();
        GameManager.Instance.Dj.PlayTownMusic();
        GameManager.Instance.OurInstructor.GotInTown();
    }   

    public void AddHunterToList(HunterInfo hunterToAdd)
    {
        mainList.AddHunterToList(hunterToAdd);
    }

    public void RemoveFromList(HunterInfo hunterToremove)
    {
        mainList.RemoveFromList(hunterToremove);
	}

    public void UpdateHLine(HunterInfo tmpHunter)
    {
        mainList.UpdateHLine(tmpHunter);
    }
	
	/// <summary>
	/// A false argument plays only the black fade; true adds the red camera effect before it.
	/// </summary>
	public void ScreenTransition(bool startBattle)
    {
        blackTransition.collider.enabled = true;
        if (!startBattle)
        {
            blackTransition.TweenScreen();
        }
        else
        {
            StartCoroutine("BattleTransition");
        }
	}

    IEnumerator BattleTransition()
    {
        redTransitionCoo.enabled = true;
        redTransition.enabled = true;
        // The red effect shows alone for half a second before the black tween starts;
        // WaitForSeconds counts scaled time, so it would not finish while Time.timeScale is 0.
        yield return new WaitForSeconds(0.5f);
        blackTransition.TweenScreen();
    }

    public void DisableRedEffect()
    {
        redTransition.enabled = false;
        redTransitionCoo.enabled = false;
    }
    
    /// <summary>
    /// Closes options and the store before switching to ui, but does not write previousState.
    /// Resetting the screen root's local position to the origin places it at the panel's centre.
    /// </summary>
    public void ShowExpList()
    {
        CloseOptions();
        HideStore();
        GameManager.Instance.QuestGiver.CloseFlag();
        GameManager.Instance.state = enGameState.ui;
        endBattleList.CreateExpList();
        endBattleList.transform.parent.parent.localPosition = Vector3.zero;
        endBattleList.FadeEndBattleScreen();
    }

    public void GameOverEffect(bool won)
    {
        if (won)
        {
            gameFinishedMan.PlayerWon();
        }
        else
        {
            gameFinishedMan.PlayerLost();
        }
    }

    public void GameOverButtonCLicked()
    {
        GameManager.Instance.ClearWholeGame();
        Application.LoadLevel("PreScene");
        GameManager.Instance.state = enGameState.startMenu;
    }

    /// <summary>
    /// The closing branch matches CloseOptions except that it leaves any quit warning alone. The
    /// opening branch does not change the game state; OptionsEndTransition does that afterwards.
    /// </summary>
    void ToggleOptions()
    {
        if (showOptions)
        {
            showOptions = false;
            // ToggleInstructions also restores previousState, so the state is assigned twice when
            // both panels were open.
            if (showInstructions)
                ToggleInstructions();
            options.CloseOptions();
            GameManager.Instance.state = previousState;
            if (previousState == enGameState.battle)
                Time.timeScale = 1.0f;
            GameManager.Instance.Dj.EnableSounds();
        }
        else if (!showOptions && !showExpList)
        {
            mainList.CloseHunterDetails();
            showOptions = true;
            options.OpenOptions();
            previousState = GameManager.Instance.state;
            GameManager.Instance.Dj.DisableSounds();
        }
    }

    public void CloseOptions()
    {
        if (showOptions)
        {
            showOptions = false;
            if (showInstructions)
                ToggleInstructions();
            if (quitWarningPop != null)
                quitWarningPop.StartFade(0.5f, 1f, 0);
            options.CloseOptions();
            GameManager.Instance.state = previousState;
            if (previousState == enGameState.battle)
                Time.timeScale = 1.0f;
            GameManager.Instance.Dj.EnableSounds();
        }
    }

    /// <summary>
    /// Acts only while showOptions is true: it records the current state, moves to ui and pauses
    /// time if the game was in battle.
    /// </summary>
    public void OptionsEndTransition()
    {
        if (showOptions)
        {
            previousState = GameManager.Instance.state;
            GameManager.Instance.state = enGameState.ui;
            if (previousState == enGameState.battle)
                Time.timeScale = 0;
        }
    }

    public void OptionsButtonClicked(string buttonName)
    {    
        // Every name except ColliderReturn plays the click sound, including names that match no
        // branch below.
        if (buttonName != "ColliderReturn")
        {
            GameManager.Instance.Dj.ButtonSound();
        }
        if (buttonName == "OptionsMusic")
        {
            GameManager.Instance.Dj.MuteMusic();
        }
        else if (buttonName == "OptionsSfx")
        {
            GameManager.Instance.Dj.MuteSoundFx();
        }
        else if (buttonName == "OptionsQuit")
        {
            // With doingBattle at 0 the game quits straight to PreScene; otherwise a warning popup
            // waits for QuitValid or QuitCancel.
            if (GameManager.Instance.dataManager.doingBattle == 0)
            {
                Application.LoadLevel("PreScene");
                GameManager.Instance.state = enGameState.startMenu;
            }
            else
            {
                quitWarningPop = NGUITools.AddChild(popUpParent, quitWarningPref).GetComponent<QuitWarning>();
                quitWarningPop.StartFade(0.5f ,0,1);
            }
        }
        else if (buttonName == "QuitCancel")
        {
            CloseOptions();
        }
        else if (buttonName == "QuitValid")
        {
            Application.LoadLevel("PreScene");
            GameManager.Instance.state = enGameState.startMenu;
        }
        else if (buttonName == "ColliderReturn")
        {
            CloseOptions();
        }
        else if (buttonName == "OptionsI")
        {
            ToggleInstructions();
        }
        else if (buttonName == "ToggleBlood")
        {
            GameManager.Instance.Player.ToggleBlood();
        }
        else if (buttonName == "AutoRest")
        {
            GameManager.Instance.Player.ToggleAutoRest();
        }
        else if (buttonName == "AutoEquip")
        {
            GameManager.Instance.Player.ToggleAutoEquip();
        }
        else if (buttonName == "OptionButton")
        {
            GameManager.Instance.Commander.ChangeToSlow();
            GameManager.Instance.Dj.OpenWindowSound();
            ToggleOptions();
        }
        // Options are saved after every click, even when nothing changed.
        GameManager.Instance.Player.SaveOptions();
    }

    public void ToggleInstructions()
    {
        if (showInstructions)
        {
            showInstructions = false;
            Destroy(instructionsPopUp);
            GameManager.Instance.state = previousState;
            if (previousState == enGameState.battle)
                Time.timeScale = 1.0f;
        }
        else if (!showInstructions && !showExpList)
        {
            // Closing options first restores previousState, so the value captured next is the
            // state from before options opened.
            if (showOptions)
                ToggleOptions();
            instructionsPopUp = NGUITools.AddChild(popUpParent, instructionsPref);
            previousState = GameManager.Instance.state;
            showInstructions = true;
            GameManager.Instance.state = enGameState.ui;
            if (previousState == enGameState.battle)
                Time.timeScale = 0;
        }
    }

    public void ClearBattle()
    {
        endBattleList.ContinueToTown();
    }

    /// <summary>
    /// Only starts the fade-out; state and time scale are restored later in StoreFadedOut.
    /// </summary>
    public void HideStore()
    {
        if (showStore)
        {
            showStore = false;
            store.StoreFadeOut();
        }
    }
    /// <summary>
    /// Does nothing while the store is already open or the experience list is showing.
    /// </summary>
    public void ShowStore()
    {
        if (!showStore && !showExpList)
        {
            CloseOptions();
            mainList.CloseHunterDetails();
            GameManager.Instance.QuestGiver.CloseFlag();
            showStore = true;
            previousState = GameManager.Instance.state;
            GameManager.Instance.state = enGameState.ui;
            store.StoreFadeIn();
        }
    }

    /// <summary>
    /// Runs after the store fade-out completes and restores the state saved by ShowStore.
    /// </summary>
    public void StoreFadedOut()
    {
        GameManager.Instance.state = previousState;
        if (previousState == enGameState.battle)
            Time.timeScale = 1.0f;
    }

    /// <summary>
    /// The battle pause begins only once the fade-in completes, not when ShowStore is called.
    /// </summary>
    public void StoreFadedIn()
    {
        if (previousState == enGameState.battle)
            Time.timeScale = 0;
    }

    public void FacebookButton()
    {
        GameManager.Instance.fbHandler.HiScoreShare();
    }
}
