using UnityEngine;

/// <summary>
/// The GUI camera, which GUICameraZoom zooms.
/// </summary>
public class GUICamera : MonoBehaviour {
	/// <summary>
	/// The scene's GUI camera, set when it wakes.
	/// </summary>
	public static GUICamera Instance { get; private set; }

	private Camera guiCamera;

	// The view's size at Awake, at zoom 1
	private float defaultSize;

	void Awake()
	{
		Instance = this;
		guiCamera = GetComponent<Camera>();
		defaultSize = guiCamera.orthographicSize;
	}

	/// <summary>
	/// Scales the view by zoom: 2 shows half as much, 1 restores the size from Awake.
	/// </summary>
	public void SetCameraZoom(float zoom)
	{
		guiCamera.orthographicSize = defaultSize / zoom;
	}
}
