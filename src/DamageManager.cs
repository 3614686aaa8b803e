/*
 * Tracks a person's hp and, on the hit that brings it to zero, sets the body to DEAD, disables
 * navigation, updates the kill and headshot counts, and raises OnEnemyDead. EnemyScript.setDamage
 * is how shots reach it.
 */
using System;
using UnityEngine;

/// <summary>A person's health; the hit that takes the last of it kills.</summary>
public class DamageManager : MonoBehaviour {
    public int hp = 100;
    public bool isCivilian;
    public event Action<DamageManager> OnEnemyDead;

    /// <summary>hitPart 1 is the head.</summary>
    public void ApplyDamage (int damage, Vector3 hitPoint, int hitPart) {
        // Hits on someone already dead are ignored, so a death is counted and announced only once.
        if (hp <= 0) {
            return;
        }
        hp -= damage;
        if (hp > 0) {
            return;
        }
        // Overkill is clamped; for example, 100 hp hit for 150 gives -50, which is stored as 0.
        hp = 0;
        Animator animator = GetComponentInChildren<Animator>();
        if (animator) {
            animator.SetInteger("State", (int)Point.Transition.DEAD);
        }
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent) {
            agent.enabled = false;
        }
        PreferenceManager.setKillShots(PreferenceManager.getKillShots() + 1);
        // Only a killing hit to part 1 adds a headshot.
        if (hitPart == 1) {
            Constants.HeadShots++;
        }
        if (OnEnemyDead != null) {
            OnEnemyDead(this);
        }
    }
}
