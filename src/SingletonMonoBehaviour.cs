using UnityEngine;

/// <summary>
/// Gives the live T of the scene. Subclasses keep their own Awake, so the instance is found on first
/// use, and found again once the one held has been destroyed.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
