using UnityEngine;

/// <summary>
/// The one scene object of type T. A subclass that overrides OnEnable without calling base is
/// still found in the scene on first use; Instance is null where the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    protected virtual void OnEnable()
    {
        instance = this as T;
    }
}
