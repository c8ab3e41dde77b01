// Stand-in for the Unity engine's Object: the base of every engine object.
namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Keeps the object across scene loads; scenes are never unloaded here, so it is kept already
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }
}
