// Stand-in for the Unity engine's Mathf.
using System;

namespace UnityEngine;

public static class Mathf
{
    public static int RoundToInt(float f)
    {
        return (int)Math.Round(f);
    }

    public static float Clamp01(float value)
    {
        return Math.Clamp(value, 0f, 1f);
    }
}
