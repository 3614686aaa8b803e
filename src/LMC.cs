/// <summary>The level's shared state: its data and the enemies still standing.</summary>
public static class LMC {
    public static bool isTestMode;
    public static LevelData currentLevelData;
    public static int g_enemyUnitsRemaining;
}
