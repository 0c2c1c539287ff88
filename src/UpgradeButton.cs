/*
 * A single component drives every upgrade-screen button, and its behaviour is chosen by the
 * GameObject's name. "Buy", "Close", "Reset", "ResetMoney" and "Money" call matching UpgradeMan
 * actions on mouse release, and any other name is treated as an upgrade entry that UpgradeMan
 * selects. Upgrade entries are repainted by UpgradeMan through UnAvailable, Available,
 * AlreadyPurchased and Purchased, which keep the sprite, the tint and the purchasedUp/unavailable
 * flags together. SelectedBackground chooses one of four UpgradeMan sprites from the selection and
 * purchase state.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
    private SpriteRenderer background;
    private SpriteRenderer foreground;
	public string category;
	public bool purchasedUp;
	public bool unavailable;
    public int price;
    public int reward;
	public Sprite pressed;
	public Sprite unpressed;

    void Awake()
    {
		// Only upgrade entries get both renderers and a category; they need a child named
		// "Foreground", and the category is the parent object's name.
		if (name != "Buy" && name != "Reset" && name != "ResetMoney" && name != "Money" && name != "Close") {
			background = GetComponent<SpriteRenderer> ();
			foreground = transform.FindChild ("Foreground").GetComponent<SpriteRenderer> ();
			category = transform.parent.name;	
		}
		// Buy and Close need only a background for the pressed swap, while Reset, ResetMoney and
		// Money get no renderer references.
		if (name == "Buy" || name == "Close") {
			background = GetComponent<SpriteRenderer> ();
		}
    }

    public void UnAvailable(Sprite targetSprite)
    {
        background.color = Color.grey;
        foreground.color = Color.grey;
		background.sprite = targetSprite;
		purchasedUp = false;
		unavailable = true;
    }

	public void Available(Sprite targetSprite)
	{
		background.color = Color.white;
		foreground.color = Color.white;
		// Available turns the 2D collider back on so the entry takes clicks again; UnAvailable
		// does not change the collider.
		collider2D.enabled = true;
		background.sprite = targetSprite;
		purchasedUp = false;
		unavailable = false;
	}

	public void SelectedBackground(bool on)
	{
		// The four cases are selected-purchased, selected-available, purchased and available, all
		// taken from UpgradeMan.
		if(on)
		{
			if(purchasedUp)
			{
				background.sprite = GameManager.Instance.UpgradeMan.purchasedSel;
			}
			else
			{
				background.sprite = GameManager.Instance.UpgradeMan.availableSel;
			}
		}
		else
		{
			if(purchasedUp)
			{
				background.sprite = GameManager.Instance.UpgradeMan.purchased;
			}
			else
			{
				background.sprite = GameManager.Instance.UpgradeMan.available;
			}
		}
	}


	public void AlreadyPurchased(Sprite targetSprite)
	{
		background.color = Color.white;
		foreground.color = Color.white;
		background.sprite = targetSprite;		
		purchasedUp = true;
		unavailable = false;
	}

	public void Purchased(Sprite targetSprite, int num)
	{
		background.color = Color.white;
		foreground.color = Color.white;
		GameObject go;
		background.sprite = targetSprite;		
		purchasedUp = true;
		unavailable = false;
		// num indexes UpgradeMan.buyEffects, and the spawned effect is parented to this button at
		// its position.
		go = (GameObject)Instantiate(GameManager.Instance.UpgradeMan.buyEffects[num]);
		go.transform.parent = transform;
		go.transform.position = transform.position;
	
	}

	void OnMouseDown()
	{
		// Every button except Money plays the click sound on press.
		if (name != "Money") {
			GameManager.Instance.UpgradeMan.ButtonSound ();
		}
		if (name == "Buy") 
		{			
			background.sprite = pressed;
		}
		if (name == "Close") 
		{			
			background.sprite = pressed;
		}
	}

	void OnMouseUp()
    {
		// Buy and Close restore the unpressed sprite only on release, after their action runs.
		if (name == "Buy") 
        {
			GameManager.Instance.UpgradeMan.BuyUpgrade ();
			background.sprite = unpressed;
		}
		else if (name == "Close") 
		{
			GameManager.Instance.UpgradeMan.HideUpgradeWindow ();
			background.sprite = unpressed;
		}
		else if (name == "Reset")
			GameManager.Instance.UpgradeMan.ResetUpgrades ();
		else if (name == "ResetMoney")
			GameManager.Instance.UpgradeMan.ResetMoney ();
		else if (name == "Money")
			GameManager.Instance.UpgradeMan.ShowStore ();
        else
		{			
			// Any unrecognised name falls through to here and passes this button to UpgradeMan as
			// the chosen upgrade.
			GameManager.Instance.UpgradeMan.SelectUpgrade(this);
        }
    }





}
