using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

/// <summary>Rewards, panels and the meta-game, each as the program joins it.</summary>
public class MetaTests
{
    /// <summary>An inactive UI object with the components; activate it once its fields are set.</summary>
    internal static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Deactivating before adding components holds back their Awake and OnEnable until the
        // caller activates the object.
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    internal static T Button<T>(Transform parent, Action<T> set) where T : Component
    {
        // The object is named after T's type, so a test can find it by that name.
        var go = UI(typeof(T).Name, parent, typeof(Image), typeof(Button), typeof(T));
        set(go.GetComponent<T>());
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    /// <summary>Saves a date as DateTimePersistentProperty keeps it, as a past run would have left it.</summary>
    internal static void SaveDate(string key, DateTime date) => EzPrefs.SetString(key, date.ToBinary().ToString(CultureInfo.InvariantCulture));

    /// <summary>A run whose game manager is up and has its remote config (ads ready).</summary>
    internal static string StartGame(string save = null)
    {
        // Host.Start resets onto the given or a new save folder; GameManager.instance is checked
        // to exist before the first frame runs.
        save = Host.Start(save);
        Assert.NotNull(GameManager.instance);
        UnityHost.Step();
        return save;
    }

    static Transform Canvas() => new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;

    /// <summary>
    /// Returns the first Panel whose object has the given name, or null when none is loaded.
    /// </summary>
    static Panel Opened(string name) => Array.Find(UnityEngine.Object.FindObjectsOfType<Panel>(), p => p.name == name);

    /// <summary>
    /// transform.Find returns null for a wrong path, so these helpers throw instead of returning.
    /// </summary>
    static GameObject Child(Component c, string path) => c.transform.Find(path).gameObject;

    static string Text(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    [Fact]
    public void Currency_EarnsSpendsScoresAndKeepsItAcrossRuns()
    {
        var save = Host.Start();
        var data = DataManager.instance;
        Assert.NotNull(SocialManager.instance);
        UnityHost.Step();
        // 50 earned less 30 spent leaves 20, which SpendCoins returns.
        data.EarnCoins(50, "Test");
        Assert.Equal(20, data.SpendCoins(30));
        // Spending 21 of 20 fails with -1 and leaves the balance as it was.
        Assert.Equal(-1, data.SpendCoins(21));
        data.GainCoins(1.5e6);
        // Big-number coins: 1.5e6 less 1e6 leaves 0.5e6.
        Assert.Equal(0.5e6, data.CostCoins(1e6));
        data.GainDiamonds(7);
        // Costing 8 of 7 diamonds fails with -1.
        Assert.Equal(-1, data.CostDiamonds(8));
        data.Earn("Diamonds", 3);
        // Spending by name: 7 plus 3 is 10, less 6 leaves 4; the unknown name "Rubies" returns -2.
        Assert.Equal(4, data.Spend("Diamonds", 6));
        Assert.Equal(-2, data.Spend("Rubies", 1));
        // 12 beats the best score and is reported to the social service; 5 does not beat it.
        Assert.True(data.UpdateScore(12));
        Assert.True(Host.Logged("Social: score 12 reported"));
        Assert.False(data.UpdateScore(5));

        Host.Start(save);
        data = DataManager.instance;
        // On the same save folder the values come back: coins 20, diamonds 4, last score 5, best
        // 12 and two plays after the second start.
        Assert.Equal(new[] { 20, 4, 5, 12, 2 }, new[] { data.iCoins.Value, data.diamonds.Value, data.score.Value, data.bestScore.Value, data.playTimes.Value });
        Assert.Equal(0.5e6, data.dCoins.Value);
    }

    [Fact]
    public void Panels_OpenPendCloseAndCancelThroughTheirButtons()
    {
        Host.Start();
        var canvas = Canvas();
        var open = Button<OpenPanelButton>(canvas, b => b.panelName = "RewardPanel");
        var close = Button<ClosePanelButton>(canvas, b => b.panelName = "RewardPanel");
        Assert.True(UnityHost.Click(open.gameObject));
        Assert.True(Panel.IsOpened("RewardPanel"));
        bool pendingOpened = false;
        // The loading screen is queued behind the open reward panel and does not open while that
        // panel stays up.
        Panel.OpenPending("LoadingScreen", onOpen: () => pendingOpened = true);
        UnityHost.Run(0.5f);
        Assert.False(pendingOpened);

        // Closing the reward panel lets the pending panel open and run its onOpen.
        Assert.True(UnityHost.Click(close.gameObject));
        UnityHost.Run(0.1f);
        Assert.False(Panel.IsOpened("RewardPanel"));
        Assert.True(pendingOpened && Panel.IsOpened("LoadingScreen"));
        Assert.True(Host.Logged("LoadingScreen"));

        // The claim button closes (onClose); the check-in panel's close button cancels (onCancel).
        string called = "";
        // The strings record which callback each button triggered, in order.
        Panel.Open("RewardPanel", () => called += "close", () => called += "cancel");
        Assert.True(UnityHost.Click(Child(Opened("RewardPanel"), "ClaimButton")));
        Panel.Open("CheckInPanel", () => called += "close", () => called += "cancel");
        Assert.True(UnityHost.Click(Child(Opened("CheckInPanel"), "CloseButton")));
        Assert.Equal("closecancel", called);
        // A panel name with nothing behind it gives null.
        Assert.Null(Panel.Open("NoSuchPanel"));
    }

    [Fact]
    public void Rewards_ShowInThePanelAndFlyInOnClaim()
    {
        StartGame();
        var canvas = Canvas();
        // BigNumber formatting shows 1000 as "+1K" in the reward panel.
        var coins = Button<TestAddCoins>(canvas, b => { b.coins = 1000; b.effectCount = 4; b.countType = NumberType.BigNumber; b.useRewardPanel = true; });
        Assert.True(UnityHost.Click(coins.gameObject));
        var panel = Opened("RewardPanel");
        Assert.Equal("+1K", Text(panel, "Rewards/1/Count"));
        Assert.True(UnityHost.Click(Child(panel, "ClaimButton")));
        UnityHost.Step();
        // Claiming spawns four flying effects, and the coins are added only once the effects
        // arrive.
        Assert.Equal(4, RewardEffectSpawners.instance.GetComponentsInChildren<RewardDCoinEffect>().Length);
        Assert.Equal(0, DataManager.instance.dCoins.Value);
        UnityHost.Run(1f);
        Assert.Equal(1000, DataManager.instance.dCoins.Value);
        // A second later all 1000 coins are in and the effects are gone.
        Assert.Empty(RewardEffectSpawners.instance.GetComponentsInChildren<RewardDCoinEffect>());

        var diamonds = Button<TestAddDiamonds>(canvas, b => { b.diamonds = 20; b.effectCount = 20; });
        var rewards = Button<TestAddRewards>(canvas, b => b.rewards = new[] { new ClaimableReward { name = "ICoins", count = 7 }, new ClaimableReward { name = "DCoins", count = 2500 } });
        // This claim bypasses the reward panel; its "Rubies" entry adds nothing, as Rubies is not
        // a currency.
        var claim = Button<ClaimButton>(canvas, b => { b.rewards = new[] { new ClaimableReward { name = "Diamonds", count = 1 }, new ClaimableReward { name = "Rubies", count = 5 } }; b.useRewardPanel = false; });
        var video = Button<RewardButton>(canvas, b => { });
        Assert.True(UnityHost.Click(rewards.gameObject));
        var shown = Opened("RewardPanel");
        Assert.Equal("+7 +2K", Text(shown, "Rewards/1/Count") + " " + Text(shown, "Rewards/2/Count"));
        Assert.True(UnityHost.Click(Child(shown, "ClaimButton")));
        Assert.True(UnityHost.Click(diamonds.gameObject));
        UnityHost.Step();
        Assert.True(UnityHost.Click(Child(Opened("RewardPanel"), "ClaimButton")));
        Assert.True(UnityHost.Click(claim.gameObject));
        Assert.True(UnityHost.Click(video.gameObject));
        UnityHost.Run(2f);
        // Totals: diamonds 20 plus 1 is 21; coins 7 plus the ad reward; big-number coins 1000 plus
        // 2500 is 3500.
        Assert.Equal(21, DataManager.instance.diamonds.Value);
        Assert.Equal(7 + EzRemoteConfig.adRewardAmount, DataManager.instance.iCoins.Value);
        Assert.Equal(3500, DataManager.instance.dCoins.Value);
    }

    [Fact]
    public void CheckIn_OpensItsPanelByItselfAndClaimsTheDay()
    {
        var save = Host.Start();
        CheckInButton button = null;
        // The check-in button is added to the farm canvas whenever the farm scene is built, and
        // watches the DailyRewardsClaimable observable.
        Action addButton = () => button = Button<CheckInButton>(Host.Find("FarmCanvas").transform, b => b.observableName = "DailyRewardsClaimable");
        Host.LoadFarm(addButton);
        // About two seconds after the farm loads, the check-in panel opens without a click.
        UnityHost.Run(2.1f);
        var panel = Opened("CheckInPanel");
        Assert.Equal("Day 2", Text(panel, "Days/2/Title"));
        Assert.Equal("+100", Text(panel, "Days/1/Rewards/1/Count"));
        // Only the current day, day 1, offers a claim button.
        Assert.False(Child(panel, "Days/2/ClaimButton").activeSelf);

        // Loaded again, the day's claim still opens one reward panel.
        var day = Child(panel, "Days/1").GetComponent<DailyRewardsItem>();
        // Unloading and loading the day again mimics a recycled list item; its claim must still
        // open a single reward panel.
        day.Unload();
        day.Load(0);
        var claim = Child(panel, "Days/1/ClaimButton");
        Assert.True(UnityHost.Click(claim));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<RewardPanel>());
        Assert.True(UnityHost.Click(Child(Opened("RewardPanel"), "ClaimButton")));
        // Day 1 grants 100 big-number coins.
        Assert.Equal(100, DataManager.instance.dCoins.Value);
        Assert.Equal("Claimed", claim.GetComponentInChildren<Text>().text);
        // With nothing left to claim, the check-in button hides.
        Assert.False(button.gameObject.activeSelf);
        // A claimed day takes no second tap.
        Assert.False(UnityHost.Click(claim));

        // After two days away the streak restarts at day 1, which can be claimed again.
        Host.Start(save);
        // The last visit moved two days back breaks the streak.
        CoreTests.SaveLastVisit(2);
        Host.LoadFarm(addButton);
        UnityHost.Run(2.1f);
        Assert.True(UnityHost.Click(Child(Opened("CheckInPanel"), "Days/1/ClaimButton")));
    }

    [Fact]
    public void DailyQuests_TrackTheirObjectivesAndClaimThroughTheRewardPanel()
    {
        var save = Host.StartFarm();
        var quests = QuestManager.instance;
        // The quest item and its children are built inactive and wired field by field, then
        // activated all at once.
        var item = UI("Quest", Canvas(), typeof(CanvasGroup), typeof(DailyQuestItem)).GetComponent<DailyQuestItem>();
        item.objectivePack = UI("Objectives", item.transform, typeof(ObjectivePackItem)).GetComponent<ObjectivePackItem>();
        var objective = UI("Objective", item.objectivePack.transform, typeof(ObjectiveItem)).GetComponent<ObjectiveItem>();
        objective.descText = UI("Desc", objective.transform, typeof(Text)).GetComponent<Text>();
        objective.progressText = UI("Progress", objective.transform, typeof(Text)).GetComponent<Text>();
        objective.progressBar = UI("Bar", objective.transform, typeof(Image)).GetComponent<Image>();
        // A spare child beyond the quest's one objective holds none to unload.
        UI("Spare", item.objectivePack.transform, typeof(ObjectiveItem));
        item.rewardPack = UI("Rewards", item.transform, typeof(RewardPackItem)).GetComponent<RewardPackItem>();
        item.rewardPack.rewardItemPrefab = Resources.Load<GameObject>("Items/RewardItem");
        item.claimButton = UI("Claim", item.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        item.claimButtonText = UI("Text", item.claimButton.transform, typeof(Text)).GetComponent<Text>();
        foreach (var child in item.GetComponentsInChildren<Transform>(true)) child.gameObject.SetActive(true);
        // Init(1) shows the second daily quest, whose objective counts dailyQuest2.
        item.Init(1);

        // 4 of 10 gives "4/10" and a fill of 0.4, with no claim yet.
        quests.dailyQuest2.Value += 4;
        Assert.Equal("Add 10 to DailyQuest2", objective.descText.text);
        Assert.Equal("4/10", objective.progressText.text);
        Assert.Equal(0.4f, objective.progressBar.fillAmount, 4);
        Assert.False(item.claimButton.gameObject.activeSelf);
        // 12 of 10 shows as "10/10", and the quest becomes claimable through the shared
        // DailyQuestClaimable flag.
        quests.dailyQuest2.Value += 8;
        Assert.Equal("10/10", objective.progressText.text);
        Assert.True(ObservableProperty<bool>.GetValue("DailyQuestClaimable"));

        // Recycled by the scroll list, the item's Claim still opens one reward panel.
        item.Unload();
        // Unload then Init again mimics recycling by the scroll list.
        item.Init(1);
        Assert.True(UnityHost.Click(item.claimButton.gameObject));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<RewardPanel>());
        Assert.True(UnityHost.Click(Child(Opened("RewardPanel"), "ClaimButton")));
        // The quest's reward is 5 diamonds.
        Assert.Equal(5, DataManager.instance.diamonds.Value);
        Assert.Equal("Claimed", item.claimButtonText.text);
        Assert.False(UnityHost.Click(item.claimButton.gameObject));
        // The claimed quest no longer counts as claimable, so the shared flag drops.
        Assert.False(ObservableProperty<bool>.GetValue("DailyQuestClaimable"));

        // The next day the quests start over and can be claimed again.
        Host.Start(save);
        // The last visit moved one day back starts new daily quests.
        CoreTests.SaveLastVisit(1);
        Host.LoadFarm();
        UnityHost.Step();
        QuestManager.instance.dailyQuest2.Value += 10;
        Assert.True(QuestManager.instance.dailyQuests[1].claimable.Value);
    }

    [Fact]
    public void OfflineEarnings_TurnTheTimeAwayIntoCoins()
    {
        Host.Start();
        // Two hours away, and a moment for the frames the game runs before the network time answers.
        SaveDate("OnlineTime", DateTime.Now.AddHours(-2).AddSeconds(-0.05));
        Host.LoadFarm();
        // The earnings view is built after the farm loads, so it picks up the offline time worked
        // out on load.
        var earnings = UI("OfflineEarnings", Canvas(), typeof(TestOfflineEarnings)).GetComponent<TestOfflineEarnings>();
        earnings.earningsText = UI("Text", earnings.transform, typeof(Text)).GetComponent<Text>();
        earnings.claimButton = UI("Claim", earnings.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        foreach (var child in earnings.GetComponentsInChildren<Transform>(true)) child.gameObject.SetActive(true);
        UnityHost.Run(0.1f);

        Assert.Equal(120, OfflineTimeManager.instance.offlineTime.Value.TotalMinutes, 0);
        // 12000 coins for 120 minutes is 100 a minute, shown as "12K".
        Assert.Equal("12K", earnings.earningsText.text);
        Assert.True(UnityHost.Click(earnings.claimButton.gameObject));
        Assert.Equal(12000, DataManager.instance.dCoins.Value);
        UnityHost.Step();
        // After the claim the earnings start again from 0.
        Assert.Equal("0", earnings.earningsText.text);

        // A pause counts the time since the last update, less the frames the game ran, into the earnings.
        OfflineTimeManager.instance.onlineTime.Value = DateTime.Now.AddMinutes(-61);
        UnityHost.Pause(true);
        UnityHost.Run(0.1f);
        Assert.Equal("6K", earnings.earningsText.text);
    }

    [Fact]
    public void LuckySpin_TurnsTheWheelToTheDrawnPrize()
    {
        Host.Start();
        var spin = UI("LuckySpin", Canvas(), typeof(LuckySpin)).GetComponent<LuckySpin>();
        spin.spinRoot = UI("Wheel", spin.transform).transform;
        spin.sliceParent = UI("Slices", spin.spinRoot).transform;
        // A single slice template becomes one slice per prize.
        UI("Slice", spin.sliceParent, typeof(Image));
        spin.prizeParent = UI("Prizes", spin.spinRoot).transform;
        var prize = UI("Prize", spin.prizeParent, typeof(RewardItem)).GetComponent<RewardItem>();
        prize.countText = UI("Count", prize.transform, typeof(Text)).GetComponent<Text>();
        var marquee = UI("Marquee", spin.transform, typeof(Marquee)).GetComponent<Marquee>();
        // One light template becomes four lights.
        marquee.numOfLights = 4;
        var light = UI("Light", marquee.transform, typeof(MarqueeLight)).GetComponent<MarqueeLight>();
        light.onImage = light.gameObject.AddComponent<Image>();
        spin.marquee = marquee;
        foreach (var child in spin.GetComponentsInChildren<Transform>(true)) child.gameObject.SetActive(true);
        int landed = -1;
        spin.onSpinComplete.AddListener(i => landed = i);

        Assert.Equal(5, spin.sliceParent.childCount);
        Assert.Equal("+1K", Text(spin, "Wheel/Prizes/3/Count"));
        Assert.Equal(4, marquee.GetComponentsInChildren<MarqueeLight>().Length);
        // The draw picks the prize index and leaves no cooldown running.
        int drawn = LuckyDrawManager.instance.LuckyDraw(true);
        Assert.False(LuckyDrawManager.instance.luckyDrawCooldown.Value);
        spin.SpinTo(drawn);
        Assert.True(spin.spinning.Value);
        UnityHost.Run(1f);
        // Mid-spin exactly one marquee light is on, and the first light's state has moved away
        // from index 0.
        Assert.Single(marquee.GetComponentsInChildren<MarqueeLight>(), l => l.on);
        Assert.NotEqual(0, marquee.lightStates[0].index);
        UnityHost.Run(9f);
        Assert.Equal(drawn, landed);
        Assert.False(spin.spinning.Value);
        // Five slices of 72 degrees each: prize 2 lands at (360 - 144) % 360 = 216 degrees, prize
        // 0 at 0.
        Assert.Equal((360 - drawn * 72) % 360, spin.spinRoot.localEulerAngles.z, 1);
    }

    [Fact]
    public void Levels_UnlockOnCompletionAndShowTheirBest()
    {
        StartGame();
        int builds = 0;
        // The scene builder counts how often the level scene is built.
        UnityHost.RegisterScene("Level", () => builds++);
        Scenes.LoadScene("Level");
        UnityHost.Step();
        var levels = LevelManager.instance;
        // Before level 0 is complete there is no next level to go to.
        Assert.False(levels.NextLevel());
        // The arguments are the score, stars, time and cost that the getters read back below.
        levels.OnLevelComplete(30, 2, 12.5f, 4);
        var panel = Opened("LevelCompletePanel");
        // The panel numbers the level from 1 for level index 0.
        Assert.Equal(new[] { "1", "30", "2" }, new[] { Text(panel, "Level"), Text(panel, "Score"), Text(panel, "Stars") });
        Assert.True(levels.IsLevelUnlocked(1));
        // Next moves to level 1 and builds the level scene again, with the complete panel gone.
        Assert.True(UnityHost.Click(Child(panel, "NextButton")));
        Assert.Equal(1, levels.currentLevel);
        UnityHost.Step();
        Assert.Null(Opened("LevelCompletePanel"));
        Assert.Equal(2, builds);
        Assert.Equal(new[] { 30f, 2f, 12.5f, 4f }, new[] { levels.GetScoreOfLevel(0), levels.GetStarsOfLevel(0), levels.GetTimeOfLevel(0), levels.GetCostOfLevel(0) });
    }

    [Fact]
    public void GameFlow_OffersAReviveThenEndsTheGameWithAdsInTurn()
    {
        StartGame();
        var game = GameManager.instance;
        DataManager.instance.UpdateScore(40);
        game.OnGameStart();
        // A game over right after the start goes straight to the game-over panel with the score.
        game.OnGameOver(40, true);
        var over = Opened("GameOverPanel");
        Assert.Equal("40", Text(over, "Score"));
        over.Close();

        game.OnGameStart();
        // After 31 seconds of play the game over offers a revive first.
        UnityHost.Run(31f);
        game.OnGameOver(50, true);
        Assert.Null(Opened("GameOverPanel"));
        // Giving up the revive leads to the game-over panel, and no further revive is offered.
        Assert.True(UnityHost.Click(Child(Opened("RevivePanel"), "GiveUpButton")));
        Assert.NotNull(Opened("GameOverPanel"));
        Assert.False(game.CheckRevive());
        Assert.False(Host.Logged("ShowInterstitial"));
        // The first GameOver asks for a rating; after two more an interstitial ad is shown.
        game.GameOver();
        Assert.True(Panel.IsOpened("RatePanel"));
        game.GameOver();
        game.GameOver();
        Assert.True(Host.Logged("EzAds.ShowInterstitial: shown"));
        // CheckAds turns true at five game overs and not at four.
        FarmFactoryDataManager.instance.gameOverTimes = 4;
        Assert.False(FarmFactoryDataManager.instance.CheckAds());
        FarmFactoryDataManager.instance.gameOverTimes = 5;
        Assert.True(FarmFactoryDataManager.instance.CheckAds());
    }

    [Fact]
    public void Scenes_LoadBehindTheLoadingScreenAndRunTheirActions()
    {
        StartGame();
        int built = 0, actions = 0;
        // The home scene holds a scene button that loads through the loading screen.
        UnityHost.RegisterScene("Home", () => Button<SceneButton>(Canvas(), b => b.useLoadingScreen = true));
        // Each build of the game scene calls OnStartScene, which runs the actions added for that
        // scene.
        UnityHost.RegisterScene("Game", () => { built++; SceneManager.instance.OnStartScene(); });
        SceneManager.instance.AddSceneAction("Game", () => actions++);
        SceneManager.instance.LoadScene("Home");
        UnityHost.Step();
        Assert.True(UnityHost.Click(GameObject.FindObjectOfType<SceneButton>().gameObject));
        UnityHost.Step();
        var bar = Opened("LoadingScreen").GetComponentInChildren<ProgressBar>();
        // A load of Home requested while the loading screen is up does not replace the load under
        // way.
        SceneManager.instance.LoadScene("Home");
        UnityHost.Run(0.5f);
        Assert.Equal("100%", bar.percentText.text);
        Assert.Equal("Home", SceneManager.instance.currentScene);
        UnityHost.Run(1f);
        // Once the load completes, the game scene is current and the loading screen has closed.
        Assert.Equal("Game", SceneManager.instance.currentScene);
        Assert.False(Panel.IsOpened("LoadingScreen"));
        // Switching to the scene already current does not build it again.
        SceneManager.instance.SwitchScene("Game");
        UnityHost.Step();
        Assert.Equal(1, built);
        // Reloading builds the scene a second time and runs its scene action again.
        SceneManager.instance.ReloadScene();
        UnityHost.Step();
        Assert.Equal(new[] { 2, 2 }, new[] { built, actions });
    }
}
