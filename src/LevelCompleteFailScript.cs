using System;
using UnityEngine;

/// <summary>The continue button of the result screen.</summary>
public class LevelCompleteFailScript : MonoBehaviour {
    public static event Action OnContinuePressed;

    public void OnContinue () {
        if (OnContinuePressed != null) {
            OnContinuePressed();
        }
    }
}
