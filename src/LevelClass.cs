using UnityEngine;

/// <summary>
/// One level: its map, its times, where the aircraft starts and where it parks
/// </summary>
public class LevelClass : MonoBehaviour
{
    public GameObject mapObject;
    //Under the first time gives 3 stars, under the second 2; the third is the limit
    public float[] timeLevel;
    public Transform startPoint;
    public Transform parkingSpot;
    //Within parkRadius the aircraft is on the spot; from barDistance on the bar is empty
    public float parkRadius = 2f;
    public float barDistance = 20f;
    //Seconds to stay on the spot
    public float parkingTime = 3f;

    internal bool isParking;
    private float winTime;

    /// <summary>
    /// Hands the aircraft to the HUD, puts it on the start point and clears the parking
    /// </summary>
    public void initialize()
    {
        GameHud.Instance.playerCar = GameHud.Instance.Aircraft.GetComponent<PlayerCar>();
        GameHud.Instance.Aircraft.transform.position = startPoint.position;
        isParking = false;
        winTime = parkingTime;
    }

    /// <summary>
    /// Shows how near the spot the aircraft is and wins once it stayed there parkingTime
    /// </summary>
    public void mUpdate()
    {
        float distance = Vector3.Distance(GameHud.Instance.Aircraft.transform.position, parkingSpot.position);
        isParking = distance <= parkRadius;
        winTime = isParking ? winTime - Time.deltaTime : parkingTime;
        GameHud.Instance.closeToPark(Mathf.Clamp01(distance / barDistance), isParking, winTime);
        if (winTime <= 0f)
        {
            GameHud.Instance.winGame();
        }
    }
}
