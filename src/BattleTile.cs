/*
 * Tracks what occupies one battle-field tile and draws its highlight. The tile holds at most one
 * hunter in hunterOnTile and any number of enemies in a list. engaged is set when anything is
 * added and cleared when the hunter leaves or the last enemy is removed. Placing a hunter turns
 * the tile's 2D collider off, and removing the hunter turns it back on. A single SpriteRenderer
 * shows either the range sprite or the step sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleTile : MonoBehaviour {
	public Vector2 mCords;
	public Hunter hunterOnTile;
	public List<Enemy> enemyOnTile;
	
	public bool engaged;
	 
	SpriteRenderer highlight;
	public Sprite step;
	public Sprite range;
	
	// Use this for initialization
	void Start () {
		engaged = false;
		hunterOnTile = null;
		enemyOnTile = new List<Enemy>();
		highlight = GetComponent<SpriteRenderer>();
		highlight.enabled = false;
	}
	
	public void AddHunter ( Hunter tmpHunter)
	{
		hunterOnTile = tmpHunter;
		engaged = true;
		collider2D.enabled= false;
	}
	
	public void RemoveHunter ()
	{
		hunterOnTile = null;
		engaged = false;
		collider2D.enabled= true;
	}
	
	public void HunterDied()
	{
		hunterOnTile = null;
		engaged = false;
		collider2D.enabled= true;
	}
	
	public void AddEnemy (Enemy tmpEnemy)
	{
		enemyOnTile.Add(tmpEnemy);
		engaged = true;
	}
	
	public void RemoveEnemy (Enemy tmpEnemy)
	{
		// engaged only falls once the list is empty, so removing one of several enemies leaves the
		// tile engaged.
		enemyOnTile.Remove(tmpEnemy);
		if (enemyOnTile.Count == 0)
		{
			engaged = false;
		}
	}
	
	public void RemoveDeadEnemy (Enemy tmpEnemy)
	{
		if (enemyOnTile.Contains(tmpEnemy))
		{
			enemyOnTile.Remove(tmpEnemy);
		}
		if (enemyOnTile.Count == 0)
		{
			engaged = false;
		}
	}
	
	/// <summary>
	/// Full reset; anything still on the tile is dropped after a log line. Columns 10 to 13 keep their
	/// collider off, as CreateGrid leaves them.
	/// </summary>
	public void ClearTile()
	{
		if (enemyOnTile.Count > 0) Debug.Log("this could be bug");
		if (engaged == true && hunterOnTile == null) Debug.Log("this could be bug");
		enemyOnTile.Clear();
		hunterOnTile = null;
		engaged = false;
		collider2D.enabled = mCords.y < 10;
	}
		
	
	/// <summary>
	/// Highlight and step-light share one renderer, so either unlight call hides it whichever
	/// sprite is set.
	/// </summary>
	public void HighlightTile()
	{
		highlight.sprite = range;
		highlight.enabled = true;
	}
	
	public void UnHighlightTile()
	{
		highlight.enabled = false;
	}
	
	public void SteplightTile()
	{
		highlight.sprite = step;
		highlight.enabled = true;
	}
	
	public void UnSteplightTile()
	{
		highlight.enabled = false;
	}

}
