// Plain stand-in for the play services and leaderboard: scores are logged, not sent. No sign-in.
using UnityEngine;

public static class PlayServicesManager
{
    public static void SubmitScoreXP(int score) { Debug.Log("Leaderboard XP: " + score); }
    public static void SubmitScoreKILLS(int score) { Debug.Log("Leaderboard kills: " + score); }
    public static void SubmitScoreHUNTS(int score) { Debug.Log("Leaderboard hunts: " + score); }
}

public class LeaderBoardManager : MonoBehaviour
{
    public void OnAddScoreToLeaderBorad(int score) { Debug.Log("Leaderboard score: " + score); }
}
