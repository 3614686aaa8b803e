/*
 * Records which tutorials the player has finished as yes/no flags in Unity's PlayerPrefs, with one
 * integer key per tutorial. Every method is static and the class holds no state of its own, so all
 * callers share the single PlayerPrefs store. Each Set method writes 1 for true or 0 for false.
 * Most Get methods read their key back with a default of 0, so a tutorial that has never been set
 * reads as not yet done. The methods can be called in any order.
 */
using UnityEngine;

public class Sniper3DTutorialPreferenceManager
{
  /// <summary>
  /// These strings are the PlayerPrefs key names under which the flags persist between sessions.
  /// Changing one makes its Get method miss the stored value and fall back to the default 0, so
  /// that tutorial reads as not finished again.
  /// </summary>
  private const string SNIPER3D_GAMEPLAY_TUTORIAL = "SNIPER3D_GAMEPLAY_TUTORIAL";
  private const string SNIPER3D_GAMEPLAY_TUTORIAL2 = "SNIPER3D_GAMEPLAY_TUTORIAL2";
  private const string SNIPER3D_GAMEPLAY_TUTORIAL3 = "SNIPER3D_GAMEPLAY_TUTORIAL3";
  private const string SNIPER3D_MENU_TUTORIAL = "SNIPER3D_MENU_TUTORIAL";
  private const string SNIPER3D_STORE_TUTORIAL = "SNIPER3D_STORE_TUTORIAL";
  private const string SNIPER3D_STORE_TUTORIAL_BUY_GUN = "SNIPER3D_STORE_TUTORIAL_BUY_GUN";
  private const string SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD = "SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD";
  private const string SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL = "SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL";
  private const string SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL = "SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL";

  private const string SNIPER3D_ENDLESS_TUTORIAL = "SNIPER3D_ENDLESS_TUTORIAL";

  /** Gameplay tutorial (1/3) */
  public static bool GetHasBeenThroughGamePlayTutorial()
  {
    // The default 0 covers a key that has never been written, as on a first launch, so a fresh
    // install reports false.
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL, 0);
    // Any nonzero stored value counts as finished, not only the 1 the setter writes; a stored 5,
    // for example, also returns true.
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughGamePlayTutorial(bool flag)
  {
    // Passing false stores 0, which puts the tutorial back in the same not-finished state that Get
    // reports for a missing key.
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL, 0);
    }
  }

  /** Gameplay tutorial 2 (2/3) */
  public static bool GetHasBeenThroughGamePlayTutorial2()
  {
    int hasBeenThroughTutorial2 = PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL2, 0);
    return (hasBeenThroughTutorial2 != 0);
  }
  public static void SetHasBeenThroughGamePlayTutorial2(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL2, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL2, 0);
    }
  }

  /** Gameplay tutorial 3 (3/3) */
  public static bool GetHasBeenThroughGamePlayTutorial3()
  {
    int hasBeenThroughTutorial3 = PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL3, 0);
    return (hasBeenThroughTutorial3 != 0);
  }
  public static void SetHasBeenThroughGamePlayTutorial3(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL3, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL3, 0);
    }
  }

  /** Main Menu tutorial */
  public static bool GetHasBeenThroughMenuTutorial()
  {
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_MENU_TUTORIAL, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughMenuTutorial(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_MENU_TUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_MENU_TUTORIAL, 0);
    }
  }

  /** Store tutorial */
  public static bool GetHasBeenThroughStoreTutorial()
  {
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughStoreTutorial(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL, 0);
    }
  }

  /** Store Tutorial -> Buy Gun */
  public static bool GetHasBeenThroughStoreTutorialBuyGun()
  {
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughStoreTutorialBuyGun(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 0);
    }
  }

  /** Store Tutorial -> Hire Squad */
  public static bool GetHasBeenThroughStoreTutorialHireSquad()
  {
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughStoreTutorialHireSquad(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 0);
    }
  }

  /** Squad change tutorial */
  public static bool GetHasBeenThroughSquadChangeTutorial()
  {
    // Reads the flag stored under SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL. The setter below writes
    // that same key, so the two stay paired.
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughSquadChangeTutorial(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 0);
    }
  }

  /** Movement tutorial */
  public static bool GetHasBeenThroughGamePlayMovementTutorial()
  {
    // Returns true without reading PlayerPrefs, so callers see this tutorial as finished whatever
    // the setter below has stored.
    return true;
  }
  public static void SetHasBeenThroughGamePlayMovementTutorial(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL, 0);
    }
  }

  /** Endless Tutorial */
  public static bool GetHasBeenThroughEndlessTutorial()
  {
    // As with the other getters, an unset key defaults to 0 and reads as false, so the endless
    // tutorial counts as not done until its setter is called with true.
    int hasBeenThroughTutorial = PlayerPrefs.GetInt(SNIPER3D_ENDLESS_TUTORIAL, 0);
    return (hasBeenThroughTutorial != 0);
  }
  public static void SetHasBeenThroughEndlessTutorial(bool flag)
  {
    if (flag)
    {
      PlayerPrefs.SetInt(SNIPER3D_ENDLESS_TUTORIAL, 1);
    }
    else
    {
      PlayerPrefs.SetInt(SNIPER3D_ENDLESS_TUTORIAL, 0);
    }
  }
}
