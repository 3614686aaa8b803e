using UnityEngine;

/// <summary>The effects of a shot, played together from the pool.</summary>
public class MultiShooter : MonoBehaviour {
    const int ParticlesPerShot = 1;
    public GameObject[] effects = new GameObject[0];

    public void ShootEffect () {
        foreach (GameObject effect in effects) {
            effect.PlayEffect(ParticlesPerShot);
        }
    }
}
