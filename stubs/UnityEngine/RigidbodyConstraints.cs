// Stand-in for the Unity engine's RigidbodyConstraints, with the engine's values.
using System;

namespace UnityEngine;

[Flags]
public enum RigidbodyConstraints
{
    None = 0,
    FreezePositionX = 2,
    FreezePositionY = 4,
    FreezePositionZ = 8,
}
