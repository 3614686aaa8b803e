// Plain stand-in for the ad services the game calls (the rewarded video SDK and the game's ad
// handler). No ad network: a rewarded ad counts as loaded until shown, and the other ads are logged.
using System;
using UnityEngine;

namespace Tapdaq
{
    public class TDVideoReward { }
}

public enum AdTypes { Rewarded }

public class TapdaqManager
{
    public static readonly TapdaqManager Instance = new TapdaqManager();
    public static bool IsRewardedAdLoaded = true;

    /// <summary>Shows the loaded ad, which is then used up, and calls back with its reward.</summary>
    public void ShowRewardedVideo(Action<Tapdaq.TDVideoReward> onReward)
    {
        if (!IsRewardedAdLoaded) return;
        IsRewardedAdLoaded = false;
        onReward(new Tapdaq.TDVideoReward());
    }

    public void LoadAd(AdTypes type)
    {
        IsRewardedAdLoaded = true;
    }
}

public class NORRELIATapdaqHandler
{
    public static readonly NORRELIATapdaqHandler Instance = new NORRELIATapdaqHandler();

    public void ShowLevelEndAd() { Debug.Log("Ad: level end"); }
    public void ShowCrossPromotionOnNoInventory(int level) { Debug.Log("Ad: cross promotion, level " + level); }
    public void ShowAd() { Debug.Log("Ad: interstitial"); }
}
