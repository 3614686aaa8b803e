/// <summary>The player's health as the game's server keeps it.</summary>
public static class HealthManager {
    public static int HealthValue = 100;
}
