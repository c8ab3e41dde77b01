// Stand-in for the Unity engine's Object: the base of every engine object.
namespace UnityEngine;

public class Object
{
    public string name;

    //Scenes are never unloaded here, so every object is kept already
    public static void DontDestroyOnLoad(Object target)
    {
    }
}
