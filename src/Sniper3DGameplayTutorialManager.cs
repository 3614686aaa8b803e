using UnityEngine;

/// <summary>The gameplay tutorials and the levels they run on.</summary>
public class Sniper3DGameplayTutorialManager : MonoBehaviour {
    public const int ZoomShootTutorialNum = 1;
    public const int ZoomInShootTutorialNum = 2;
    public const int SlowMoTutorialNum = 3;
}
