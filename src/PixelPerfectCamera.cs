/*
 * Sizes an orthographic camera from the screen at 100 pixels per world unit, and on the object
 * named ZoomCamera handles pinch and scroll-wheel zoom. Awake sets the size limits and calls
 * FixCameraSize, which stores the base size in orthoSize; the zoom camera starts at twice that
 * size. Every zoom step clamps between orthoSize and 2*orthoSize. DivOfSizes reports the zoom as
 * newZoomSize/orthoSize, which CamController uses to scale drags. The F and S keys set the time
 * scale to 2 and 1.
 */
using UnityEngine;

// Ortho camera must have world space
public class PixelPerfectCamera : MonoBehaviour {
	
	float height;
	float width;
	float minHeight;
	float minWidth;
	float maxWidth;
	float maxHeight;
	float orthoSize;
	float orthoZoomSpeed;
	float newZoomSize = 0;
	bool cameraSizeFixed;
	public bool zoomIn;
	public int fullScreen;
	
	void Awake () 
	{
		minHeight = 640;
		minWidth = 960;
		
		maxWidth = 1140;
		maxHeight = 720;
		
		orthoZoomSpeed = 0.05f;
		FixCameraSize();
		
		if (name == "ZoomCamera")
		{
			GameManager.Instance.zoomCamera = this;
			// Read after FixCameraSize has doubled the size, so DivOfSizes starts at 2; on other
			// cameras newZoomSize stays 0.
			newZoomSize = camera.orthographicSize;
		}
		fullScreen = PlayerPrefs.GetInt("fullScreen");
	}	
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			Time.timeScale = (2);
		}
		else if (Input.GetKeyDown(KeyCode.S))
		{
			Time.timeScale = (1);
		}
				
		if (name == "ZoomCamera")
		{
			if (Input.touchCount == 2 && GameManager.Instance.state == enGameState.map)
			{
				zoomIn = true;
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne= Input.GetTouch(1);
				
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
				
				// The difference is positive when the fingers move together, which enlarges the
				// size; at speed 0.05, fingers moving 20 pixels closer add 1 unit.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
				
				newZoomSize = camera.orthographicSize + deltaMagnitudeDiff*orthoZoomSpeed;
				if (newZoomSize > 2*orthoSize) newZoomSize = 2*orthoSize;
				else if (newZoomSize < (orthoSize )) newZoomSize = orthoSize;
				
				camera.orthographicSize = newZoomSize;
			}
			
			else if (Input.touchCount == 0 && zoomIn)
			{	
				zoomIn = false;
			}
			
			
		
		// Scrolling down grows the size by 10*deltaTime, about 0.167 at 60 fps, and scrolling up
		// shrinks it by the same amount; both are ignored outside map state or while
		// overHunterList is set.
		if ((Input.GetAxis("Mouse ScrollWheel") < 0) && GameManager.Instance.state == enGameState.map && !GameManager.Instance.overHunterList)
		{	
			float cameraZoom = (10)*Time.deltaTime;
			newZoomSize = camera.orthographicSize + cameraZoom;
			
			if (newZoomSize > 2*orthoSize) newZoomSize = 2*orthoSize;
			else if (newZoomSize < orthoSize) newZoomSize = orthoSize;
			
			camera.orthographicSize = newZoomSize;
		}
        else if((Input.GetAxis("Mouse ScrollWheel") > 0) && GameManager.Instance.state == enGameState.map && !GameManager.Instance.overHunterList) // back
        { 
            float cameraZoom = (10)*Time.deltaTime;
			newZoomSize = camera.orthographicSize - cameraZoom;
			if (newZoomSize > 2*orthoSize) newZoomSize = 2*orthoSize;
			else if (newZoomSize < orthoSize) newZoomSize = orthoSize;
			camera.orthographicSize = newZoomSize;
		}
		}
	}
	
	void FixCameraSize ()
	{
		height = Screen.height;
		width = Screen.width;
		// Only screens at least 640 high or 960 wide are resized; smaller ones keep the camera's
		// preset size.
		if (height >= minHeight || width >= minWidth)
		{

			// Up to a 1.5 aspect, the height is capped at 720, so 1024x768 gives size 3.6. Wider
			// screens cap the width at 1140 instead, so 1920x1080 gives a height of about 641 and
			// a size of about 3.21.
			if (camera.aspect <= minWidth/minHeight + 0.001)
			{
				if (height > maxHeight) height = maxHeight;
				camera.orthographicSize = height/200 ; 
			}
			else 
			{
				if (width > maxWidth) width = maxWidth;
				height = width/camera.aspect;
				camera.orthographicSize = height/200 ; 
			}
		}
		
		 orthoSize = camera.orthographicSize;
		if (name == "ZoomCamera")
		{
			camera.orthographicSize = 2*orthoSize;
		}
	}
	
	public float DivOfSizes ()
	{
		// Gives 2 when fully zoomed out and 1 at the closest zoom.
		float div = newZoomSize/orthoSize;
		return div;
	}
}
