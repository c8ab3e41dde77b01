// Stand-in for Standard Assets' InputAxisScrollbar: a scrollbar that drives an input axis.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public class InputAxisScrollbar : MonoBehaviour
{
    public string axis;

    /// <summary>
    /// Pulls the throttle axis down to -1
    /// </summary>
    public void EngineOff()
    {
        CrossPlatformInputManager.SetAxis(axis, -1f);
    }
}
