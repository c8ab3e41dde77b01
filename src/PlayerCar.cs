using UnityEngine;

/// <summary>
/// The aircraft the player flies
/// </summary>
public class PlayerCar : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        GameHud.Instance.onPlayerCollision();
    }
}
