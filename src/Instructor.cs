/*
 * Shows first-time tutorial tips. Each entry method checks a saved flag, and if that tip was never
 * shown it turns on full-screen blocking colliders, spawns a Tip prefab through GenerateTip, fades
 * it in and records a state string. Clicks land on the collider, and OnClick reads the state to
 * either advance a chain (town intro, buildings, tips, battle tip, group tips, or battle,
 * power-ups, monsters) or close the tip. tipsInScene is the shared list the chain works on: index
 * 0 is the tip on screen, and new tips are added to its end. Battle-related tips pause the game
 * through FinishedFadeIn until clicked, and switching the colliders off saves every flag to
 * PlayerPrefs.
 */
using UnityEngine;

public class Instructor : MonoBehaviour
{
	/// <summary>
	/// Each int flag from here through fgunstore is 0 until its tip has been shown and is then set
	/// to 1. SaveInstructor stores them under keys matching the field names, and LoadInstructor
	/// reads them back.
	/// </summary>
	private int firstBattle;
	
	private int townFirstTime;
	
	private int firstQuestOpen;
	
	private int firstCharWinOpen;
	
	private int firstEquip;
	
	private int firstVoc;
	
	private int allMonstersPassed;
	
	private int zombiePassed;
	
	private int skelPassed;
	
	private int deathPassed;
	
	private int vampPassed;

	private int lichPassed;
	
	private int dracPassed;
	
	private int fgadget;
	
	private int fmarket;
	
	private int fhouse;
	
	private int fhospital;
	
	private int fgrave;
	
	private int ftower;
	
	private int fgunstore;
	
	public int firstMainMenu;
	
	private BoxCollider myCollider;
	
	private GameObject tipPref;
	
	/// <summary>
	/// Tips currently on screen, in creation order. Most methods fade out index 0, remove it, and
	/// then treat the next tip as index 0, so they expect exactly one tip to be present beforehand.
	/// </summary>
	private System.Collections.Generic.List<Tip> tipsInScene;
	
	/// <summary>
	/// Names the tip that is showing. OnClick and FinishedFadeIn branch on this string, so the
	/// values written here must match the literals they compare against.
	/// </summary>
	private string state;
	
	/// <summary>
	/// Only the characters '0' to '5' matter here: each one present marks the zombie, skeleton,
	/// lich, death, vampire or dracula tip as due in ExplainMonsters.
	/// </summary>
	public string monstersPassing;
	
	/// <summary>
	/// Switched on and off together with this object's own collider, so a 2D raycast does not slip
	/// past the blocking layer while a tip is open.
	/// </summary>
	public GameObject unity2DCollider;
	
	private void Awake()
	{
		// Registers itself on GameManager so other code can call the Explain methods.
		GameManager.Instance.OurInstructor=this;
		this.tipsInScene=new System.Collections.Generic.List<Tip>();
		this.myCollider=base.GetComponent<BoxCollider>();
		// Makes the collider cover the whole screen so any tap hits it, then keeps it off until a
		// tip opens. Start resizes it again to the NGUI screen borders.
		this.myCollider.size=new Vector3((float)Screen.width, (float)Screen.height, 1f);
		base.collider.enabled=false;
	}
	
	private void Start()
	{
		this.LoadInstructor();
		// GenerateTip instantiates this prefab, so no tip can be made before Start has run.
		this.tipPref=(GameObject)Resources.Load("PopUps/Tip");
		this.myCollider.size=new Vector3(GameManager.Instance.GuiMan.nguiScreenBorders.x, GameManager.Instance.GuiMan.nguiScreenBorders.y, 1f);
	}
	
	/// <summary>
	/// Starts the town chain on the first visit. Clicks then move through generalInfo, buildings,
	/// tips, battleTip and groupTip.
	/// </summary>
	public void GotInTown()
	{
		if(this.townFirstTime==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(Vector3.zero);
			tmpTip.InitializeTip(Color.clear, "instruction1");
			tmpTip.StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.townFirstTime=1;
			this.state="generalInfo";
		}
	}
	
	/// <summary>
	/// Called by OnClick while state is generalInfo. The new tip goes to index 1. The old tip at
	/// index 0 fades out and is removed, so the new one becomes index 0 and fades in.
	/// </summary>
	public void ShowBuildingsTip()
	{
		Tip tmpTip=this.GenerateTip(Vector3.zero);
		tmpTip.InitializeTip(Color.clear, "instruction2");
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		this.state="buildings";
	}
	
	/// <summary>
	/// Same swap as ShowBuildingsTip, moving the chain from buildings to tips.
	/// </summary>
	public void ShowTipTip()
	{
		Tip tmpTip=this.GenerateTip(Vector3.zero);
		tmpTip.InitializeTip(Color.clear, "tips");
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		this.state="tips";
	}
	
	/// <summary>
	/// Same swap again, moving the chain from tips to battleTip.
	/// </summary>
	public void ShowBattleTip()
	{
		Tip tmpTip=this.GenerateTip(Vector3.zero);
		tmpTip.InitializeTip(Color.clear, "battleTip");
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		this.state="battleTip";
	}
	
	/// <summary>
	/// Replaces the single battle tip with six tips placed around the screen edges. Each is created
	/// at the end of the now-empty list, so their indexes are 0 to 5 in creation order.
	/// CloseGroupTips depends on exactly that count.
	/// </summary>
	public void ShowGroupTips()
	{
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
		// Offsets are measured from this object's centre, so half of nguiScreenBorders reaches a
		// screen edge. For example, with borders (960, 640) this tip sits at (480, -270), near the
		// bottom-right corner, anchored by its bottom-right pivot.
		Tip tmpTip=this.GenerateTip(new Vector3(GameManager.Instance.GuiMan.nguiScreenBorders.x/2-0, -GameManager.Instance.GuiMan.nguiScreenBorders.y/2+(50f), 0));
		tmpTip.InitializeTip(Color.clear, "questTip", UIWidget.Pivot.BottomRight);
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		tmpTip=this.GenerateTip(new Vector3(GameManager.Instance.GuiMan.nguiScreenBorders.x/2-0, (GameManager.Instance.GuiMan.nguiScreenBorders.y/2)-(30f), 0));
		tmpTip.InitializeTip(Color.clear, "optionsTip", UIWidget.Pivot.TopRight);
		(this.tipsInScene[1] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		tmpTip=this.GenerateTip(new Vector3(0, (GameManager.Instance.GuiMan.nguiScreenBorders.y/2)-(70f), 0));
		tmpTip.InitializeTip(Color.clear, "score", UIWidget.Pivot.TopLeft);
		(this.tipsInScene[2] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		tmpTip=this.GenerateTip(new Vector3(-(30f), (GameManager.Instance.GuiMan.nguiScreenBorders.y/2)-(40f), 0));
		tmpTip.InitializeTip(Color.clear, "moneyTip", UIWidget.Pivot.TopRight);
		(this.tipsInScene[3] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		tmpTip=this.GenerateTip(new Vector3(-GameManager.Instance.GuiMan.nguiScreenBorders.x/2+(50f), 100f, 0));
		tmpTip.InitializeTip(Color.clear, "charWinTip", UIWidget.Pivot.BottomLeft);
		(this.tipsInScene[4] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		tmpTip=this.GenerateTip(new Vector3(-GameManager.Instance.GuiMan.nguiScreenBorders.x/2+(50f), 0f, 0));
		tmpTip.InitializeTip(Color.clear, "charTip", UIWidget.Pivot.BottomLeft);
		(this.tipsInScene[5] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		this.state="groupTip";
	}
	
	/// <summary>
	/// The quest, character, equipment and vocation tips share one pattern: a single tip is shown
	/// once, its flag is set, and the fallback in OnClick closes it.
	/// </summary>
	public void ExplainQuest()
	{
		if(this.firstQuestOpen==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(Vector3.zero);
			tmpTip.InitializeTip(Color.clear, "questTip2", UIWidget.Pivot.Center);
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.state="questTip2";
			this.firstQuestOpen=1;
		}
	}
	
	public void ExplainCharTab()
	{
		if(this.firstCharWinOpen==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(new Vector3(0, -217f, 0));
			tmpTip.InitializeTip(Color.clear, "charWinTip", UIWidget.Pivot.Top);
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.state="charWinTip";
			this.firstCharWinOpen=1;
		}
	}
	
	public void ExplainEquipTab()
	{
		if(this.firstEquip==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(new Vector3(0, -217f, 0));
			tmpTip.InitializeTip(Color.clear, "weapon", UIWidget.Pivot.Top);
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.state="weapon";
			this.firstEquip=1;
		}
	}
	
	public void ExplainVocTab()
	{
		if(this.firstVoc==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(new Vector3(0, -217f, 0));
			tmpTip.InitializeTip(Color.clear, "vocationTip", UIWidget.Pivot.Top);
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.state="vocationTip";
			this.firstVoc=1;
		}
	}
	
	/// <summary>
	/// On the first battle it starts the chain of battle, power-ups and monsters. After that it
	/// goes straight to any monster tips not yet seen.
	/// </summary>
	public void ExplainBattle()
	{
		if(this.firstBattle==0)
		{
			this.EnableColliders(true);
			Tip tmpTip=this.GenerateTip(Vector3.zero);
			tmpTip.InitializeTip(Color.clear, "instruction3", UIWidget.Pivot.Center);
			// state is set before StartFade here, so FinishedFadeIn already sees battle when the
			// fade completes and pauses the game.
			this.state="battle";
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			this.firstBattle=1;
		}	
		else
		{
			this.ExplainMonsters();
		}
	}
	
	/// <summary>
	/// Reached from OnClick after the battle tip. It swaps that tip for the power-up tip, and its
	/// state also pauses the game.
	/// </summary>
	public void ExplainPowerUps()
	{
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
		Tip tmpTip=this.GenerateTip(new Vector3(0, 0, 0));
		tmpTip.InitializeTip(Color.clear, "instruction4", UIWidget.Pivot.Center);
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
		this.state="powerUps";
	}
	
	/// <summary>
	/// Shows at most one monster tip per call, checking in the fixed order zombie, skeleton, lich,
	/// death, vampire, dracula. Example: with monstersPassing "13" and no flags set, the first call
	/// shows skeleton. The click then calls again, skelPassed is now 1, so death is shown. The next
	/// call finds nothing new and closes the colliders.
	/// </summary>
	public void ExplainMonsters()
	{
		// Cleared first so the empty check below can tell whether any tip was opened on this call.
		this.state=string.Empty;
		if(this.allMonstersPassed==0)
		{
			this.EnableColliders(true);
			// Split gives more than one piece only when the character occurs in the string, so
			// this tests whether '0' is present.
			if(this.monstersPassing.Split('0').Length>1 && this.zombiePassed==0)
			{
				this.zombiePassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tipzombie", UIWidget.Pivot.Center);
				this.state="zombie";
				(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			else if(this.monstersPassing.Split('1').Length>1 && this.skelPassed==0)
			{
				this.skelPassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tipskeleton", UIWidget.Pivot.Center);
				this.state="skeleton";
			(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			else if(this.monstersPassing.Split('2').Length>1 && this.lichPassed==0)
			{
				this.lichPassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tiplich", UIWidget.Pivot.Center);
				this.state="lich";
				(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			else if(this.monstersPassing.Split('3').Length>1 && this.deathPassed==0)
			{
				this.deathPassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tipdeath", UIWidget.Pivot.Center);
				this.state="death";
				(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			else if(this.monstersPassing.Split('4').Length>1 && this.vampPassed==0)
			{
				this.vampPassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tipvampire", UIWidget.Pivot.Center);
				this.state="vampire";
				(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			else if(this.monstersPassing.Split('5').Length>1 && this.dracPassed==0)
			{
				this.dracPassed=1;
				Tip tmpTip=this.GenerateTip(Vector3.zero);
				tmpTip.InitializeTip(Color.clear, "tipdracula", UIWidget.Pivot.Center);
				this.state="dracula";
				(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
			}
			
			// Once all six are seen, later calls skip the whole check and only turn the colliders
			// off.
			if(this.zombiePassed==1 && this.skelPassed==1 && this.lichPassed==1 && this.deathPassed==1 && this.vampPassed==1 && this.dracPassed==1)
			{
				this.allMonstersPassed=1;
			}
			
			if(this.state==string.Empty)
			{
				// No monster tip was due, so input is released and the flags are saved.
				this.EnableColliders(false);
			}
		} else
		{
			this.EnableColliders(false);
		}
	}
	
	/// <summary>
	/// Shows the tip for a building type once, keyed to that building's flag. Types without a case
	/// do nothing.
	/// </summary>
	public void ExplainBuildings(enBuilding type)
	{
		switch(type)
		{
			case enBuilding.gadgetstore:
			{
				if(this.fgadget==0)
				{
					this.EnableColliders(true);
					this.fgadget=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tipgadget", UIWidget.Pivot.Center);
					this.state="tipgadget";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.tower:
			{
				if(this.ftower==0)
				{
					this.EnableColliders(true);
					this.ftower=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tiptower", UIWidget.Pivot.Center);
					this.state="tiptower";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.graveyard:
			{
				if(this.fgrave==0)
				{
					this.EnableColliders(true);
					this.fgrave=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tipgrave", UIWidget.Pivot.Center);
					this.state="tipgrave";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.gunstore:
			{
				if(this.fgunstore==0)
				{
					this.EnableColliders(true);
					this.fgunstore=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tipgunstore", UIWidget.Pivot.Center);
					this.state="tipgunstore";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.hospital:
			{
				if(this.fhospital==0)
				{
					this.EnableColliders(true);
					this.fhospital=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tiphospital", UIWidget.Pivot.Center);
					this.state="tiphospital";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.house:
			{
				if(this.fhouse==0)
				{
					this.EnableColliders(true);
					this.fhouse=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tiphouse", UIWidget.Pivot.Center);
					this.state="tiphouse";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
			
			case enBuilding.market:
			{
				if(this.fmarket==0)
				{
					this.EnableColliders(true);
					this.fmarket=1;
					Tip tmpTip=this.GenerateTip(Vector3.zero);
					tmpTip.InitializeTip(Color.clear, "tipmarket", UIWidget.Pivot.Center);
					this.state="tipmarket";
					(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.clear, Color.white, new Tip.CallFade(this.FinishedFadeIn));
				}
				break;
			}
		}
	}

	/// <summary>
	/// Fade-in callback. For battle-related states it freezes game time so play stops behind the
	/// tip. OnClick sets timeScale back to 1 before moving on. The argument is returned unchanged.
	/// </summary>
	public bool FinishedFadeIn(bool fadeIn)
	{
		if(this.state=="battle" || this.state=="powerUps" || this.state=="dracula" || this.state=="vampire"|| this.state=="death"|| this.state=="lich"|| this.state=="skeleton"|| this.state=="zombie")
		{
			Time.timeScale=0;
		}
		return fadeIn;
	}
	
	public bool FinishedFadeOut(bool fadeIn)
	{
		return fadeIn;
	}
	
	/// <summary>
	/// Creates a tip under this object at a local offset and adds it to the end of tipsInScene. The
	/// scale is reset to one after parenting so the parent's scale does not shrink or grow the tip.
	/// </summary>
	public Tip GenerateTip(Vector3 pos)
	{
		GameObject tmpWin=(GameObject)UnityEngine.Object.Instantiate(this.tipPref);
        tmpWin.transform.parent=base.transform;
        tmpWin.transform.localPosition = pos;
        tmpWin.transform.localScale = Vector3.one;
		Tip tmpTip=tmpWin.GetComponent<Tip>() as Tip;
		this.tipsInScene.Add(tmpTip);
		return tmpTip;
	}
	
	/// <summary>
	/// Fades out and removes only the front tip. The colliders are left as they are.
	/// </summary>
	public void CloseTip()
	{
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		this.tipsInScene.RemoveAt(0);
	}
	
	public void CloseGroupTips()
	{
		(this.tipsInScene[0] as Tip).StartFade(0.5f, Color.white, Color.clear);
		(this.tipsInScene[1] as Tip).StartFade(0.5f, Color.white, Color.clear);
		(this.tipsInScene[2] as Tip).StartFade(0.5f, Color.white, Color.clear);
		(this.tipsInScene[3] as Tip).StartFade(0.5f, Color.white, Color.clear);
		(this.tipsInScene[4] as Tip).StartFade(0.5f, Color.white, Color.clear);
		(this.tipsInScene[5] as Tip).StartFade(0.5f, Color.white, Color.clear);
		// Empties the list after all six fades have been started, and then releases input, which
		// also saves the flags.
		this.tipsInScene.Clear();
		this.EnableColliders(false);
	}
	
	/// <summary>
	/// Handles a click on the full-screen collider by advancing according to state. Each branch
	/// returns, so only one step happens per click.
	/// </summary>
	private void OnClick()
	{
		if(this.state=="generalInfo")
		{
			this.ShowBuildingsTip();
			return;
		}
		
		if(this.state=="buildings")
		{
			this.ShowTipTip();
			return;
		}
		
		if(this.state=="tips")
		{
			this.ShowBattleTip();
			return;
		}
		
		if(this.state=="battleTip")
		{
			this.ShowGroupTips();
			return;
		}
		
		if(this.state=="groupTip")
		{
			this.CloseGroupTips();
			return;
		}
		
		if(this.state=="battle")
		{
			// Unpauses the game before the next tip, because the battle tip set timeScale to 0
			// when it finished fading in.
			Time.timeScale=1;
			this.ExplainPowerUps();
			return;
		}
		
		if(this.state=="powerUps")
		{
			Time.timeScale=1;
			this.CloseTip();
			// Each monster state closes its tip and calls ExplainMonsters, which either opens the
			// next due monster tip or releases input.
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="zombie")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="skeleton")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="lich")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="death")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="vampire")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
		
		if(this.state=="dracula")
		{
			Time.timeScale=1;
			this.CloseTip();
			this.ExplainMonsters();
			return;
		}
			
		// Reached for single tips such as questTip2, charWinTip, weapon, vocationTip and the
		// building tips: releases input and closes the tip.
		this.EnableColliders(false);
		this.CloseTip();
	}
	
	/// <summary>
	/// Only turning the colliders off saves, so flags set when a tip opens are written when input
	/// is released.
	/// </summary>
	private void EnableColliders(bool on)
	{
		base.collider.enabled=on;
		this.unity2DCollider.collider2D.enabled=on;
		if(!on)
		{
			this.SaveInstructor();
		}
	}
	
	public void SaveInstructor()
	{
		PlayerPrefs.SetInt("firstBattle", this.firstBattle);
		PlayerPrefs.SetInt("townFirstTime", this.townFirstTime);
		PlayerPrefs.SetInt("firstQuestOpen", this.firstQuestOpen);
		PlayerPrefs.SetInt("firstCharWinOpen", this.firstCharWinOpen);
		PlayerPrefs.SetInt("firstEquip", this.firstEquip);
		PlayerPrefs.SetInt("firstVoc", this.firstVoc);
		PlayerPrefs.SetInt("allMonstersPassed", this.allMonstersPassed);
		PlayerPrefs.SetInt("zombiePassed", this.zombiePassed);
		PlayerPrefs.SetInt("skelPassed", this.skelPassed);
		PlayerPrefs.SetInt("deathPassed", this.deathPassed);
		PlayerPrefs.SetInt("vampPassed", this.vampPassed);
		PlayerPrefs.SetInt("lichPassed", this.lichPassed);
		PlayerPrefs.SetInt("dracPassed", this.dracPassed);
		PlayerPrefs.SetInt("fgadget", this.fgadget);
		PlayerPrefs.SetInt("fmarket", this.fmarket);
		PlayerPrefs.SetInt("fhouse", this.fhouse);
		PlayerPrefs.SetInt("fhospital", this.fhospital);
		PlayerPrefs.SetInt("fgrave", this.fgrave);
		PlayerPrefs.SetInt("ftower", this.ftower);
		PlayerPrefs.SetInt("fgunstore", this.fgunstore);
		PlayerPrefs.Save();
	}
	
	public void LoadInstructor()
	{
		// GetInt returns 0 for a missing key, so on a fresh install every flag starts at 0 and
		// every tip is due.
		this.firstBattle = PlayerPrefs.GetInt("firstBattle");
		this.townFirstTime = PlayerPrefs.GetInt("townFirstTime");
		this.firstQuestOpen = PlayerPrefs.GetInt("firstQuestOpen");
		this.firstCharWinOpen = PlayerPrefs.GetInt("firstCharWinOpen");
		this.firstEquip = PlayerPrefs.GetInt("firstEquip");
		this.firstVoc = PlayerPrefs.GetInt("firstVoc");
		this.allMonstersPassed = PlayerPrefs.GetInt("allMonstersPassed");
		this.zombiePassed = PlayerPrefs.GetInt("zombiePassed");
		this.skelPassed = PlayerPrefs.GetInt("skelPassed");
		this.deathPassed = PlayerPrefs.GetInt("deathPassed");
		this.vampPassed = PlayerPrefs.GetInt("vampPassed");
		this.lichPassed = PlayerPrefs.GetInt("lichPassed");
		this.dracPassed = PlayerPrefs.GetInt("dracPassed");
		this.fgadget = PlayerPrefs.GetInt("fgadget");
		this.fmarket = PlayerPrefs.GetInt("fmarket");
		this.fhouse = PlayerPrefs.GetInt("fhouse");
		this.fhospital = PlayerPrefs.GetInt("fhospital");
		this.fgrave = PlayerPrefs.GetInt("fgrave");
		this.ftower = PlayerPrefs.GetInt("ftower");
		this.fgunstore = PlayerPrefs.GetInt("fgunstore");
	}
}
