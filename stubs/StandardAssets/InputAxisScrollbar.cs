// Stand-in for Standard Assets' InputAxisScrollbar: a scrollbar that drives an input axis.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public class InputAxisScrollbar : MonoBehaviour
{
    public string axis;

    public void EngineOff()
    {
        CrossPlatformInputManager.SetAxis(axis, -1f);
    }
}
