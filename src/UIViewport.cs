using UnityEngine;

/// <summary>
/// Viewport camera helps scale and move a camera an orthographic camera used by the UI system.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so br.y is the lower edge. On 1000x800 with tl (100,600) and
			// br (500,200), the rect is (0.1, 0.25, 0.4, 0.5).
			Rect cameraRect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			
			// Size scales with the rect's share of screen height, keeping world units per pixel
			// fixed.
			float screenSize = fullSize * cameraRect.height;
			
			// Only change the Camera if necessary. Setting Camera.rect and Camera.orthoSize is expensive.
			if (cameraRect != mCam.rect)
				mCam.rect = cameraRect;
			
			if (mCam.orthographicSize != screenSize)
				mCam.orthographicSize = screenSize;
		}
	}
}
