/*
 * Base type whose Attack and Die are empty virtuals for subclasses to override.
 */
using UnityEngine;

public class Creature : MonoBehaviour {

	public virtual void Attack ()
	{}
	
	public virtual void Die ()
	{}
	
}
