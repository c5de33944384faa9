/*
 * Connects the game to Unity's Social API. Initialize creates the player name, avatar name and
 * avatar sprite properties, then authenticates the local user: success copies the platform name
 * and image into them and builds the achievement lookup, while failure gives an empty name a
 * random guest name. Leaderboard and achievement reports map names to platform ids and return
 * false when the user is not authenticated or a name is unknown. The share methods share app text
 * or a cached image, or capture a screenshot to one fixed file and share that path.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.SocialPlatforms;

public class SocialManager : BaseManager<SocialManager>
{
    public bool debug;
    public Sprite defaultPlayerAvatar;
    /// <summary>
    /// Maps leaderboard names used by callers to platform leaderboard ids; ReportLeaderboard
    /// rejects names not in it.
    /// </summary>
    public EzConfig leaderboardIds;
    public string scoreLeaderboard;
    public EzConfig achievementIds;
    /// <summary>
    /// Each item's name keys both the achievements dictionary and achievementIds, and its target is
    /// the value that counts as 100% progress.
    /// </summary>
    public ObjectiveDatum[] achievementObjectives;
    /// <summary>
    /// Stays null until a successful login runs InitAchievements; ReportAchievement returns false
    /// while it is null.
    /// </summary>
    protected Dictionary<string, ObjectiveDatum> achievements;

    public StringPersistentProperty playerName { get; private set; }
    public SpriteObservableProperty playerAvatar { get; private set; }
    public StringPersistentProperty playerAvatarName { get; private set; }

    private const string SCREENSHOT_FILE = "screenshot.jpg";
    static UnityEngine.Events.UnityAction<Texture2D> onCapture;
    private static string SCREENSHOT_PATH
    {
        get { return Path.Combine(Application.persistentDataPath, SCREENSHOT_FILE); }
    }

    /// <summary>
    /// The properties are created before Authenticate because both callbacks write to playerName
    /// and the success callback also writes to playerAvatar.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        playerName = new StringPersistentProperty("PlayerName", string.Empty);
        playerAvatar = new SpriteObservableProperty(defaultPlayerAvatar, "PlayerAvatar");
        playerAvatarName = new StringPersistentProperty("PlayerAvatarName", string.Empty);

        InitGooglePlayGameService();

        Authenticate(UpdatePlayerInfo, FixupPlayerInfo);
    }

    public void InitGooglePlayGameService()
    {
    }

    public void Authenticate(Action onSuccess, Action onFailed = null)
    {
        // The callback is chosen by the result, and ?.Invoke makes a null callback, such as the
        // default onFailed, a no-op.
        Social.localUser.Authenticate(success => (success ? onSuccess : onFailed)?.Invoke());
    }

    public void UpdatePlayerInfo()
    {
        if (Social.localUser != null)
        {
            playerName.Value = Social.localUser.userName;
            Texture2D image = Social.localUser.image;
            // Without a platform image the avatar keeps its current value.
            if (image != null)
            {
                playerAvatar.Value = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            }
            InitAchievements();
        }
    }

    void InitAchievements()
    {
        // With a null or empty array the dictionary is left unchanged, null if never built, so
        // ReportAchievement returns false for every name.
        if (achievementObjectives != null && achievementObjectives.Length > 0)
        {
            achievements = new Dictionary<string, ObjectiveDatum>();
            foreach (var item in achievementObjectives)
            {
                // On a duplicate name the first objective is kept and later ones are only logged.
                if (achievements.ContainsKey(item.name))
                {
                    Debug.LogWarning("Duplicated achievement: " + item.name);
                }
                else
                achievements.Add(item.name, item);
            }
        }
    }
    public void FixupPlayerInfo()
    {
        // Runs only on failed login and only when playerName is empty; the check relies on
        // playerName converting to string.
        if (string.IsNullOrEmpty(playerName))
        {
            // Random.Range with ints excludes the upper bound, so the suffix is a nine-digit
            // number from 123456789 to 987654320.
            playerName.Value = Localization.GetText("Guest") + UnityEngine.Random.Range(123456789, 987654321);
        }
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }
    public bool ReportLeaderboard(string name, long value)
    {
        if (!Social.localUser.authenticated || !leaderboardIds.ContainsKey(name)) return false;
        // True means the score was handed to Social.ReportScore, not that the platform accepted
        // it, since the result callback is null.
        Social.ReportScore(value, leaderboardIds[name], null);
        return true;
    }

    public bool ReportScore(long score)
    {
        return ReportLeaderboard(scoreLeaderboard, score);
    }


    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public bool ReportAchievement<T>(string name, T value)
    {
        if (!Social.localUser.authenticated || achievements == null || !achievements.ContainsKey(name) || !achievementIds.ContainsKey(name)) return false;
        Social.ReportProgress(achievementIds[name], Math.Min(100, Convert.ToDouble(value) / achievements[name].target * 100), null);
        return true;
    }

    public void Share()
    {
        EzAnalytics.Share("App", EzRemoteConfig.shareAppUrl);
        var fileName = EzImageLoader.GetCachedFile(EzRemoteConfig.shareAppImage);
        // The image share needs both the CN language and a cached image file, and then joins the
        // text and URL into one message; otherwise they are passed separately.
        if (Localization.GetLanguage() == "CN" && !string.IsNullOrEmpty(fileName))
        {
            EzNative.ShareImage(fileName, EzRemoteConfig.shareAppText + EzRemoteConfig.shareAppUrl, Application.installerName);
        }
        else
        {
            EzNative.ShareText(EzRemoteConfig.shareAppText, EzRemoteConfig.shareAppUrl, Application.installerName);
        }
    }

    public void ShareScreenshot(string text = "", string subject = "", string title = "")
    {
        // Capture runs as a coroutine, so the share happens later, once the callback receives the
        // written file path.
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void ShareScreenshot(Rect fromRect, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, fromRect, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void ShareScreenshot(RectTransform rectTransform, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, rectTransform, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void ShareScreenshot(Rect fromRect, Texture2D toTex, int toX, int toY, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, fromRect, toTex, toX, toY, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void ShareScreenshot(RectTransform rectTransform, Texture2D toTex, int toX, int toY, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, rectTransform, toTex, toX, toY, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }


    public void ShareScreenshot(Rect fromRect, Texture2D toTex, Rect toRect, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, fromRect, toTex, toRect, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void ShareScreenshot(RectTransform rectTransform, Texture2D toTex, Rect toRect, string text = "", string subject = "", string title = "")
    {
        StartCoroutine(EzScreenshot.Capture(SCREENSHOT_PATH, rectTransform, toTex, toRect, path =>
        {
            EzNative.ShareImage(path, text, subject, title);
        }));
    }

    public void CaptureScreenToGallery()
    {
        StartCoroutine(EzScreenshot.Capture(texture => {
            // The name pattern keeps the {0} placeholder unformatted and is passed as is to
            // SaveImageToGallery.
            EzNative.SaveImageToGallery(texture, "Screenshots", Application.productName + "{0}.jpg");
        }));
    }
}
