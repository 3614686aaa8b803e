/*
 * Activates each listed menu item when LoadMenuItems is called.
 */
using UnityEngine;

/// <summary>The main menu's items.</summary>
public class MainMenuManager : SingeltonBase<MainMenuManager> {
    public GameObject[] menuItems = new GameObject[0];

    public void LoadMenuItems () {
        foreach (GameObject item in menuItems) {
            item.SetActive(true);
        }
    }
}
