/*
 * Registers this object as the instructor's 2D collider object, then disables its collider.
 */
using UnityEngine;

public class IntructorCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GameManager.Instance.OurInstructor.unity2DCollider = this.gameObject;

		collider2D.enabled = false;

	}
}
