/*
 * Wraps Unity Ads behind a lazily created singleton. RequestInterstitial initializes the SDK once,
 * and both show methods play a placement only when the SDK reports it ready. The rewarded path
 * always answers through the given callback: with ShowResult.Failed at once when no ad is ready,
 * otherwise through the SDK's result callback once the video ends.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads: the interstitial shown between games and the rewarded video for free gems.
/// </summary>
public class UnityAdsManager
{
    const string GameId = "0000000";
    const string InterstitialPlacement = "video";
    const string RewardedPlacement = "rewardedVideo";

    static UnityAdsManager _instance;
    public static UnityAdsManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new UnityAdsManager();
            return _instance;
        }
    }

    // Unity Ads loads its ads itself once it is initialized.
    public void RequestInterstitial()
    {
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(GameId);
    }

    public void ShowInterstitialAd()
    {
        // Nothing is queued when the ad is not ready; the call only logs, and the caller gets no
        // result.
        if (Advertisement.IsReady(InterstitialPlacement))
            Advertisement.Show(InterstitialPlacement);
        else
            Debug.Log("interstitial ad not ready");
    }

    public bool IsAdsReady()
    {
        return Advertisement.IsReady(RewardedPlacement);
    }

    public void ShowRewardedAd(Action<ShowResult> a_fpResult)
    {
        if (!Advertisement.IsReady(RewardedPlacement))
        {
            a_fpResult(ShowResult.Failed);
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = a_fpResult;
        Advertisement.Show(RewardedPlacement, options);
    }
}
