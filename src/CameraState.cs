using UnityEngine;

/// <summary>
/// The camera's pose and field of view, as the sequencer's behaviours pass it on each frame.
/// </summary>
public struct CameraState
{
    public Vector3 position;
    public Quaternion rotation;
    public float fov;
}
