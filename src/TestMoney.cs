/*
 * The store button opens the shop with a sound and keeps the GUI's buttonPressed flag set while
 * held.
 */
using UnityEngine;

public class TestMoney : MonoBehaviour 
{
	private bool pressed;
	
	private void OnMouseUp()
	{
		GameManager.Instance.GuiMan.buttonPressed = false;
	}
	
	private void OnMouseDown()
	{
		GameManager.Instance.Dj.OpenWindowSound();
		GameManager.Instance.GuiMan.ShowStore();
		GameManager.Instance.GuiMan.buttonPressed = true;
	}
}
