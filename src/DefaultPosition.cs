/*
 * Each update sets the camera state's position to this object's world position, leaving other
 * fields as they were.
 */
using UnityEngine;

[AddComponentMenu("BA/CameraSequencer/Behaviours/DefaultPosition")]
public class DefaultPosition : BaseBehaviour
{
    public override void OnActivate()
    {
    }

    public override void OnUpdate(ref CameraState zResult)
    {
        zResult.position = transform.position;
    }
}
