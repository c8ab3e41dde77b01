// Stand-in for the Unity engine's scene loading: it records the scene's name; the host builds the scene.
namespace UnityEngine;

public static class Application
{
    public static string loadedLevelName { get; private set; }

    public static void LoadLevel(string name)
    {
        loadedLevelName = name;
    }
}
