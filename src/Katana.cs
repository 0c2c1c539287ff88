/*
 * Katana stats and melee targeting, with the weapon named "Razor". UpdateRange caches only the
 * tile one row ahead in the same column. CheckRange and FindEnemies read that cache, and
 * FindEnemies returns every enemy on it rather than one target. CalculateDamage splits a large
 * damage factor across nine hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class Katana : WeaponInfo
{
    List<Enemy> enemiesInRange;

    List<BattleTile> tilesInRange;

    public Katana()
    {
        this.weaponName = "Razor";
        this.damageFactor = 4.5f;
        this.maxRange = 1;
        this.minRange = 1;
        this.numOfAttacks = 9;
        this.criticalChance = 10;

        this.enemiesInRange = new List<Enemy>();
        this.tilesInRange = new List<BattleTile>();
    }


    public override void UpdateRange(Vector2 coordinates)
    {
        tilesInRange.Clear ();
        for (int i = minRange; i <= maxRange; i++) 
        {
            // With min and max range both 1, this adds at most the single tile at y+1, and only
            // when y+1 < 10 and the board has that key.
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
        // A new list is built on each call, so a list returned earlier keeps its contents.
        this.enemiesInRange = new List<Enemy>();
		foreach(BattleTile tile in this.tilesInRange)
		{
			if(tile.enemyOnTile.Count > 0)
			{
				// The whole tile list is copied, including any null entries.
				this.enemiesInRange.AddRange(tile.enemyOnTile);
			}
		}
        return this.enemiesInRange;
    }    
    public override float CalculateDamage(Vector2 basicDamage)
    {
        // For example, a roll of 12 gives 12*4.5/9 = 6 per hit, and a crit makes it 12.
        float calculatedDamage = Random.Range((int)basicDamage.x, ((int)basicDamage.y + 1)) * this.damageFactor / ((float) numOfAttacks);
        if(Random.Range(0,101) < this.criticalChance + GameManager.Instance.Player.bonusCrit)
        {
            calculatedDamage *= 2.0f;
        }
        return calculatedDamage;
    }
}
