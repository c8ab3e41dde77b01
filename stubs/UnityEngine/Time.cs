// Stand-in for the Unity engine's Time: plain state that the host sets.
namespace UnityEngine;

public static class Time
{
    public static float timeScale = 1f;
    public static float deltaTime;
}
