/*
 * Each update overwrites the camera state's field of view with a fixed configured value.
 */
using UnityEngine;

[AddComponentMenu("BA/CameraSequencer/Behaviours/DefaultFoV")]
public class DefaultFoV : BaseBehaviour
{
    /// <summary>
    /// Starts at 60 unless changed.
    /// </summary>
    public float FieldOfView = 60.0f;

    public override void OnActivate()
    {
    }

    public override void OnUpdate(ref CameraState zResult)
    {
        zResult.fov = FieldOfView;
    }
}
