using UnityEngine;

/// <summary>
/// Hides a camera object
/// </summary>
public class HideCamera : MonoBehaviour
{
    /// <summary>
    /// The default culling mask
    /// </summary>
    private int defaultCullingMask;

    #region MonoBehaviour

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Cached once in Awake, so Show restores the mask the camera had at startup, not whatever
        // it held before the last Hide.
        this.defaultCullingMask = gameObject.GetComponent<Camera>().cullingMask;
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Hide the camera
    /// </summary>
    public void Hide()
    {
        // A culling mask of 0 selects no layers, so the camera renders no objects.
        gameObject.GetComponent<Camera>().cullingMask = 0;
    }

    /// <summary>
    /// Show the camera
    /// </summary>
    public void Show()
    {
        gameObject.GetComponent<Camera>().cullingMask = this.defaultCullingMask;
    }

    #endregion

}
