using System;
using UnityEngine;

/// <summary>
/// Helpers for the HUD
/// </summary>
public static class UtilParking
{
    /// <summary>
    /// The clock as minutes:seconds, "1:30" for 90
    /// </summary>
    public static string FormatSeconds(float seconds)
    {
        int wholeSeconds = (int)seconds;
        return wholeSeconds / 60 + ":" + (wholeSeconds % 60).ToString("00");
    }

    /// <summary>
    /// Shows the object (forward) or hides it, then calls onFinished with it
    /// </summary>
    public static void playTween(this GameObject gameObject, bool forward, Action<GameObject> onFinished = null)
    {
        gameObject.SetActive(forward);
        if (onFinished != null)
        {
            onFinished(gameObject);
        }
    }

    /// <summary>
    /// Plays the tween only when the visibility changes
    /// </summary>
    public static void setVisibleTween(this GameObject gameObject, bool visible)
    {
        if (gameObject.activeSelf != visible)
        {
            gameObject.playTween(visible);
        }
    }
}
