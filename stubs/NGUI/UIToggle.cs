// Stand-in for NGUI's UIToggle: whether it is checked; nothing is drawn.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool value;
}
