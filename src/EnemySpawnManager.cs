/*
 * When spawning starts, it activates every listed person and counts the non-civilians into
 * LMC.g_enemyUnitsRemaining. It raises OnLevelCompleted once that count falls to zero through
 * their death events.
 */
using System;
using UnityEngine;

/// <summary>Brings the level's people in and tells the level when the last enemy is dead.</summary>
public class EnemySpawnManager : MonoBehaviour {
    public static event Action OnLevelCompleted;
    public GameObject[] enemies = new GameObject[0];

    public void startSpawning () {
        // The count starts from zero on each call, before any people are counted.
        LMC.g_enemyUnitsRemaining = 0;
        foreach (GameObject enemy in enemies) {
            enemy.SetActive(true);
            DamageManager damageManager = enemy.GetComponent<DamageManager>();
            if (!damageManager.isCivilian) {
                LMC.g_enemyUnitsRemaining++;
                // Civilians are activated but not subscribed, so their deaths never change the
                // count.
                damageManager.OnEnemyDead += onEnemyDead;
            }
        }
    }

    void onEnemyDead (DamageManager enemy) {
        LMC.g_enemyUnitsRemaining--;
        // The event fires only when the count is exactly 0; with the demo's two enemies, that is
        // the second death.
        if (LMC.g_enemyUnitsRemaining == 0 && OnLevelCompleted != null) {
            OnLevelCompleted();
        }
    }
}
