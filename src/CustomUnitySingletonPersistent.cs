using UnityEngine;

/// <summary>
/// A singleton that is kept across scene loads
/// </summary>
public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// The component of this type that woke last
    /// </summary>
    public static T Instance { get; private set; }

    protected void Awake()
    {
        Instance = this as T;
        DontDestroyOnLoad(gameObject);
    }
}
