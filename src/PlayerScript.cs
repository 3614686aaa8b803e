using UnityEngine;

/// <summary>The player: where the mission starts, its guns and its health.</summary>
public class PlayerScript : MonoBehaviour {
    public MouseLook controlScript;
    public HudScript hud;
    public float playerCurrentHealth = 100f;

    /// <summary>Puts the player at the start point and begins the mission.</summary>
    public void directStart (Vector3 position) {
        transform.position = position;
        Constants.BeginPressed = true;
    }

    public void hideGuns () {
        GetComponentInChildren<GunHanddle>().CurrentGun.SetActive(false);
    }

    /// <summary>When health first runs out the mission is lost and the result screen opens.</summary>
    public void DamageHealth (float damage) {
        if (playerCurrentHealth <= 0f) {
            return;
        }
        playerCurrentHealth -= damage;
        if (playerCurrentHealth <= 0f) {
            playerCurrentHealth = 0f;
            Constants.isGameOver = true;
            Constants.LevelFail = true;
            hud.lvlComplete();
        }
    }
}
