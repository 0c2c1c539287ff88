/*
 * Plays its Animator at speed 1.33 and destroys its own GameObject when DestroySelf is called.
 */
using UnityEngine;

public class DylanHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		GetComponent<Animator>().speed = 1.33f;
	}
	
	public void DestroySelf()
	{
		Destroy(this.gameObject);
	}
}
