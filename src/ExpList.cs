using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lists one experience line per fighting hunter in a grid inside a draggable panel; the window
/// stays off screen until it is tweened in.
/// </summary>
public class ExpList : MonoBehaviour {
	/// <summary>
	/// The line to be created.
	/// </summary>
	private GameObject expLinePref;
	/// <summary>
	/// List to hold created lines.
	/// </summary>
	private List<ExpLine> myLines;
	/// <summary>
	/// Grid holding all the lines
	/// </summary>
	private UIGrid myGrid;
	/// <summary>
	/// Needed to get collider and set collider size according to screen
	/// </summary>
	private BoxCollider backCollider;
	private Animation tweenWindow;
	private UILabel modifier;
	private UILabel reward;
	private UIPanel dragPanel;
	private UIDraggablePanel draggablePanel;

	void Awake() 
	{
		// Parks the window one screen width plus 500 to the left so it is hidden until the tween
		// brings it in.
		transform.parent.parent.localPosition = new Vector3 (-Screen.width - 500, 0, 0);
		dragPanel = transform.parent.GetComponent<UIPanel>();
		draggablePanel = transform.parent.GetComponent<UIDraggablePanel>();
		tweenWindow = transform.parent.parent.GetComponent<Animation>();
	}

	// Use this for initialization
	void Start () {
		/// Load for prefab
		expLinePref = Resources.Load("Lines/ExpHunterLine") as GameObject;
		myGrid = GetComponent<UIGrid>();
		/// Get back collider and set its size to suit the screen
		myLines = new List<ExpLine>();
		backCollider = transform.parent.parent.GetComponent<BoxCollider>();
		backCollider.size = new Vector3(Screen.width, Screen.height, 1);
		/// Collider should be defaulted as off
		backCollider.enabled = false;
		modifier = GameObject.Find("Panel/EndBattleScreen/Modifier").GetComponent<UILabel>();
		reward = GameObject.Find("Panel/EndBattleScreen/Reward").GetComponent<UILabel>();
	}
	/// <summary>
	/// Needs to be called outside,
	/// Creates a new HunterExpLine for each hunter fighting.
	/// </summary>
	public void CreateExpList()
	{
		// Each gadget store adds 5 percent; with 2 stores this shows "Modifier x1.1".
		modifier.text =  "Modifier x" + ((GameManager.Instance.Player.buildingsFound[enBuilding.gadgetstore] * 5) / 100f + 1f);
		reward.text = "Reward +" + GameManager.Instance.Commander.BattleExpSum();
		int index = 0;
		foreach(Hunter tmpHunter in GameManager.Instance.Commander.huntersFighting)
		{
			// Lines are named with three zero-padded digits so the grid, which sorts by name,
			// keeps them in fighting order: 7 becomes "007", 42 becomes "042".
			ExpLine tmpExpLine = NGUITools.AddChild(gameObject, expLinePref).GetComponent<ExpLine>();
			tmpExpLine.CreateNew(tmpHunter.info);
			myLines.Add(tmpExpLine);
			if(index < 10)
			{
				tmpExpLine.name = "00" + index;
			}
			else if(index < 100)
			{
				tmpExpLine.name = "0" + index;
			}
			else{
				tmpExpLine.name = "" + index;
			}
			index++;
		}
		// Reposition must run after all lines are added, or the grid lays out only part of them.
		myGrid.Reposition();
		draggablePanel.repositionClipping = true;
		/// Turn the collider on
		backCollider.enabled = true;
	}
	/// <summary>
	/// Clear the lines to "reuse" the list.
	/// </summary>
	public void ClearExpList()
	{
		// The list is emptied before the children are destroyed so the tween coroutine never
		// reaches a destroyed line.
		myLines.Clear();
		foreach(Transform tmp in transform)
		{
			Destroy(tmp.gameObject);
		}
		myGrid.Reposition();
		// Resets the scroll offset and clip origin so the next list starts at the top rather than
		// where the player last dragged.
		dragPanel.transform.localPosition = Vector3.zero;
		Vector4 tmpVector = dragPanel.clipRange;
		tmpVector.y = -10;
		tmpVector.x = 30;
		dragPanel.clipRange = tmpVector;
	}
	/// <summary>
	/// Function to account for unity messages.
	/// </summary>
	public void ContinueToTown()
	{
		/// Move to town
		GameManager.Instance.MoveTown();
		/// Erase old lines
		ClearExpList();
		/// Turn off listening to player clicks on this panel.
		backCollider.enabled = false;
		/// Reset position for next fadein
		transform.parent.parent.localPosition = new Vector3 (-Screen.width - 500, 0, 0);
		/// Do all the end of battle procedures like (delete battling hunters)
		GameManager.Instance.Commander.EndBattle();
	}

	public void FadeEndBattleScreen()
	{
		tweenWindow.Play();
		StartCoroutine("WaitToFadeIn");
	}

	/// <summary>
	/// The 0.3 second wait lets the window tween get under way before each line starts its own
	/// tween.
	/// </summary>
	IEnumerator WaitToFadeIn()
	{
		yield return new WaitForSeconds(0.3f);
		foreach(ExpLine tmpLine in myLines)
		{
			tmpLine.TimeToTween();
		}
	}
}
