using UnityEngine;

/// <summary>Marks the level's episode in the scene.</summary>
public class Sniper3dEpisodeInfo : MonoBehaviour {
}
