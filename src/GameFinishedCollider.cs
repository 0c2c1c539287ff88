/*
 * Game-over button: Start places it at the screen bottom with its label drawn above. A mouse press
 * swaps in the pressed sprite and notifies the GUI manager.
 */
using UnityEngine;

public class GameFinishedCollider : MonoBehaviour {

	public Sprite pressedSprite;
	SpriteRenderer mySpriteRenderer;

	Transform myLabel;

	void Start()
	{
		myLabel = transform.FindChild("Label");
		myLabel.renderer.sortingLayerName = "Second";
		myLabel.renderer.sortingOrder = 2;

		Vector3 tmpVector = transform.position;
		// Takes only y from a screen point half a screen height below the bottom edge.
		tmpVector.y = Camera.main.ScreenToWorldPoint(new Vector3(0, -Screen.height/2, 0)).y;
		transform.position = tmpVector;

		tmpVector = transform.localPosition;
		// Then lifts it 0.24 local units.
		tmpVector.y = transform.localPosition.y + 6 * .04f;
		transform.localPosition = tmpVector;
	}

	void OnMouseDown()
	{
		GetComponent<SpriteRenderer>().sprite = pressedSprite;
		GameManager.Instance.GuiMan.GameOverButtonCLicked();
	}
}
