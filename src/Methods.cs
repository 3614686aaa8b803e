/*
 * Holds a pause flag, and resumeGame clears it and restores normal time scale.
 */
using UnityEngine;

/// <summary>Pausing the game.</summary>
public static class Methods {
    public static bool isPausedVar;

    public static void resumeGame () {
        isPausedVar = false;
        Time.timeScale = 1f;
    }
}
