using System;
using UnityEngine;

/// <summary>The gameplay HUD: the fire button and the result screen.</summary>
public class HudScript : MonoBehaviour {
    public static event Action PlayerFire;
    public GameObject levelWinFail;

    /// <summary>The fire button: counts the bullet and tells the level the player fired.</summary>
    public void OnFire () {
        Constants.Bullet_Fired++;
        if (PlayerFire != null) {
            PlayerFire();
        }
    }

    public void lvlComplete () {
        levelWinFail.SetActive(true);
    }
}
