using UnityEngine;


/// <summary>
/// 
/// Adjusts this camera's viewport rectangle so that it covers the screen area between the topLeft and bottomRight
/// transforms as seen by the source camera (the main camera by default), and scales the orthographic size to match.
/// 
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the rect's bottom edge; a 1000x800
			// screen with topLeft (100,600) and bottomRight (500,200) gives (0.1, 0.25, 0.4, 0.5).
			Rect r = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			// Scales ortho size by the height fraction: fullSize 1, height 0.5 gives 0.5.
			float newSize = fullSize * r.height;

			// Assigns only on change.
			if (r != mCam.rect) mCam.rect = r;
			if (mCam.orthographicSize != newSize) mCam.orthographicSize = newSize;
		}
	}
}
