// Stand-in for the Unity engine's WaitForSeconds: what a coroutine yields to wait.
namespace UnityEngine;

public class WaitForSeconds
{
    public WaitForSeconds(float seconds)
    {
    }
}
