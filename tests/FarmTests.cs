/*
 * Runs the farm scene end to end through the test host. Host.StartFarm loads the scene and its
 * managers. Each test then changes skills with SetFakeSkillLevel, buffs with WillAddBuff, or
 * touches, clicks and saved values. It advances simulated time with UnityHost.Run or Step and
 * checks sheep, wool, coins, panels and sounds. EmptyFarm stops the spawner and recycles the
 * starting sheep, so a test can place its own sheep with SheepAt. The per-map wool and coin totals
 * are read through Global. WillAddBuff calls are followed by at least one frame before their
 * effects are checked.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The farm game, each part from the farm scene as example/ starts it.
/// </summary>
public class FarmTests
{
    /// <summary>
    /// Reads the singleton on each use, so after Host.LoadFarm it reaches the current instance.
    /// </summary>
    static CurrentMapFarmFactorySkillManager Skills => CurrentMapFarmFactorySkillManager.instance;

    /// <summary>
    /// An unregistered name reads as 0, so a total that has not been created yet compares equal to
    /// zero.
    /// </summary>
    static double Global(string name) => ObservableProperty<double>.GetValue(name);

    /// <summary>
    /// Passing false excludes inactive children, so recycled sheep, which the tests see go
    /// inactive, are not counted.
    /// </summary>
    static Animal[] Sheep() => AnimalPool.instance.GetComponentsInChildren<Animal>(false);

    /// <summary>
    /// The farm with the spawner stopped and its first sheep gone, so a test places its own.
    /// </summary>
    static string EmptyFarm()
    {
        string save = Host.StartFarm();
        // The spawner is disabled before recycling so it does not refill the farm. The starting
        // sheep go back through the controller's Recycle.
        AnimalSpawnController.instance.enabled = false;
        foreach (var sheep in Sheep()) AnimalSpawnController.instance.Recycle(sheep.gameObject);
        return save;
    }

    static Animal SheepAt(Vector3 position)
    {
        // A sheep from Create takes its colour and size roll, as the skills test checks, before it
        // is moved into place.
        var sheep = AnimalPool.instance.Create();
        sheep.transform.position = position;
        return sheep;
    }

    static void TouchAt(Vector3 world)
    {
        // Replaces the touch list with one began touch for finger 0 at the screen point of a world
        // position. The touch stays until SetTouches is called again.
        UnityHost.SetTouches(new Touch { fingerId = 0, position = Camera.main.WorldToScreenPoint(world), phase = TouchPhase.Began });
    }

    static System.Collections.Generic.List<AudioClip> PlayedSounds()
    {
        // The tests read sound effects as the one-shots recorded on the manager's second
        // AudioSource.
        return AudioManager.instance.GetComponents<AudioSource>()[1].playedOneShots;
    }

    [Fact]
    public void StartBringsUpTheManagersFromResources()
    {
        Host.StartFarm();

        // Single checks that starting the farm leaves exactly one DataManager.
        Assert.Single(Object.FindObjectsOfType<DataManager>());
        Assert.NotNull(Object.FindObjectOfType<FarmFactoryDataManager>());
        Assert.NotNull(Object.FindObjectOfType<BuffManager>());
        Assert.Equal("Spawn Rate", Localization.GetText("SpawnRateAtMap0"));
        Assert.True(Host.Logged("FB.Init") && Host.Logged("GameAnalytics.Initialize"));
        // The remote config's ad sources reached the ad networks.
        Assert.True(Host.Logged("EzAds.Initialize") && EzAds.IsRewardedVideoReady());
        // The spawn interval is 5 s at skill level 0; the tests below scale it by 0.98 per level.
        Assert.Equal(5, Skills.GetCurrentMapSkillEffect("SpawnRate").Value, 6);
    }

    [Fact]
    public void SheepSpawnAtTheSpawnRateIntervalUpToTheCap()
    {
        Host.StartFarm();
        Assert.Equal(3, Sheep().Length);

        // At level 0 there is one spawn point and a 5 s interval, so by 5.05 s one spawn has added
        // three sheep.
        UnityHost.Run(5.05f);
        Assert.Equal(6, Sheep().Length);

        // Level 25: two spawn points, the next spawn 5 x 0.98^25 = 3.02 s from now at the latest.
        Skills.SetFakeSkillLevel("SpawnRate", 25);
        UnityHost.Run(3.1f);
        // Each spawn point adds three sheep, so one spawn from two points adds six.
        Assert.Equal(6 + 2 * 3, Sheep().Length);

        Skills.SetFakeSkillLevel("SpawnRate", 100);
        UnityHost.Run(10f);
        // At level 100 the interval is 5 x 0.98^100, about 0.66 s. Ten seconds would far exceed 60
        // sheep, so the count is held by the cap.
        Assert.InRange(Sheep().Length, 52, 60);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(24, 1)]
    [InlineData(25, 2)]
    [InlineData(75, 3)]
    public void SpawnPointsGrowWithTheSpawnRateLevel(int level, int points)
    {
        Host.StartFarm();
        Skills.SetFakeSkillLevel("SpawnRate", level);
        // The rows mark the boundaries: one point up to level 24, two from 25, and three at 75.
        Assert.Equal(points, Skills.GetSpawnPoints().Value);
    }

    [Fact]
    public void ColourAndSuperSizeAreRolledFromTheSkills()
    {
        Host.StartFarm();
        // At level 0 both rolls are 0 in all 50 draws.
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(0, Skills.GetRandomColorIdBySkill() + Skills.GetRandomSuperSizeScaleBySkill()));

        Skills.SetFakeSkillLevel("WoolQuantity", 100);
        Skills.SetFakeSkillLevel("SuperSize", 100);
        // At level 100, over 400 draws each, colours stay between 1 and 4 at most and still
        // include 0, and sizes include both 0 and 1.
        var colours = Enumerable.Range(0, 400).Select(i => Skills.GetRandomColorIdBySkill()).ToList();
        var sizes = Enumerable.Range(0, 400).Select(i => Skills.GetRandomSuperSizeScaleBySkill()).ToList();
        Assert.InRange(colours.Max(), 1, 4);
        Assert.Contains(0, colours);
        Assert.Contains(1, sizes);
        Assert.Contains(0, sizes);
        // A new sheep takes its roll: a super-size one is 1.2 times as big.
        var sheep = Enumerable.Range(0, 30).Select(i => SheepAt(Vector3.zero)).ToList();
        Assert.Contains(sheep, s => s.GetSuperSizeScaleId() == 1 && Mathf.Approximately(s.transform.localScale.x, 1.2f));
    }

    [Fact]
    public void ATouchOnTheGroundMovesADriveAwayFieldThatPushesSheepAway()
    {
        EmptyFarm();
        var sheep = SheepAt(new Vector3(0, 0, 0));
        UnityHost.Step();
        float startZ = sheep.transform.position.z;

        // The touch is 2 units south of the sheep, so the field pushes the sheep toward larger z.
        TouchAt(new Vector3(0, 0, -2));
        UnityHost.Run(0.5f);

        // The test takes the field as the controller's first child; activeSelf shows whether a
        // touch holds it.
        var field = PlayerController.instance.transform.GetChild(0);
        Assert.True(field.gameObject.activeSelf);
        Assert.Equal(-2f, field.position.z, 1);
        Assert.True(sheep.transform.position.z > startZ + 0.2f, "pushed north, away from the touch");
        Assert.Contains(PlayedSounds(), c => c.name == "DriveAnimal1AtMap0");

        // Clearing every touch hides the field on the next frame.
        UnityHost.SetTouches();
        UnityHost.Step();
        Assert.False(field.gameObject.activeSelf);
    }

    [Fact]
    public void HerdingAsTheExampleDoesKeepsEverySheepOnTheFieldAtABoundedSpeed()
    {
        Host.StartFarm();
        float top = 0;
        // The loop ends on realtimeSinceStartup, so it relies on each Step advancing that clock.
        // It feeds the example program's herding for 60 s at 30 steps a second.
        while (Time.realtimeSinceStartup < 60)
        {
            Program.Herd(Time.realtimeSinceStartup);
            UnityHost.Step(1f / 30f);
            // DefaultIfEmpty makes Max give 0 on a frame with no active sheep instead of throwing.
            top = Mathf.Max(top, Sheep().Select(s => s.GetComponent<Rigidbody>().velocity.magnitude).DefaultIfEmpty().Max());
        }

        // The field bounds are |x| at most 15 and |z| at most 25. The top speed seen over the
        // whole run must lie between 1 and 9.
        Assert.All(Sheep(), s => Assert.True(Mathf.Abs(s.transform.position.x) <= 15 && Mathf.Abs(s.transform.position.z) <= 25, "on the field"));
        Assert.InRange(top, 1f, 9f);
        Assert.True(Global("UncollectedCoinAtCurrentMap") > 0, "wool arrived and was sold");
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public void ASheepReachingTheInnerWarehouseAddsWoolAndIsRecycled(bool woolValueBuff, double wool)
    {
        EmptyFarm();
        if (woolValueBuff)
        {
            BuffManager.instance.WillAddBuff(BuffManager.woolValueBuff, 10, 1);
            UnityHost.Step();
        }
        // A sheep placed at the inner warehouse is taken within 0.1 s. It adds its wool, 1 or 2
        // with the wool value buff, goes inactive, and the warehouse model scales above 1.
        var sheep = SheepAt(InnerWarehouse.instance.transform.position);
        UnityHost.Run(0.1f);

        Assert.Equal(wool, Global("WarehouseWoolAtMap0"), 6);
        Assert.False(sheep.gameObject.activeSelf);
        Assert.True(InnerWarehouse.instance.transform.Find("Model").localScale.x > 1, "the warehouse bounces");
    }

    [Fact]
    public void TheAttractionZonePullsSheepInAndStraysAreRecycled()
    {
        EmptyFarm();
        var attracted = SheepAt(new Vector3(0, 0, 10));
        var stray = SheepAt(new Vector3(-16, 0, 0));
        // In one frame the sheep at z 10 is switched to the GoToWarehouse layer. The one at x -16,
        // outside the 15-unit half-width, is recycled.
        UnityHost.Step();
        Assert.Equal(LayerMask.NameToLayer("GoToWarehouse"), attracted.gameObject.layer);
        Assert.False(stray.gameObject.activeSelf);

        UnityHost.Run(3f);
        Assert.False(attracted.gameObject.activeSelf);
        // Within 3 s the attracted sheep arrives and adds one wool.
        Assert.Equal(1, Global("WarehouseWoolAtMap0"), 6);
    }

    [Fact]
    public void SheepWanderAtTheirLowSpeedAndTheBaffleTurnsThoseHeadingHome()
    {
        EmptyFarm();
        var wanderer = SheepAt(new Vector3(0, 0, -5));
        UnityHost.Step();
        // A wandering sheep moves at its low speed of about 1, and in 3 s it strays more than 0.5
        // from where it started.
        Assert.Equal(1f, wanderer.GetComponent<Rigidbody>().velocity.magnitude, 1);
        UnityHost.Run(3f);
        Assert.True(Vector3.Distance(wanderer.transform.position, new Vector3(0, 0, -5)) > 0.5f);

        var homing = SheepAt(new Vector3(3, 0, 11));
        // This sheep heads east along z 11 toward the warehouse, and the baffle is expected to
        // turn it north.
        homing.SetLayerAndGoToPosition("GoToWarehouse", new Vector3(10, 0, 11));
        UnityHost.Run(0.2f);
        Assert.True(homing.GetComponent<Rigidbody>().velocity.z > 1f, "turned north by the baffle");
    }

    [Fact]
    public void TrucksLoadWoolAndSellItForUncollectedCoins()
    {
        EmptyFarm();
        FarmFactoryDataManager.instance.GetWool(25);

        // The first truck comes after 20 s / 3 and takes 20 s for its trip.
        UnityHost.Run(7f);
        var truck = TruckController.instance.GetComponentsInChildren<Truck>(false).Single();
        // By 19 s the truck has loaded 10 of the 25 wool, its size at level 0, leaving 15, but it
        // has not sold yet.
        UnityHost.Run(12f);
        Assert.Equal(15, Global("WarehouseWoolAtMap0"), 6);
        Assert.Equal(0, Global("UncollectedCoinAtCurrentMap"), 6);

        UnityHost.Run(4f);
        // By 23 s the sale has credited 10 uncollected coins, one per wool, and shows +$10. By 29
        // s the truck has gone inactive.
        Assert.Equal(10, Global("UncollectedCoinAtCurrentMap"), 6);
        var gain = Object.FindObjectOfType<SaleWoolGainText>();
        Assert.Equal("+$10", gain.GetComponent<Text>().text);
        UnityHost.Run(6f);
        Assert.False(truck.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(4, 4, 0)]
    [InlineData(25, 10, 15)]
    public void ATruckLoadsAtMostItsSize(double wool, double loaded, double left)
    {
        EmptyFarm();
        FarmFactoryDataManager.instance.GetWool(wool);
        // The truck takes all 4 wool when it has room, and at most 10 of 25, leaving 15.
        Assert.Equal(loaded, FarmFactoryDataManager.instance.MoveWoolToTruck(), 6);
        Assert.Equal(left, Global("WarehouseWoolAtMap0"), 6);
    }

    [Fact]
    public void TruckModelsFollowTheSkillsAndTheJetFireTheBuff()
    {
        EmptyFarm();
        UnityHost.Run(7f);
        var truck = TruckController.instance.GetComponentsInChildren<Truck>(false).Single().transform;
        // At TrucksSize 0 the truck carries the Car0 model and its jet fire is off.
        Assert.NotNull(truck.Find("Car0(Clone)"));
        Assert.False(truck.Find("JetFire").gameObject.activeSelf);

        Skills.SetFakeSkillLevel("TrucksSize", 50);
        BuffManager.instance.WillAddBuff(BuffManager.truckSpeedBuff, 10, 1);
        UnityHost.Run(0.1f);
        Assert.NotNull(truck.Find("Car2(Clone)"));
        // Transform.Find also finds inactive children, so Null means Car0 is no longer a child,
        // not merely hidden.
        Assert.Null(truck.Find("Car0(Clone)"));
        // The truck speed buff is expected to set the multiplier to 2 and show the jet fire.
        Assert.Equal(2, TruckController.instance.truckSpeedBuffMultiplier.Value);
        Assert.True(truck.Find("JetFire").gameObject.activeSelf);
    }

    [Fact]
    public void AReloadedFarmKeepsTheTruckBuffAndLeavesTheOldSceneAlone()
    {
        Host.StartFarm();
        BuffManager.instance.WillAddBuff(BuffManager.truckSpeedBuff, 60, 1);
        UnityHost.Step();
        // The references to the first scene's warehouse, gate and skill mask are kept across
        // LoadFarm.
        var warehouse = Object.FindObjectOfType<WarehouseAttractive>().transform;
        var scale = warehouse.localScale;
        var gate = Host.Find("FarmField/Decorations").transform.Find("BigGate").gameObject;
        var mask = Host.Find("FarmCanvas/SkillList").transform.GetChild(0).Find("Mask").gameObject;

        Host.LoadFarm();
        // The truck buff carries over the reload. Changes in the new scene, attraction level 5 and
        // 25 coins, must leave the old objects as they were.
        Assert.Equal(2, TruckController.instance.truckSpeedBuffMultiplier.Value);
        Skills.SetFakeSkillLevel("Attraction", 5);
        DataManager.instance.GainCoins(25);
        Assert.Equal(scale, warehouse.localScale);
        Assert.False(gate.activeSelf);
        Assert.True(mask.activeSelf);
    }

    /// <summary>
    /// Sells 100 coins' worth, opens the collect panel and returns its button of that name.
    /// </summary>
    static GameObject CollectButton(string name)
    {
        FarmFactoryDataManager.instance.EarnUncollectedCoin(100);
        // The panel opens from the canvas button and needs a frame before its buttons can be
        // found.
        Host.Click("FarmCanvas/CollectCoinButton");
        UnityHost.Step();
        return Host.Find("CollectCoinPanel/" + name);
    }

    [Fact]
    public void CollectMovesTheUncollectedCoinsIntoTheWalletOnceOrThriceAfterAVideo()
    {
        Host.StartFarm();
        Assert.True(UnityHost.Click(CollectButton("Collect")));
        UnityHost.Run(3f);
        Assert.Equal(100, DataManager.instance.dCoins.Value, 6);
        Assert.Equal(0, Global("UncollectedCoinAtCurrentMap"), 6);
        // Collect moves the 100 into the wallet and closes the panel.
        Assert.Null(Object.FindObjectOfType<CollectCoinPanel>());

        Assert.True(UnityHost.Click(CollectButton("CollectX3")));
        UnityHost.Run(3f);
        // The second sale adds another 100, and the triple button collects it three times: 100 +
        // 300 = 400.
        Assert.Equal(400, DataManager.instance.dCoins.Value, 6);
    }

    [Fact]
    public void WithoutAReadyVideoTheTripleCollectButtonIsOff()
    {
        Host.StartFarm();
        // Initializing the ads with empty source lists leaves no rewarded video ready. So the
        // triple button refuses the click and no coins move.
        EzAds.Initialize(new string[0], new string[0]);
        Assert.False(UnityHost.Click(CollectButton("CollectX3")));
        Assert.Equal(0, DataManager.instance.dCoins.Value, 6);
    }

    [Fact]
    public void ASkillButtonUpgradesWhenTheCoinsCoverTheCost()
    {
        Host.StartFarm();
        var button = Host.Find("FarmCanvas/SkillList").transform.GetChild(0);
        // With no coins, UpgradeSkill returns -1.
        Assert.Equal(-1, Skills.UpgradeSkill("SpawnRate"));

        DataManager.instance.GainCoins(25);
        // 25 coins cover level 1: the click spends 10, leaving 15, and the button shows the next
        // cost, $11.5.
        Assert.True(UnityHost.Click(button.gameObject));
        Assert.Equal(1, Skills.GetCurrentMapSkillLevel("SpawnRate").Value);
        Assert.Equal(15, DataManager.instance.dCoins.Value, 6);
        Assert.Equal("Lv.1", button.Find("LevelBg/Level").GetComponent<Text>().text);
        Assert.Equal("$11.5", button.Find("Cost").GetComponent<Text>().text);
        Assert.Equal(5 * 0.98, Skills.GetCurrentMapSkillEffect("SpawnRate").Value, 6);

        Skills.SetFakeSkillLevel("SpawnRate", 100);
        // Level 100 is the top, where UpgradeSkill returns -2 and the cost reads Max.
        Assert.Equal(-2, Skills.UpgradeSkill("SpawnRate"));
        Assert.Equal("Max", button.Find("Cost").GetComponent<Text>().text);
        // A maxed skill is never affordable.
        Assert.True(button.Find("Mask").gameObject.activeSelf);
    }

    [Theory]
    [InlineData("SpawnRate", 10, 10)]
    [InlineData("WoolQuantity", 10, 6)]
    [InlineData("SuperSize", 3, 0.015)]
    [InlineData("SuperSize", 3, 0.015, "de-DE")]
    public void SkillEffectsComeFromTheirFormulaOrTable(string skill, int level, double effect, string culture = "")
    {
        var before = CultureInfo.CurrentCulture;
        // An empty name gives the invariant culture. The de-DE row writes decimals with a comma,
        // and the tables read during the start must still give 0.015. The finally block restores
        // the culture even if the start throws.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            Host.StartFarm();
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
        Skills.SetFakeSkillLevel(skill, level);
        // SpawnRate is checked against its formula, 5 x 0.98^10, about 4.085; the other skills are
        // checked against table values.
        double expected = skill == "SpawnRate" ? 5 * System.Math.Pow(0.98, level) : effect;
        Assert.Equal(expected, FarmFactorySkillManager.instance.GetSkillEffect(skill + "AtMap0"), 9);
    }

    [Fact]
    public void TheExpectedCoinSpeedIsTheSlowerOfWoolAndTrucks()
    {
        Host.StartFarm();
        // Wool: 5 s / 5 s x 1 wool x 1 = 1 a second; trucks: 10 wool / 20 s = 0.5; times 1 coin a wool.
        Assert.Equal(0.5, Skills.GetCurrentExceptedCoinSpeed().Value, 9);
        Skills.SetFakeSkillLevel("TrucksSize", 10);
        // At TrucksSize 10 the trucks no longer limit the speed, so the wool side, 1 a second, is
        // the slower one.
        Assert.Equal(1, Skills.GetCurrentExceptedCoinSpeed().Value, 9);
        Assert.Equal(1, ObservableProperty<double>.GetValue("CurrentExceptedCoinWithBuffSpeed"), 9);
        BuffManager.instance.WillAddBuff(BuffManager.gameSpeedBuff, 10, 1);
        UnityHost.Step();
        // The game speed buff doubles the buffed figure from 1 to 2.
        Assert.Equal(2, ObservableProperty<double>.GetValue("CurrentExceptedCoinWithBuffSpeed"), 9);
    }

    [Fact]
    public void ARewardedVideoButtonAddsATimedBuff()
    {
        Host.StartFarm();
        Host.Click("FarmCanvas/BottomSwitch/RewardTab");
        UnityHost.Step();
        var buttons = Host.Find("FarmCanvas/RewardList").transform;
        Assert.Equal(5, buttons.childCount);

        Assert.True(UnityHost.Click(buttons.GetChild(BuffManager.gameSpeedBuff).gameObject));
        // After 1 s of the buff the icon reads 0:59 and time runs at scale 2. After 60 s more the
        // buff ends and the scale returns to 1.
        UnityHost.Run(1f);
        Assert.True(BuffManager.instance.GetBuffState(BuffManager.gameSpeedBuff).Value);
        Assert.Equal(2, Time.timeScale);
        var icon = Host.Find("FarmCanvas/Buffs").GetComponentsInChildren<BuffProgressIcon>()[BuffManager.gameSpeedBuff].transform;
        Assert.Equal("0:59", icon.Find("Background/Time").GetComponent<Text>().text);

        UnityHost.Run(60f);
        Assert.False(BuffManager.instance.GetBuffState(BuffManager.gameSpeedBuff).Value);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BuffsStackTheirTimeAndReachTheirTargets()
    {
        EmptyFarm();
        BuffManager.instance.WillAddBuff(BuffManager.dogBuff, 60, 1);
        UnityHost.Step();
        BuffManager.instance.WillAddBuff(BuffManager.dogBuff, 60, 1);
        UnityHost.Step();
        // Adding the dog buff twice for 60 s each stacks to 120 s. The unenabled list 0, 1, 3
        // leaves out only the dog buff.
        Assert.Equal(120, BuffManager.instance.GetBuffRemainTime(BuffManager.dogBuff), 0);
        Assert.Equal(new[] { 0, 1, 3 }, BuffManager.instance.GetUnenabledBuffs());
        Assert.True(RobotAnimController.instance.GetComponent<Animator>().GetBool("work"));

        // The robot dog sends the sheep home.
        var sheep = SheepAt(new Vector3(0, 0, -5));
        UnityHost.Run(10f);
        Assert.False(sheep.gameObject.activeSelf);
        Assert.True(Global("WarehouseWoolAtMap0") > 0);
    }

    [Fact]
    public void TheExtraRewardButtonGrantsAnHourOfExpectedCoins()
    {
        Host.StartFarm();
        Host.Click("FarmCanvas/BottomSwitch/RewardTab");
        UnityHost.Step();
        var extra = Host.Find("FarmCanvas/RewardList").transform.GetChild(BuffManager.totalBuffCount);
        // An hour at the level-0 expected speed of 0.5 coins a second is 1800, shown as $1.8K, and
        // the click grants it within 6 s.
        Assert.Equal("$1.8K", extra.Find("TimeText").GetComponent<Text>().text);

        Assert.True(UnityHost.Click(extra.gameObject));
        UnityHost.Run(6f);
        Assert.Equal(1800, DataManager.instance.dCoins.Value, 6);
    }

    [Fact]
    public void ASpecialBuffIsOfferedEveryIntervalWhenAVideoIsReady()
    {
        Host.StartFarm();
        var special = Host.Find("FarmCanvas/Buffs").transform.Find("Special").gameObject;
        Assert.False(special.activeSelf);

        BuffManager.instance.WillAddBuff(BuffManager.truckSpeedBuff, 200, 1);
        // The truck buff runs for 200 s, longer than the 91 s wait. By then the special offer has
        // shown, logged and played its sound.
        UnityHost.Run(91f);
        Assert.True(special.activeSelf);
        Assert.True(Host.Logged("AdsBuffX2"));
        Assert.Contains(PlayedSounds(), c => c.name == "AdsBuff");
        // It offers a buff that is not on; its video turns it on.
        Assert.Equal(3, BuffManager.instance.GetUnenabledBuffs().Count);
        Assert.True(UnityHost.Click(special));
        UnityHost.Run(0.1f);
        Assert.False(special.activeSelf);
        // With one buff on, three are unenabled. The offer's video turns one more on, leaving two.
        Assert.Equal(2, BuffManager.instance.GetUnenabledBuffs().Count);
    }

    [Fact]
    public void TheAudioButtonTogglesAPersistedAudioOnAndTheOthersMuteEach()
    {
        string save = Host.StartFarm();
        Host.Click("FarmCanvas/Audio");
        Assert.True(AudioManager.instance.muteMusic && AudioManager.instance.muteSound);
        // The audio button mutes music and sound and hides its On mark.
        Assert.False(Host.Find("FarmCanvas/Audio").transform.Find("On").gameObject.activeSelf);

        Host.StartFarm(save);
        // The next start reads AudioOn as false and stays muted. Audio then turns both back on,
        // and Music and Sound each mute only their own channel.
        Assert.False(ObservableProperty<bool>.GetValue("AudioOn"));
        Assert.True(AudioManager.instance.muteSound);
        Host.Click("FarmCanvas/Audio");
        Host.Click("FarmCanvas/Music");
        Assert.True(AudioManager.instance.muteMusic);
        Assert.False(AudioManager.instance.muteSound);
        Host.Click("FarmCanvas/Sound");
        Assert.True(AudioManager.instance.muteSound);
    }

    [Fact]
    public void SoundsAreThrottledPerClip()
    {
        // A clip in a subfolder, loaded eagerly by its own name and asked for by its path.
        string sub = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Sounds", "Sub");
        System.IO.Directory.CreateDirectory(sub);
        // collect.wav in Sounds is copied into Sub as ding.wav; the folder is deleted at the end.
        System.IO.File.Copy(System.IO.Path.Combine(sub, "..", "collect.wav"), System.IO.Path.Combine(sub, "ding.wav"), true);
        Host.StartFarm();
        // A clip counts as played at time 0.
        UnityHost.Run(0.1f);
        AudioManager.instance.PlaySound("collect");
        AudioManager.instance.PlaySound("collect");
        AudioManager.instance.PlaySound("Unknown");
        // Two plays in the same instant count once, and an unknown name plays nothing.
        Assert.Single(PlayedSounds(), c => c.name == "collect");
        UnityHost.Run(0.1f);
        AudioManager.instance.PlaySound("collect");
        // 0.1 s later collect plays again.
        Assert.Equal(2, PlayedSounds().Count(c => c.name == "collect"));
        AudioManager.instance.PlaySound("Sub/ding");
        UnityHost.Run(0.1f);
        AudioManager.instance.PlaySound("Sub/ding");
        // The clip asked for by its path is throttled on its own, apart from collect.
        Assert.Equal(2, PlayedSounds().Count(c => c.name == "ding"));
        System.IO.Directory.Delete(sub, true);
    }

    [Fact]
    public void TheGuideShowsHintsUntilMapZeroHasWool()
    {
        string save = EmptyFarm();
        var guide = Host.Find("FarmCanvas/Guide").transform;
        Assert.True(guide.Find("Click").gameObject.activeSelf);
        TouchAt(Vector3.zero);
        UnityHost.Step();
        // A touch swaps the Click hint for the Slide hint.
        Assert.True(guide.Find("Slide").gameObject.activeSelf);
        Assert.False(guide.Find("Click").gameObject.activeSelf);

        FarmFactoryDataManager.instance.GetWool(1);
        UnityHost.Step();
        // guide == null uses Unity's destroyed-object equality, so it checks that the guide was
        // destroyed after the first wool on map 0.
        Assert.True(guide == null);
        Assert.True(ObservableProperty<bool>.GetValue("HavePassGuide"));

        Host.StartFarm(save);
        // The saved HavePassGuide keeps the guide out of the next start.
        Assert.Null(GameObject.Find("FarmCanvas/Guide"));
    }

    [Fact]
    public void DisplaysFollowTheLevelsCoinsAndTheBottomSwitch()
    {
        Host.StartFarm();
        var decorations = Host.Find("FarmField/Decorations").transform;
        Assert.False(decorations.Find("Fence").gameObject.activeSelf);
        Assert.True(decorations.Find("SmallGate").gameObject.activeSelf);
        Skills.SetFakeSkillLevel("Attraction", 5);
        Skills.SetFakeSkillLevel("WoolValue", 5);
        // At level 0 there is no fence and the gate is the small one. Attraction 5 and WoolValue 5
        // show the fence and swap in the big gate.
        Assert.True(decorations.Find("Fence").gameObject.activeSelf);
        Assert.True(decorations.Find("BigGate").gameObject.activeSelf);
        Assert.False(decorations.Find("SmallGate").gameObject.activeSelf);

        DataManager.instance.GainCoins(1500);
        UnityHost.Run(1f);
        // 1500 coins show as 1.5K after a second.
        Assert.Equal("1.5K", Host.Find("FarmCanvas/Coins").GetComponent<Text>().text);

        var wool = Camera.main.WorldToScreenPoint(InnerWarehouse.instance.GetWorldUiPosition());
        // The wool label sits at the screen height of the warehouse's UI point.
        Assert.Equal(wool.y, Host.Find("FarmCanvas/Wool").transform.position.y, 1);

        // At 16:9 the safe area fills the layout and the top and bottom bars close up.
        var layout = Host.Find("FarmCanvas/Layout").transform;
        Assert.Equal(Vector2.one, ((RectTransform)layout.Find("SafeArea")).anchorMax);
        Assert.Equal(0f, ((RectTransform)layout.Find("Bottom")).anchorMax.y);
        Host.Click("FarmCanvas/BottomSwitch/RewardTab");
        // GameObject.Find only returns active objects, so Null means the skill list was hidden
        // when the reward tab was chosen.
        Assert.Null(GameObject.Find("FarmCanvas/SkillList"));
        Assert.NotNull(GameObject.Find("FarmCanvas/RewardList"));
        // The reward tab also switches the bottom bar's sprite.
        Assert.Equal("BottomReward", layout.Find("Bottom").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheDebugPanelAddsCoinsAndSheepAndResetsTheSkills()
    {
        EmptyFarm();
        Skills.SetFakeSkillLevel("WoolValue", 7);
        Host.Click("FarmCanvas/TestUi/AddCoin");
        Host.Click("FarmCanvas/TestUi/AddSheep");
        Host.Click("FarmCanvas/TestUi/ResetSkills");
        UnityHost.Run(0.5f);

        // AddCoin gives 1000 coins, AddSheep puts one sheep on the emptied farm, and ResetSkills
        // sets WoolValue back to 0.
        Assert.Equal(1000, DataManager.instance.dCoins.Value, 6);
        Assert.Single(Sheep());
        Assert.Equal(0, Skills.GetCurrentMapSkillLevel("WoolValue").Value);
        Assert.Equal("羊:1", Host.Find("FarmCanvas/TestUi/Sheep").GetComponent<Text>().text);
    }
}
