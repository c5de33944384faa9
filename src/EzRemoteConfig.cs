/*
 * Copies each setting from a dictionary of defaults into static fields that the rest of the game
 * reads. It also records whether the device reports any network reachability.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The remote settings. There is no remote service here: Init applies the defaults (the
/// RemoteConfig asset) and tells whether the network is reachable.
/// </summary>
public static class EzRemoteConfig
{
    /// <summary>
    /// All these fields stay at false, 0 or null until Init has run.
    /// </summary>
    public static bool online;
    public static bool noAds;
    public static string[] adInterstitialSources;
    public static string[] adRewardedVideoSources;
    public static int adRewardAmount;
    public static int adShowFirst;
    public static int adShowInterval;
    public static float adShowTimeInterval;
    public static int rateFirst;
    public static int rateInterval;
    public static int rateMaxCount;
    public static float rateMinTime;
    public static string rateUrl;
    public static int reviveMaxCount;
    public static float reviveMinTime;
    public static string shareAppText;
    public static string shareAppUrl;
    public static string shareAppImage;
    public static string[] promoImages;
    public static string latestVersion;
    public static string storeUrl;

    /// <summary>
    /// Nothing happens until the coroutine is first advanced. All fields are then set in that one
    /// step, and onComplete is called before the coroutine ends, so the fields are filled in by the
    /// time onComplete runs.
    /// </summary>
    public static IEnumerator Init(Action onComplete, Dictionary<string, EzVariant> defaults)
    {
        // True for both carrier and local network reachability. It says only that a connection is
        // available, not that a request would succeed.
        online = Application.internetReachability != NetworkReachability.NotReachable;
        // Each assignment depends on EzVariant converting implicitly to the field's type. A key
        // missing from defaults throws at its lookup, which stops Init before onComplete is
        // called.
        noAds = defaults["noAds"];
        adInterstitialSources = defaults["adInterstitialSources"];
        adRewardedVideoSources = defaults["adRewardedVideoSources"];
        adRewardAmount = defaults["adRewardAmount"];
        adShowFirst = defaults["adShowFirst"];
        adShowInterval = defaults["adShowInterval"];
        adShowTimeInterval = defaults["adShowTimeInterval"];
        rateFirst = defaults["rateFirst"];
        rateInterval = defaults["rateInterval"];
        rateMaxCount = defaults["rateMaxCount"];
        rateMinTime = defaults["rateMinTime"];
        rateUrl = defaults["rateUrl"];
        reviveMaxCount = defaults["reviveMaxCount"];
        reviveMinTime = defaults["reviveMinTime"];
        shareAppText = defaults["shareAppText"];
        shareAppUrl = defaults["shareAppUrl"];
        shareAppImage = defaults["shareAppImage"];
        promoImages = defaults["promoImages"];
        latestVersion = defaults["latestVersion"];
        storeUrl = defaults["storeUrl"];
        onComplete();
        yield break;
    }
}
