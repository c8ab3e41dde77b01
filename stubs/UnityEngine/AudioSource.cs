// Stand-in for the Unity engine's AudioSource: whether it is muted; nothing is played.
namespace UnityEngine;

public class AudioSource : Behaviour
{
    public bool mute;
}
