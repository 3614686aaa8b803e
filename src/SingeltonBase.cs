using UnityEngine;

/// <summary>
/// Gives one shared instance of T: the scene's own, or else a new object holding one that is kept
/// across scene loads.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {
    static T instance;

    public static T Instance {
        get {
            if (!instance) {
                instance = FindObjectOfType<T>();
            }
            if (!instance) {
                GameObject holder = new GameObject(typeof(T).Name);
                instance = holder.AddComponent<T>();
                DontDestroyOnLoad(holder);
            }
            return instance;
        }
    }
}
