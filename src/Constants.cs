using UnityEngine;

/// <summary>The state of the mission in play, shared by the level's scripts.</summary>
public static class Constants {
    public static bool BeginPressed;
    public static int Bullet_Fired;
}
