using UnityEngine;

/// <summary>Holds the gun the player is using now.</summary>
public class GunHanddle : MonoBehaviour {
    public GameObject CurrentGun;
}
