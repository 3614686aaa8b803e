// Plain stand-in for the analytics service: events are logged, not sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete, Fail }
}

public class GAManager
{
    public static readonly GAManager Instance = new GAManager();

    public void LogDesignEvent(string eventName) { Debug.Log("Analytics: " + eventName); }

    public void LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
    {
        Debug.Log("Analytics: " + status + " " + progression1 + ":" + progression2 + ":" + progression3 + " " + score);
    }
}
