/*
 * Sniper stats and targeting. UpdateRange caches the tiles three to seven rows ahead in the same
 * column, and CheckRange and FindEnemies read that cache. FindEnemies returns every enemy on all
 * of those tiles. CalculateDamage is a single hit because numOfAttacks is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sniper : WeaponInfo
{
    List<Enemy> enemiesInRange;
    List<BattleTile> tilesInRange;
    public Sniper()
    {
        this.weaponName = "Sniper";
        this.damageFactor = 0.9f;
        this.maxRange = 7;
        this.minRange = 3;
        this.numOfAttacks = 1;
        this.criticalChance = 20;

        this.enemiesInRange = new List<Enemy>();
        this.tilesInRange = new List<BattleTile>();
    }
    public override void UpdateRange(Vector2 coordinates)
    {
        tilesInRange.Clear ();
        for (int i = minRange; i <= maxRange; i++) 
        {
            // Rows at y+3 to y+7 are kept only while below 10, so from row 5 only rows 8 and 9 can
            // enter.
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
    public override List<Enemy> FindEnemies(Vector2 coordinates, float positionX)
    {
        // A fresh list is allocated per call, so lists returned earlier are not changed by later
        // calls.
        this.enemiesInRange = new List<Enemy>();
		foreach(BattleTile tile in this.tilesInRange)
		{
			if(tile.enemyOnTile.Count > 0)
			{
				// All entries of each occupied tile are appended, nearest row first, including any
				// null entries.
				this.enemiesInRange.AddRange(tile.enemyOnTile);
			}
		}
        return this.enemiesInRange;
    }    
    public override float CalculateDamage(Vector2 basicDamage)
    {
        // Dividing by 1 leaves the roll whole. For example, a roll of 15 gives 15*0.9 = 13.5, and
        // a crit makes it 27.
        float calculatedDamage = Random.Range((int)basicDamage.x, ((int)basicDamage.y + 1)) * this.damageFactor / ((float) numOfAttacks);
        if(Random.Range(0,101) < this.criticalChance + GameManager.Instance.Player.bonusCrit)
        {
            calculatedDamage *= 2.0f;
        }
        return calculatedDamage;
    }
}
