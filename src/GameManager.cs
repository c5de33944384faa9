/*
 * Bootstraps the game's shared services and routes game-start and game-over events through revive,
 * rating and interstitial-ad checks. Initialize sets up logging, localization, the file and image
 * loaders and Facebook, spawns the manager prefabs, and then loads remote config in a coroutine.
 * Ads, image caching and the upgrade prompt wait for OnInitConfig, which runs once config arrives.
 * OnGameOver offers a revive first. Without a revive, GameOver tries a rate prompt, then an
 * interstitial, and then opens the game-over panel. While the component is enabled, error logs
 * from any thread go to Crashlytics.
 */
using UnityEngine;
using UnityEngine.Events;
using Facebook.Unity;
using DG.Tweening;
using GameAnalyticsSDK;

public class GameManager : BaseManager<GameManager>
{
    public GameObject[] managers;
    public bool debug = true;
    public int frameRate = 60;
    public SystemLanguage testLanguage = SystemLanguage.Unknown;

    //revive
    private int reviveCount = 0;
    /// <summary>
    /// Set at each game start; CheckRevive measures play time against it.
    /// </summary>
    private float gameStartTime;

    //ads
    private float interstitialTime = -1;
    /// <summary>
    /// Counts GameOver calls for this run; CheckAds uses it to schedule interstitials by count.
    /// </summary>
    private int gameOverTimes = 0;

    protected override void Initialize()
    {
        // When debug is false, every Debug.Log call in the game is silenced.
        Debug.unityLogger.logEnabled = debug;

        Localization.Init();
        EzFileLoader.Init();
        EzImageLoader.Init();

        FB.Init();

        InitManagers();
        // The config load is asynchronous, so ads are not initialized when Initialize returns;
        // they start later in OnInitConfig.
        InitConfig();

        Application.targetFrameRate = frameRate;

        GameAnalytics.Initialize();
    }

    void OnEnable()
    {
        Application.logMessageReceivedThreaded += this.LogMultiThreadCallback;
    }

    void OnDisable()
    {
        Application.logMessageReceivedThreaded -= this.LogMultiThreadCallback;
    }

    public void LogMultiThreadCallback(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            // Only LogType.Error entries are forwarded; warnings, asserts and LogType.Exception
            // entries are not.
            Fabric.Crashlytics.Crashlytics.RecordCustomException("erro", condition, stackTrace);
        }
    }

    //remote config
    protected virtual void InitConfig()
    {
        var config = Resources.Load<EzConfig>("Configs/RemoteConfig");
        StartCoroutine(EzRemoteConfig.Init(OnInitConfig, config.dict));
    }

    protected virtual void InitManagers()
    {
        foreach (var manager in managers)
        {
            Instantiate(manager);
        }
    }

    protected virtual void OnInitConfig()
    {
        // The remote noAds switch skips ad SDK setup entirely.
        if (!EzRemoteConfig.noAds)
            EzAds.Initialize(EzRemoteConfig.adInterstitialSources, EzRemoteConfig.adRewardedVideoSources);

        StartCoroutine(EzImageLoader.CacheImages(EzRemoteConfig.promoImages));
        StartCoroutine(EzImageLoader.CacheImage(EzRemoteConfig.shareAppImage));

        // check upgrade
        if (EzRemoteConfig.online && SceneManager.instance.currentScene == "Home")
        {
            // The upgrade prompt appears only when config came from the server and the Home scene
            // is active.
            EzUpgrade.OpenUpgrade();
        }
    }

    //quit
    public bool isQuiting { get; private set; }

    protected virtual void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        isQuiting = true;
    }

    //event
    public void OnGameStart()
    {
        reviveCount = 0;
        EzAnalytics.LogEvent("Game", "Start");
        gameStartTime = Time.realtimeSinceStartup;

        // make sure the interstitial wont show when game is started
        if (interstitialTime < 0)
        {
            // interstitialTime starts at -1, so the first game start stamps it. Later starts leave
            // it alone, so the time-based ad branch can't fire until adShowTimeInterval seconds
            // after the first start.
            interstitialTime = Time.realtimeSinceStartup;
        }
    }

    public void OnGameOver(int score = default(int), bool revivable = default(bool))
    {
        EzAnalytics.LogEvent("Game", "Over", score.ToString());

        // A successful revive returns early, so GameOver does not run and gameOverTimes is not
        // incremented for that death.
        if (revivable && CheckRevive()) return;

        // no revive, game over
        GameOver();
    }

    public void GameOver()
    {
        gameOverTimes++;

        // When the rate panel opens, both the ad check and the game-over panel are skipped for
        // this call.
        if (RateManager.instance.CheckRate()) return;

        // rate was not checked, check the interstitial
        CheckAds();

        OpenGameOver();
    }

    public void OpenGameOver()
    {
        Panel.Open(nameof(GameOverPanel));
    }

    //revive
    public bool CheckRevive()
    {
        // A reviveMaxCount of 0 means unlimited. Otherwise the post-increment runs only when the
        // first two checks pass. With a max of 2, counts 0 and 1 pass and count 2 fails.
        if (Time.realtimeSinceStartup - gameStartTime > EzRemoteConfig.reviveMinTime
            && EzAds.IsRewardedVideoReady()
            && (EzRemoteConfig.reviveMaxCount == 0 || reviveCount++ < EzRemoteConfig.reviveMaxCount))
        {
            OpenRevive();
            return true;
        }
        return false;
    }

    public void OpenRevive()
    {
        Panel.Open(nameof(RevivePanel));
    }

    //ads
    public bool CheckAds(System.Action next = null)
    {
        // && binds tighter than ||, so either enough seconds have passed or the count schedule
        // matches. With adShowFirst 3 and adShowInterval 2, game overs 3, 5 and 7 qualify.
        if (!DataManager.instance.noAds
            && !EzRemoteConfig.noAds
            && (Time.realtimeSinceStartup - interstitialTime > EzRemoteConfig.adShowTimeInterval
                || gameOverTimes >= EzRemoteConfig.adShowFirst
                    && (gameOverTimes - EzRemoteConfig.adShowFirst) % EzRemoteConfig.adShowInterval == 0))
        {
            // The timestamp is reset before showing, whether or not ShowInterstitial succeeds.
            interstitialTime = Time.realtimeSinceStartup;
            return EzAds.ShowInterstitial(next);
        }
        return false;
    }
}
