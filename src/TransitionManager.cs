using System;
using UnityEngine;

/// <summary>
/// Moves between scenes
/// </summary>
public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager>
{
    /// <summary>
    /// Loads the scene, then calls onLoaded when there is one
    /// </summary>
    public void navigateToScene(string scene, Action onLoaded)
    {
        Application.LoadLevel(scene);
        if (onLoaded != null)
        {
            onLoaded();
        }
    }
}
