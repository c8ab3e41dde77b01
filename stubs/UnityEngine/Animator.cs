// Stand-in for the Unity engine's Animator; the scripts only declare it.
namespace UnityEngine;

public class Animator : Behaviour
{
}
