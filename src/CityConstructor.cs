/*
 * Builds and saves a grid of town buildings. Each cell is keyed by an integer grid coordinate and
 * placed at Mp1 + Distance2*x + Distance*y. The four centre cells (1,1) to (2,2) are kept free,
 * and a bunker sits on (2,2) outside buildingsList. Start either rebuilds the saved cells through
 * LoadOpenedBuildings and LoadBuilding, or lays out a fresh ring around the 4x4 core and saves it.
 * SemiCoverNeighbours and CoverNeighbours grow the grid outward through CreateBuilding, which
 * picks a random type and a zone from SetZone, and SaveOpenedBuildings writes buildingsList under
 * indexed keys that LoadOpenedBuildings reads back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CityConstructor : MonoBehaviour
{
	public GameObject buildingPref;
	public Sprite[] buildingSprite;
	/// <summary>
	/// Maps a building name to its index in buildingSprite. It is filled by NumTheBuildings in
	/// Start and read by GetSprite.
	/// </summary>
	public Dictionary<string,int> buildingNum;	
	/// <summary>
	/// Mp1 marks cell (0,0). Mp2 lies one cell along y and Mp3 one cell along x from it, and Start
	/// turns the two offsets into Distance and Distance2.
	/// </summary>
	public GameObject Mp1;
	public GameObject Mp2;
	public GameObject Mp3;
	/// <summary>
	/// Per-type counts of the types picked by ChooseRandomType; numOfChurches counts towers.
	/// </summary>
	private int numOfHospitals;
	private int numOfHouses;
	private int numOfChurches;
	private int numOfGunSt;
	private int numOfGadgetSt;
	private int numOfGraveY;
	private int numOfMarkets;
	public int sizeOfTown;
	public bool drag;
	/// <summary>
	/// Holds every generated or loaded cell except the bunker, keyed by grid coordinate.
	/// Dictionary.Add throws on a duplicate key, so callers check ContainsKey first.
	/// </summary>
	public Dictionary<Vector2,Building> buildingsList = new Dictionary<Vector2,Building>();
	/// <summary>
	/// Local-space step for one cell along y (Distance) and along x (Distance2).
	/// </summary>
	private Vector3 Distance;
	private Vector3 Distance2;
	
	
	
	private void Awake()
	{
		// Registration happens in Awake, so the GameManager already holds this instance when Start
		// methods run.
		GameManager.Instance.Mayor = this;
	}
	
	private void Start ()
	{
		drag = false;
		sizeOfTown = 4;
		// The dictionary is recreated here, so any cells added before Start are dropped.
		buildingsList = new Dictionary<Vector2,Building>();
		buildingNum = new Dictionary<string, int>();
		// Must run before GetSprite is used, since GetSprite reads buildingNum.
		NumTheBuildings();
		Distance = Mp2.transform.localPosition - Mp1.transform.localPosition;
		Distance2 = Mp3.transform.localPosition-Mp1.transform.localPosition;
		// A continueOption of 1 restores the saved grid; any other value generates a new grid and
		// saves it at once.
		if (GameManager.Instance.dataManager.continueOption==1)
			LoadOpenedBuildings();
		else
		{
			// a and b run from -1 to 4, one cell past the 4x4 core on each side. Core edge cells
			// other than the corners become semicovered. Cells just outside those edges and the
			// four core corners become covered. Cells such as (-1,0), (-1,-1) and the inner 2x2
			// are left empty.
			for(int a = -1; a <= 4;a++)
			{
				Vector3 nextPoint = Mp1.transform.localPosition + Distance2*a;
				for(int b = -1;b <= 4;b++)
				{
					Vector3 newPos = nextPoint + Distance*b;
					if ((a == 0 && (b == 1 || b == 2)) || 
					    (a == 3 && (b == 1 || b ==2)) ||
					    ((a == 2 || a == 1) && b == 0 )||
					    ((a == 2 || a == 1) && b == 3))
						CreateBuilding(new Vector2(a,b),newPos,eStateOfBuildings.semicovered);
					else if ((a == -1  && (b == 1 || b == 2)) ||
					         (a == 4 && (b == 1 || b ==2)) || 
					         ((a == 2 || a == 1)  && b == -1 ) || 
					         ((a == 2 || a == 1) && b == 4))
						CreateBuilding(new Vector2(a,b),newPos,eStateOfBuildings.covered);
					else if ((a == 0 && b == 3) || 
					         (a == 3 && b == 0) ||
					         (b == 3 && a == 3) ||
					         (b == 0 && a == 0))
						CreateBuilding(new Vector2(a,b),newPos,eStateOfBuildings.covered);					
				}
			}
			// Saving happens only after generation; the load branch skips it.
			GameManager.Instance.SaveGame();
		}
		
		// The bunker sits at cell (2,2), that is Mp1 + 2*Distance2 + 2*Distance. It is not added
		// to buildingsList, so SaveOpenedBuildings never writes it.
		Vector3 bunkerpos = Mp1.transform.localPosition + (Distance2*2);
		Vector3 tmppos = bunkerpos + (Distance*2);
		GameObject newBuilding = (GameObject)Instantiate(buildingPref);
		newBuilding.transform.parent = this.transform;
		newBuilding.transform.localPosition = tmppos;
		Building tmpBuild = newBuilding.GetComponent<Building>();
		tmpBuild.Initialize(new Vector2(2,2),enBuilding.bunker,0,eStateOfBuildings.uncovered);
		// This is integer division: with sizeOfTown 4, 520/200 gives a y of 2, not 2.6.
		transform.position = new Vector3(0,(sizeOfTown*130)/200,0);
	}

	//return the zone number, 0 if none matches
	private int SetZone(Vector2 buildCords)
	{
		int num = 0;
		
		// Coordinates are truncated to int. Cells inside the 0..3 square are zone 1, and outside
		// it the zone rises by one per ring. For example, (-1,1) takes the second branch and gives
		// -(-1)+1 = 2, (4,1) takes the third and gives 4-2 = 2, and (-2,0) gives 3.
		int tmpX = (int)buildCords.x;
		int tmpY = (int)buildCords.y;
		//zone 1 check
		if (tmpX >= 0 && tmpX <= 3 && tmpY >= 0 && tmpY <=3)
			num = 1;
		else if (tmpY >= tmpX && tmpY <= (3-tmpX) || tmpX >= tmpY && tmpX <= (3-tmpY))
		{
			if (tmpY >= tmpX)
				num = -tmpX+1;
			else
				num = -tmpY+1;
		}
		else if (tmpY >= (3-tmpX) && tmpY <= tmpX || tmpX >= (3-tmpY) && tmpX <= tmpY)
		{
			if (tmpY >= tmpX)
				num = tmpY-2;
			else
				num = tmpX-2;
		}		
		return num;
	}
	
	/// <summary>
	/// Instantiates the prefab under this transform at tmpPos, gives it a random type and the zone
	/// of tmpKey, and registers it. tmpKey must not already be in buildingsList.
	/// </summary>
	private void CreateBuilding(Vector2 tmpKey , Vector3 tmpPos,eStateOfBuildings stateOfBuild)
	{
		GameObject newBuilding = null;
		Building newB = null;
		newBuilding = (GameObject)Instantiate(buildingPref);
		newBuilding.transform.parent = this.transform;
		newBuilding.transform.localPosition = tmpPos;
		newB = newBuilding.GetComponent<Building>();
		newB.Initialize(tmpKey,ChooseRandomType(),SetZone(tmpKey),stateOfBuild);
		buildingsList.Add(tmpKey,newB);
	}	
	
	/// <summary>
	/// Key must be in buildingsList. Each existing side neighbour is set to semicovered and then
	/// gets covered cells on its own sides through CoverNeighbours; a missing side neighbour is
	/// created covered. Missing diagonal neighbours are also created covered. No cell is ever
	/// created on the inner 2x2. For Key (0,1), for example, (-1,1) is semicovered and (-2,1),
	/// (-1,0) and (-1,2) are created if absent.
	/// </summary>
	public void SemiCoverNeighbours(Vector2 Key)
	{
		///////////// Left
		// left nvm neighbours
		Vector2 nvmCord = new Vector2(Key.x-1,Key.y);
		// Left is x-1, one Distance2 back; up and down move by Distance along y.
		Vector3 nextPos = buildingsList[Key].transform.localPosition-Distance2;
		if (buildingsList.ContainsKey(nvmCord))
		{
			buildingsList[nvmCord].ChangeState(eStateOfBuildings.semicovered);
			CoverNeighbours(nvmCord);		
		}
		else if (nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		         nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
		////////////			
		// right nvm neighbours
		nvmCord = new Vector2(Key.x+1,Key.y);
		if (buildingsList.ContainsKey(nvmCord))
		{
			buildingsList[nvmCord].ChangeState(eStateOfBuildings.semicovered);
			CoverNeighbours(nvmCord);		
		}
		else
		{
			nextPos = buildingsList[Key].transform.localPosition+Distance2;
			if (nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
			    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
				CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
		}
		
		///////////// up
		// up nmv neighbours
		nvmCord = new Vector2(Key.x,Key.y-1);
		if (buildingsList.ContainsKey(nvmCord))
		{
			buildingsList[nvmCord].ChangeState(eStateOfBuildings.semicovered);
			CoverNeighbours(nvmCord);		
		}
		else
		{
			nextPos = buildingsList[Key].transform.localPosition-Distance;
			if (nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
			    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
				CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);		
		}
		////////////			
		// down nvm neighbours
		nvmCord = new Vector2(Key.x,Key.y+1);
		if (buildingsList.ContainsKey(nvmCord))
		{
			buildingsList[nvmCord].ChangeState(eStateOfBuildings.semicovered);
			CoverNeighbours(nvmCord);		
		}
		else 
		{
			nextPos = buildingsList[Key].transform.localPosition+Distance;
			if (nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
			    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
				CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);			
		}
		
		////////////////////////
		///////already covered part
		// down--right nvm neighbours
		nvmCord = new Vector2(Key.x+1,Key.y+1);
		// Diagonal offsets combine both axes; for example, down-right (x+1,y+1) is
		// +Distance+Distance2.
		nextPos = buildingsList[Key].transform.localPosition+Distance+Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
			nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);		
		////////////			
		// up--left nvm neighbours
		nvmCord = new Vector2(Key.x-1,Key.y-1);
		nextPos = buildingsList[Key].transform.localPosition-Distance-Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
		///////////// down--left
		// down--left nvm neighbours
		nvmCord = new Vector2(Key.x-1,Key.y+1);
		nextPos = buildingsList[Key].transform.localPosition+Distance-Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
		////////////			
		// up--right nvm neighbours
		nvmCord = new Vector2(Key.x+1,Key.y-1);
		nextPos = buildingsList[Key].transform.localPosition-Distance+Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
	}	
	/// <summary>
	/// Creates covered cells on the four sides of Key when they are absent and outside the inner
	/// 2x2; existing cells keep their state.
	/// </summary>
	private void CoverNeighbours(Vector2 Key)
	{
		Vector2 nvmCord = new Vector2(Key.x-1,Key.y);
		Vector3 nextPos = buildingsList[Key].transform.localPosition-Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);

		nvmCord = new Vector2(Key.x+1,Key.y);
		nextPos = buildingsList[Key].transform.localPosition+Distance2;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
		
		nvmCord = new Vector2(Key.x,Key.y-1);
		nextPos = buildingsList[Key].transform.localPosition-Distance;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);		  
		            
		nvmCord = new Vector2(Key.x,Key.y+1);
		nextPos = buildingsList[Key].transform.localPosition+Distance;
		if (!buildingsList.ContainsKey(nvmCord) && 
		    nvmCord != new Vector2(2,2) && nvmCord != Vector2.one && 
		    nvmCord != new Vector2(1,2) && nvmCord != new Vector2(2,1))
			CreateBuilding(nvmCord,nextPos,eStateOfBuildings.covered);
	}
	
	/// <summary>
	/// Splits Random.value into seven bands of about 1/7 each and bumps the matching counter. For
	/// example, 0.3 lies between 0.2857 and 0.4284 and gives gadgetstore, while anything above
	/// 0.8568 gives a tower.
	/// </summary>
	private enBuilding ChooseRandomType()
	{
		float rand = UnityEngine.Random.value;
		if (rand <= (0.1428f))
		{
			numOfHospitals++;
			return enBuilding.hospital;
		}
		else if (rand <= (0.2857f))
		{
			numOfGunSt++;
			return enBuilding.gunstore;
		}
		else if (rand <= (0.4284f))
		{
			numOfGadgetSt++;
			return enBuilding.gadgetstore;
		}
		else if (rand <= (0.5712f))
		{
			numOfGraveY++;
			return enBuilding.graveyard;
		}
		else if (rand <= (0.714f))
		{
			numOfHouses++;
			return enBuilding.house;
		}
		else if (rand <= (0.8568f))
		{
			numOfMarkets++;
			return enBuilding.market;
		}
		else
		{
			numOfChurches++;
			return enBuilding.tower;
		}
	}
	
	/// <summary>
	/// Each index must match a sprite's position in buildingSprite. Calling this twice on the same
	/// dictionary makes Add throw.
	/// </summary>
	private void NumTheBuildings()
	{
		buildingNum.Add("hospital",0);
		buildingNum.Add("gadgetstore",1);
		buildingNum.Add("graveyard",2);
		buildingNum.Add("market",3);
		buildingNum.Add("gunstore",4);
		buildingNum.Add("house",5);
		buildingNum.Add("fortress",6);
		buildingNum.Add("bunker",7);
		buildingNum.Add("road",8);
		buildingNum.Add("covered",9);
	}
	
	public Sprite GetSprite(string tmpName)
	{
		// A name missing from buildingNum throws KeyNotFoundException.
		return buildingSprite[buildingNum[tmpName]];
	}
	
	    
    private void LoadOpenedBuildings()
    {
    	// Reads the openedBuildingsNum entries written by SaveOpenedBuildings. Each entry stores
    	// x, y, a type string and a cover string under keys suffixed by its index.
    	int Num = EncryptedPlayerPrefs.GetInt("openedBuildingsNum");
    	
    	for(int i=0 ;i<Num;i++)
    	{	    	
    	    Vector2 tmpKeyOfB = new Vector2(EncryptedPlayerPrefs.GetFloat("buildx"+i.ToString()),
    					    		EncryptedPlayerPrefs.GetFloat("buildy"+i.ToString()));
    	    string tmpS = EncryptedPlayerPrefs.GetString("buildType"+i.ToString());
    	    enBuilding tmpTypeOfB = enBuilding.none;
    	    
    	    // The type strings are the enum names saved through ToString; any other string leaves
    	    // tmpTypeOfB at none.
    	    switch(tmpS)
    	    {
    	    case "hospital":
    	    	tmpTypeOfB = enBuilding.hospital;
    	    	break;
    	    case "house":
    	    	tmpTypeOfB = enBuilding.house;
    	    	break;
    	    case "graveyard":
    	    	tmpTypeOfB = enBuilding.graveyard;
    	    	break;
    	    case "gunstore":
    	    	tmpTypeOfB = enBuilding.gunstore;
    	    	break;
    	    case "gadgetstore":
    	    	tmpTypeOfB = enBuilding.gadgetstore;
    	    	break;
    	    case "tower":
    	    	tmpTypeOfB = enBuilding.tower;
    	    	break;
    	    case "market":
    	    	tmpTypeOfB = enBuilding.market;
    	    	break;
    	    }
    		
    		string tmpS2 = EncryptedPlayerPrefs.GetString("buildCover"+i.ToString());
    		// A known type loads only with one of the three cover strings and is skipped
    		// otherwise. Uncovered cells also raise the player's found count for that type.
    		if ( tmpTypeOfB != enBuilding.none)
    		{    			
    			if (tmpS2 == "semicovered")
    				LoadBuilding(tmpKeyOfB,tmpTypeOfB, eStateOfBuildings.semicovered);
    			else if (tmpS2 == "covered")
    				LoadBuilding(tmpKeyOfB,tmpTypeOfB, eStateOfBuildings.covered);
    			else if (tmpS2 == "uncovered")
    			{
    				LoadBuilding(tmpKeyOfB,tmpTypeOfB, eStateOfBuildings.uncovered);
    				++GameManager.Instance.Player.buildingsFound[tmpTypeOfB];
    			}
    		}
    		else//bunker
    		{
    			// A type string that matched no case is loaded as an uncovered tower and counted
    			// as found.
    			tmpTypeOfB = enBuilding.tower;
    			LoadBuilding(tmpKeyOfB,tmpTypeOfB, eStateOfBuildings.uncovered);
    			++GameManager.Instance.Player.buildingsFound[tmpTypeOfB];
    		}
    	}
    	// Runs once, after every entry has been loaded.
    	GameManager.Instance.Player.FinishedLoadBuilds();
    }
    
      				
    private void LoadBuilding(Vector2 tmpKeyOfB ,enBuilding tmpTypeOfB,eStateOfBuildings tmpStateOfB)
    {
    	GameObject newBuilding = null;
		Building newB = null;
		Vector3 tmpCenterOfTown = Vector3.zero;
		Vector3 tmpPointToPlace = Vector3.zero;
		
		// Position comes from the coordinates alone; for (3,-1) it is Mp1 + 3*Distance2 -
		// Distance. Duplicate saved coordinates make Add throw.
		tmpCenterOfTown = Mp1.transform.localPosition + (Distance2*tmpKeyOfB.x);
		tmpPointToPlace = tmpCenterOfTown + (Distance*tmpKeyOfB.y);
			
		newBuilding = (GameObject)Instantiate(buildingPref);
		newBuilding.transform.parent = this.transform;
		newBuilding.transform.localPosition = tmpPointToPlace;
		newB = newBuilding.GetComponent<Building>();
		newB.Initialize(tmpKeyOfB,tmpTypeOfB,SetZone(tmpKeyOfB),tmpStateOfB);
		buildingsList.Add(tmpKeyOfB,newB);
    }
    
    public void SaveOpenedBuildings()
    {
    	// Indices run from 0 to count-1 in dictionary order. Entries left over from an earlier,
    	// larger save stay stored, but the loader ignores them because it stops at
    	// openedBuildingsNum.
    	int i = 0;
    	foreach(KeyValuePair<Vector2,Building> pair in buildingsList)
		{
			EncryptedPlayerPrefs.SetFloat("buildx"+i.ToString(), pair.Value.myCords.x);
			EncryptedPlayerPrefs.SetFloat("buildy"+i.ToString(), pair.Value.myCords.y);
			EncryptedPlayerPrefs.SetString("buildType"+i.ToString(), pair.Value.myType.ToString());
			EncryptedPlayerPrefs.SetString("buildCover"+i.ToString(), pair.Value.state.ToString());			
			i++;
		}
    	EncryptedPlayerPrefs.SetInt("openedBuildingsNum", i);
    	EncryptedPlayerPrefs.SetInt("loadBuildingsInt", 1);
		// Writes the pending PlayerPrefs changes to storage.
		PlayerPrefs.Save();    			
    }
}
