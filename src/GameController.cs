using UnityEngine;

/// <summary>
/// Shows the steering control the player chose, where the player chose
/// </summary>
public class GameController : CustomUnitySingleton<GameController>
{
    //One control per steering type, in the order of Settings.controlToggles
    public GameObject[] steerControls;
    //The places a control can stand, in the order of Settings.positionToggles
    public Transform[] steerPositions;

    /// <summary>
    /// Applies the stored steerType and steerPosition
    /// </summary>
    public void mUpdate()
    {
        PersistentObject data = DataManager.Instance.persistentObject;
        for (int i = 0; i < steerControls.Length; i++)
        {
            steerControls[i].SetActive(i == data.steerType);
        }
        steerControls[data.steerType].transform.position = steerPositions[data.steerPosition].position;
    }
}
