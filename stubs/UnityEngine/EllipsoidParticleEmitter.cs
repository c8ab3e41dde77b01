// Stand-in for the Unity engine's EllipsoidParticleEmitter: the sizes of its particles; nothing is drawn.
namespace UnityEngine;

public class EllipsoidParticleEmitter : Component
{
    public float minSize;
    public float maxSize;
}
