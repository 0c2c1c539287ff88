/*
 * Handles dragging a hunter's container with the mouse and dropping it on a battle tile.
 * HunterPicked starts a drag straight away for a new hunter, and OnMouseDown starts one for a
 * placed hunter that still has AP. Each frame Update raycasts for a tile under the cursor and
 * snaps or moves the container, while the Commander highlights the step and range. On release,
 * Drop checks the same rules again and either calls PlaceOnTile, snaps a placed hunter back, or
 * destroys an unplaced one.
 */
using UnityEngine;

public class HunterContainer : MonoBehaviour {

	public Vector2 myCords;

	private bool picked;
	private bool move;

	private Vector3 originalPos;
	private Vector3 mousePos;

	private Hunter hunterContained;

	private GameObject ap;
	private GameObject healthbar;
	private GameObject shadow;

	void OnMouseDown () {
		// originalPos is saved so an invalid move can snap a placed hunter back.
		if (!hunterContained.noApLeft) {
			picked = true;
			originalPos = transform.position;
		}
	}

	void Update () {
		if (picked) {
			mousePos = Input.mousePosition;

			Collider2D otherCollider = null;
			Ray ray = Camera.main.ScreenPointToRay (mousePos);
			// The raycast only hits colliders on the layers in this mask.
			LayerMask layerMask = 0x100;
			RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 10f, layerMask);
			if (hit.collider != null) {
				otherCollider = hit.collider;
			}
			BattleTile tmpTile = (otherCollider != null) ? otherCollider.gameObject.GetComponent<BattleTile> () : null;

			if (hunterContained.HunterInBattle ()) {
				GameManager.Instance.Commander.HighlightStep (hunterContained.myTile);

				if (tmpTile != null) {
					if (!tmpTile.engaged) {
						// A squared distance of exactly 1 means the tiles differ by one step on a
						// single axis: (2,3) to (3,3) gives 1, while a diagonal gives 2.
						if ((hunterContained.myTile - tmpTile.mCords).sqrMagnitude == 1) {
							Vector3 tmpPos = tmpTile.transform.position;
							tmpPos.z = 0.0f;
							transform.position = tmpPos;
							GameManager.Instance.Commander.HighlightRange (hunterContained, tmpTile);
						} else {
							transform.position = originalPos;
							GameManager.Instance.Commander.UnHighlightRange ();
						}

					} else {
						transform.position = originalPos;
						GameManager.Instance.Commander.UnHighlightRange ();
					}

				} else {
					transform.position = originalPos;
					GameManager.Instance.Commander.UnHighlightRange ();
				}

			} else {
				if (tmpTile != null) {
					if (!tmpTile.engaged) {
						Vector3 tmpPos = tmpTile.transform.position;
						tmpPos.z = 0.0f;
						transform.position = tmpPos;
						GameManager.Instance.Commander.HighlightRange (hunterContained, tmpTile);
					} else {
						// ScreenToWorldPoint needs a distance from the camera; z = 10 places the
						// dragged hunter at that depth.
						mousePos.z = 10.0f;
						transform.position = Camera.main.ScreenToWorldPoint (mousePos);
						GameManager.Instance.Commander.UnHighlightRange ();
					}

				} else {
					mousePos.z = 10.0f;
					transform.position = Camera.main.ScreenToWorldPoint (mousePos);
					GameManager.Instance.Commander.UnHighlightRange ();
				}
			}

			if (Input.GetMouseButtonUp (0)) {
				picked = false;
				Drop ();
			}
		}
	}

	void Drop () {

		GameManager.Instance.Commander.UnHighlightStep ();
		GameManager.Instance.Commander.UnHighlightRange ();

		Collider2D otherCollider = null;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		LayerMask layerMask = 0x100;    
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 10f, layerMask);
		if (hit.collider != null)
		{
			otherCollider = hit.collider;
		}
		BattleTile tmpTile = (otherCollider != null) ? otherCollider.gameObject.GetComponent<BattleTile> () :  null;

		// Nothing is placed while the game is in the ui state.
		if (tmpTile != null && GameManager.Instance.state != enGameState.ui) {
			if (!tmpTile.engaged && !hunterContained.HunterInBattle ()) {
				move = true;

			} else if (!tmpTile.engaged && hunterContained.HunterInBattle()) {

				// The first pass tests x ± 1 and the second y ± 1, the same adjacency rule Update
				// uses with sqrMagnitude.
				int tmpX = 1, tmpY = 0;
				for (int i = 0; i <= 1; i++) {
					if (tmpTile.mCords == new Vector2 (hunterContained.myTile.x + tmpX, hunterContained.myTile.y + tmpY) ||
						tmpTile.mCords == new Vector2 (hunterContained.myTile.x - tmpX, hunterContained.myTile.y - tmpY)) {
						move = true;
						break;
					} else {
						move = false;
						tmpX = 0;
						tmpY = 1;
					}
				}
			} else {
				move = false;
			}

		} else {
			move = false;
		}

		if (!move) {
			// A hunter not yet in battle that is dropped anywhere invalid is discarded; a placed
			// one returns to where it was.
			if (!hunterContained.HunterInBattle ()) {
				Destroy (gameObject);
			} else {
				transform.position = originalPos;
			}
		} else {
			Vector3 tmpPos = tmpTile.transform.position;
			tmpPos.z = 0.0f;
			transform.position = tmpPos;

			// PlaceOnTile does the AP cost, tile bookkeeping and sorting; this method only
			// positions the container.
			hunterContained.PlaceOnTile (tmpTile);
		}
	}

	public void HunterPicked (HunterInfo newInfo) {
		
		hunterContained = transform.FindChild ("Body").GetComponent<Hunter> ();

		// The drag starts without a click, so a newly created container follows the cursor at
		// once.
		picked = true;

		hunterContained.ChangeInfo (newInfo);
	}


}
