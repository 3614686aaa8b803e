/*
 * Static fields that the level's scripts read and write as shared mission state, along with a few
 * helpers. Cash and gun unlocks are kept in PlayerPrefs. AnimateText runs its counting coroutine
 * on a MonoBehaviour passed in as host.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The state of the mission in play, shared by the level's scripts, and small helpers.</summary>
public static class Constants {
    public enum Android_Scene { LEVELFAILCOMPLETE }

    /// <summary>PlayerPrefs key of the player's cash.</summary>
    public const string PLAYER_CASH = "PLAYER_CASH";
    /// <summary>
    /// The gun id is appended to this prefix, so gun 3 uses the key "GUN_UNLOCKED_3".
    /// </summary>
    const string GUN_UNLOCKED = "GUN_UNLOCKED_";

    public static int Selected_Level;
    public static bool isGameOver;
    public static bool LevelFail;
    public static bool BeginPressed;
    public static bool MenuFromPause;
    public static bool missionEnded;
    public static bool isDeadByBite;
    public static bool shouldShowPromoWeapon;
    public static bool hasPlayedWithPromo;
    public static bool isComingFromLevels;
    public static bool isComingFromTutorial;
    public static bool isComingFromGameplay;
    public static bool shoulShowSuggestionScreen;
    public static bool CurrentLevelRequiresSniper;
    public static int Total_Dragons;
    public static int KIll_count_dragons;
    public static int WingShots;
    public static int HeadShots;
    public static int Bullet_Fired;
    public static int CashReward;
    public static int Level_XP;
    public static string MissionTitle = "";
    public static string Objective = "";
    public static string Target = "";
    public static string Intel = "";
    public static string WinMessage = "";
    public static string FailMessage = "";
    public static string Level_Message = "";
    public static string EventFlowString = "";
    public static string EventFlowString2 = "";
    public static string EventTutorialFinish = "";
    public static Android_Scene Current_Scene;
    public static WeaponInfo discountedWeaponInfo;
    public static GangBO CachedServerData_GangBO = new GangBO();

    /// <summary>Clears the state of the mission that has ended.</summary>
    public static void reset () {
        // Only these six flags are cleared; counters such as HeadShots and Bullet_Fired keep their
        // values.
        isGameOver = false;
        LevelFail = false;
        BeginPressed = false;
        MenuFromPause = false;
        missionEnded = false;
        isDeadByBite = false;
    }

    public static int getLevelCash () {
        return CashReward;
    }

    public static int getLevelKP () {
        return Level_XP;
    }

    public static void incrementPlayerCash (int amount) {
        // The current value is read with a default of 0 and the amount added to it, so the first
        // call on a fresh install stores just the amount.
        PlayerPrefs.SetInt(PLAYER_CASH, PlayerPrefs.GetInt(PLAYER_CASH, 0) + amount);
    }

    public static bool getIsGunUnLocked (int id) {
        return PlayerPrefs.GetInt(GUN_UNLOCKED + id, 0) != 0;
    }

    /// <summary>Counts text up from one number to another over that many seconds, on host.</summary>
    public static void AnimateText (MonoBehaviour host, Text text, int from, int to, float seconds) {
        host.StartCoroutine(CountText(text, from, to, seconds));
    }

    static IEnumerator CountText (Text text, int from, int to, float seconds) {
        for (float t = 0; t < seconds; t += Time.deltaTime) {
            // The value is rounded linearly between the two ends; for example, counting from 0 to
            // 500 over 2 seconds shows 125 at t = 0.5.
            text.text = ((int)Mathf.Round(from + (to - from) * t / seconds)).ToString();
            yield return null;
        }
        // The loop stops before t reaches seconds, so this sets the exact end value; with seconds
        // at 0 or less the loop is skipped and only this line runs.
        text.text = to.ToString();
    }

    /// <summary>Where the flow holds mark, appends add and logs the flow.</summary>
    public static void AppendIfContainsAndLog (ref string flow, string add, string mark) {
        // The flow is changed only when it contains mark; otherwise nothing is appended or logged.
        if (flow.Contains(mark)) {
            flow += add;
            Debug.Log(flow);
        }
    }

    public static void ReportEventFlowString () {
        GAManager.Instance.LogDesignEvent(EventFlowString);
    }

    /// <summary>The smaller difference between two angles in degrees, 0 to 180.</summary>
    public static float AngleDiff (float a, float b) {
        // Abs is taken before the modulo, so the order of the arguments does not matter; for
        // example, 350 and 10 give 340, and 360 - 340 gives 20.
        float diff = Mathf.Abs(a - b) % 360f;
        return diff > 180f ? 360f - diff : diff;
    }
}
