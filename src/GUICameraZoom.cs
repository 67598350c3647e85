using UnityEngine;

/// <summary>
/// Plays a zoom curve on the GUI camera
/// </summary>
public class GUICameraZoom : MonoBehaviour {
	/// <summary>
	/// The zoom curve
	/// </summary>
	public AnimationCurve ZoomCurve;
	
	// Are we playing?
	private bool playing;
	
	// Elapsed time in the curve
	private float elapsed;
	
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
		
	}
	
	
	/// <summary>
	/// Called when this instance is destroyed.
	/// </summary>
	void OnDestroy()
	{
		// Resets the GUI camera zoom to 1 on destroy, so a zoom cut short never leaves the camera
		// scaled.
		StopZoom();
	}
	
	
    /// <summary>
    /// Plays the animation
    /// </summary>
	public void StartZoom()
	{
		// Reset elapsed time
		elapsed = 0;
		
		// Start animating
		playing = true;
	}
	
	
	/// <summary>
	/// Stops the zoom
	/// </summary>
	public void StopZoom()
	{
		// Reset the camera
		GUICamera.Instance.SetCameraZoom(1);
		
		// Not playing
		playing = false;
	}
	
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
        // Are we playing?
        if (!playing) return;

        // Update elapsed time
        elapsed += Time.deltaTime;
		
		// Are we still in the curve?
		if(elapsed < ZoomCurve.keys[ZoomCurve.length-1].time)
		{
			// Update zoom
			GUICamera.Instance.SetCameraZoom(ZoomCurve.Evaluate(elapsed));			
		}
		else
		{
			// Past the last key's time the zoom snaps back to 1 rather than holding the curve's
			// final value. The last key is read, so the curve needs at least one key.
			StopZoom();
		}
	}
}
