// Stand-in for the Unity engine's Rigidbody: the physics state that the scripts read and set.
namespace UnityEngine;

public class Rigidbody : Component
{
    public float drag;
    public RigidbodyConstraints constraints;
}
