using UnityEngine;

/// <summary>
/// Knows the player's controller and measures the mission: the seconds played since the mission
/// began and the bullets fired.
/// </summary>
public class GameManager : SingeltonBase<GameManager> {
    public GameObject fpsController;
    float missionTime;

    void Update () {
        if (Constants.BeginPressed) {
            missionTime += Time.deltaTime;
        }
    }

    public float getMissionCompleteTime () {
        return missionTime;
    }

    public int getBulletsFired () {
        return Constants.Bullet_Fired;
    }
}
