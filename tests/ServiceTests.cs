/*
 * Checks the farm's ads, rating, sharing, social sign-in, analytics, push, clipboard, asset-bundle
 * and image services by starting the farm scene, driving its managers and buttons, and reading
 * what the host logged. Start is the common entry point. It starts the host on a save folder and
 * runs a setup callback. It then writes remote config overrides into the config asset, and only
 * after that loads the scene and runs one frame, so every manager first sees the overridden
 * values. Tests then act through singletons such as DataManager.instance, GameManager.instance and
 * SocialManager.instance, or through UnityHost clicks, steps and pauses. They assert on log lines
 * through Host.Logged and Count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The outside services through their stand-ins, from the farm scene or the service's own start.
/// </summary>
public class ServiceTests
{
    /// <summary>
    /// The store address that the asset's default rateUrl holds; the config, rate and rate-button
    /// tests compare against it.
    /// </summary>
    const string StoreUrl = "market://details?id=com.example.sheepfarm";

    /// <summary>
    /// Starts a scene built as the farm, on the save folder, after setup (the host's network and language) and with
    /// remote config values put in place of the asset's, as a remote service would.
    /// </summary>
    static string Start(string scene, string save, Action setup, params (string key, object value)[] config)
    {
        // Host.Start returns the save folder in use, and passing an earlier return value back in
        // restarts on that same folder, as the offline sign-in test does.
        save = Host.Start(save);
        // Setup runs after the host starts and before the scene loads, so Online and Language are
        // already set when the farm's components first read them.
        setup?.Invoke();
        var remote = Resources.Load<EzConfig>("Configs/RemoteConfig");
        // Overrides go into the loaded asset before the scene loads. A string[] becomes a variant
        // with a list of values, and anything else is cast to string, so a value of another type
        // throws InvalidCastException here.
        foreach (var (key, value) in config)
            remote[key] = value is string[] list ? new EzVariant { values = list } : new EzVariant { value = (string)value };
        // FarmScene.Build builds any scene name, "Home" included, so the Home test gets the farm's
        // objects under a different scene name.
        UnityHost.RegisterScene(scene, FarmScene.Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // One step lets the new scene's components run their first frame before the test acts.
        UnityHost.Step();
        return save;
    }

    static string StartFarm(params (string key, object value)[] config) => Start(FarmScene.Name, null, null, config);

    /// <summary>
    /// CallerFilePath supplies this source file's path at compile time, so Data files are found
    /// beside the test source whatever the working directory.
    /// </summary>
    static string Data(string name, [CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "Data", name);

    /// <summary>
    /// The RectTransform and Button are added first, so T lands on a clickable UI object named
    /// after T's type.
    /// </summary>
    static T Button<T>() where T : Component => new GameObject(typeof(T).Name, typeof(RectTransform), typeof(Button)).AddComponent<T>();

    /// <summary>
    /// Fails the test when UnityHost.Click reports that nothing could be clicked.
    /// </summary>
    static void Click<T>() where T : Component => Assert.True(UnityHost.Click(Button<T>().gameObject));

    /// <summary>
    /// Counts the log lines that contain part; tests compare the count before and after an action
    /// to see whether that action logged again.
    /// </summary>
    static int Count(string part) => Host.Logs.Count(l => l.Contains(part));

    static void AwayFor(float seconds)
    {
        // The app is paused while time runs in half-second steps, then resumed. The rate tests
        // judge a store visit by how long the app was away.
        UnityHost.Pause(true);
        UnityHost.Run(seconds, 0.5f);
        UnityHost.Pause(false);
    }

    // Remote config
    [Fact]
    public void RemoteConfigTakesTheAssetDefaults()
    {
        StartFarm();
        var config = Resources.Load<EzConfig>("Configs/RemoteConfig");

        Assert.True(EzRemoteConfig.online);
        Assert.False(EzRemoteConfig.noAds);
        Assert.Equal(new[] { "AdMob" }, EzRemoteConfig.adRewardedVideoSources);
        Assert.Equal(180f, EzRemoteConfig.adShowTimeInterval);
        Assert.Equal(StoreUrl, EzRemoteConfig.rateUrl);
        // rateFirst is read straight from the asset by key and cast to int, while rateLast has no
        // entry at all.
        Assert.Equal(3, (int)config["rateFirst"]);
        Assert.False(config.TryGetValue("rateLast", out _));
        // The farm is not the Home scene: no upgrade check.
        Assert.False(Host.Logged("Application.OpenURL"));
    }

    /// <summary>
    /// Each row after the first changes one condition: a latest version of 1.0 that does not count
    /// as newer, an empty store URL, a version that is not a number, or being offline. Only the
    /// first row opens the store.
    /// </summary>
    [Theory]
    [InlineData(true, "1.2", "market://details?id=farm.next", true)]
    [InlineData(true, "1.0", "market://details?id=farm.next", false)]
    [InlineData(true, "1.2", "", false)]
    [InlineData(true, "soon", "market://details?id=farm.next", false)]
    [InlineData(false, "1.2", "market://details?id=farm.next", false)]
    public void HomeOffersTheUpgradeOnlyForANewerVersionOnline(bool online, string latest, string store, bool opened)
    {
        Start("Home", null, () => UnityHost.Online = online, ("latestVersion", latest), ("storeUrl", store));

        // EzRemoteConfig.online follows the host's network setting chosen in setup.
        Assert.Equal(online, EzRemoteConfig.online);
        Assert.Equal(opened, Host.Logged("Application.OpenURL: " + store));
    }

    // Ads
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RewardedVideoPaysWhenTheConfigGivesItSources(bool sources)
    {
        // An empty array is written as an empty source list rather than leaving the asset's single
        // default source.
        StartFarm(("adRewardedVideoSources", sources ? new[] { "AdMob" } : new string[0]));
        // The extra frame lets the ad readiness flags update after startup.
        UnityHost.Step();
        var data = DataManager.instance;
        Assert.True(data.interstitialReady.Value);
        Assert.Equal(sources, data.rewardedVideoReady.Value);

        int coins = data.iCoins.Value;
        Click<RewardButton>();

        // With sources the click pays 100 coins; without them it pays nothing and logs the cancel
        // line instead.
        Assert.Equal(coins + (sources ? 100 : 0), data.iCoins.Value);
        Assert.Equal(!sources, Host.Logged("Watching video ads cancelled."));
    }

    [Fact]
    public void GameOverShowsAnInterstitialByCountOrAfterTheTimeInterval()
    {
        // An empty rateUrl stops rate asks, as the rate test rows show, so these game overs do not
        // bring up the rate panel.
        StartFarm(("rateUrl", ""));
        GameManager.instance.OnGameStart();
        var shown = new List<bool>();
        // Records, for one GameOver call, whether it added a shown-interstitial log line.
        void GameOver()
        {
            int before = Count("EzAds.ShowInterstitial: shown");
            GameManager.instance.GameOver();
            shown.Add(Count("EzAds.ShowInterstitial: shown") > before);
        }

        GameOver();
        // 181 seconds passes the asset's 180 s adShowTimeInterval since the game started.
        UnityHost.Run(181f, 1f);
        GameOver(); // by time
        GameOver(); // third game over: adShowFirst
        GameOver();
        GameOver(); // every adShowInterval after

        // Traced: call 1 is too early and only the first game over. Call 2 shows because more than
        // 180 s passed. Call 3 shows as the third game over, call 4 does not, and call 5 is two
        // after the third. The time rule and the count rule each show an ad on their own.
        Assert.Equal(new[] { false, true, true, false, true }, shown);
        Assert.True(Panel.IsOpened(nameof(GameOverPanel)));
        bool closed = false;
        // CheckAds returns true here, and the callback has already run by the time it returns.
        Assert.True(GameManager.instance.CheckAds(() => closed = true));
        Assert.True(closed);
    }

    [Theory]
    [InlineData(false, "false", "3,5,7")]
    [InlineData(true, "false", "")]
    [InlineData(false, "true", "")]
    public void FarmInterstitialFollowsTheGameOverCountUnlessAdsAreOff(bool bought, string remoteNoAds, string shown)
    {
        // The remote noAds value arrives as the string "true" or "false", while bought is the
        // player's own flag set after startup.
        StartFarm(("noAds", remoteNoAds));
        DataManager.instance.noAds.Value = bought;
        var farm = FarmFactoryDataManager.instance;

        int closed = 0;
        // Where runs the lambda once per game-over count from 0 to 7 and keeps the counts for
        // which CheckAds returned true.
        var at = Enumerable.Range(0, 8).Where(n =>
        {
            farm.gameOverTimes = n;
            return farm.CheckAds(() => closed++);
        }).ToList();

        // With ads on, counts 3, 5 and 7 show: the first at 3 and then every second one. Either a
        // bought or a remote noAds empties the list.
        Assert.Equal(shown, string.Join(",", at));
        // The callback runs once per shown ad and never otherwise, so closed equals the number of
        // shown counts in every row.
        Assert.Equal(at.Count, closed);
    }

    // Rate
    [Fact]
    public void RatePanelOpensOnTheThirdGameOverAndAStoreVisitRates()
    {
        StartFarm();
        GameManager.instance.GameOver();
        GameManager.instance.GameOver();
        // Two game overs are still below rateFirst, which is 3.
        Assert.False(Panel.IsOpened(nameof(RatePanel)));

        GameManager.instance.GameOver();
        Assert.True(Panel.IsOpened(nameof(RatePanel)));

        // The panel's rate button opens the default store URL, and the 6 s away that follows
        // counts as a visit long enough to mark the player as rated.
        Assert.True(UnityHost.Click(UnityEngine.Object.FindObjectOfType<RatePanel>().rateButton.gameObject));
        Assert.True(Host.Logged("Application.OpenURL: " + StoreUrl));
        AwayFor(6f);
        Assert.True(RateManager.instance.rated);
    }

    [Theory]
    [InlineData(true, false, StoreUrl, "3,8,13")]
    [InlineData(false, false, StoreUrl, "")]
    [InlineData(true, true, StoreUrl, "")]
    [InlineData(true, false, "", "")]
    public void RateIsAskedFromRateFirstEveryRateIntervalUpToRateMaxCount(bool online, bool rated, string url, string asked)
    {
        Start(FarmScene.Name, null, () => UnityHost.Online = online, ("rateUrl", url));
        RateManager.instance.rated = rated;

        // CheckRate is called 20 times. In the first row, calls 3, 8 and 13 ask, five calls apart
        // starting at rateFirst, and a fourth ask at 18 is withheld by the maximum count. Being
        // offline, being already rated or having an empty URL stops every ask.
        Assert.Equal(asked, string.Join(",", Enumerable.Range(1, 20).Where(_ => RateManager.instance.CheckRate())));
    }

    [Theory]
    [InlineData(StoreUrl, 6f, "Succeeded")]
    [InlineData(StoreUrl, 2f, "Failed")]
    [InlineData("", 6f, "")]
    public void RateButtonVisitCountsOnlyWhenAwayForRateMinTime(string url, float away, string result)
    {
        StartFarm(("rateUrl", url));
        Click<RateButton>();
        Assert.True(Host.Logged("Rate / Farm / Click"));
        // The click always logs its analytics event, but the store opens only when there is a URL.
        Assert.Equal(url != "", Host.Logged("Application.OpenURL"));

        AwayFor(away);

        // 6 s away counts as a successful rating and 2 s as a failure, so rateMinTime lies above 2
        // s and at most 6 s. Without a store visit, neither result is logged.
        Assert.Equal(result == "Succeeded", RateManager.instance.rated);
        Assert.Equal(result == "Succeeded", Host.Logged("Rate / Succeeded"));
        Assert.Equal(result == "Failed", Host.Logged("Rate / Failed"));
    }

    [Fact]
    public void PausingWithoutAStoreVisitDecidesNothing()
    {
        StartFarm();
        // The first CheckRate call is below rateFirst and opens no store, so the pause that
        // follows has no visit to judge.
        RateManager.instance.CheckRate();

        AwayFor(6f);

        Assert.False(RateManager.instance.rated);
        Assert.False(Host.Logged("Rate / Succeeded") || Host.Logged("Rate / Failed"));
    }

    // Share
    [Fact]
    public void ShareButtonSharesTheAppAndTheTestButtonSavesAScreenshot()
    {
        StartFarm();
        Click<ShareButton>();
        Assert.True(Host.Logged("GoogleAnalyticsV4 event: Share / App / https://play.google.com/store/apps/details?id=com.example.sheepfarm"));
        Assert.True(Host.Logged("EzNative.ShareText: \"Come and herd sheep with me! \" subject \"https://play.google.com/"));

        // The capture needs a frame before its file exists, hence the step after OnClick.
        new GameObject("Capture").AddComponent<TestCaptureScreenToGallery>().OnClick();
        UnityHost.Step();

        // Assert.Single requires exactly one file in the gallery's Screenshots folder.
        var shot = Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery", "Screenshots")));
        Assert.Matches(@"Farm\d+\.jpg$", shot);
        Assert.True(new FileInfo(shot).Length > 0);
    }

    [Theory]
    [InlineData(SystemLanguage.English, "Share.jpg", false)]
    [InlineData(SystemLanguage.ChineseSimplified, "", false)]
    [InlineData(SystemLanguage.ChineseSimplified, "Missing.jpg", false)]
    [InlineData(SystemLanguage.ChineseSimplified, "Share.jpg", true)]
    public void ShareSendsTheImageOnlyInChineseWhenItIsCached(SystemLanguage language, string image, bool withImage)
    {
        // An empty image leaves shareAppImage empty. The other rows point into Data, where
        // Missing.jpg does not exist.
        Start(FarmScene.Name, null, () => UnityHost.Language = language, ("shareAppImage", image == "" ? "" : Data(image)));
        // The step gives the image loader a frame to cache the configured image before sharing.
        UnityHost.Step();

        SocialManager.instance.Share();

        // Only Simplified Chinese with a cached image shares the image; every other row falls back
        // to text.
        Assert.Equal(withImage, Host.Logged("EzNative.ShareImage: " + EzImageLoader.GetCachedFile(Data("Share.jpg")) + " (found)"));
        Assert.Equal(!withImage, Host.Logged("EzNative.ShareText"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void ScreenshotShareWritesTheShotIntoTheTargetTexture(int overload)
    {
        StartFarm();
        var social = SocialManager.instance;
        var target = new Texture2D(8, 8);
        // Overload 0 shares without a target texture. Each of the other overloads fills the 4 by 4
        // block at (2,2) of the 8 by 8 target: overload 2 fits a 100 by 100 screen rect into that
        // block, and overloads 1 and 3 pass a 4 by 4 area with 2, 2.
        if (overload == 0)
            social.ShareScreenshot("Look", "Farm");
        else if (overload == 1)
            social.ShareScreenshot(new Rect(0, 0, 4, 4), target, 2, 2, "Look", "Farm");
        else if (overload == 2)
            social.ShareScreenshot(new Rect(0, 0, 100, 100), target, new Rect(2, 2, 4, 4), "Look", "Farm");
        else
        {
            var area = new GameObject("Area", typeof(RectTransform)).GetComponent<RectTransform>();
            area.sizeDelta = new Vector2(4, 4);
            area.position = new Vector3(300, 500, 0);
            social.ShareScreenshot(area, target, 2, 2, "Look", "Farm");
        }
        // Nothing is shared right after the call; the capture finishes on the next step.
        Assert.False(Host.Logged("EzNative.ShareImage"));
        UnityHost.Step();

        var path = Path.Combine(Application.persistentDataPath, "screenshot.jpg");
        // In all four rows the shared file is screenshot.jpg in persistentDataPath.
        Assert.True(Host.Logged($"EzNative.ShareImage: {path} (found) \"Look\" subject \"Farm\""));
        if (overload > 0)
        {
            // The shot (opaque black) fills pixels 2..5 of the target; the rest stays clear.
            Assert.Equal(Color.black, target.GetPixel(2, 2));
            Assert.Equal(Color.black, target.GetPixel(5, 5));
            // Pixels 1 and 6 are the nearest ones outside the filled block on each side.
            Assert.Equal(default(Color), target.GetPixel(1, 1));
            Assert.Equal(default(Color), target.GetPixel(6, 6));
        }
    }

    // Social
    [Fact]
    public void SignInFillsThePlayerAndReportsScoresAndAchievements()
    {
        StartFarm();
        var social = SocialManager.instance;
        // Online sign-in names the player after the OS user and loads an avatar that differs from
        // the default.
        Assert.Equal(Environment.UserName, social.playerName.Value);
        Assert.NotNull(social.playerAvatar.Value);
        Assert.NotEqual(social.defaultPlayerAvatar, social.playerAvatar.Value);

        Click<LeaderboardButton>();
        Click<AchievementButton>();
        Assert.True(Host.Logged("Social: leaderboard UI shown") && Host.Logged("Social: achievements UI shown"));

        // A score update is reported to leaderboard_best_score.
        DataManager.instance.UpdateScore(120);
        Assert.True(Host.Logged("Social: score 120 reported to leaderboard leaderboard_best_score"));
        Assert.True(social.ReportAchievement("RichFarmer", 500));
        // The expected value is 500 over the first objective's target, as a percentage capped at
        // 100.
        double progress = Math.Min(100, 500 / social.achievementObjectives[0].target * 100);
        Assert.True(Host.Logged($"Social: progress {progress} reported to achievement achievement_rich_farmer"));
        // Names with no configured leaderboard or achievement return false.
        Assert.False(social.ReportLeaderboard("Weekly", 1));
        Assert.False(social.ReportAchievement("Shepherd", 1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OfflineSignInGivesAGuestNameOnlyToAPlayerWithoutOne(bool signedInBefore)
    {
        // The first run goes online only to create a save holding a signed-in name, and its folder
        // is then reused offline.
        string save = signedInBefore ? StartFarm() : null;

        Start(FarmScene.Name, save, () => UnityHost.Online = false);
        var social = SocialManager.instance;

        if (signedInBefore)
            Assert.Equal(Environment.UserName, social.playerName.Value);
        else
            Assert.Matches(@"^Guest\d{9}$", social.playerName.Value);
        // Offline, both kinds of player get the default avatar, and reports return false.
        Assert.Equal(social.defaultPlayerAvatar, social.playerAvatar.Value);
        Assert.False(social.ReportScore(10));
        Assert.False(social.ReportAchievement("RichFarmer", 10));
    }

    // Analytics
    [Fact]
    public void AnalyticsEventsAndErrorsReachTheirServices()
    {
        StartFarm();
        // Startup alone logs the app event.
        Assert.True(Host.Logged("FB.LogAppEvent: HelloWorld"));

        GameManager.instance.OnGameStart();
        // A game start goes to two analytics services at once.
        Assert.True(Host.Logged("GoogleAnalyticsV4 event: Game / Start /  / 0"));
        Assert.True(Host.Logged("GameAnalytics design event: Game:Start"));

        DataManager.instance.EarnCoins(5, "Test");
        Assert.True(Host.Logged("GoogleAnalyticsV4 event: Earn / ICoins / Test / 5"));
        Assert.True(Host.Logged("GameAnalytics resource event: Source 5 ICoins (Test )"));
        DataManager.instance.GainCoins(1e20, "Test");
        DataManager.instance.CostCoins(1e20, "Test");
        // 1e20 lies beyond the range of long, and the spend is logged with the largest long value.
        Assert.True(Host.Logged("GoogleAnalyticsV4 event: Spend / DCoins / Test / 9223372036854775807"));

        Debug.LogError("A truck is lost");
        // Error-level Debug logs are forwarded as custom exceptions.
        Assert.True(Host.Logged("Crashlytics custom exception erro: A truck is lost"));
    }

    // Push
    [Fact]
    public void PushStartsJPushWithTagsAndSchedulesANotification()
    {
        Host.StartFarm();
        var push = PushManager.instance;
        Assert.True(Host.Logged("JPush.Init for PushManager"));
        Assert.True(Host.Logged("JPush.AddTags #0: EN, 1.0"));
        Assert.True(Host.Logged("JPush.RequestPermission"));

        push.PushNotification(7, "The trucks are full", "Farm", 3600);

        // The arguments (7, "The trucks are full", "Farm", 3600) log as "#7 at 3600: Farm - The
        // trucks are full", so the third argument is printed before the second.
        Assert.True(Host.Logged("JPush.AddLocalNotification #7 at 3600: Farm - The trucks are full"));
    }

    // Clipboard
    [Fact]
    public void ClipboardKeepsTheLastTextSet()
    {
        Host.Start();
        // Before any text is set, GetText returns an empty string.
        Assert.Equal("", EzClipboard.GetText());

        EzClipboard.SetText("Farm code 42");
        // Setting an empty string leaves the earlier text in place.
        EzClipboard.SetText("");

        Assert.Equal("Farm code 42", EzClipboard.GetText());
    }

    // Asset bundles
    [Fact]
    public void SpawnerCachesAPrefabFromABundleAndSpawnsIt()
    {
        Host.Start();
        new GameObject("EzAssetSpawner", typeof(EzAssetSpawner));
        var spawner = EzAssetSpawner.instance;
        GameObject cached = null;
        var progress = new List<float>();
        var calls = new List<string>();
        string fileUrl = new Uri(Data("Bundle")).AbsoluteUri;

        // All four requests are queued before any frame runs, and only the first one reports
        // progress.
        spawner.Cache(Data("Bundle"), "Barn", prefab => cached = prefab, progress.Add);
        spawner.Cache(Data("NoBundle"), "Barn", prefab => calls.Add("failed " + (prefab == null)));
        spawner.Cache(fileUrl, "Barn", prefab => calls.Add("first " + (prefab == spawner.GetCachedPrefab(fileUrl, "Barn"))));
        spawner.Cache(fileUrl, "Barn", prefab => calls.Add("second " + (prefab == spawner.GetCachedPrefab(fileUrl, "Barn"))));
        // A tenth of a second of frames lets the queued loads finish.
        UnityHost.Run(0.1f);
        // The bundle is already cached here, and its callback result is in calls with no further
        // frame before the asserts.
        spawner.Cache(Data("Bundle"), "Barn", prefab => calls.Add("cached " + (prefab == cached)));

        Assert.Equal("Barn", cached.name);
        Assert.Same(cached, spawner.GetCachedPrefab(Data("Bundle"), "Barn"));
        // The missing bundle's failure is reported before the two file-URL callbacks, and both
        // duplicate file-URL requests receive the cached prefab.
        Assert.Equal(new[] { "failed True", "first True", "second True", "cached True" }, calls);
        Assert.Equal(new[] { 0f, 1f }, progress);
        // Spawn<T> returns component T of a new instance, which keeps the prefab's collider size
        // and its Roof child.
        var barn = spawner.Spawn<BoxCollider>(Data("Bundle"), "Barn");
        Assert.Equal(new Vector3(4, 2, 3), barn.size);
        Assert.Same(barn, UnityEngine.Object.FindObjectOfType<BoxCollider>());
        Assert.NotNull(barn.transform.Find("Roof"));

        Assert.True(Host.Logged("AssetBundleLoader: no bundle at " + Data("NoBundle")));
        Assert.False(spawner.IsCached(Data("NoBundle"), "Barn"));
        // A path that failed to load stays uncached, and Spawn returns null for it.
        Assert.Null(spawner.Spawn(Data("NoBundle"), "Barn"));
    }

    // Images
    [Fact]
    public void PromoAndShareImagesAreCachedAndUrlButtonsOpenTheirUrl()
    {
        StartFarm(("promoImages", new[] { Data("Promo.png"), Data("Missing.png") }), ("shareAppImage", Data("Share.jpg")));
        // The run gives the loader time to fetch each configured image, logging the one that is
        // missing.
        UnityHost.Run(0.1f);

        Assert.NotNull(EzImageLoader.GetCachedFile(Data("Promo.png")));
        Assert.NotNull(EzImageLoader.GetCachedFile(Data("Share.jpg")));
        Assert.Null(EzImageLoader.GetCachedFile(Data("Missing.png")));
        Assert.True(Host.Logged("EzImageLoader: cannot fetch " + Data("Missing.png")));

        var button = Button<GotoUrlButton>();
        button.url = "https://example.com/farm";
        Assert.True(UnityHost.Click(button.gameObject));
        button.url = "";
        Assert.True(UnityHost.Click(button.gameObject));

        // The empty-URL click still counts as a click but opens nothing, and since this is the
        // only OpenURL line in the run, startup opened none.
        Assert.Equal(new[] { "Application.OpenURL: https://example.com/farm" }, Host.Logs.Where(l => l.StartsWith("Application.OpenURL")));
    }
}
