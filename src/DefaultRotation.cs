/*
 * Each update sets the camera state's rotation to this object's world rotation, leaving other
 * fields as they were.
 */
using UnityEngine;

[AddComponentMenu("BA/CameraSequencer/Behaviours/DefaultRotation")]
public class DefaultRotation : BaseBehaviour
{
    public override void OnActivate()
    {
    }

    public override void OnUpdate(ref CameraState zResult)
    {
        zResult.rotation = transform.rotation;
    }
}
