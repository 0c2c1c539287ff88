/*
 * Runs an upgrade window of four tracks, hunters, level, weapons and life, each with four tiers
 * bought in order using saved money. Start loads the saved tier counts and money, styles every
 * tier button and connection line from them, and parks the window off-screen. Show, hide and store
 * calls set a target and speed; FixedUpdate slides the window there and on arrival opens the start
 * menu, yields to the store, or shows a first-visit tip. SelectUpgrade keeps one highlighted
 * button and fills the labels; BuyUpgrade spends money, advances that track's count and saves.
 * AbleToBuy then enables or greys the buy button.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Tiers bought per track, which is also the index of the one tier open to buy; after the
    /// fourth purchase it is 4 and the track is complete.
    /// </summary>
    private int pointerHunters = 0;
    private int pointerLevel = 0;
    private int pointerWeapons = 0;
    private int pointerLife = 0;
    /// <summary>
    /// Loaded from dataManager in LoadUpgrades and saved back after every change.
    /// </summary>
    private int money;

    private TextMesh description;
    private TextMesh upgradePrice;
    private TextMesh moneyLabel;

    /// <summary>
    /// The highlighted upgrade button, or null when none is chosen; the buy button's collider is
    /// enabled only while it is non-null.
    /// </summary>
    private UpgradeButton selected;

    /// <summary>
    /// hidePos and hidePosStore are the same off-screen point, so hiding and opening the store
    /// slide to one place.
    /// </summary>
    private Vector3 hidePos;
    private Vector3 showPos;
    private Vector3 hidePosStore;

    private BoxCollider2D colliderReturn;
    private StartScreenMenu startMenu;

    public GameObject[] buyEffects;

    /// <summary>
    /// moving is a slide in progress, hiding marks a slide out, and storeComing marks a slide out
    /// that leads to the store rather than the start menu; FixedUpdate clears them on arrival.
    /// </summary>
    private bool moving = false;
    private bool hiding = false;
    private bool storeComing = false;

    private Vector3 targetPos;
    private float movingSpeed;
    /// <summary>
    /// Slide duration in seconds, set to 0.3 in Start; each slide divides its distance by it to get
    /// the speed.
    /// </summary>
    private float time;

    // upgrade sprites
    public Sprite purchased;        // purchased sprite
    public Sprite purchasedSel;     // selected purchased sprite
    public Sprite available;        // not purchased sprite
    public Sprite availableSel;     // selected not purchased sprite

    // connection lines without upgrades
    private Transform connection1;
    private Transform connection2;
    private Transform connection3;
    private Transform connection4;

    // buy button
    private SpriteRenderer buyButton;

    // store
    private StoreManager store;

    // tips
    private GameObject tipPref;

    void Start()
    {
        GameManager.Instance.UpgradeMan = this;

        // Off-screen point 400 pixels past the right edge at half screen height.
        hidePos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width+400, Screen.height / 2));
        transform.localPosition = hidePos;
        showPos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));
        showPos.z = hidePos.z;
        // The window is shown centred at the world origin.
        showPos = Vector3.zero;
        hidePosStore = hidePos;
        store = GameObject.Find("Store").GetComponent<StoreManager>();

        // LoadUpgrades must run before SetRightBackgrounds, which styles the buttons and scales
        // the connection lines from the loaded counts.
        LoadUpgrades();

        // The connection lines are looked up before SetRightBackgrounds because it sets their
        // scale.
        connection1 = transform.FindChild("HuntersUpgrade/Connection");
        connection2 = transform.FindChild("LevelUpgrade/Connection");
        connection3 = transform.FindChild("WeaponsUpgrade/Connection");
        connection4 = transform.FindChild("LifeUpgrade/Connection");

        SetRightBackgrounds();

        description = transform.FindChild("Description").GetComponent<TextMesh>();
        upgradePrice = transform.FindChild("Price").GetComponent<TextMesh>();
        moneyLabel = transform.FindChild("Money/Num").GetComponent<TextMesh>();

        description.text = string.Empty;
        upgradePrice.text = string.Empty;

        colliderReturn = transform.FindChild("UpgradeCollider").GetComponent<BoxCollider2D>();
        // Screen size divided by 100 with integer division, e.g. 1280x720 gives 12 by 7; it is
        // enabled only while the window is shown.
        colliderReturn.size = new Vector2(Screen.width/100, Screen.height/100);
        colliderReturn.enabled = false;

        startMenu = GameObject.Find("StartScreenMenu").GetComponent<StartScreenMenu>();

        buyEffects = new GameObject[4];

        buyEffects[0] = Resources.Load("Effects/Upgrades/Lvl0") as GameObject;
        buyEffects[1] = Resources.Load("Effects/Upgrades/Lvl1") as GameObject;
        buyEffects[2] = Resources.Load("Effects/Upgrades/Lvl2") as GameObject;
        buyEffects[3] = Resources.Load("Effects/Upgrades/Lvl3") as GameObject;

        time = 0.3f;
        buyButton = transform.FindChild("Buy").GetComponent<SpriteRenderer>();
        // Nothing is selected yet, so this greys the buy button and turns its collider off.
        AbleToBuy();
        // The tip prefab is loaded only while dataManager.firstUpgrade is 0, the same test
        // ExplainUpgrades makes before using it.
        if (GameManager.Instance.dataManager.firstUpgrade == 0)
        {
            tipPref = Resources.Load("PopUps/UpgradeTip") as GameObject;
        }
    }

    /// <summary>
    /// Each step moves at movingSpeed, which is distance divided by time, so a slide takes about
    /// 0.3 seconds at constant speed; only x is compared on arrival, and MoveTowards lands exactly
    /// on the target once within one step.
    /// </summary>
    void FixedUpdate()
    {
        // Moving
        if (moving)
        {
            // moving window
            transform.position = Vector3.MoveTowards(transform.position, targetPos, movingSpeed * Time.fixedDeltaTime);

            // Check if the window has reached the target position.
            if (Mathf.Abs(targetPos.x - transform.position.x) < 0.00000005f)
            {
                // Slide out toward the store just ends, plain slide out returns to the start menu,
                // and any slide in calls ExplainUpgrades.
                moving = false;

                if (hiding && storeComing)
                {
                    hiding = false;
                    storeComing = false;
                }
                else if (hiding && !storeComing)
                {
                    hiding = false;
                    startMenu.ShowMenu();
                }
                else
                {
                    ExplainUpgrades();
                }
            }
        }
    }


    /// <summary>
    /// Each case follows the same steps: charge the price, mark the selected button bought,
    /// lengthen that track's line, advance its count and open the next tier.
    /// </summary>
    public void BuyUpgrade()
    {
        int pricing = 0;
        bool buy = false;
        switch (selected.category)
        {
            case "HuntersUpgrade":
                pricing = selected.price;
                // Money must exceed the price strictly, so equal money buys nothing, the same test
                // AbleToBuy uses.
                if (money > pricing)
                {
                    money -= pricing;
                    // Purchased gets the count before it is incremented, which is the index of the
                    // tier being bought.
                    selected.Purchased(purchasedSel, pointerHunters);
                    int pointTmp = pointerHunters;
                    // Line scale is 6.9 times the tiers bought, capped at three; e.g. buying tier
                    // 0 gives 6.9, tier 1 gives 13.8, and tiers 2 and 3 both give 20.7.
                    if (pointTmp > 2)
                    {
                        pointTmp = 2;
                    }
                    connection1.localScale = new Vector3(1.0f, (6.9f*(pointTmp + 1)), 1.0f);
                    pointerHunters++;
                    // After the fourth tier the count is 4 and there is no Background4, so the
                    // lookup is skipped.
                    if (pointerHunters <= 3)
                    {
                        transform.FindChild("HuntersUpgrade/Background" + (pointerHunters)).GetComponent<UpgradeButton>().Available(available);
                    }
                    buy = true;
                }
                break;
            case "LevelUpgrade":
                pricing = selected.price;
                if (money > pricing)
                {
                    money -= pricing;
                    selected.Purchased(purchasedSel, pointerLevel);
                    int pointTmp = pointerLevel;
                    if (pointTmp > 2)
                    {
                        pointTmp = 2;
                    }
                    connection2.localScale = new Vector3(1.0f, (6.9f * (pointTmp + 1)), 1.0f);
                    pointerLevel++;
                    if (pointerLevel <= 3)
                    {
                        transform.FindChild("LevelUpgrade/Background" + (pointerLevel)).GetComponent<UpgradeButton>().Available(available);
                    }
                    buy = true;
                }
                break;
            case "WeaponsUpgrade":
                pricing = selected.price;
                if (money > pricing)
                {
                    money -= pricing;
                    selected.Purchased(purchasedSel, pointerWeapons);
                    int pointTmp = pointerWeapons;
                    if (pointTmp > 2)
                    {
                        pointTmp = 2;
                    }
                    connection3.localScale = new Vector3(1.0f, (6.9f * (pointTmp + 1)), 1.0f);
                    pointerWeapons++;
                    if (pointerWeapons <= 3)
                    {
                        transform.FindChild("WeaponsUpgrade/Background" + (pointerWeapons)).GetComponent<UpgradeButton>().Available(available);
                    }
                    buy = true;
                }
                break;
            case "LifeUpgrade":
                pricing = selected.price;
                if (money > pricing)
                {
                    money -= pricing;
                    selected.Purchased(purchasedSel, pointerLife);
                    int pointTmp = pointerLife;
                    if (pointTmp > 2)
                    {
                        pointTmp = 2;
                    }
                    connection4.localScale = new Vector3(1.0f, (6.9f * (pointTmp + 1)), 1.0f);
                    pointerLife++;
                    if (pointerLife <= 3)
                    {
                        transform.FindChild("LifeUpgrade/Background" + (pointerLife)).GetComponent<UpgradeButton>().Available(available);
                    }
                    buy = true;
                }
                break;
        }
        // AbleToBuy runs whether or not the purchase went through; only on success are money and
        // all four counts saved.
        if (buy)
        {
            startMenu.BuyUpgradeSound();
            if (selected.purchasedUp)
            {
                upgradePrice.text = "Purchased";
            }
            moneyLabel.text = money.ToString();
            // SaveUpgrades takes the counts in the order hunters, life, weapons, level, the same
            // order ResetUpgrades passes.
            GameManager.Instance.dataManager.SaveUpgrades(pointerHunters, pointerLife, pointerWeapons, pointerLevel);
            GameManager.Instance.dataManager.SaveMoney(money);
        }
        AbleToBuy();
    }


    // SelectUpgrade is called when player clicks on one of the upgrades
    public void SelectUpgrade(UpgradeButton upgradeClicked)
    {
        // changing background if needed
        if (selected != null)
        {
            // Clicking the button that is already selected keeps the highlight and only refreshes
            // the labels.
            if (selected != upgradeClicked)
            {
                selected.SelectedBackground(false);
                selected = upgradeClicked;
                selected.SelectedBackground(true);
            }
        }
        else
        {
            selected = upgradeClicked;
            selected.SelectedBackground(true);
        }

        // Bought and locked tiers get fixed text here; the switch below replaces it with the price
        // only when the tier equals the track's count, the one tier open to buy.
        if (selected.purchasedUp)
        {
            upgradePrice.text = "Purchased";
        }
        else if (selected.unavailable)
        {
            upgradePrice.text = "Not Avalable";
        }

        // The switch goes by the clicked button, which is the same object as selected by this
        // point.
        switch (upgradeClicked.category)
        {
            case "HuntersUpgrade":
                if (pointerHunters == selected.reward)
                {
                    upgradePrice.text = "Price: " + selected.price;
                }
                // Hunter tiers 0 to 2 read reward + 2 hunters, e.g. tier 1 gives 3; tier 3 reads
                // reward + 1, which is 4 hunters plus Razor.
                if (selected.reward >= 3)
                {
                    description.text = "Your starting party\nwill include " + (selected.reward + 1) + " hunters\nand Razor";
                }
                else
                {
                    description.text = "Your starting party\nwill include " + (selected.reward + 2) + " hunters";
                }
                break;
            case "LevelUpgrade":
                if (pointerLevel == selected.reward)
                {
                    upgradePrice.text = "Price: " + selected.price;
                }
                // Level tier r reads level r + 2, e.g. tier 0 gives level 2.
                description.text = "Your starting hunters\n will be level " + (selected.reward + 2);
                break;
            case "WeaponsUpgrade":
                if (pointerWeapons == selected.reward)
                {
                    upgradePrice.text = "Price: " + selected.price;
                }
                description.text = "Your starting party\n will include ";
                // Weapon text by tier: 0 machinegun, 1 shotgun, 2 sniper, any other value sword.
                if (selected.reward == 0)
                {
                    description.text += "a\nmachinegun";
                }
                else if (selected.reward == 1)
                {
                    description.text += "a shotgun";
                }
                else if (selected.reward == 2)
                {
                    description.text += "a sniper";
                }
                else
                {
                    description.text += "a sword";
                }
                break;
            case "LifeUpgrade":
                if (pointerLife == selected.reward)
                {
                    upgradePrice.text = "Price: " + selected.price;
                }
                // Life tier r reads (r + 1) * 100 extra life, e.g. tier 2 gives 300.
                description.text = "Your base will start\nwith " + ((selected.reward + 1)*100) + " additional life";
                break;
        }

        // Re-checks the buy button for the new selection.
        AbleToBuy();
    }

    /// <summary>
    /// Clears the highlight and both labels; with nothing selected it does nothing.
    /// </summary>
    private void DeselectUpgrade()
    {
        // changing background
        if (selected != null)
        {
            selected.SelectedBackground(false);
            selected = null;

            description.text = string.Empty;
            upgradePrice.text = string.Empty;
        }
    }

    // Loading upgrades load the infon from the saveFile

    private void LoadUpgrades()
    {
        // The counts are taken as stored; only the line scale is capped at 3 later, not the counts
        // themselves.
        pointerHunters = GameManager.Instance.dataManager.upgradeHunters;
        pointerLevel = GameManager.Instance.dataManager.upgradeLevel;
        pointerWeapons = GameManager.Instance.dataManager.upgradeWeapons;
        pointerLife = GameManager.Instance.dataManager.upgradeLife;
        // amount of money of the player
        money = GameManager.Instance.dataManager.playerMoney;
    }


    // Upgrade window appearence

    public void ShowUpgradeWindow()
    {
        // The full-screen collider is enabled at once, before the slide ends, and the money label
        // is refreshed from the current money.
        targetPos = showPos;
        movingSpeed = Vector3.Distance(transform.position, targetPos) / time;
        moving = true;
        colliderReturn.enabled = true;
        moneyLabel.text = money.ToString();
    }

    public void HideUpgradeWindow()
    {
        targetPos = hidePos;
        // Sets hiding without storeComing, so on arrival FixedUpdate calls startMenu.ShowMenu; the
        // selection is dropped first, so the buy button greys.
        movingSpeed = Vector3.Distance(transform.localPosition, targetPos) / time;
        moving = true;
        colliderReturn.enabled = false;
        DeselectUpgrade();
        hiding = true;
       AbleToBuy();
    }

    public void ShowStore()
    {
        // Slides to the same point as hiding, but storeComing makes FixedUpdate skip the start
        // menu; the store starts fading in at once, during the slide.
        targetPos = hidePosStore;
        movingSpeed = Vector3.Distance(transform.position, targetPos) / time;
        moving = true;
        colliderReturn.enabled = false;
        DeselectUpgrade();
        hiding = true;
        storeComing = true;
        AbleToBuy();
        store.StoreFadeIn();
    }

    public void HideStore()
    {
        // Only fades the store out; the upgrade window is not moved here.
        store.StoreFadeOut();
    }

    // This function is called when initializing the Scene. 
    // It set the background of all upgrades depending on the
    // current level of the upgrades.
    // The possible backgrounds are purchased/available/not available.
    // Each background has an unique price and reward amount (0, 1, 2, 3)

    private void SetRightBackgrounds()
    {
        // The connection lines use 6.9 per tier plus 0.1 here, not the scale BuyUpgrade sets.
        int pointTmp = 0;

        // Hunter upgrades
        for (int i = 0; i < 4; i++)
        {
            UpgradeButton uploadAux = transform.FindChild("HuntersUpgrade/Background" + i).GetComponent<UpgradeButton>();
            uploadAux.price = SetPrice(uploadAux.category, i);
            uploadAux.reward = i;
            // Tiers below the count are bought, the tier at it is open, and tiers above are
            // locked; e.g. count 2 gives bought, bought, open, locked.
            if (i < pointerHunters)
            {
                uploadAux.AlreadyPurchased(purchased);
            }
            else if (i > pointerHunters)
            {
                uploadAux.UnAvailable(available);
            }
            else
            {
                uploadAux.Available(available);
            }
            // Count capped at 3 for the line, e.g. count 2 gives 6.9 * 2 + 0.1 = 13.9 and count 4
            // gives 20.8; the result is the same on every pass.
            pointTmp = pointerHunters;
            if (pointTmp > 3)
            {
                pointTmp = 3;
            }
            connection1.localScale = new Vector3(1.0f, (6.9f * pointTmp + 0.1f), 1.0f);
        }

        // Level upgrades
        for (int i = 0; i < 4; i++)
        {
            // Same scheme as the hunter loop, driven by the level count.
            UpgradeButton uploadAux = transform.FindChild("LevelUpgrade/Background" + i).GetComponent<UpgradeButton>();
            uploadAux.price = SetPrice(uploadAux.category, i);
            uploadAux.reward = i;
            if (i < pointerLevel)
            {
                uploadAux.AlreadyPurchased(purchased);
            }
            else if (i > pointerLevel)
            {
                uploadAux.UnAvailable(available);
            }
            else
            {
                uploadAux.Available(available);
            }
            pointTmp = pointerLevel;
            if (pointTmp > 3)
            {
                pointTmp = 3;
            }
            connection2.localScale = new Vector3(1.0f, (6.9f * pointTmp + 0.1f), 1.0f);
        }

        // Weapons upgrades
        for (int i = 0; i < 4; i++)
        {
            UpgradeButton uploadAux = transform.FindChild("WeaponsUpgrade/Background" + i).GetComponent<UpgradeButton>();
            uploadAux.price = SetPrice(uploadAux.category, i);
            uploadAux.reward = i;
            if (i < pointerWeapons)
            {
                uploadAux.AlreadyPurchased(purchased);
            }
            else if (i > pointerWeapons)
            {
                uploadAux.UnAvailable(available);
            }
            else
            {
                uploadAux.Available(available);
            }
            pointTmp = pointerWeapons;
            if (pointTmp > 3)
            {
                pointTmp = 3;
            }
            connection3.localScale = new Vector3(1.0f, (6.9f * pointTmp + 0.1f), 1.0f);
        }

        // Life upgrades
        for (int i = 0; i < 4; i++)
        {
            UpgradeButton uploadAux = transform.FindChild("LifeUpgrade/Background" + i).GetComponent<UpgradeButton>();
            uploadAux.price = SetPrice(uploadAux.category, i);
            uploadAux.reward = i;
            if (i < pointerLife)
            {
                uploadAux.AlreadyPurchased(purchased);
            }
            else if (i > pointerLife)
            {
                uploadAux.UnAvailable(available);
            }
            else
            {
                uploadAux.Available(available);
            }
            pointTmp = pointerLife;
            if (pointTmp > 3)
            {
                pointTmp = 3;
            }
            connection4.localScale = new Vector3(1.0f, (6.9f * pointTmp + 0.1f), 1.0f);
        }
    }

    // This Reset the Upgrades to the first Level
    public void ResetUpgrades()
    {
        // Zeroes all four counts and saves them but keeps money; SetRightBackgrounds then restyles
        // every tier, leaving only tier 0 open.
        pointerHunters = 0;
        pointerLevel = 0;
		pointerWeapons = 0;
        pointerLife = 0;
        GameManager.Instance.dataManager.SaveUpgrades(pointerHunters, pointerLife, pointerWeapons, pointerLevel);
        DeselectUpgrade();
        SetRightBackgrounds();
        AbleToBuy();

    }

    // This Reset the player Money to 0
    public void ResetMoney()
    {
        // The zero total is shown and saved at once.
        money = 0;
        moneyLabel.text = money.ToString();
        GameManager.Instance.dataManager.SaveMoney(money);
    }

    // This function returns the price depending on the typeOfUpgrade and its level
    private int SetPrice(string typeOfUpgrade, int numOfUpgrade)
    {
        // Any category other than the first three gets the life prices.
        Vector2 pricing = new Vector2(700, 1400);
        if (typeOfUpgrade == "HuntersUpgrade")
        {
            pricing = new Vector2(700, 1400);
        }
        else if (typeOfUpgrade == "LevelUpgrade")
        {
            pricing = new Vector2(500, 1000);
        }
        else if (typeOfUpgrade == "WeaponsUpgrade")
        {
            pricing = new Vector2(200, 400);
        }
        else
        {
            pricing = new Vector2(400, 800);
        }
        
        // Prices grow by Fibonacci steps: x takes y and y adds the old x, then y is returned; e.g.
        // weapons (200, 400) give 400 for tier 0, then 600, 1000 and 1600 for tiers 1 to 3.
        for (int i = 0; i < numOfUpgrade; i++)
        {
            float temp = pricing.x;
            pricing.x = pricing.y;
            pricing.y += temp;
        }
        return (int)pricing.y;
    }

    private void AbleToBuy()
    {
        if (selected != null)
        {
            // Buying is open only for a selected tier that is neither bought nor locked and costs
            // strictly less than the money held; otherwise the button greys and its collider turns
            // off, so clicks on it do nothing.
            if (!selected.purchasedUp && money > selected.price && !selected.unavailable)
            {
                buyButton.color = Color.white;
                buyButton.collider2D.enabled = true;
            }
            else
            {
                buyButton.color = Color.grey;
                buyButton.collider2D.enabled = false;
            }
        }
        else
        {
            buyButton.color = Color.grey;
            buyButton.collider2D.enabled = false;
        }
    }

    public void AddMoneyFake(int fake)
    {
        // Adds the given amount, shows it and saves the new total at once.
        money += fake;
        moneyLabel.text = money.ToString();
        GameManager.Instance.dataManager.SaveMoney(money);
    }

    /// <summary>
    /// This and WindowSound only forward to the start menu's sound calls.
    /// </summary>
    public void ButtonSound()
    {
        startMenu.ButtonClickedSound();
    }

    public void WindowSound()
    {
        startMenu.OpenWindowSound();
    }

    public void ExplainUpgrades()
    {
        // Called when a slide in ends; the tip appears only while dataManager.firstUpgrade is 0,
        // the same test under which Start loaded tipPref.
        if (GameManager.Instance.dataManager.firstUpgrade == 0)
        {
            GameManager.Instance.dataManager.ExplainUpgrades();
            // The tip is parented to the window below its centre, starts fully clear and fades in
            // to white over half a second; clicking it later fades it out, and FadeTool then
            // destroys it.
            GameObject tips = Instantiate(tipPref) as GameObject;
            tips.transform.parent = this.transform;
            tips.transform.localPosition = new Vector3(0, -2.63f, -1f);
            tips.transform.localScale = Vector3.one;
            FadeTool fade = tips.GetComponent<FadeTool>();
            fade.InitializeColor(Color.clear);
            fade.StartFade(0.5f, Color.clear, Color.white);
        }
    }
}
