/*
 * Lets the player drag a consumable icon from the shop onto the battlefield. Pressing the button
 * spawns a drag icon with a glow, dragging moves it, and releasing it over a battle tile or a
 * hunter uses the item. UpdatePrice sets a price scaled by zone, and NotEnoughMoney decides from
 * the player's money whether the item can be bought. Every release, and any drag that stops being
 * valid, destroys the icon and turns off the grid glow.
 */
using UnityEngine;

public class ConsumeButton : MonoBehaviour 
{
	private GameObject dragIcon;
	private GameObject shineBack;
	private GameObject dragIconPref;
	private GameObject shineBackPref;
	private bool picked;
	private bool buyAble;
	private bool useAble;
	private Vector3 mousePos;
	private int price;
	private TextMesh priceLabel;
	private Color priceColor;
	
	void Start()
	{
		dragIconPref = Resources.Load("PopUps/ConsumableSprite") as GameObject;
		shineBackPref = Resources.Load("Effects/ShineConsum") as GameObject;
		priceLabel = transform.FindChild("Label").GetComponent<TextMesh>();
		// Keeps the label's starting colour so it can be restored after it has been shown in red.
		priceColor = priceLabel.color;
	}
	
	void OnMouseDown()
	{
		// Items can't be picked up while the experience list is on screen.
		useAble = !GameManager.Instance.GuiMan.showExpList;
		if(buyAble && useAble)
		{
			dragIcon = Instantiate(dragIconPref) as GameObject;
			dragIcon.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
			shineBack = Instantiate(shineBackPref) as GameObject;
			// Parents the glow to the drag icon so it follows the cursor and is destroyed along
			// with the icon.
			shineBack.transform.parent = dragIcon.transform;
			shineBack.transform.localPosition = Vector3.zero;
			picked = true;
			GameManager.Instance.Commander.SalesMan.ToggleGlowGrid(true);
		}
	}
	
	void OnMouseUp()
	{
		if(buyAble && !GameManager.Instance.GuiMan.showExpList)
		{
			Collider2D collidedObject = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Casts 10 units along the camera ray from the cursor, and only the first 2D collider
			// it hits counts as the drop target.
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 10);
			if (hit.collider != null)
			{
				collidedObject = hit.collider;
			}
			
			BattleTile myNewTile = (collidedObject != null) ? (collidedObject.gameObject.GetComponent<BattleTile>()):null;
			HunterContainer myNonEnemyHunter = (collidedObject != null) ? (collidedObject.gameObject.GetComponent<HunterContainer>()):null;
			
			// Dropping onto a BattleTile or a HunterContainer uses the item, which is identified
			// by this object's name.
			if(myNewTile != null || myNonEnemyHunter != null)
			{
				GameManager.Instance.Commander.UseConsumables(name);
			}
			
			picked = false;
			Destroy(dragIcon);
			GameManager.Instance.Commander.SalesMan.ToggleGlowGrid(false);
		}
		else 
		{
			picked = false;
			GameManager.Instance.Commander.SalesMan.ToggleGlowGrid(false);
			Destroy(dragIcon);
		}
	}
	
	void OnMouseDrag()
	{
		if(picked && buyAble && !GameManager.Instance.GuiMan.showExpList)
		{
			//Get mouse position
			mousePos = Input.mousePosition;
			
			//Define the distance of the sprite from the camera
			mousePos.z = 10;
			
			//Set the position of the sprite to the mouse position
			dragIcon.transform.position = Camera.main.ScreenToWorldPoint(mousePos);
		}
		else
		{
			picked = false;
			GameManager.Instance.Commander.SalesMan.ToggleGlowGrid(false);
			Destroy(dragIcon);
		}
	}

	public void UpdatePrice(int zone)
	{
		switch(name)
		{
		case "Dmg":
			// Integer maths applies a 20% markup: Dmg in zone 3 gives 150*3*120/100 = 540. A name
			// not listed here keeps the previous price.
			price = 150 * zone * 120 / 100;
			break;
		case "Exp":
			price = 100 * zone * 120 / 100;
			break;
		case "Hp":
			price = 200 * zone * 120 / 100;
			break;
		case "Smite":
			price = 300 * zone * 120 / 100;
			break;
		}
		
		priceLabel.text = price.ToString();
		NotEnoughMoney();
	}	
	
	public void NotEnoughMoney()
	{
		buyAble = true;
		if(price > GameManager.Instance.Player.money)
		{
			buyAble = false;
			priceLabel.color = Color.red;
		}
		
		if(buyAble)
		{
			priceLabel.color = priceColor;
		}
	}
}
