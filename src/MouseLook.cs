using UnityEngine;

/// <summary>The player's aim control. A panic makes the aim sway for a moment.</summary>
public class MouseLook : MonoBehaviour {
    const float PanicSeconds = 0.5f;
    const float SwayDegrees = 1f;
    float panicUntil;

    /// <summary>Sways the aim for a short time after the last call.</summary>
    public void TriggerPanic () {
        panicUntil = Time.time + PanicSeconds;
    }

    void Update () {
        if (Time.time < panicUntil) {
            transform.localEulerAngles += new Vector3(Random.Range(-SwayDegrees, SwayDegrees), Random.Range(-SwayDegrees, SwayDegrees), 0f);
        }
    }
}
