/*
 * Shotgun stats and spread targeting. UpdateRange caches the tiles one and two rows ahead plus the
 * two diagonal tiles two rows ahead. CheckRange and FindEnemies then work from that cache, and
 * FindEnemies returns every enemy on those tiles rather than one target. CalculateDamage splits a
 * roll across two hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shotgun : WeaponInfo
{
    List<Enemy> enemiesInRange;
    List<BattleTile> tilesInRange;

    public Shotgun()
    {
        this.weaponName = "Shotgun";
        this.damageFactor = 1.5f;
        this.maxRange = 2;
        this.minRange = 1;
        this.numOfAttacks = 2;
        this.criticalChance = 15;

        this.enemiesInRange = new List<Enemy>();
        this.tilesInRange = new List<BattleTile>();

    }


    public override void UpdateRange(Vector2 coordinates) 
    {
        tilesInRange.Clear ();
        for (int i = minRange; i <= maxRange; i++) 
        {
            // This first pass covers the straight column at y+1 and y+2, skipping rows at or past
            // 10 and keys missing from battleTiles.
            if (coordinates.y + i < 10 && GameManager.Instance.Commander.battleTiles.ContainsKey(new Vector2(coordinates.x, coordinates.y + i))) 
            {
                tilesInRange.Add(GameManager.Instance.Commander.battleTiles[new Vector2(coordinates.x, coordinates.y + i)]);
            }        
        }

        // The diagonal pass shares the row bound. From (3,4) the cache becomes (3,5), (3,6),
        // (2,6), (4,6), provided each exists on the board.
        if(coordinates.y + 2 < 10)
        {
            // Stepping by 2 from -1 visits only -1 and +1, so the centre column is not added
            // twice.
            for (int i = -1; i <= 1; i += 2)
            {
                 if(GameManager.Instance.Commander.battleTiles.ContainsKey(new Vector2(coordinates.x + i, coordinates.y + 2))) 
                 {
                    tilesInRange.Add(GameManager.Instance.Commander.battleTiles[new Vector2(coordinates.x + i, coordinates.y + 2)]);
                 }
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
        // Each call builds a fresh list, copying all entries of every occupied cached tile,
        // including any null entries.
        this.enemiesInRange = new List<Enemy>();
		foreach(BattleTile tile in this.tilesInRange)
		{
			if(tile.enemyOnTile.Count > 0)
			{
				this.enemiesInRange.AddRange(tile.enemyOnTile);
			}
		}
        return this.enemiesInRange;
    }    
    public override float CalculateDamage(Vector2 basicDamage)
    {
        // For example, a roll of 10 gives 10*1.5/2 = 7.5, which a crit makes 15.
        float calculatedDamage = Random.Range((int)basicDamage.x, ((int)basicDamage.y + 1)) * this.damageFactor / ((float) numOfAttacks);
        if(Random.Range(0,101) < this.criticalChance + GameManager.Instance.Player.bonusCrit)
        {
            calculatedDamage *= 2.0f;
        }
        return calculatedDamage;
    }
}
