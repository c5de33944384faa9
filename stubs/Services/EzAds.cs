// Stand-in for the ad networks behind EzAds (plain stand-in, no ads are shown): ads are ready once initialised with sources; showing one is logged.
using System;
using UnityEngine;

public static class EzAds
{
    static string[] interstitialSources = new string[0];
    static string[] rewardedVideoSources = new string[0];

    public static void Initialize(string[] interstitialSources, string[] rewardedVideoSources)
    {
        EzAds.interstitialSources = interstitialSources ?? new string[0];
        EzAds.rewardedVideoSources = rewardedVideoSources ?? new string[0];
        Debug.Log($"EzAds.Initialize: interstitials from [{string.Join(", ", EzAds.interstitialSources)}], rewarded videos from [{string.Join(", ", EzAds.rewardedVideoSources)}]");
    }

    public static bool IsInterstitialReady()
    {
        return interstitialSources.Length > 0;
    }

    public static bool IsRewardedVideoReady()
    {
        return rewardedVideoSources.Length > 0;
    }

    // Returns whether an interstitial was shown; onClose runs when it closes.
    public static bool ShowInterstitial(Action onClose = null)
    {
        if (!IsInterstitialReady())
        {
            Debug.Log("EzAds.ShowInterstitial: no interstitial ready");
            return false;
        }
        Debug.Log("EzAds.ShowInterstitial: shown from " + interstitialSources[0]);
        if (onClose != null)
            onClose();
        return true;
    }

    // A video watched to the end calls onRewarded; without a ready video onFailed runs.
    public static void ShowRewardedVideo(Action onRewarded, Action onFailed)
    {
        if (!IsRewardedVideoReady())
        {
            Debug.Log("EzAds.ShowRewardedVideo: no video ready");
            if (onFailed != null)
                onFailed();
            return;
        }
        Debug.Log("EzAds.ShowRewardedVideo: watched from " + rewardedVideoSources[0]);
        if (onRewarded != null)
            onRewarded();
    }
}
