using UnityEngine;

/// <summary>The level's mission type and the start point each type uses.</summary>
public class LevelData : MonoBehaviour {
    public enum MissionType { StandAndDeliver, PointAtoB }

    public MissionType missionType;
    public int SADLevelPosition;
    public int PABLevelPosition;

    void Awake () {
        LMC.currentLevelData = this;
    }
}
