using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's sound clips and plays them by name.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// Each clip is played under its own name.
    /// </summary>
    public List<AudioClip> Clips = new List<AudioClip>();

    /// <summary>
    /// Plays the clip named soundEvent through the target's AudioSource, or this object's where
    /// target is null. An unknown name plays nothing.
    /// </summary>
    public void PlaySound(string soundEvent, GameObject target)
    {
        AudioClip clip = Clips.Find(c => c.name == soundEvent);
        if (clip == null)
        {
            Debug.LogWarning("No sound named " + soundEvent);
            return;
        }
        AudioSource source = (target != null ? target : gameObject).GetComponent<AudioSource>();
        source.clip = clip;
        source.Play();
    }
}
