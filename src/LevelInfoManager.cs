/// <summary>The level the player chose and how the last boss and endless missions went.</summary>
public class LevelInfoManager : SingeltonBase<LevelInfoManager> {
    public enum LevelType { Missions, Endless, Boss }

    public LevelType SelectedLevelType;
    public int SelectedSniperLevel;
    public int PrevBossMissionStatus;
    public int PrevEndlessMissionStatus;

    public void IncrementSelectedLevel () {
        SelectedSniperLevel++;
    }
}
