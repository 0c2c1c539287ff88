using UnityEngine;

/// <summary>
/// Day picker window for healing, training or resting a hunter; it keeps the last chosen heal and
/// train days between openings.
/// </summary>
public class PopUp : MonoBehaviour {

	private UILabel title;
	private UILabel reason;
	/// Shows text for current Hp or exp
	private UILabel currentNum;
	private int numberOfDays;

	/// Healing or Training
	private enStatus action;
	/// The hunter going to perform the task
	public HunterInfo survivor;
	/// Game object holding the bar to pick the number of days
	private GameObject daysBar;

	private int prevHealDays;
	private int prevTrainDays;
	// Use this for initialization
	void Awake () 
	{
		title = transform.FindChild("Title").GetComponent<UILabel>();
		reason = transform.FindChild("Reason").GetComponent<UILabel>();
		daysBar = transform.FindChild("PointBar").gameObject;
		currentNum = transform.FindChild("CurrentNum").GetComponent<UILabel>();
		numberOfDays = 1;
		prevHealDays = 1;
		prevTrainDays = 1;
	}

	/// <summary>
	/// Called before the pop up window is opened
	/// This set needed info to show up correctly including days needed, max days, hunter to perform action and
	/// info text.
	/// </summary>
	/// <param name="tmpAction">Action.</param>
	/// <param name="tmpHunter">Hunter.</param>
	public void Opened(enStatus tmpAction, HunterInfo tmpHunter)
	{
		action = tmpAction;
		// Training and resting allow all six days; healing stops at the first day count that fully
		// restores hp.
		int maxDay = 6;
		if(action == enStatus.Healing)
		{
			numberOfDays = prevHealDays;
			currentNum.text = "Current Hp: " + tmpHunter.currentHp + "/" + tmpHunter.maxHp;
			/// Find the maxday by calculating what day would amount to full hp restore
			for(int count = 1; count < 7; count++)
			{
				// Uses the lowest heal estimate, so the cap is the first day sure to fill hp; if
				// even six days fall short, six stays.
				if(WindowCalculator(action, count).x + tmpHunter.currentHp >= tmpHunter.maxHp)
				{
					maxDay = count;
					break;
				}
			}
		}
		else if (action == enStatus.Training)
		{
			numberOfDays = prevTrainDays;
			currentNum.text = "Current Exp: " + tmpHunter.exp.x + "/" + tmpHunter.exp.y;
		}
		else
		{
			currentNum.text = "Current Ap; " + tmpHunter.currentAp + "/" + tmpHunter.maxAp;
		}
		// The marker uses zero-based days, hence the minus one on both values.
		transform.FindChild("PointBar/Marker").GetComponent<Marker>().InitToDay(numberOfDays - 1, maxDay - 1);
		survivor = tmpHunter;
		/// Just in the case a new pop up window is opened w/o closing the last one
		UpdateVars(numberOfDays);
	}

	/// <summary>
	/// Views from outside call this function when the UnityGUI stuff is called.
	/// This changes the title and resonText to change when numbers change
	/// </summary>
	/// <param name="days">Days.</param>
	public void UpdateVars(int days)
	{
		// Resting has no day choice, so it hides the bar and shows the rest length the player
		// model works out.
		if(action != enStatus.Resting)
		{
			numberOfDays = days;
			Vector2 v = WindowCalculator(action, numberOfDays);
			if(action == enStatus.Healing)
			{
				title.text = "Heal " + v.x + "-" + v.y + " hp in " + numberOfDays + " days";
				reason.text = "(Hospitals " + GameManager.Instance.Player.buildingsFound[enBuilding.hospital] + ")";
				prevHealDays = days;
			}
			else if (action == enStatus.Training)
			{
				title.text = "Train " + v.x + "-" + v.y + " exp in " + numberOfDays + " days";
				reason.text = "(Graveyards " + GameManager.Instance.Player.buildingsFound[enBuilding.graveyard] + ")";
				prevTrainDays = days;
			}
			daysBar.SetActive(true);
		}
		else
		{
			title.text = "Rest for " + GameManager.Instance.Player.CheckRestDays() + " days";
			reason.text = "(Markets " + GameManager.Instance.Player.buildingsFound[enBuilding.market] + 
							", Hunters " + GameManager.Instance.Player.hunters.Count + ")";
			daysBar.SetActive(false);
		}
	}

	/// <summary>
	/// Function get calls from PopUpButtons
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void ButtonClicked(string buttonName)
	{
		switch(buttonName)
		{
		case "Send":
			/// Send according to what action should be performed
			if(action == enStatus.Healing)
			{
				GameManager.Instance.Player.HealSurvivor(survivor, numberOfDays);
			}
			else if(action == enStatus.Training)
			{
				GameManager.Instance.Player.TrainSurvivor(survivor, numberOfDays);
			}
			else
			{
				GameManager.Instance.Player.RestSurvivor(survivor);
			}
			GameManager.Instance.GuiMan.mainList.hunterDetails.UpdateShowingInfo();
			GameManager.Instance.Dj.HunterNormalVoice(survivor.voice, false);
			Close();
			break;
		case "Close":
			Close();
			break;
		}
	}

	/// <summary>
	/// calculates the number to show the user about the hp restoration or exp gain
	/// </summary>
	/// <returns>The calculator.</returns>
	/// <param name="action">Action.</param>
	/// <param name="numOfDays">Number of days.</param>
	private Vector2 WindowCalculator(enStatus action, int numOfDays)
	{
		int numOfBuildings = 0;
		int calcMin = 0;
		int calcMax = 0;
		if(action == enStatus.Healing)
		{
			numOfBuildings = GameManager.Instance.Player.buildingsFound[enBuilding.hospital];
		}
		else
		{	
			numOfBuildings = GameManager.Instance.Player.buildingsFound[enBuilding.graveyard];
		}
		if( numOfDays <= 1)
		{
			calcMin = 8*numOfBuildings * numOfDays;
			calcMax = 12*numOfBuildings * numOfDays;
		}
		else
		{
			// Two hospitals over 3 days give 8*2*3*130/100 = 62 up to 12*2*3*130/100 = 93; integer
			// division rounds down.
			calcMin = 8*numOfBuildings * numOfDays * (100 + numOfDays*10) / 100;
			calcMax = 12*numOfBuildings * numOfDays * (100 + numOfDays*10) / 100;
		}

		return new Vector2(calcMin, calcMax);
	}
	/// <summary>
	/// Calls the close function in HunterDetails
	/// </summary>
	public void Close()
	{
		survivor = null;
		GameManager.Instance.GuiMan.mainList.hunterDetails.ClosePopUp();
	}
}
