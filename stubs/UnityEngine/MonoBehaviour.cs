// Stand-in for the Unity engine's MonoBehaviour: the base of the scripts.
namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    public static void print(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Nothing here starts a coroutine, so there is none to stop
    /// </summary>
    public void StopAllCoroutines()
    {
    }
}
