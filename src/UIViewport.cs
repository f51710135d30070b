/*
 * Every frame, projects two scene markers to screen space and turns the rectangle between them
 * into this camera's normalized viewport, scaling orthographic size with its height. Start must
 * run first so mCam and the fallback source camera exist; without both markers the viewport is
 * left as it is.
 */
using UnityEngine;

/// <summary>
/// Simple example script showing how to modify a camera's viewport rectangle, and keep it
/// connected to an existing rectangle (the viewRect). This functionality is very useful
/// if you wish to create picture-in-picture types of effects.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour 
{
	/// <summary>
	/// Camera that will have its viewport rectangle set.
	/// </summary>
	
	public Camera sourceCamera;

	/// <summary>
	/// Optional target's corners. Use it if you want the camera's view to follow an actual object in your scene.
	/// </summary>
	
	public Transform topLeft, bottomRight;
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
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right marker gives the rect's bottom edge.
			// Example: on an 800x800 screen with tl at (200,600) and br at (600,200) the rect is
			// (0.25, 0.25, 0.5, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Orthographic size follows the viewport height, so with fullSize 1 a half-height
			// viewport gets size 0.5 and the content keeps its scale.
			float size = fullSize * rect.height;

			// Assigning only when the value changed leaves the camera untouched on frames where
			// the markers haven't moved.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
