/*
 * Drives one hunter figure in battle: placing it on tiles, drawing it in the right order,
 * attacking and taking damage, death effects and boosts, all while reading and changing its shared
 * HunterInfo. Awake caches renderers and effects from sibling objects under the parent container
 * and prefabs from the Commander. ChangeInfo must run next, because nearly every other method
 * reads info. In battle the usual path is PlaceOnTile, CheckRange starting the attack animation,
 * Attack applying damage, and ContinueAttacking or DeadOrAlive ending the attack or reporting
 * death to the Commander.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hunter : Creature {

	public HunterInfo info;

	/// <summary>
	/// Vector2.zero serves as the "not placed yet" marker that PlaceOnTile checks.
	/// </summary>
	public Vector2 myTile;

	/// <summary>
	/// True only while the attack animation runs for a live, in-range hunter; it gates
	/// PlayHitSound.
	/// </summary>
	private bool attack;

	private HealthBar myHealthbar;

	private Animator hunterAnimator;

	private List<SpriteRenderer> ApBars;

	private SpriteRenderer mySprite;

	private SpriteRenderer redHealthBar;

	private SpriteRenderer greenHealthBar;

	private SpriteRenderer shadow;

	private GameObject deathFxPref;

	public bool boostDamage;

	public bool noApLeft;

	private GameObject redAura;
	private GameObject purpleAura;
	private GameObject healAuraPref;

	private GameObject bloodPref;
	private GameObject lichHit;

	public bool dead;

	/// <summary>
	/// Target kept between shots by handgun and machinegun users so they stay on one enemy.
	/// </summary>
	private Enemy lockedEnemy;

	void Awake () {
	
		hunterAnimator = GetComponent<Animator> ();
		hunterAnimator.speed = 1.33f;

		// The Body object is expected to sit under a container whose children include HealthBar,
		// Shadow, Aura/Red, Aura/Purple and Ap.
		myHealthbar = transform.parent.FindChild ("HealthBar").GetComponent<HealthBar> ();
		redHealthBar = myHealthbar.transform.FindChild ("Background").GetComponent<SpriteRenderer> ();
		greenHealthBar = myHealthbar.transform.FindChild ("Foreground").GetComponent<SpriteRenderer> ();

		ApBars = new List<SpriteRenderer> ();

		mySprite = GetComponent<SpriteRenderer> ();
		shadow = transform.parent.FindChild ("Shadow").GetComponent<SpriteRenderer> ();

		redAura = transform.parent.FindChild ("Aura/Red").gameObject;
		purpleAura = transform.parent.FindChild ("Aura/Purple").gameObject;

		deathFxPref = GameManager.Instance.Commander.hunterDeathPref;
		healAuraPref = GameManager.Instance.Commander.hunterHealPref;
		bloodPref = GameManager.Instance.Commander.hunterBloodPref;
		lichHit = GameManager.Instance.Commander.hunterLichHit;

	}

	public void ChangeInfo(HunterInfo newInfo) {
	
		info = newInfo;
		FindApBars ();
		UpdateApBars ();
		UpdateSpritePos ();
		// Multiplying by 1.0f avoids integer division, so 150 of 200 HP gives 0.75 rather than 0.
		myHealthbar.UpdateHealth (info.currentHp / (info.maxHp * 1.0f));

		// Named hunters (unique == 1) get an animator chosen by hunter name, all others one chosen
		// by weapon name.
		if (newInfo.unique == 1) {
			hunterAnimator.runtimeAnimatorController = GameManager.Instance.Commander.animatorList[info.hunterName];
		} else {
			hunterAnimator.runtimeAnimatorController = GameManager.Instance.Commander.animatorList[info.weapon.weaponName];
		}
	}

	void UpdateSpritePos () {
		
		Vector2 tmp = info.spritePos;
		transform.localPosition = new Vector3 (tmp.x, tmp.y, 0.0f);

	}

	/// <summary>
	/// Hides only the bar at index currentAp, which matches a one-point drop: going from 4 AP to 3
	/// hides Ap3.
	/// </summary>
	void UpdateApBars () {
		
		if (ApBars.Count > info.currentAp) {
			ApBars [info.currentAp].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The first placement costs 2 AP and registers the hunter with the Commander. Each later move
	/// costs 1 AP, frees the old tile and reports the move.
	/// </summary>
	public void PlaceOnTile (BattleTile tile) {

		transform.parent.parent = GameManager.Instance.Commander.huntersParent.transform;

		if (myTile == Vector2.zero) {
			
			myTile = tile.mCords;

			tile.AddHunter (this);
			mySprite.sortingLayerName = "BattleLayer" + ((int)myTile.x).ToString ();

			// The column picks the layer, and the row lowers the order by 10 per step: row 0 gives
			// 131 and row 3 gives 101, so higher rows draw behind lower ones.
			mySprite.sortingOrder = 131 - (int)myTile.y * 10;
			FixDepth ();

			// LoseApOnPlacement returns false only when exactly zero AP is left, which blocks
			// further dragging.
			if (!info.LoseApOnPlacement (2)) noApLeft = true;

			// Two bars are hidden because placement costs two points: going from 4 AP to 2 hides
			// Ap3 and then Ap2.
			if (ApBars.Count > info.currentAp + 1) {
				ApBars [info.currentAp + 1].gameObject.SetActive (false);
			}
			if (ApBars.Count > info.currentAp) {
				ApBars [info.currentAp].gameObject.SetActive (false);
			}

			info.inBattle = true;

			GameManager.Instance.Commander.HunterPlaced (this);
			GameManager.Instance.Dj.HunterNormalVoice (info.voice, false);

		} else {

			GameManager.Instance.Commander.battleTiles[myTile].RemoveHunter ();

			myTile = tile.mCords;

			tile.AddHunter (this);
			mySprite.sortingLayerName = "BattleLayer" + ((int)myTile.x).ToString ();

			mySprite.sortingOrder = 131 - (int)myTile.y * 10;
			FixDepth ();

			if (!info.LoseApOnPlacement (1)) noApLeft = true;

			UpdateApBars ();

			info.inBattle = true;

			GameManager.Instance.Commander.HunterMoved (myTile);
		}

		// The weapon's range is refreshed for the new tile, so later CheckRange and FindEnemies
		// calls use it.
		info.weapon.UpdateRange (myTile);
	}

	/// <summary>
	/// A dead hunter still gets IdleToAttack, but attack stays false, so PlayHitSound stays silent.
	/// ContinueAttacking then takes the death path.
	/// </summary>
	public void CheckRange () {
		if (info != null && info.inBattle) {
			if (info.currentHp <= 0 || dead) {
				hunterAnimator.SetTrigger ("IdleToAttack");
			} else {
				if (info.weapon.CheckRange (myTile)) {
					hunterAnimator.SetTrigger ("IdleToAttack");
					attack = true;
				}
			}
		}
	}

	public void MakeAttack () {
		Attack ();

	}

	/// <summary>
	/// Handgun and machinegun users keep firing at the locked enemy while CheckLockedEnemy accepts
	/// it; otherwise the first enemy found becomes the new lock. All other weapons damage every
	/// enemy FindEnemies returns.
	/// </summary>
	override public void Attack () {
		List<Enemy> tmpEnemies = new List<Enemy>();
		
		if (info.weapon.weaponName == "Handgun" || info.weapon.weaponName == "Machinegun") {

			if (info.weapon.CheckLockedEnemy (lockedEnemy)) {
				tmpEnemies.Add (lockedEnemy);
			} else {
				tmpEnemies = info.weapon.FindEnemies (myTile, transform.position.x);
				
				if (tmpEnemies.Count > 0) lockedEnemy = tmpEnemies [0];
			}


		} else {
			tmpEnemies = info.weapon.FindEnemies (myTile, transform.position.x);
		}

		if (tmpEnemies.Count > 0 && info.currentHp > 0) {
			// Damage is rounded before the boost doubles it: 20.4 rounds to 20, and a boost makes
			// it 40. A hunter at 0 HP deals nothing.
			int tmpDmg = Mathf.RoundToInt (info.weapon.CalculateDamage (info.basicDamage));

			if (boostDamage) tmpDmg *= 2;

			foreach (Enemy tmpEnemy in tmpEnemies) {
				if (tmpEnemy != null) {
					tmpEnemy.TakeDamage (tmpDmg, this);
				}
			}
		}
	}

	/// <summary>
	/// Runs the death sequence if HP is gone; otherwise it returns to idle once no target is in
	/// range.
	/// </summary>
	public void ContinueAttacking () {
		if (info.currentHp <= 0 || dead) {
			attack = false;
			hunterAnimator.SetTrigger ("Death");
			info.dead = true;
			GameManager.Instance.Commander.HunterDied (this);
		} else {
			if (!info.weapon.CheckRange (myTile)) {
				attack = false;
				hunterAnimator.SetTrigger ("AttackToIdle");
			}	
		}
	}

	public void GetExp (int tmpExp) {
		
		// The player's battle bonus is a percentage of the base amount: 50 exp with a bonus of 10
		// gives 50 + 5 = 55, or 110 if boosted. The gain is only stored until WonExpFighting adds
		// it to exp.
		int gain = tmpExp + Mathf.RoundToInt (GameManager.Instance.Player.expBonusInBattle * tmpExp / 100.0f);

		if (info.boostExp) {
			// Doubling applies to this gain only.
			gain *= 2;
		}
		info.expEarned += gain;
	}

	/// <summary>
	/// Hits are ignored once HP is 0. At death only the health bar, AP bars and shadow are hidden;
	/// the Death trigger and the Commander report come from DeadOrAlive or ContinueAttacking.
	/// </summary>
	public void TakeDamage (int tmpDmg, Enemy tmpEnemy) {
		
		if (info.currentHp > 0) {
			info.LoseHp (tmpDmg);

			myHealthbar.UpdateHealth (info.currentHp / (info.maxHp * 1.0f));

			BloodEffect ();

			if (tmpEnemy.info.undeadName == "Lich") {
				LichHitEffect ();
			}

			if (info.currentHp <= 0) {
				dead = true;
				myHealthbar.gameObject.SetActive (false);
				// The parent of Ap0 is the Ap group, so this hides all six bars at once.
				ApBars [0].transform.parent.gameObject.SetActive (false);
				shadow.gameObject.SetActive (false);
			}
		}
	}

	public void DeadOrAlive () {
		
		if (info.currentHp <= 0 || dead) {
			attack = false;
			hunterAnimator.SetTrigger ("Death");
			info.dead = true;
			GameManager.Instance.Commander.HunterDied (this);
		}
	}

	public void HunterKilled () {

		Die ();
	}

	/// <summary>
	/// Destroys the whole container, which takes the health bar, shadow, auras and effects with it.
	/// </summary>
	override public void Die () {
		Destroy (transform.parent.gameObject);
	}

	public void StartDeathFx () {

		GameObject tmpFx = (GameObject)Instantiate (deathFxPref);
		tmpFx.transform.parent = transform.parent;
		tmpFx.transform.localPosition = new Vector3 (0.0f, -0.37f, 0.0f);

		GameManager.Instance.Dj.PlayDeathSound (false);
		GameManager.Instance.Dj.HunterNormalVoice (info.voice, true);
	}

	public bool HunterInBattle () {
		return info.inBattle;
	}

	/// <summary>
	/// Always collects Ap0 to Ap5 and hides those at or above currentAp, so 4 AP shows Ap0 to Ap3.
	/// Each call appends to the list.
	/// </summary>
	void FindApBars () {
		for (int i = 0; i <= 5; i++) {

			SpriteRenderer tmpSprite = transform.parent.FindChild ("Ap").FindChild ("Ap" + i).GetComponent<SpriteRenderer> ();
			ApBars.Add (tmpSprite);

			if (i >= info.currentAp) {
				tmpSprite.gameObject.SetActive (false);
			}
		}

	}

	/// <summary>
	/// The shadow draws one order below the body, the red bar at the body's order, and the green
	/// bar and AP bars one above, all on the body's layer.
	/// </summary>
	void FixDepth () {

		shadow.sortingLayerName = mySprite.sortingLayerName;
		shadow.sortingOrder = mySprite.sortingOrder - 1;

		redHealthBar.sortingOrder = mySprite.sortingOrder;
		redHealthBar.sortingLayerName = mySprite.sortingLayerName;

		greenHealthBar.sortingOrder = redHealthBar.sortingOrder + 1;
		greenHealthBar.sortingLayerName = mySprite.sortingLayerName;

		foreach (SpriteRenderer tmpSprite in ApBars) {
			tmpSprite.sortingLayerName = mySprite.sortingLayerName;
			tmpSprite.sortingOrder = mySprite.sortingOrder + 1;
		}
	}

	public void PlayHitSound () {
		if (attack) {
			GameManager.Instance.Dj.PlayHitSound (info.weapon.weaponName);
		}
	}

	public void BoostLife () {
		GameObject auraFx = (GameObject)Instantiate (healAuraPref);
		auraFx.transform.parent = transform.parent;
		auraFx.transform.localPosition = Vector3.zero;

		// Restores half of max HP by integer division, capped at max: 301 max HP gives 150.
		info.WinHp (info.maxHp / 2);
		myHealthbar.UpdateHealth (info.currentHp / (info.maxHp * 1.0f));
	}

	public void BoostDmg () {
		// Stays set for the rest of this hunter's life; nothing here clears it.
		boostDamage = true;
		redAura.SetActive (true);
	}

	public void BoostExp () {
		info.boostExp = true;
		purpleAura.SetActive (true);
	}

	void BloodEffect () {
		if (GameManager.Instance.Player.showBlood) {
			GameObject bloodImage = (GameObject)Instantiate (bloodPref);
			bloodImage.transform.parent = transform.parent;
			// A random offset scatters the splashes over the figure's body area.
			bloodImage.transform.localPosition = new Vector3 (Random.Range (-0.117f, 0.049f), Random.Range (0.11f, 0.8f), 0.0f);
		}

	}

	void LichHitEffect () {
		GameObject bloodImage = (GameObject)Instantiate (lichHit);
		bloodImage.transform.parent = transform.parent;
		bloodImage.transform.localPosition = new Vector3 (Random.Range (-0.117f, 0.049f), Random.Range (0.11f, 0.8f), 0.0f);
	}


}
