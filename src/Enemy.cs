/*
 * Runs one undead enemy in a lane battle. It builds a 13-tile path down its lane, glides from tile
 * to tile, stops to fight hunters in its way, and damages the player's base if it reaches the last
 * tile. Its position is kept by the index aux, and it registers itself on the tile it occupies so
 * that tiles know their enemies. Dracula does not walk: it holds draculaTile and jumps between
 * rows. EnemyInfo derives each enemy's stats from its race and level, then scales them by the
 * playing mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : Creature {
	
	public EnemyInfo info;
	
	private SpriteRenderer mySprite;
	
	public int currentLane;
	
	private bool moving;
	private bool movingToTile;
	private bool finishedPath;

	private List<BattleTile> path;
	
	private Vector3 nextTile;
	private Vector3 curTile;
	
	public BattleTile obstacleOnTile;
	
	private HealthBar myHealthbar;
	
	private Animator myAnimator;

	private float totalSpeed;
	
	private GameObject handgunHitPref;
	private GameObject shotgunHitPref;
	private GameObject sniperHitPref;
	private GameObject deathFxPref;
	private GameObject draculaDeathPref;
	private GameObject attackBasePref;
	private GameObject crossbowHitPref;
	
	private SpriteRenderer redHealthBar;
	private SpriteRenderer greenHealthBar;
	private SpriteRenderer shadow;
	
	private bool attack;
	
	public bool dead;
	
	public bool inGrid;
	
	/// <summary>
	/// Index of the last tile left behind. The occupied tile is always path[aux+1], so starting at
	/// -1 means the enemy begins on path[0].
	/// </summary>
	private int aux = -1;

	private GameObject smitePref;

	private BattleTile draculaTile;

	private bool firstIdle;
	
	// Use this for initialization
	void Awake () {
		mySprite = GetComponent<SpriteRenderer>();
		// Awake expects a parent object with children named HealthBar and Shadow; the sprite,
		// shadow and bars are siblings under that parent.
		myHealthbar = transform.parent.FindChild("HealthBar").GetComponent<HealthBar>();
		path = new List<BattleTile>();
		myAnimator = GetComponent<Animator>();
		// The animator starts frozen; within this class only ZombiesMarch sets a non-zero speed.
		myAnimator.speed = 0;

		moving = false;
		redHealthBar = myHealthbar.transform.FindChild("Background").GetComponent<SpriteRenderer>();
		greenHealthBar = myHealthbar.transform.FindChild("Foreground").GetComponent<SpriteRenderer>();
		shadow = transform.parent.FindChild("Shadow").GetComponent<SpriteRenderer>();
	}

	void Start() {
		handgunHitPref = (GameObject)Resources.Load("Hits/HandgunHit");
		shotgunHitPref = (GameObject)Resources.Load("Hits/ShotgunHit");
		sniperHitPref = (GameObject)Resources.Load("Hits/SniperHit");
		deathFxPref = (GameObject)Resources.Load("Death/EnemyDeath");
		draculaDeathPref = (GameObject)Resources.Load("Death/DraculaDeath");
		attackBasePref = (GameObject)Resources.Load("Hits/DmgBase");
		crossbowHitPref = (GameObject)Resources.Load("Hits/CrossbowHit");
		dead = false;
		inGrid = false;
		smitePref = (GameObject)Resources.Load("Effects/Smite");
	}
	
	/// <summary>
	/// tileZone becomes EnemyInfo's level. CreatePath needs currentLane, so the lane must be set
	/// first.
	/// </summary>
	public void InitializeEnemy(int monsterType, int laneNum, int tileZone) {
		currentLane = laneNum;

		CreatePath();
		
		info = new EnemyInfo(monsterType, tileZone);

		// Dracula starts on path[1] (row 12) without registering there with AddEnemy; every other
		// enemy registers on path[0] (row 13).
		if(info.undeadName == "Dracula") {	
			draculaTile = path[1];
		}
		else {
			path[aux+1].AddEnemy(this);
		}
		
		UpdateSpritePos();
		
		mySprite.sortingLayerName = "BattleLayer" + currentLane;

		shadow.sortingLayerName = mySprite.sortingLayerName;
		redHealthBar.sortingLayerName = mySprite.sortingLayerName;
		greenHealthBar.sortingLayerName = mySprite.sortingLayerName;
		// Re-derives the shadow and bar orders from the sprite's current order.
		FixedDepth();
		
		myHealthbar.UpdateHealth((float)info.hp / info.maxHp);
		
		RuntimeAnimatorController rac = GameManager.Instance.Commander.animatorList[info.undeadName];
		myAnimator.runtimeAnimatorController = rac;
	}
	
	void UpdateSpritePos() {
		Vector2 tmpPosFix = info.spritePos;
		transform.localPosition = new Vector3(tmpPosFix.x, tmpPosFix.y, 0);
	}

	/// <summary>
	/// Keeps the shadow just below the sprite and the bars above it. For example, sprite order 100
	/// gives shadow 99, red bar 102 and green bar 103.
	/// </summary>
	void FixedDepth () {
		shadow.sortingOrder = mySprite.sortingOrder - 1;

		redHealthBar.sortingOrder = mySprite.sortingOrder + 2;
		greenHealthBar.sortingOrder = redHealthBar.sortingOrder + 1;

	}
	
	/// <summary>
	/// The first block restarts a stopped enemy and clears the tile it was attacking. The second
	/// block checks ahead, then advances one tile, unless a hunter or the path end stopped it.
	/// </summary>
	public void StartMoving() {
		if(!moving && !finishedPath) {
			
			if(obstacleOnTile != null) {
				obstacleOnTile = null;
			}
			
			moving = true;
		}
		
		if(moving) {
			CheckForHunter();
			
			if(obstacleOnTile == null && moving) {
				// Advancing re-registers the enemy: it is added to the new tile before being
				// removed from the old one. For example, aux -1→0 moves it from path[0] to
				// path[1].
				aux++;
				if(aux < path.Count-1) {
					movingToTile = false;
					path[aux+1].AddEnemy(this);
					path[aux].RemoveEnemy(this);
					
					// path[4] is row 9. From there on inGrid is true, which Smited requires.
					if(aux + 1 > 3) {
						inGrid = true;
					}
					nextTile = path[aux+1].transform.position;
					
					movingToTile = true;
					// Dividing distance by info.speed makes info.speed the number of seconds a
					// step takes, not a velocity. A zombie needs 2.05 s per tile whatever the
					// distance.
					totalSpeed = Vector3.Distance(transform.parent.position, nextTile) / info.speed;
					
					// Lower rows draw on top. Row 12 gives order 10 and row 1 gives 120.
					mySprite.sortingOrder = (130 - (int)path[aux+1].mCords.y * 10);
					FixedDepth();
				}
			}
		}
		
	}	
	
	/// <summary>
	/// Called before each step, while path[aux+1] is still the current tile, so path[aux+2] is the
	/// next tile.
	/// </summary>
	public void CheckForHunter() {
		if(info.undeadName != "Dracula" && info.undeadName != "Lich") {
			// Ordinary enemies only look at the adjacent tile. A hunter there makes the enemy
			// switch to attacking and stop moving.
			if(path.Count > aux + 2 && path[aux + 2].hunterOnTile != null) {
				obstacleOnTile = path[aux + 2];
				myAnimator.SetTrigger ("WalkToAttack");
				moving = false;
				attack = true;
			}
			// path.Count == aux+2 means the current tile is path[12], row 1. That happens when aux
			// is 11, and the enemy then hits the base.
			if(path.Count == aux + 2) {
				finishedPath = true;
				moving = false;
				GameManager.Instance.Player.BaseTakeDmg(info.damage);
				FinishedPath();
			}
		}
		else if(info.undeadName == "Dracula") {
			if(info.hp <= 0) {
				Die();
			}
			else if(GameManager.Instance.Commander.battleTiles.ContainsKey(new Vector2(draculaTile.mCords.x, draculaTile.mCords.y - 1))) {
				obstacleOnTile = GameManager.Instance.Commander.battleTiles[new Vector2(draculaTile.mCords.x, draculaTile.mCords.y - 1)];
				
				if(obstacleOnTile.hunterOnTile) {
					myAnimator.SetTrigger("Attack");
					attack = true;
				}
				else {
					myAnimator.SetTrigger("Idle");
					// Makes the next FinishIdle skip one chance to move.
					firstIdle = true;
				}
			}
			else {
				finishedPath = true;
				moving = false;
				GameManager.Instance.Player.BaseTakeDmg(info.damage);
				FinishedPath();
			}
		}
		else {
			// The Lich scans the next three tiles (aux+2 to aux+4) and targets the nearest hunter,
			// giving it range.
			for(int i = 2; i <= 4; i++) {
				if(path.Count > aux + i && path[aux + i].hunterOnTile != null) {
					obstacleOnTile = path[aux + i];
					myAnimator.SetTrigger ("WalkToAttack");
					moving = false;
					attack = true;
					break;
				}
			}
			if(path.Count == aux + 2) {
				finishedPath = true;
				moving = false;
				GameManager.Instance.Player.BaseTakeDmg(info.damage);
				FinishedPath();
			}

		}

	}

	/// <summary>
	/// Ends an enemy that reached the base. It is marked dead and unregistered, the base-hit effect
	/// and the parent's animation play, and it is destroyed 2 seconds later.
	/// </summary>
	public void FinishedPath() {
		myAnimator.enabled = false;
		dead = true;
		if(info.undeadName == "Dracula") {
			draculaTile.RemoveEnemy(this);
		}
		else {
			path[aux+1].RemoveDeadEnemy(this);
		}
		AttackBaseFx();
		transform.parent.animation.Play();
		StartCoroutine("DieAfterFinish");
	
	}

	IEnumerator DieAfterFinish() {
		yield return new WaitForSeconds(2.0f);
		DestroyMe();
	}

	void AttackBaseFx() {
		GameObject tmp = (GameObject) Instantiate(attackBasePref);
		tmp.transform.parent = transform.parent;
		tmp.transform.localScale = Vector3.one;
		tmp.transform.localPosition = new Vector3(-0.18f,0.3f,0);
		GameManager.Instance.Dj.AttackBaseSound();
		GameManager.Instance.Commander.EnemyHitBase();
	}

	public override void Die () {
		myAnimator.SetTrigger("Death");
		attack = false;
		movingToTile = false;
		moving = false;
		finishedPath = true;
		if(info.undeadName == "Dracula") {
			GameManager.Instance.Dj.DraculaVoice(true);
		}
	}

	public void DestroyMe() {
		if(info.undeadName == "Dracula") {
			// Dracula's remaining hp is stored on the player, and EnemyInfo reads it back as the
			// next Dracula's hp, so damage carries over between fights.
			GameManager.Instance.Player.draculaLife = info.hp;
		}
		// info is cleared before the parent object is destroyed.
		info = null;
		GameManager.Instance.Commander.EnemyDied();
		Destroy(transform.parent.gameObject);
	}
	

	/// <summary>
	/// Dracula is excluded because it moves by teleporting in MoveDracula.
	/// </summary>
	void FixedUpdate () {
		if(moving && info.undeadName != "Dracula" && movingToTile) {
			curTile = transform.parent.position;
			// Copies the current z into the target so that MoveTowards only changes x and y.
			nextTile.z = curTile.z;
		
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, nextTile, totalSpeed * Time.fixedDeltaTime);
		}
	}
	
	
	/// <summary>
	/// Hits on an enemy already at 0 hp are ignored. A weapon name not listed below gets no hit
	/// effect.
	/// </summary>
	public void TakeDamage(int tmpDmg, Hunter attacker) {
		if(info.hp > 0) {
			info.LoseHp(tmpDmg);
			myHealthbar.UpdateHealth((float)info.hp / info.maxHp);
			
			if(attacker.info.weapon.weaponName == "Handgun" || attacker.info.weapon.weaponName == "Machinegun") {
				GameObject hit = (GameObject) Instantiate(handgunHitPref);
				hit.transform.parent = transform.parent;
				// Places the hit at a random spot within the body area relative to the parent.
				hit.transform.localPosition = new Vector3(Random.Range(-0.17f,0.1f),Random.Range(0.3f,0.85f),0);
			}
			else if(attacker.info.weapon.weaponName == "Shotgun") {
				GameObject hit = (GameObject) Instantiate(shotgunHitPref);
				hit.transform.parent = transform.parent;
				hit.transform.localPosition = new Vector3(Random.Range(-0.17f,0.1f),Random.Range(0.3f,0.85f),0);
			}
			else if(attacker.info.weapon.weaponName == "Sniper") {
				GameObject hit = (GameObject) Instantiate(sniperHitPref);
				hit.transform.parent = transform.parent;
				hit.transform.localPosition = new Vector3(Random.Range(-0.17f,0.1f),Random.Range(0.3f,0.85f),0);
			}
			else if(attacker.info.weapon.weaponName == "Crossbow") {
				GameObject hit = (GameObject) Instantiate(crossbowHitPref);
				hit.transform.parent = transform.parent;
				hit.transform.localPosition = new Vector3(Random.Range(-0.17f,0.1f),Random.Range(0.3f,0.85f),0);
			}
			
			// The killing blow awards rounded experience, hides the bar and shadow, and frees the
			// tile. Dying visually happens later through Die, called from CheckIfDead,
			// ContinueAttacking, CheckForHunter or FinishIdle.
			if(info.hp <= 0) {
				attacker.GetExp(Mathf.RoundToInt(info.expReward));
				myHealthbar.gameObject.SetActive(false);
				shadow.gameObject.SetActive(false);
				dead = true;
				if(info.undeadName != "Dracula") {
					path[aux+1].RemoveDeadEnemy(this);
				}
				else {
					draculaTile.RemoveEnemy(this);
				}
				GameManager.Instance.QuestGiver.KilledMonster();
			}
		}
	}
	
	public void CheckIfDead() {
		if(info.hp <= 0) {
			Die();
		}
	}
	
	public void AttackHunter() {
		Attack();
	}
	/// <summary>
	/// Damage is rolled per hit by CalculateDmg and only dealt while both the target hunter and
	/// this enemy are alive.
	/// </summary>
	public override void Attack () {
		if(obstacleOnTile.hunterOnTile != null && info.hp > 0) {
			obstacleOnTile.hunterOnTile.TakeDamage(info.CalculateDmg(), this);
		}
	}
	
	/// <summary>
	/// Runs after an attack. Walkers return to walking once their target is gone. Dracula either
	/// dies or teleports if a free tile exists below. The Lich re-picks the nearest hunter within
	/// three tiles.
	/// </summary>
	public void ContinueAttacking() {
		if(obstacleOnTile.hunterOnTile == null || info.hp <= 0) {
			if(info.undeadName != "Dracula") {
				myAnimator.SetTrigger("AttackToWalk");
				attack = false;
			}
		}
		if(info.undeadName == "Dracula") {
			if(info.hp <= 0) {
				Die();
			}
			else if(NextTileToMove()) {
				myAnimator.SetTrigger("FadeOut");
				attack = false;
			}
		}
		if(info.undeadName == "Lich") {
			for(int i = 2; i <= 4; i++) {
				if(path.Count > aux + i && path[aux + i].hunterOnTile != null) {
					obstacleOnTile = path[aux + i];
					break;
				}
			}
		}
	}

	/// <summary>
	/// Smite only affects living walkers already in the grid (row 9 or lower). It kills them
	/// outright without awarding experience.
	/// </summary>
	public void Smited() {
		if(inGrid && !dead && info.undeadName != "Dracula") {
			moving = false;
			movingToTile = false;
			finishedPath = true;
			dead = true;
			myHealthbar.gameObject.SetActive(false);
			shadow.gameObject.SetActive(false);
			attack = false;
			path[aux+1].RemoveDeadEnemy(this);
			GameObject fx = (GameObject) Instantiate(smitePref);
			fx.transform.parent = transform.parent;
			fx.transform.localPosition = Vector3.zero;
			myAnimator.SetTrigger("Smite");
			GameManager.Instance.QuestGiver.KilledMonster();
		}
	}

	public void ZombiesMarch() {
		myAnimator.speed = 1.33f;
	}
	
	/// <summary>
	/// Builds 13 entries from row 13 down to row 1 of the lane, so path[0] is the spawn side and
	/// path[12] is next to the base.
	/// </summary>
	public void CreatePath() {
		for(int i = 13; i > 0; i--) {
			path.Add(GameManager.Instance.Commander.battleTiles[new Vector2(currentLane,i)] );
		}
	}
	
	/// <summary>
	/// This permanently swaps the death prefab for Dracula, which is fine because a single death
	/// plays.
	/// </summary>
	public void StartDeathFx() {
		if(info.undeadName == "Dracula") {
			deathFxPref = draculaDeathPref;
		}
		GameObject death = (GameObject) Instantiate(deathFxPref);
		death.transform.parent = transform.parent;
		death.transform.localScale = Vector3.one;
		death.transform.localPosition = new Vector3(0,-0.25f,0);
		
		GameManager.Instance.Dj.PlayDeathSound(true);
	}
	
	/// <summary>
	/// The sound only plays while the attack flag is set, so hits during other animations stay
	/// silent.
	/// </summary>
	public void PlayHitSound() {
		if(attack) {
			GameManager.Instance.Dj.PlayHitSound(info.undeadName);
		}
	}

	
	/// <summary>
	/// Collects tiles in columns 1–5 of the row below Dracula that have no hunter and picks one at
	/// random. Returns false and leaves Dracula in place when none qualify.
	/// </summary>
	bool NextTileToMove () {
		List<BattleTile> battletiles = new List<BattleTile>();
		Vector2 tmpVec = Vector2.zero;
		
		for(int i = 1; i < 6; i++) {
			tmpVec = new Vector2(i,draculaTile.mCords.y-1);
			if(GameManager.Instance.Commander.battleTiles.ContainsKey(tmpVec) && GameManager.Instance.Commander.battleTiles[tmpVec].hunterOnTile == null) {
					battletiles.Add(GameManager.Instance.Commander.battleTiles[tmpVec]);
			}
		}
		
		if(battletiles.Count > 0) {
			draculaTile.RemoveEnemy(this);
			draculaTile = battletiles[Random.Range(0,battletiles.Count)];
			draculaTile.AddEnemy(this);
			// Dracula changes column, so its sorting layer follows the new column, unlike walkers
			// who keep their lane's layer.
			mySprite.sortingLayerName = "BattleLayer" + (int)draculaTile.mCords.x;
			mySprite.sortingOrder = 130 - (int)draculaTile.mCords.y * 10;
			shadow.sortingLayerName = mySprite.sortingLayerName;
			redHealthBar.sortingLayerName = mySprite.sortingLayerName;
			greenHealthBar.sortingLayerName = mySprite.sortingLayerName;
			FixedDepth();
			return true;
		}
		else {
			return false;
		}
		
	}

	public void MoveDracula() {

		Vector3 tmpPos = draculaTile.transform.position;
		// Sets the target tile's own z to the enemy's z, then snaps the parent onto it.
		tmpPos.z = transform.position.z;

		draculaTile.transform.position = tmpPos;

		transform.parent.position = draculaTile.transform.position;

		myAnimator.SetTrigger ("FadeIn");
	}

	/// <summary>
	/// Called after Dracula's idle. The firstIdle flag lets Dracula idle once in place before it
	/// may teleport.
	/// </summary>
	public void FinishIdle () {
		if(info.hp <= 0) {
			Die();
		}
		else if(GameManager.Instance.Commander.battleTiles.ContainsKey(new Vector2(draculaTile.mCords.x, draculaTile.mCords.y - 1))) {
			obstacleOnTile = GameManager.Instance.Commander.battleTiles[new Vector2(draculaTile.mCords.x, draculaTile.mCords.y - 1)];
			
			if(obstacleOnTile.hunterOnTile) {
				myAnimator.SetTrigger("Attack");
				attack = true;
			}
			else if(firstIdle) {
				firstIdle = false;
			}
			else if(NextTileToMove()) {
				myAnimator.SetTrigger("FadeOut");
			}

		}
		
	}

	public void PlayLaughDracula () {
		GameManager.Instance.Dj.DraculaLaugh();
	}

	public void DraculaDied () {
		GameManager.Instance.Commander.deadDracula = true;
	}	


}

public class EnemyInfo {
	public string undeadName;
	public float speed;
	public int damage;
	public int hp;
	public int maxHp;
	public int numOfAttacks;
	public int level;

	public Vector2 spritePos;
	public Vector2 shadowPos;
	public float expReward;
	
	/// <summary>
	/// Stats grow linearly with level. A level-3 zombie gets 26 damage, 130 max hp and 23.4 exp. A
	/// race outside 0–5 leaves every field at its default, including a null name.
	/// </summary>
	public EnemyInfo(int race, int lvl) {
		int playingMode = GameManager.Instance.dataManager.playingMode;

		level = lvl;
		switch (race) {
		case 0: //zombie
			undeadName = "Zombie";
			spritePos = new Vector2(0.38f,-0.48f);
			
			damage = 20 + 2 * level;
			maxHp = 100 + 10 * level;
			hp = maxHp;
			expReward = 18 + 1.8f * level;
			
			speed = 2.05f;
			numOfAttacks = 2;
			
			break;
		case 1: //skeleton
			undeadName = "Skeleton";
			spritePos = new Vector2(0.667f,-0.46f);

			damage = 30 + 3 * level;
			maxHp = 100 + 10 * level;
			hp = maxHp;
			expReward = 21 + 2.1f * level;
			
			speed = 2.05f;
			numOfAttacks = 2;
			
			break;
		case 2: //lich
			undeadName = "Lich";
			spritePos = new Vector2(0.995f,-0.546f);

			damage = 20 + 2 * level;
			maxHp = 150 + 15 * level;
			hp = maxHp;
			expReward = 39 + 3.9f * level;
			
			speed = 2.05f;
			numOfAttacks = 3;
			break;

		case 3: //DK
			undeadName = "DeathKnight";
			spritePos = new Vector2(0.47f,-0.555f);

			damage = 30 + 3 * level;
			maxHp = 200 + 20 * level;
			hp = maxHp;
			expReward = 30 + 3 * level;
			
			speed = 1.55f;
			numOfAttacks = 1;
			break;
		case 4: //vampire
			undeadName = "Vampire";
			spritePos = new Vector2(0.328f,-0.562f);

			damage = 30 + 3 * level;
			maxHp = 250 + 25 * level;
			hp = maxHp;
			expReward = 33 + 3.3f * level;
			
			speed = 1.05f;
			numOfAttacks = 3;
			break;
		case 5: //dracula
			undeadName = "Dracula";
			spritePos = new Vector2(-1.56f,-0.5f);

			// Dracula's damage drops by 15 per quest level above 1. At level 1 and quest level 1
			// that is 110.
			damage = 100 + 10 * level - 15 * (GameManager.Instance.QuestGiver.questLevel - 1);
			maxHp = 3000; 
			hp = GameManager.Instance.Player.draculaLife;
			expReward = 100 + 10 * level;
			
			speed = 1.55f;
			numOfAttacks = 2;
			break;
		}

		// Pass i adds i×25% of the current value, so pass 0 changes nothing. Integer division
		// truncates before RoundToInt. In playing mode 3, damage 26 goes 26→32→48 and max hp 130
		// goes 130→162→243.
		for(int i = 0; i < playingMode; i++) {

			damage = Mathf.RoundToInt(damage + (damage * i*25)/100);

			maxHp = Mathf.RoundToInt(maxHp + (maxHp*i*25)/100);

			// Other races refill hp to the scaled max, but Dracula keeps its saved hp.
			if(undeadName != "Dracula") {
				hp = maxHp;
			}
		}
	}
	
	/// <summary>
	/// Clamps hp at 0 so it never goes negative.
	/// </summary>
	public void LoseHp(int dmg) {
		if(hp - dmg <= 0) {
			hp = 0;
		}
		else {
			hp -= dmg;
		}
	}
	
	public int CalculateDmg() {
		// Rolls 70–130% of damage split across numOfAttacks, and the integer Range excludes its
		// upper bound. For damage 26 and 2 attacks the bounds are 9 and 17, so a hit deals 9 to
		// 16.
		int cDmg = Random.Range(Mathf.RoundToInt(damage * 70 / 100f/numOfAttacks), Mathf.RoundToInt(damage * 130 / 100f/numOfAttacks));
		return cDmg;
	}
	
}
