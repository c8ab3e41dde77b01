// Stand-in for Standard Assets' AeroplaneController: the drag factor the scripts set; it flies nothing.
using UnityEngine;

public class AeroplaneController : MonoBehaviour
{
    public float m_DragIncreaseFactor;
}
