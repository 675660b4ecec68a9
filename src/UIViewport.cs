using UnityEngine;

/// <summary>
/// Viewport camera controller. Will automatically adjust the camera's viewport rectangle to always be of specified size in virtual pixels.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera will determine the final aspect ratio to use.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// If your target is specified, the viewport rect will be calculated so that this target is always visible, given the size of the visible area defined earlier.
	/// </summary>

	public Transform topLeft, bottomRight;

	/// <summary>
	/// How tall will the camera be, no matter what its aspect ratio is, in world space units.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	// Use this for initialization
	void Start ()
	{
		mCam = camera;

		// With no source camera set, the main camera at start is used.
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	// LateUpdate is called once per frame
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Top-left position of the source camera in pixels
			Vector3 pos0 = sourceCamera.WorldToScreenPoint(topLeft.position);

			// Bottom-right position of the source camera in pixels
			Vector3 pos1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right marker gives the lower edge. Example: a
			// 1000x500 screen with markers at (100,400) and (300,100) gives the rect (0.1, 0.2,
			// 0.2, 0.6).
			Rect rect = new Rect(pos0.x / Screen.width, pos1.y / Screen.height,
				(pos1.x - pos0.x) / Screen.width, (pos0.y - pos1.y) / Screen.height);

			// The ortho size follows the rect height: fullSize 1 and height 0.6 give 0.6.
			float size = fullSize * rect.height;

			// Values are assigned only when they differ from the current ones.
			if (rect != mCam.rect)
				mCam.rect = rect;

			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
