// Stand-in for the Unity engine's Collision: what the engine passes to OnCollisionEnter.
namespace UnityEngine;

public class Collision
{
}
