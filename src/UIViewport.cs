using UnityEngine;

// Attaching this script to a camera object will result in the objects in the scene
// being rendered as if they were children of the UI and are fully usable by the
// UI system. Can be used to display 3D objects in the UI, and groups of such
// cameras can be put onto separate layers in order to create interesting effects.

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Screen position of topLeft and bottomRight is read through this camera, and Start falls back
	/// to Camera.main when none is set.
	/// </summary>
	public Camera sourceCamera;			// Camera whose properties will be mimicked
	public Transform topLeft;			// Top-left anchor point for the rectangle
	public Transform bottomRight;		// Bottom-right anchor point for the rectangle
	public float fullSize = 1f;

	Camera mCam;						// This camera

	// Set initial parameters
	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	// Mimic the source camera's properties every update
	void LateUpdate ()
	{
		// With either anchor unassigned, the camera keeps whatever rect, size and enabled state it
		// last had.
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// The rect is in 0..1 viewport units with y measured from the bottom, so its
				// origin is the bottom-right anchor's y. Example: anchors at (100, 500) and (300,
				// 200) on an 800x1000 screen give (0.125, 0.2, 0.25, 0.3).
				Rect pixelRect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// The size scales with the rect height so the content keeps its scale on screen.
				// Example: fullSize 1 and height 0.3 give 0.3.
				float ratio = fullSize * pixelRect.height;

				// Values are assigned only when they differ, which avoids rewriting the camera
				// every frame.
				if (pixelRect != mCam.rect) mCam.rect = pixelRect;
				if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;

				GetComponent<Camera>().enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
