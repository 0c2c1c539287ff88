/*
 * Page arrow for HuntersList. On Start it registers itself as arrowUp when named "Up" and as
 * arrowDown otherwise, and a click pages in that direction. ChangeState shows or hides the sprite
 * and the collider together.
 */
using UnityEngine;

public class ListArrows : MonoBehaviour {
	
	HuntersList hList;
	 UISprite arrowSprite;
	
	void Start () 
	{
		arrowSprite = GetComponent<UISprite>();
		hList = transform.parent.parent.FindChild("Table").GetComponent<HuntersList>();
		
		if (name == "Up")
		{
			hList.arrowUp = this;
		}
		else
		{
			hList.arrowDown = this;
		}
	}
	
	public void ChangeState(bool show)
	{
		arrowSprite.enabled = show;
		collider.enabled = show;
	}
	
	void OnClick ()
	{
		if (name == "Up")
		{
			hList.ChangePage(true);
		}
		else
		{
			hList.ChangePage(false);
		}
	}
}
