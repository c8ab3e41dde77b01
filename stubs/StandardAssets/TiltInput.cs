// Stand-in for Standard Assets' TiltInput; the scripts only declare it.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public class TiltInput : MonoBehaviour
{
}
