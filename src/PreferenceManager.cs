/*
 * Static get and set pairs over PlayerPrefs, where each value is an int and a missing key reads as
 * 0. Flags are stored as 0 or 1 and read as nonzero. The tutorial flag and XP are read from other
 * sources.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, one PlayerPrefs key each.
/// </summary>
public class PreferenceManager
{
  private const string LEVEL_NUMBER = "LEVEL_NUMBER";
  private const string LATEST_LEVEL = "LATEST_LEVEL";
  private const string HUNTS_NUMBER = "HUNTS_NUMBER";
  /// <summary>
  /// The level number is appended to this prefix, giving one key for each level.
  /// </summary>
  private const string FINISHED_LEVEL = "FINISHED_LEVEL_";
  private const string LEADERBOARD_SCORE = "LEADERBOARD_SCORE";
  private const string PROMO_SHOWN = "PROMO_SHOWN";
  private const string PROMO_SHOWN_TWICE = "PROMO_SHOWN_TWICE";
  private const string KILL_SHOTS = "KILL_SHOTS";

  public static void setLevelNumber(int level)
  {
    PlayerPrefs.SetInt(LEVEL_NUMBER, level);
  }

  public static void setLatestLevel(int level)
  {
    PlayerPrefs.SetInt(LATEST_LEVEL, level);
  }

  public static int getHuntsNumber()
  {
    return PlayerPrefs.GetInt(HUNTS_NUMBER, 0);
  }
  public static void setHuntsNumber(int hunts)
  {
    PlayerPrefs.SetInt(HUNTS_NUMBER, hunts);
  }

  public static bool GetHasFinishedLevel(int level)
  {
    // Any nonzero value counts as finished; SetHasFinishedLevel writes 1 or 0.
    return PlayerPrefs.GetInt(FINISHED_LEVEL + level, 0) != 0;
  }
  public static void SetHasFinishedLevel(int level, bool flag)
  {
    PlayerPrefs.SetInt(FINISHED_LEVEL + level, flag ? 1 : 0);
  }

  public static int getLeaderBoardScore()
  {
    return PlayerPrefs.GetInt(LEADERBOARD_SCORE, 0);
  }
  public static void setLeaderBoardScore(int score)
  {
    PlayerPrefs.SetInt(LEADERBOARD_SCORE, score);
  }

  public static bool getIsPromoShown()
  {
    return PlayerPrefs.GetInt(PROMO_SHOWN, 0) != 0;
  }
  public static void resetIsPromoShown()
  {
    // This writes 0, which makes getIsPromoShown return false.
    PlayerPrefs.SetInt(PROMO_SHOWN, 0);
  }

  public static bool getIsPromoShownTwice()
  {
    return PlayerPrefs.GetInt(PROMO_SHOWN_TWICE, 0) != 0;
  }
  public static void setIsPromoShownTwice()
  {
    // This always writes 1.
    PlayerPrefs.SetInt(PROMO_SHOWN_TWICE, 1);
  }

  /// <summary>Kills made, one added on each death.</summary>
  public static int getKillShots()
  {
    return PlayerPrefs.GetInt(KILL_SHOTS, 0);
  }
  public static void setKillShots(int kills)
  {
    // DamageManager calls this with the value from getKillShots plus one.
    PlayerPrefs.SetInt(KILL_SHOTS, kills);
  }

  /// <summary>The gameplay tutorial's own flag, so that the two never disagree.</summary>
  public static bool getGameTutorialShowin()
  {
    // Returns the value stored by the tutorial's preference manager instead of a key of its own.
    return Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
  }

  public static int getXP()
  {
    // XP comes from the cached server data in Constants, not from PlayerPrefs.
    return Constants.CachedServerData_GangBO.experiencePoints;
  }
}
