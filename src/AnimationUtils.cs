/*
 * Starts the given Animation through its Play method and discards the returned success flag.
 */
using UnityEngine;

public static class AnimationUtils
{
    public static void PlayAnim(Animation anim)
    {
        anim.Play();
    }
}
