using UnityEngine;

/// <summary>On a carried item: the receiver's copy of it, shown when the item is handed over.</summary>
public class ManageCarryItem : MonoBehaviour {
    public GameObject item;

    public void enableItem () {
        item.SetActive(true);
    }
}
