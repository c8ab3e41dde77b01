// Stand-in for the Unity engine's MonoBehaviour: the base of the scripts.
namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    public static void print(object message)
    {
        Debug.Log(message);
    }

    //Nothing here starts a coroutine
    public void StopAllCoroutines()
    {
    }
}
