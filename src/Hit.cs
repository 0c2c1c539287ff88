/*
 * Shows a hit effect over a miniature: it takes the miniature's sorting layer at two orders above,
 * fires a Shotgun or Sniper animation trigger, and DestroyMe removes it.
 */
using UnityEngine;

public class Hit : MonoBehaviour {

	private SpriteRenderer hitSprite;

	private Animator hitAnimator;

	public void DestroyMe () {
		Destroy (gameObject);
	}

	public void InitializeHit (SpriteRenderer miniatureSprite, string weaponHit) {
		hitSprite = GetComponent<SpriteRenderer> ();

		hitAnimator = GetComponent<Animator> ();

		if (weaponHit == "Shotgun" || weaponHit == "Sniper") {
			hitAnimator.SetTrigger (weaponHit);
		}

		hitSprite.sortingLayerName = miniatureSprite.sortingLayerName;

		hitSprite.sortingOrder = miniatureSprite.sortingOrder + 2;
	}


}
