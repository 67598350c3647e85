using UnityEngine;

/// <summary>
/// Gives the scene's one T as Instance, set when it wakes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
