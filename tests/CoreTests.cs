/*
 * Tests the shared meta-game layer through the test host. Each test starts a fresh run with
 * Host.Start, sets up saved preferences or objects, advances frames with UnityHost.Step or Run,
 * and then asserts the observable values. Tests that need a second run keep the string Host.Start
 * returns and pass it back, so values written in the first run are read in the next. SaveLastVisit
 * writes the two saved dates that the check-in and quest tests read. Its callers write them after
 * starting the run and before the frame in which the managers read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>The rules the meta-game rests on: properties, currencies, numbers, rolls, dates, levels and panels.</summary>
public class CoreTests
{
    /// <summary>
    /// Both dates count back from today's midnight, so daysAgo 1 falls on yesterday's date whatever
    /// hour the test runs at. OnlineTime is set one hour after CheckInDate.
    /// </summary>
    internal static void SaveLastVisit(int daysAgo)
    {
        MetaTests.SaveDate("CheckInDate", DateTime.Today.AddDays(-daysAgo));
        MetaTests.SaveDate("OnlineTime", DateTime.Today.AddDays(-daysAgo).AddHours(1));
    }

    [Fact]
    public void ObservableProperty_CallsObserversOnChangesAndRegistersGlobalsByName()
    {
        var calls = new List<int>();
        var p = new ObservableProperty<int>(1, "CoreCount");
        // once is declared before it is assigned so the lambda can name itself when it removes
        // itself from inside its own callback.
        UnityAction<int> once = null;
        once = v => { calls.Add(-v); p.RemoveObserver(once); };
        p.AddObserver(calls.Add);
        p.AddObserver(once);
        // Setting the value the property already holds notifies nobody, so the list starts at 2.
        // The 2 reaches calls.Add and then once, which records -2 and unsubscribes, so only
        // calls.Add sees 3.
        p.Value = 1;
        p.Value = 2;
        p.Value = 3;
        Assert.Equal(new[] { 2, -2, 3 }, calls);
        Assert.Same(p, ObservableProperty<int>.GetGlobal("CoreCount"));
        // A false third argument leaves the registered global in place, so GetValue still reads 3
        // from p. A plain constructor with the same name replaces the global, as the next lines
        // check.
        new ObservableProperty<int>(5, "CoreCount", false);
        Assert.Equal(3, ObservableProperty<int>.GetValue("CoreCount"));
        var newer = new ObservableProperty<int>(9, "CoreCount");
        Assert.Same(newer, ObservableProperty<int>.GetGlobal("CoreCount"));
        // An unregistered name reads as default(int). The registry is separate for each type
        // argument, so the int name is unknown to the double registry.
        Assert.Equal(0, ObservableProperty<int>.GetValue("CoreUnknown"));
        Assert.False(ObservableProperty<double>.IsRegistered("CoreCount"));
    }

    [Theory]
    [InlineData("Int")]
    [InlineData("Double")]
    [InlineData("Bool")]
    [InlineData("String")]
    [InlineData("DateTime")]
    [InlineData("TimeSpan")]
    public void PersistentProperty_LoadsTheLastRunsValueOrItsDefault(string kind)
    {
        // Each case pairs a factory under its own key with a value that differs from that
        // factory's default. The 1.5e300 and the space in "b c" check that large magnitudes and
        // spaces survive the round trip.
        var date = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Local);
        (Func<dynamic> make, object value) = kind switch
        {
            "Int" => ((Func<dynamic>)(() => new IntPersistentProperty("CoreInt", 1)), (object)-7),
            "Double" => (() => new DoublePersistentProperty("CoreDouble", 1), 1.5e300),
            "Bool" => (() => new BoolPersistentProperty("CoreBool", false), true),
            "String" => (() => new StringPersistentProperty("CoreString", "a"), "b c"),
            "DateTime" => (() => new DateTimePersistentProperty("CoreDateTime", DateTime.MinValue), date),
            _ => (() => new TimeSpanPersistentProperty("CoreTimeSpan", TimeSpan.Zero), TimeSpan.FromMinutes(90.5)),
        };
        // make is called again after the restart, so the second instance must load the stored
        // value instead of sharing the first object.
        var save = Host.Start();
        dynamic first = make();
        // The NotEqual check shows that the first run starts from the default and not from a value
        // left behind by an earlier test.
        Assert.NotEqual(value, (object)first.Value);
        first.Value = (dynamic)value;
        Host.Start(save);
        Assert.Equal(value, (object)make().Value);
    }

    [Theory]
    [InlineData("Rubies", 1, -2)]
    [InlineData("DCoins", 101, -1)]
    [InlineData("DCoins", 100, 0)]
    public void SpendByName_ReturnsTheRestOrAnErrorCode(string name, double count, double result)
    {
        // Both currencies hold 100 before the spend. The rows expect 0, the rest, when exactly 100
        // DCoins are spent, -1 for 101 DCoins, and -2 for Rubies. dCoins only drops in the success
        // row, so a failed spend leaves the balance at 100.
        Host.Start();
        DataManager.instance.Earn("DCoins", 100.0);
        DataManager.instance.Earn("Rubies", 100.0);
        Assert.Equal(result, DataManager.instance.Spend(name, count));
        Assert.Equal(result == 0 ? 0 : 100, DataManager.instance.dCoins.Value);
    }

    [Theory]
    [InlineData(1234.5, 3, "1.23K")]
    [InlineData(999, 3, "999")]
    [InlineData(0.5, 3, "0.5")]
    [InlineData(1999, 0, "1K")]
    [InlineData(-2500000, 2, "-2.5M")]
    [InlineData(1e15, 0, "1aa")]
    [InlineData(2e93, 0, "2ba")]
    [InlineData(double.NaN, 0, "NaN")]
    public void Digit_ShortensBigNumbersWithoutRoundingUp(double value, int digits, string text)
    {
        // Digits are cut, not rounded: 1234.5 with 3 digits gives 1.23K, and 1999 with 0 digits
        // gives 1K, not 2K. Past the one-letter suffixes the rows expect two-letter ones, 1e15 as
        // 1aa and 2e93 as 2ba. Values under a thousand keep their plain form.
        Assert.Equal(text, Digit.Format(value, digits));
    }

    [Fact]
    public void Roll_PicksByWeightAndSkipsZeroChances()
    {
        // With weights 1, 0 and 3, index 1 must never come up. Index 2 should take about three
        // quarters of 4000 rolls, 3000, within 2800 to 3200. All-zero weights give -1.
        var rolls = Enumerable.Range(0, 4000).Select(i => EzRandom.Roll(new[] { 1f, 0f, 3f })).ToList();
        Assert.DoesNotContain(1, rolls);
        Assert.InRange(rolls.Count(r => r == 2), 2800, 3200);
        Assert.Equal(-1, EzRandom.Roll(new[] { 0f, 0f }));
    }

    /// <summary>
    /// The same day keeps day 3, and a one-day gap moves 3 to 4. A two-day gap restarts at 1 unless
    /// accumulative, which still moves on to 4. After day 7 the next day starts over at 1. Claims
    /// are cleared only when the count restarts, and claimable holds whenever the count restarted
    /// or grew.
    /// </summary>
    [Theory]
    [InlineData(0, false, 3, 3, false)]
    [InlineData(1, false, 3, 4, false)]
    [InlineData(2, false, 3, 1, true)]
    [InlineData(2, true, 3, 4, false)]
    [InlineData(1, false, 7, 1, true)]
    public void CheckIn_CountsDaysByTheGapSinceTheLastOne(int gap, bool accumulative, int day, int expected, bool claimsCleared)
    {
        Host.Start();
        SaveLastVisit(gap);
        EzPrefs.SetInt("CheckInDays", day);
        for (int i = 1; i <= day; i++) EzPrefs.SetBool("ClaimedDailyRewards" + i, true);
        // The holder starts inactive, so the instantiated manager does not wake until accumulative
        // has been set. Activating the holder then runs its setup with the test's choice.
        var holder = new GameObject("Managers");
        holder.SetActive(false);
        var manager = UnityEngine.Object.Instantiate(Resources.Load<CheckInManager>("CheckInManager"), holder.transform);
        manager.accumulative = accumulative;
        holder.SetActive(true);
        // One frame lets the manager compare the backdated dates.
        UnityHost.Step();
        Assert.Equal(expected, manager.checkInDays.Value);
        Assert.Equal(claimsCleared, !manager.dailyRewards[0].claimed.Value);
        Assert.Equal(claimsCleared || expected > day, manager.claimable.Value);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void DailyQuests_ResetOnANewDay(int daysAgo, bool stillDone)
    {
        var save = Host.Start();
        Assert.NotNull(QuestManager.instance);
        UnityHost.Step();
        // A count of 5 is expected to complete daily quest 0 at once in the first run.
        QuestManager.instance.dailyQuest1.Value = 5;
        Assert.True(QuestManager.instance.dailyQuests[0].completed.Value);

        Host.Start(save);
        // A same-day restart keeps the quest done with init 0 and progress 1. A restart a day
        // later is expected to take the current count, 5, as the new base, so progress falls to 0.
        SaveLastVisit(daysAgo);
        var quest = QuestManager.instance.dailyQuests[0];
        UnityHost.Step();
        Assert.Equal(stillDone, quest.completed.Value);
        Assert.Equal(stillDone ? 0 : 5, quest.init);
        Assert.Equal(stillDone ? 1f : 0f, quest.progress.Value);
    }

    [Theory]
    [InlineData(10, false)]
    [InlineData(31, true)]
    public void LuckyDraw_CoolsDownThroughTheTimeAway(int minutesAway, bool ready)
    {
        var save = Host.Start();
        LuckyDrawManager.instance.LuckyDraw(true);
        UnityHost.Step();
        Host.Start(save);
        // The cooldown is expected to count the time away against 30 minutes: 10 minutes away
        // leaves 20, and 31 minutes away ends it.
        MetaTests.SaveDate("OnlineTime", DateTime.Now.AddMinutes(-minutesAway));
        var draw = LuckyDrawManager.instance;
        UnityHost.Step();
        Assert.Equal(ready, draw.luckyDrawCooldown.Value);
        Assert.Equal(ready ? 0 : 30 - minutesAway, draw.luckyDrawCooldownTime.Value.TotalMinutes, 0);
    }

    [Fact]
    public void OfflineTime_AddsUpAcrossRunsAndWaitsForTheNetwork()
    {
        var save = Host.Start();
        MetaTests.SaveDate("OnlineTime", DateTime.Now.AddHours(-1));
        Assert.NotNull(OfflineTimeManager.instance);
        UnityHost.Step();
        Host.Start(save);
        // Two runs backdated by one and two hours add up to 180 minutes of offline earnings time.
        MetaTests.SaveDate("OnlineTime", DateTime.Now.AddHours(-2));
        Assert.NotNull(OfflineTimeManager.instance);
        UnityHost.Step();
        Assert.Equal(180, ObservableProperty<TimeSpan>.GetValue("OfflineEarningsTime").TotalMinutes, 0);

        Host.Start(save);
        UnityHost.Online = false;
        MetaTests.SaveDate("OnlineTime", DateTime.Now.AddHours(-5));
        var offline = OfflineTimeManager.instance;
        // After 0.1 s the failed network check is logged and offlineTime is still zero, so the
        // time away waits for the network.
        UnityHost.Run(0.1f);
        Assert.True(Host.Logged("network not reachable"));
        Assert.Equal(TimeSpan.Zero, offline.offlineTime.Value);
        UnityHost.Online = true;
        // The total is the earlier 180 minutes plus 300 for the five hours, 480, less the waited
        // minute, which gives 479.
        UnityHost.Step(60f);
        UnityHost.Step();
        // The minute the game ran while it waited is not offline.
        Assert.Equal(479, ObservableProperty<TimeSpan>.GetValue("OfflineEarningsTime").TotalMinutes, 0);
    }

    [Fact]
    public void Levels_KeepTheBestOfEachStatAndUnlockUpToTheLast()
    {
        Host.Start();
        // The scene's manager, found by a panel's Awake before its own, is still set up.
        var scene = new GameObject("Scene");
        // The holder is inactive while both objects are instantiated, so neither wakes until both
        // exist.
        scene.SetActive(false);
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Panels/LevelCompletePanel"), scene.transform);
        var levels = UnityEngine.Object.Instantiate(Resources.Load<LevelManager>("LevelManager"), scene.transform);
        scene.SetActive(true);
        Assert.Same(levels, LevelManager.instance);
        levels.UpdateScoreOfLevel(2, 10);
        levels.UpdateStarsOfLevel(2, 3);
        levels.UpdateTimeOfLevel(2, 30);
        levels.UpdateCostOfLevel(2, 6);
        Assert.Equal(new[] { 10f, 3f, 30f, 6f }, new[] { levels.GetScoreOfLevel(2), levels.GetStarsOfLevel(2), levels.GetTimeOfLevel(2), levels.GetCostOfLevel(2) });
        // Worse values do not replace the stored best. Score and stars keep the highest value, and
        // time and cost keep the lowest.
        levels.UpdateScoreOfLevel(2, 5);
        levels.UpdateStarsOfLevel(2, 1);
        levels.UpdateTimeOfLevel(2, 40);
        levels.UpdateCostOfLevel(2, 9);
        Assert.Equal(new[] { 10f, 3f, 30f, 6f }, new[] { levels.GetScoreOfLevel(2), levels.GetStarsOfLevel(2), levels.GetTimeOfLevel(2), levels.GetCostOfLevel(2) });
        // An untouched level reads score 0, infinite time and int.MaxValue cost, the starting
        // points for keeping minimums.
        Assert.Equal(new[] { 0f, float.PositiveInfinity, int.MaxValue }, new[] { levels.GetScoreOfLevel(3), levels.GetTimeOfLevel(3), levels.GetCostOfLevel(3) });

        // Nine unlocks succeed, taking the count from 1 to 10. The tenth unlock fails and the
        // count stays at 10.
        Assert.All(Enumerable.Range(1, 9), i => Assert.True(levels.UnlockLevel()));
        Assert.False(levels.UnlockLevel());
        Assert.Equal(10, levels.unlockedLevels.Value);
    }

    [Fact]
    public void Panels_PendingOnesWaitTheirDelayAndSkipDuplicates()
    {
        Host.Start();
        int opened = 0;
        Panel.OpenPending("RewardPanel", delay: 1f, onOpen: () => opened++);
        // A second request for a panel that is already pending is dropped. So even with no delay
        // nothing opens before the first request's 1 s is up.
        Panel.OpenPending("RewardPanel", onOpen: () => opened++);
        UnityHost.Run(0.9f);
        Assert.Equal(0, opened);
        UnityHost.Run(0.2f);
        Assert.Equal(1, opened);
        // While the panel is open, a unique request is dropped and a non-unique one waits. Closing
        // the panel lets the waiting one open, which brings the count to 2.
        Panel.OpenPending("RewardPanel", onOpen: () => opened++);
        Panel.OpenPending("RewardPanel", unique: false, onOpen: () => opened++);
        UnityHost.Run(0.2f);
        Assert.Equal(1, opened);
        Panel.Close("RewardPanel");
        UnityHost.Step();
        Assert.Equal(2, opened);

        // Realtime delays run while the game is paused by its time scale.
        Panel.Close("RewardPanel");
        // With time scale 0, only a realtime delay can elapse; 0.6 s of real time passes the 0.5 s
        // delay.
        Time.timeScale = 0;
        Panel.OpenPending("LoadingScreen", delay: 0.5f, realtime: true);
        UnityHost.Run(0.6f);
        Assert.True(Panel.IsOpened("LoadingScreen"));
    }

    [Fact]
    public void RewardEffects_SplitTheTotalAndCreditEachPieceOnArrival()
    {
        Host.Start();
        var spawners = RewardEffectSpawners.instance;
        // The first claim appears as pieces in flight, five in all. Nothing is credited after 0.3
        // s, and the full 1000 dCoins arrive by 1 s. The second claim's 10 ends in iCoins.
        spawners.ClaimCoins(1000.0, 300.0, "Test");
        spawners.ClaimCoins(10, 0, "Test");
        var pieces = spawners.GetComponentsInChildren<RewardDCoinEffect>();
        Assert.Equal(5, pieces.Length);
        UnityHost.Run(0.3f);
        Assert.Equal(0, DataManager.instance.dCoins.Value);
        UnityHost.Run(0.7f);
        Assert.Equal(1000, DataManager.instance.dCoins.Value);
        Assert.Equal(10, DataManager.instance.iCoins.Value);
    }
}
