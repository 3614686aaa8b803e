using UnityEngine;
using Xunit;

// The tests share the engine's scene, PlayerPrefs and the game's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
    /// <summary>An empty scene, nothing saved, level 1 selected and no mission under way.</summary>
    public static void Reset () {
        Engine.Reset();
        Engine.SceneLoader = Level.Load;
        Constants.reset();
        Constants.Selected_Level = 1;
        Constants.Bullet_Fired = Constants.HeadShots = 0;
        Constants.EventFlowString = Constants.EventFlowString2 = Constants.EventTutorialFinish = "";
        Constants.CachedServerData_GangBO = new GangBO();
        Constants.discountedWeaponInfo = null;
        Constants.shouldShowPromoWeapon = false;
        TapdaqManager.IsRewardedAdLoaded = true;
        Random.InitState(1);
    }

    /// <summary>Loads the host's level, which starts its mission.</summary>
    public static Level Start () {
        Reset();
        Application.LoadLevel("Level1");
        return Level.Current;
    }

    public static void Kill (GameObject person, bool headShot = false) {
        person.GetComponent<EnemyScript>().setDamage(100f, person.transform.position, headShot);
    }

    /// <summary>Shoots the level's two enemies dead.</summary>
    public static void Win (Level level) {
        Kill(level.spawnManager.enemies[0]);
        Kill(level.spawnManager.enemies[1]);
    }

    public static int Cash { get { return PlayerPrefs.GetInt(Constants.PLAYER_CASH, 0); } }
}
