using UnityEngine;

/// <summary>The loading scene's script: it loads the scene named in Target.</summary>
public class SwitchScreenScript : MonoBehaviour {
    public static string Target;

    void Start () {
        Application.LoadLevel(Target);
    }
}
