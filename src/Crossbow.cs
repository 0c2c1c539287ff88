/*
 * Crossbow stats and targeting on the battle grid. UpdateRange caches the tiles three to seven
 * rows ahead in the same column, and CheckRange and FindEnemies read only that cache, so
 * UpdateRange must run after every move before the other two. FindEnemies returns at most one
 * target. CalculateDamage rolls the damage of one hit out of numOfAttacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Crossbow : WeaponInfo
{
	    /// <summary>
	    /// This list is reused by every FindEnemies call; it is cleared rather than replaced, so a
	    /// list returned earlier changes on the next call.
	    /// </summary>
	    List<Enemy> enemiesInRange;
	    List<BattleTile> tilesInRange;
	
		public Crossbow()
		{
			this.weaponName = "Crossbow";
			this.damageFactor = 1.5f;
			this.maxRange = 7;
			this.minRange = 3;
			this.numOfAttacks = 3;
			this.criticalChance = 20;	
			this.enemiesInRange = new List<Enemy>();
			this.tilesInRange = new List<BattleTile>();
		}
		    public override void UpdateRange(Vector2 coordinates)
    	{
        	tilesInRange.Clear ();
        	for (int i = minRange; i <= maxRange; i++) 
        	{
            	// The check keeps rows below 10 and skips coordinates missing from the board
            	// dictionary; tiles enter the cache nearest row first.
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
	        	// This counts any entry, null or not, while FindEnemies skips null entries.
	        	if(tile.enemyOnTile.Count > 0)
	        	{
	        		return true;
	        	}
			}       
        	return false;
    	}
    	public override List<Enemy> FindEnemies(Vector2 coordinates, float positionX)
    	{
		    this.enemiesInRange.Clear();
	        float currentDist = 100;
	        Enemy enemyInRange = null; 
			foreach(BattleTile tile in this.tilesInRange)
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
				// The search stops at the first tile, which is the nearest row, that held a
				// non-null enemy; within it the enemy closest in x to positionX wins, and a
				// distance of 100 or more is never picked.
				if( enemyInRange != null)
				{
					this.enemiesInRange.Add(enemyInRange);
					return this.enemiesInRange;
				}
			}
	        return this.enemiesInRange;
    	}    
    	public override float CalculateDamage(Vector2 basicDamage)
   		 {
        	// Integer Random.Range excludes its max, hence the +1. For example, basicDamage
        	// (10,20) rolls 10..20, and a roll of 14 gives 14*1.5/3 = 7.
        	float calculatedDamage = Random.Range((int)basicDamage.x, ((int)basicDamage.y + 1)) * this.damageFactor / ((float) numOfAttacks);
        	// Range(0,101) yields 0..100, so a total of 20 succeeds on 20 of 101 rolls; a crit
        	// doubles 7 to 14.
        	if(Random.Range(0,101) < this.criticalChance + GameManager.Instance.Player.bonusCrit)
        	{
            	calculatedDamage *= 2.0f;
        	}
        	return calculatedDamage;
    	}
}
