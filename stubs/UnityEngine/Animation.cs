// Stand-in for the Unity engine's Animation: whether a clip is playing; nothing is drawn.
namespace UnityEngine;

public class Animation : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play(string animation)
    {
        isPlaying = true;
    }

    public void Stop(string name)
    {
        isPlaying = false;
    }

    public void Rewind(string name)
    {
    }

    public void Sample()
    {
    }
}
