// Stand-in for Standard Assets' AutoCam: a plain camera that follows its target.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
    public Transform target;

    public void resetCamera()
    {
        Debug.Log("Camera reset");
    }

    public void moveInstantCamera()
    {
        transform.position = target.position;
    }
}
