using UnityEngine;

/// <summary>The level's enemy count and the player they fight.</summary>
public class Sniper3DEnemyHandler : MonoBehaviour {
    public int totalEnemies;
    public PlayerScript player;
}
