// Stand-in for Standard Assets' CrossPlatformInputManager: it keeps the value set on each axis.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    public static float GetAxis(string name)
    {
        float value;
        axes.TryGetValue(name, out value);
        return value;
    }
}
