using UnityEngine;

/// <summary>
/// A script of which the scene holds one, reached through Instance
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// The component of this type that woke last
    /// </summary>
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
