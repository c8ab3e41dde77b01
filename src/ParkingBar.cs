using UnityEngine;

/// <summary>
/// The bar that shows how near the parking spot the aircraft is
/// </summary>
public class ParkingBar : MonoBehaviour
{
    public UISlider progressBar;
    public GameObject countDownObject;
    public UILabel timerLabel;
}
