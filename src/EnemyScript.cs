using UnityEngine;

/// <summary>Where a bullet meets a person: it hands the hit on to the person's DamageManager.</summary>
public class EnemyScript : MonoBehaviour {
    public bool IsAlive {
        get { return GetComponent<DamageManager>().hp > 0; }
    }

    public void setDamage (float damage, Vector3 hitPoint, bool headShot) {
        GetComponent<DamageManager>().ApplyDamage((int)damage, hitPoint, headShot ? 1 : 0);
    }
}
