using System.Collections.Generic;
using UnityEngine;
using Wellezo.Core.UnityUtil;

/// <summary>
/// Drives its camera with the behaviours on this object and its children, in hierarchy order.
/// </summary>
public class CameraSequencer : MonoBehaviour
{
    private List<BaseBehaviour> behaviours = new List<BaseBehaviour>();
    private Camera sequencedCamera;

    void Start()
    {
        sequencedCamera = GetComponent<Camera>();
        GameObjectUtil.GetComponentsInChildren(transform, ref behaviours);
        foreach (var behaviour in behaviours)
        {
            behaviour.OnActivate();
        }
    }

    /// <summary>
    /// Runs after every Update, so the camera follows what moved earlier this frame.
    /// </summary>
    void LateUpdate()
    {
        var state = new CameraState { position = transform.position, rotation = transform.rotation, fov = sequencedCamera.fieldOfView };
        foreach (var behaviour in behaviours)
        {
            behaviour.OnUpdate(ref state);
        }
        transform.position = state.position;
        transform.rotation = state.rotation;
        sequencedCamera.fieldOfView = state.fov;
    }
}
