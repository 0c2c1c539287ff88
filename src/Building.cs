/*
 * Holds one map tile's building and its reveal state. The states move from covered to semicovered
 * to uncovered, and the state picks the sprite, tint and whether clicks are taken. Initialize must
 * run first because it caches the SpriteRenderer that the typeName setter and ChangeState use. A
 * click on a semicovered tile reveals it, semicovers its neighbours and then rolls for a battle or
 * for treasure.
 */
using UnityEngine;

public class Building : MonoBehaviour 
{
	private string _typeName;
	public enBuilding myType;
	public eStateOfBuildings state;
	private SpriteRenderer mySprite;
	public Vector2 myCords;
	public int battleChance;
	public int zone;
	
	/// <summary>
	/// Setting the name also loads the matching sprite, so it needs mySprite to be assigned
	/// already.
	/// </summary>
	private string typeName
	{
		get
		{
			return _typeName;
		}
		
		set
		{
			_typeName = value;

			mySprite.sprite = GameManager.Instance.Mayor.GetSprite(_typeName);
		}
	}
	
	public void Initialize(Vector2 myKey, enBuilding myNewType, int newZone, eStateOfBuildings stateOfBuilding)
	{
		mySprite = GetComponent<SpriteRenderer>();
		collider2D.enabled = false;
		myType = myNewType;
		myCords = myKey;
		state = stateOfBuilding;
		
		if(myType != enBuilding.bunker)
		{
			// Tiles nearer the front get a higher sort order, for example (3,4) gets 7. A bunker
			// uses one less, so it draws behind a building at the same sum.
			mySprite.sortingOrder = (int)(myCords.x + myCords.y);
			DefineTypeName();
			mySprite.color = new Color(0.3f, 0.3f, 0.3f);
			state = stateOfBuilding;
			
			collider2D.enabled = true;
			zone = newZone;
			// For example, zone 2 gives a battleChance of 30.
			battleChance = zone * 15;
			
			if(state == eStateOfBuildings.covered)
			{
				// A covered tile keeps its type name but shows the generic "covered" sprite in
				// place of it.
				mySprite.sprite = GameManager.Instance.Mayor.GetSprite("covered");
			}
			else if(state == eStateOfBuildings.uncovered)
			{
				mySprite.color = new Color(1.0f, 1.0f, 1.0f);
				collider2D.enabled = false;
			}
		}
		else
		{
			mySprite.sortingOrder = (int)(myCords.x + myCords.y) - 1;
			DefineTypeName();
		}
	}
	
	private void DefineTypeName()
	{
		switch(myType)
		{
		case enBuilding.tower:
			typeName = "fortress";
			break;		
		case enBuilding.gadgetstore:
			typeName = "gadgetstore";
			break;	
		case enBuilding.graveyard:
			typeName = "graveyard";
			break;	
		case enBuilding.gunstore:
			typeName = "gunstore";
			break;	
		case enBuilding.hospital:
			typeName = "hospital";
			break;	
		case enBuilding.house:
			typeName = "house";
			break;		
		case enBuilding.market:
			typeName = "market";
			break;
		case enBuilding.bunker:
			typeName = "bunker";
			break;
		}
	}
	
	public void ChangeState(eStateOfBuildings tmpState)
	{
		// Uncovered is final, and a request for the current state does nothing. Only semicovered
		// and uncovered are accepted as targets.
		if(state != eStateOfBuildings.uncovered && tmpState != state)
		{
			if(tmpState == eStateOfBuildings.semicovered)
			{
				mySprite.sprite = GameManager.Instance.Mayor.GetSprite(typeName);
				mySprite.color = new Color(0.3f, 0.3f, 0.3f);
				state = eStateOfBuildings.semicovered;
				collider2D.enabled = true;
			}
			else if(tmpState == eStateOfBuildings.uncovered)
			{
				mySprite.color = new Color(1.0f, 1.0f, 1.0f);
				state = eStateOfBuildings.uncovered;
				collider2D.enabled = false;
			}
			else
			{
				Debug.Log("error with changing state");
			}
		}
	}
	
	private void OnMouseUp()
	{
		if(!GameManager.Instance.Mayor.drag && GameManager.Instance.ClickNDrag())
		{
			if(state == eStateOfBuildings.semicovered)
			{
				ChangeState(eStateOfBuildings.uncovered);
				GameManager.Instance.Mayor.SemiCoverNeighbours(myCords);
				GameManager.Instance.Player.openedBuilding = myType;
				GameManager.Instance.Player.IncreaseBuildPoints(zone);
				
				// Range(0, 101) returns 0 to 100, so with battleChance 30 the battle odds are 30
				// in 101.
				if(Random.Range(0, 101) < battleChance)
				{
					GameManager.Instance.GoToBattle();
				}
				else
				{
					GameManager.Instance.Player.GetTreasures();
				}
			}
		}
	}
}
