/*
 * Handgun stats and targeting. UpdateRange caches up to four tiles, one to four rows ahead in the
 * same column. CheckRange, CheckLockedEnemy and FindEnemies all read that cache, so it must be
 * refreshed after each move. FindEnemies picks a single nearest target, and CheckLockedEnemy
 * checks whether a kept target still stands on the closest tile. CalculateDamage gives the damage
 * of one of four hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class Handgun : WeaponInfo
{
	/// <summary>
	/// This list is cleared and returned again on each FindEnemies call, so callers share one
	/// instance.
	/// </summary>
	List<Enemy> enemiesInRange;
    List<BattleTile> tilesInRange;

    private int tempAttack;

	public Handgun()
	{
		this.weaponName = "Handgun";
		this.maxRange = 4;
		this.minRange = 1;
		this.numOfAttacks = 4;
		this.damageFactor = 1;
		this.criticalChance = 10;
		this.enemiesInRange = new List<Enemy>();
		this.tilesInRange = new List<BattleTile>();
	}

	public override void UpdateRange(Vector2 coordinates)
    {
        tilesInRange.Clear ();
        for (int i = minRange; i <= maxRange; i++) 
        {
            // Rows at or past 10 and coordinates missing from the board are skipped, which leaves
            // the cache in order of nearest row first.
            if (coordinates.y + i < 10 && GameManager.Instance.Commander.battleTiles.ContainsKey(new Vector2(coordinates.x, coordinates.y + i)))
            {
                tilesInRange.Add(GameManager.Instance.Commander.battleTiles[new Vector2(coordinates.x, coordinates.y + i)]);
            }
        }
    }    
    public override bool CheckRange(Vector2 coordinates)
    {    
        foreach(BattleTile tile in tilesInRange)
        {
        	if(tile.enemyOnTile.Count > 0)
        	{
        		return true;
        	}
		}       
        return false;
    }
	/// <summary>
	/// Only the first cached tile is searched, so UpdateRange must have found at least one tile.
	/// The match is by reference on the locked enemy.
	/// </summary>
	public override bool CheckLockedEnemy(Enemy locked)
    {
        if(locked != null)
        {
            foreach(Enemy enemy in tilesInRange[0].enemyOnTile)
            {
                if(enemy == locked)
                {
                    return true;
                }
            }
        }
        return false;
    }


    public override List<Enemy> FindEnemies(Vector2 coordinates, float positionX)
    {
        enemiesInRange.Clear();
        // This starting value is the cap: an enemy 100 or more units away in x is never selected.
        float currentDist = 100;
        Enemy enemyInRange = null;
		foreach(BattleTile tile in tilesInRange)
		{
			foreach(Enemy enemy in tile.enemyOnTile)
			{
				if(enemy != null)
				{
					float playerPosition = positionX;
		     		float distanceDiff = playerPosition - enemy.transform.position.x;
		      		if(distanceDiff < 0)
		     		{
		     			distanceDiff *= -1;
		      		}

		    		if(distanceDiff < currentDist)
		     		{
		        		currentDist = distanceDiff;
				        enemyInRange = enemy;
		    		}
				}
			}
			// The search returns after the first tile holding a non-null enemy, so a nearer row
			// always beats a closer x in a farther row.
			if(enemyInRange != null)
			{
				enemiesInRange.Add(enemyInRange);
				return enemiesInRange;
			}
		}
        return enemiesInRange;
    }    
    public override float CalculateDamage(Vector2 basicDamage)
    {
        // A factor of 1 over four attacks means a roll of 8 gives 8*1/4 = 2 per hit.
        float calculatedDamage = Random.Range((int)basicDamage.x, ((int)basicDamage.y + 1)) * this.damageFactor / ((float) numOfAttacks);
        // Range(0,101) gives 0..100; a base of 10 plus bonusCrit succeeds on that many of 101
        // values, and a crit doubles 2 to 4.
        if(Random.Range(0,101) < this.criticalChance + GameManager.Instance.Player.bonusCrit)
        {
            calculatedDamage *= 2.0f;
        }
        return calculatedDamage;
    }



	
}
