/*
 * Holds one hunter's stats and roster state, with plain data and no scene objects. The
 * constructors give default stats, with fixed overrides for two named hunters, and the level
 * constructor converts a level into exp and runs LevelUp. InitializeHunter fills every field from
 * stored values. Heal, Train and Rest each count one step of a timed activity through onVocation
 * and pay out on the final step. Exp earned in battle or training reaches exp.x and then LevelUp.
 */
using UnityEngine;

public class HunterInfo {

	public string hunterName;

	public int maxAp;
	public int currentAp;

	public int maxHp;
	public int currentHp;

	public int level;

	public enStatus status = enStatus.Available;

	public WeaponInfo weapon;

	public Vector2 basicDamage;

	/// <summary>
	/// x holds the current exp, y the exp needed for the next level, which is level * 100.
	/// </summary>
	public Vector2 exp;

	public int expEarned;

	public int voice;

	/// <summary>
	/// x counts the steps done and y the steps required for the current activity.
	/// </summary>
	public Vector2 onVocation;

	/// <summary>
	/// Holds HP for healing or exp for training; the activity pays it out and clears it.
	/// </summary>
	public int reward;

	public Vector2 spritePos;

	public bool inBattle;

	public bool boostExp;

	public bool dead;

	public int unique;

	public HunterInfo () {}

	public HunterInfo (string tmpName) {
		maxHp = 200;
		currentHp = 200;

		maxAp = 4;
		currentAp = 4;

		level = 1;

		exp = new Vector2 (0, 100);

		status = enStatus.Available;

		basicDamage = new Vector2 (18, 22);

		hunterName = tmpName;

		weapon = new Handgun ();
		spritePos = new Vector2 (-0.39f, -0.595f);
		unique = 0;

		// The integer Random.Range excludes its upper bound, so this gives 0 to 5. The named
		// hunters use 6 and 7.
		voice = Random.Range (0, 6);

		if (tmpName == "Dylan") {
			maxHp = 300;
			currentHp = 300;

			maxAp = 6;
			currentAp = 6;

			basicDamage = new Vector2 (27, 33);

			hunterName = tmpName;

			weapon = new Crossbow ();
			spritePos = new Vector2 (-0.30f, -0.56f);

			voice = 6;
			unique = 1;
		}

		if (tmpName == "Razor") {
			maxHp = 300;
			currentHp = 300;

			maxAp = 6;
			currentAp = 6;

			basicDamage = new Vector2 (27, 33);

			hunterName = tmpName;

			weapon = new Katana ();
			spritePos = new Vector2 (-0.92f, -0.49f);

			voice = 7;
			unique = 1;
		}
	}

	public HunterInfo (string tmpName, int tmpLevel) { 

		maxHp = 200;
		currentHp = 200;

		maxAp = 4;
		currentAp = 4;

		basicDamage = new Vector2 (18, 22);
		hunterName = tmpName;

		weapon = new Handgun ();
		spritePos = new Vector2 (-0.39f, -0.595f);
		unique = 0;

		voice = Random.Range (0, 5);

		if (tmpName == "Dylan") {
			maxHp = 300;
			currentHp = 300;

			maxAp = 6;
			currentAp = 6;

			basicDamage = new Vector2 (27, 33);

			hunterName = tmpName;

			weapon = new Crossbow ();
			spritePos = new Vector2 (-0.30f, -0.56f);

			voice = 6;
			unique = 1;
		}

		if (tmpName == "Razor") {
			maxHp = 300;
			currentHp = 300;

			maxAp = 6;
			currentAp = 6;

			basicDamage = new Vector2 (27, 33);

			hunterName = tmpName;

			weapon = new Katana ();
			spritePos = new Vector2 (-0.92f, -0.49f);

			voice = 7;
			unique = 1;
		}

		level = 1;

		int tmp = 0;
		// Sums 100 * i for i up to tmpLevel: a tmpLevel of 3 gives 600. LevelUp from level 1 then
		// spends 100, 200 and 300, ending at level 4 with 0 exp.
		for (int i = 0; i <= tmpLevel; i++) {
			tmp = tmp + i * 100;
		}

		exp = new Vector2 (tmp, 100);

		status = enStatus.Available;

		LevelUp ();
	}

	public void InitializeHunter (string hName, int hApMax, int hApCur, int hHpMax, int hHpCur, int hLevel, string hweapon, int hExp, 
		Vector2 hBasicDmg, string hStatus, Vector2 hOnVocation, int hReward, int hUnique, int hvoice) {

		hunterName = hName;

		maxAp = hApMax;
		currentAp = hApCur;
		maxHp = hHpMax;
		currentHp = hHpCur;

		basicDamage = hBasicDmg;

		onVocation = hOnVocation;

		this.ChangeWeapon (hweapon);

		level = hLevel;
		// Uses the same exp requirement rule as LevelUp, level * 100.
		exp = new Vector2 (hExp, level * 100);

		reward = hReward;

		unique = hUnique;
		voice = hvoice;

		// A status string that matches none of these leaves status as it was.
		if (hStatus == "Available") {
			status = enStatus.Available;
		} else if (hStatus == "Resting") {
			status = enStatus.Resting;
		} else if (hStatus == "Healing") {
			status = enStatus.Healing;
		} else if (hStatus == "Training") {
			status = enStatus.Training;
		}
	}

	/// <summary>
	/// Returns the reward as a float on the final step and 0 otherwise. The heal is capped at
	/// maxHp, and onVocation resets to zero.
	/// </summary>
	public float Heal () {

		onVocation.x++;

		if (onVocation.x == onVocation.y) {
			currentHp = currentHp + reward;
			if (currentHp > maxHp) currentHp = maxHp;

			status = enStatus.Available;

			onVocation = Vector2.zero;

			float tmpTime = reward;
			reward = 0;

			return tmpTime;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// True when healing this amount would go past maxHp.
	/// </summary>
	public bool CheckHealDays (int healPoints) {

		if (currentHp + healPoints > maxHp) {
			return true;
		} else {
			return false;
		}
	}

	public float Train () {
		onVocation.x++;

		if (onVocation.x == onVocation.y) {
			// The reward is read before WonExpTraining sets it to zero, so the caller still gets
			// the amount.
			float tmpTime = reward;

			WonExpTraining ();

			status = enStatus.Available;
			onVocation = Vector2.zero;

			return tmpTime;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// On the final step it returns the AP restored: 2 of 6 gives 4.
	/// </summary>
	public int Rest () {
		onVocation.x++;

		if (onVocation.x == onVocation.y) {
			int tmpApLeft = maxAp - currentAp;

			currentAp = maxAp;

			status = enStatus.Available;

			return tmpApLeft;
		} else {
			return 0;
		}
	}

	public bool MaxHp () {
		if (currentHp == maxHp) {
			return true;
		} else { 
			return false;
		}
	}

	public bool MaxAp () {
		if (currentAp == maxAp) {
			return true;
		} else {
			return false;
		}
	}

	public bool LoseApOnPlacement (int apToLose) {
		
		currentAp -= apToLose;

		// Only exactly zero returns false; a result below zero still returns true.
		if (currentAp == 0) {
			return false;
		} else {
			return true;
		}
	}

	public void LoseHp (int dmg) {
		
		if (currentHp - dmg <= 0) {
			currentHp = 0;
		} else {
			currentHp -= dmg;	
		}
	}

	public void WinHp (int boost) {

		if (currentHp + boost > maxHp) {
			currentHp = maxHp;
		} else {
			currentHp += boost;	
		}
	}

	/// <summary>
	/// Loops so that one large gain can raise several levels: exp (250,100) at level 1 becomes
	/// (150,200) at level 2. Random.Range(0,101) gives 0 to 100, so the common branch takes 90 of
	/// 101 values.
	/// </summary>
	public void LevelUp () {
		
		while (exp.x >= exp.y) {

			exp.x = exp.x - exp.y;

			level++;

			exp.y = level * 100;

			if (Random.Range (0, 101) < 90) {

				int tmpHp = 0;
				int tmpDmg = 0;
				if (hunterName == "Dylan") {
					tmpHp = Random.Range (25, 35);
					tmpDmg = Random.Range (2, 4);
				} else {
					tmpHp = Random.Range (15, 26);
					tmpDmg = Random.Range (1, 4);
				}

				maxHp += tmpHp;
				currentHp += tmpHp;

				maxAp += 1;
				currentAp += 1;

				basicDamage.x += tmpDmg;
				basicDamage.y += tmpDmg;
			} else {
				int tmpHp =  0;
				// Only the rare branch gives Razor the same bonus as Dylan; in the common branch
				// only Dylan differs.
				if (hunterName == "Dylan" || hunterName == "Razor") {
					tmpHp = Random.Range (36, 40);
					basicDamage.x += 6;
					basicDamage.y += 6;
				}else {
					tmpHp = Random.Range (26, 31);
					basicDamage.x += 4;
					basicDamage.y += 4;
				}

				maxHp += tmpHp;
				currentHp += tmpHp;

				maxAp += 2;
				currentAp += 2;
			}
		}
	}

	/// <summary>
	/// Moves the pending battle exp into exp, clears the exp boost, and returns the amount added.
	/// </summary>
	public int WonExpFighting () {
		int tmpExp = expEarned;
		boostExp = false;
		exp.x += tmpExp;
		expEarned = 0;

		LevelUp ();

		return tmpExp;
	}

	void WonExpTraining () {

		exp.x += reward;
		reward = 0;

		LevelUp ();
	}

	/// <summary>
	/// An unknown name leaves weapon and spritePos unchanged; "Razor" maps to the Katana.
	/// </summary>
	public void ChangeWeapon (string hunterType) {
		if (hunterType == "Shotgun") {
			weapon = new Shotgun ();
			spritePos = new Vector2 (-0.43f, -0.515f);
		} else if (hunterType == "Handgun") {
			weapon = new Handgun ();
			spritePos = new Vector2 (-0.39f, -0.595f);
		} else if (hunterType == "Sword") {
			weapon = new Sword ();
			spritePos = new Vector2 (-1.195f, -0.594f);
		} else if (hunterType == "Machinegun") {
			weapon = new Machinegun ();
			spritePos = new Vector2 (-0.66f, -0.499f);
		} else if (hunterType == "Sniper") {
			weapon = new Sniper ();
			spritePos = new Vector2 (-0.49f, -0.531f);
		} else if (hunterType == "Crossbow") {
			weapon = new Crossbow ();
			spritePos = new Vector2 (-0.3f, -0.5f);
		} else if (hunterType == "Razor") {
			weapon = new Katana ();
			spritePos = new Vector2 (-0.92f, -0.49f);
		}
	}

}
