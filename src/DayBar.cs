/*
 * Plays the click sound and moves the Marker onto this day bar's local position.
 */
using UnityEngine;

public class DayBar : MonoBehaviour {

	Marker pointer;

	// Use this for initialization
	void Start () 
	{
		pointer = transform.parent.parent.FindChild("Marker").GetComponent<Marker>();
	}

	void OnClick()
	{
		GameManager.Instance.Dj.ButtonSound();
		pointer.DayClicked(transform.localPosition);
	}
}
