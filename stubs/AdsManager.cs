// Stand-in for the ad network plug-in. No ad network is here: no ad is ready unless a test's own
// call (LoadAd) loads one; then a rewarded video gives HopIn's reward at once.
using UnityEngine;

public class AdsManager : PersistentSingleton<AdsManager>
{
    bool adLoaded;

    /// <summary>For tests only: an ad becomes ready.</summary>
    public void LoadAd() => adLoaded = true;

    public bool IsReadyAd() => adLoaded;

    /// <summary>Shows an interstitial every third game, when an ad is ready.</summary>
    public void ShowInterstitial(int gamesCount)
    {
        if (adLoaded && gamesCount % 3 == 0) Engine.Report("ad", "interstitial");
    }

    public void ShowRewardedVideo()
    {
        if (!adLoaded) return;
        Engine.Report("ad", "rewarded video");
        HopIn.MenuManager.Instance.AfterVideoAd();
    }
}
