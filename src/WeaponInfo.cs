/*
 * Base weapon type holding shared stats, with virtual defaults that do nothing or return false,
 * null or 0. Subclasses override them.
 */
using UnityEngine;
using System.Collections.Generic;


public class WeaponInfo
{

    public string weaponName;
    public int numOfAttacks;
    public int maxRange;
    public int minRange;
    public int criticalChance;
    public float damageFactor;
   
    public WeaponInfo(){}
    
    public virtual void UpdateRange(Vector2 coordinates){}
    public virtual bool CheckRange(Vector2 coords)
    {
        return false;
    }
    public virtual bool CheckLockedEnemy(Enemy locked)
    {
        return false;
    }
    public virtual List<Enemy> FindEnemies(Vector2 coords, float positionX)
    {
        // Subclasses that do not override this return null, not an empty list.
        return null;
    }
    public virtual float CalculateDamage(Vector2 basicDamage)
    {
        return 0.0f;
    }
}
