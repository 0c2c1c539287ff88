/*
 * Runs the slide-out consumables panel in the bottom-left corner and the glow animation on the
 * grid. Start anchors the panel and collects every ConsumeButton child except Fastforward.
 * ToggleConsumables slides the container between hidePos and showPos and refreshes prices before
 * opening. ToggleGlowGrid loops or ends the WhiteBox animation and rechecks affordability when it
 * stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class Consumables : MonoBehaviour
{
	private bool showConsumables = false;
	private Transform container;
	private GameObject whiteBox;
	private bool glowing;
	private List<ConsumeButton> buttons;
	private float backHeight;
	private float backWidth;
	private Vector3 showPos;
	private Vector3 hidePos;

	// Use this for initialization
	void Start ()
	{
		backHeight = 0.7f;
		backWidth = 0.68f;
		// Anchors to the world point of the screen's bottom-left corner, then sets local z to 10
		// and shifts x by 2.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 tmpPos = transform.localPosition;
		tmpPos.z = 10;
		tmpPos.x += 2;
		transform.localPosition = tmpPos;
		container = transform.FindChild("BottomLeft");
		whiteBox = GameObject.Find("BattleField/WhiteBox");
		// When hidden, the container is offset by half the panel size; showPos lifts it by the
		// full 0.7 height and moves it 1 forward in z.
		container.localPosition = new Vector3(backWidth/2 ,-backHeight/2 ,-1 );
		hidePos = container.localPosition;
		showPos = hidePos + new Vector3(0,backHeight,-1);
		buttons = new List<ConsumeButton>();
		foreach(Transform child in container){
			if(child.name != "Fastforward")
				buttons.Add(child.GetComponent<ConsumeButton>());
		}
	}

	public void ToggleConsumables(){
			if(showConsumables)
				container.localPosition = hidePos;
			else
			{
				foreach(ConsumeButton cb in buttons)
				cb.UpdatePrice(GameManager.Instance.Player.lastClickedZone);
					container.localPosition = showPos;
			}
			showConsumables = !showConsumables;
	}

	public void ToggleGlowGrid(){
		if(!glowing)
		{
			glowing = true;
			whiteBox.animation.wrapMode = WrapMode.Loop;
			whiteBox.animation.Play();
		}
		else{
			// Switching to Once lets the clip stop at its end instead of looping again.
			whiteBox.animation.wrapMode = WrapMode.Once;
			glowing = false;
			AffortToConsume();
		}
	}

	public void ToggleGlowGrid(bool on){
			if(on)
			{
					glowing = true;
					whiteBox.animation.wrapMode = WrapMode.Loop;
					whiteBox.animation.Play();
			}
			else
			{
					whiteBox.animation.wrapMode = WrapMode.Once;
					glowing = false;
					AffortToConsume();
			}
	}

	public void AffortToConsume(){		
			foreach(ConsumeButton cb in buttons)
				cb.NotEnoughMoney();
	}

	public void DisableConsumables(){		
		// With its collider off, a button receives no clicks until EnableConsumables runs.
		foreach(ConsumeButton cb in buttons)
			cb.collider2D.enabled = false;
	}
	public void EnableConsumables(){
		foreach(ConsumeButton cb in buttons)
			cb.collider2D.enabled = true;
	}

}
