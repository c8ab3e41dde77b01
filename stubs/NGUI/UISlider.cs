// Stand-in for NGUI's UISlider: where it stands, from 0 to 1; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value;
}
