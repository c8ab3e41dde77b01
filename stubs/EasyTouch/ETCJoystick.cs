// Stand-in for Easy Touch Controls' ETCJoystick: its two axes; no touch is read.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
}
