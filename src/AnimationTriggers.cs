using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Encapsulates simple triggered animations useful in skit and trigger scenarios.
/// </summary>
public class AnimationTriggers : MonoBehaviour
{
    /// <summary>
    /// For cross-animation state triggering.
    /// </summary>
    public List<GameObject> TriggeredObjects;
    /// <summary>
    /// Called by name from animation events, so keep signatures stable.
    /// </summary>
    public void PlaySound(string soundEvent)
    {
        // Null target object for the sound event.
        Singleton<AudioManager>.Instance.PlaySound(soundEvent, null);
    }

    public void PlayAnimation(int objectID)
    {
        // objectID indexes TriggeredObjects; an out-of-range ID throws.
        AnimationUtils.PlayAnim(TriggeredObjects[objectID].GetComponent<Animation>());
    }

    public void PlayParticles(int objectID)
    {
        TriggeredObjects[objectID].GetComponent<ParticleSystem>().Play();
    }

    public void HideObject(int objectID)
    {
        TriggeredObjects[objectID].SetActive(false);
    }
    public void ShowObject(int objectID)
    {
        TriggeredObjects[objectID].SetActive(true);
    }
}
