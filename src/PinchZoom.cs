using UnityEngine;

/// <summary>
/// Holds pinch speed values; Update does nothing, so they have no effect here.
/// </summary>
public class PinchZoom : MonoBehaviour {
	
	// orthoZoomSpeed aka speed of pinch zooming
	public float perspectiveZoomSpeed 	= 0.5f;
	public float orthoZoomSpeed 		= 0.5f;
	
	// Update is called once per frame
	void Update () 
	{
    }
}
