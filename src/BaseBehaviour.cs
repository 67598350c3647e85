using UnityEngine;

/// <summary>
/// A behaviour of the camera sequencer: activated once when the sequencer starts, then given the
/// camera's state to change each frame.
/// </summary>
public abstract class BaseBehaviour : MonoBehaviour
{
    public abstract void OnActivate();

    public abstract void OnUpdate(ref CameraState zResult);
}
