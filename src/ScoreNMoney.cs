using UnityEngine;

/// <summary>
/// The score, money and base life boards on the main camera: each child ("Score", "Money",
/// "BaseLife") is a TextMesh with the total, and its child "Change" shows the last change for a
/// few seconds.
/// </summary>
public class ScoreNMoney : MonoBehaviour {

	TextMesh[] totals;
	TextMesh[] changes;
	float[] changeEnds;

	/// Seconds a change stays on its board.
	const float changeTime = 3;

	void Awake ()
	{
		string[] boards = { "Score", "Money", "BaseLife" };
		totals = new TextMesh[3];
		changes = new TextMesh[3];
		changeEnds = new float[3];
		for (int i = 0; i < 3; i++)
		{
			totals[i] = transform.FindChild(boards[i]).GetComponent<TextMesh>();
			changes[i] = transform.FindChild(boards[i] + "/Change").GetComponent<TextMesh>();
		}
	}

	/// <summary>
	/// Nothing else sets the boards before the first change, so they start from the player.
	/// </summary>
	void Start ()
	{
		UpdateScore(GameManager.Instance.Player.score, 0, false);
		UpdateMoney(GameManager.Instance.Player.money, 0);
		UpdateBaseLife(GameManager.Instance.Player.currentCathedralHp, 0);
	}

	/// <summary>
	/// questReward marks the reward of a completed quest (NewTurn).
	/// </summary>
	public void UpdateScore (int total, int change, bool questReward)
	{
		Show(0, total, change);
		if (questReward && change != 0)
			changes[0].text += " quest";
	}

	public void UpdateMoney (int total, int change)
	{
		Show(1, total, change);
	}

	public void UpdateBaseLife (int total, int change)
	{
		Show(2, total, change);
	}

	/// <summary>
	/// A change of 0 shows nothing; others show signed, green up and red down.
	/// </summary>
	void Show (int board, int total, int change)
	{
		totals[board].text = total.ToString();
		if (change == 0)
			return;
		changes[board].text = (change > 0 ? "+" : "") + change;
		changes[board].color = change > 0 ? Color.green : Color.red;
		changeEnds[board] = Time.time + changeTime;
	}

	void Update ()
	{
		for (int i = 0; i < 3; i++)
		{
			if (changes[i].text != "" && Time.time >= changeEnds[i])
				changes[i].text = "";
		}
	}
}
