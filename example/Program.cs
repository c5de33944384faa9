using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the farm scene and plays it frame by frame with
/// scripted touches that herd the sheep and clicks that collect coins, upgrade skills and take
/// a rewarded buff, printing what happens.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 60f;
        string saveDir = Environment.GetEnvironmentVariable("FARM_SAVE_DIR") ?? Path.Combine(Path.GetTempPath(), "sheep-farm");

        UnityHost.Reset(saveDir);
        UnityHost.RegisterScene(FarmScene.Name, FarmScene.Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene(FarmScene.Name);
        UnityHost.Step(FrameTime);

        float nextReport = 0;
        while (Time.realtimeSinceStartup < seconds)
        {
            float t = Time.realtimeSinceStartup;
            Herd(t);
            if (t >= nextReport)
            {
                nextReport += 5;
                Report();
                Act((int)(t / 5));
            }
            UnityHost.Step(FrameTime);
        }
        Report();
        return 0;
    }

    /// <summary>
    /// Taps just behind the sheep nearest the warehouse, twice a second, so the drive-away field
    /// pushes it (and those beside it) toward the warehouse.
    /// </summary>
    public static void Herd(float t)
    {
        var warehouse = InnerWarehouse.instance.transform.position;
        var sheep = AnimalPool.instance.GetComponentsInChildren<Animal>(false)
            .Where(a => a.gameObject.layer == LayerMask.NameToLayer("Animal"))
            .Select(a => a.transform.position)
            .OrderBy(p => Vector3.Distance(p, warehouse))
            .ToArray();
        if (t % 0.5f >= 0.25f || sheep.Length == 0)
        {
            UnityHost.SetTouches();
            return;
        }
        var behind = sheep[0] - (warehouse - sheep[0]).normalized * 1.5f;
        var screen = Camera.main.WorldToScreenPoint(behind);
        UnityHost.SetTouches(new Touch { fingerId = 0, position = screen, phase = TouchPhase.Began });
    }

    /// <summary>
    /// Every five seconds: collect the coins when some are waiting, upgrade the cheapest skill the
    /// coins cover, and once take the robot dog buff after a rewarded video.
    /// </summary>
    static void Act(int beat)
    {
        if (ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap") > 0)
        {
            Click("FarmCanvas/CollectCoinButton");
            var panel = UnityEngine.Object.FindObjectOfType<CollectCoinPanel>();
            if (panel != null)
            {
                Click(panel.transform.Find("Collect").gameObject);
            }
        }
        var skills = UnityEngine.Object.FindObjectsOfType<SkillButton>()
            .Select(b => b.gameObject)
            .Where(b => b.transform.Find("Mask") != null && !b.transform.Find("Mask").gameObject.activeSelf)
            .ToArray();
        if (skills.Length > 0)
        {
            Click(skills[0]);
        }
        if (beat == 3)
        {
            Click("FarmCanvas/BottomSwitch/RewardTab");
        }
        if (beat == 4)
        {
            Click(GameObject.Find("FarmCanvas/RewardList").transform.GetChild(BuffManager.dogBuff).gameObject);
            Click("FarmCanvas/BottomSwitch/SkillTab");
        }
    }

    static void Click(string path)
    {
        Click(GameObject.Find(path));
    }

    static void Click(GameObject target)
    {
        if (target != null && UnityHost.Click(target))
        {
            Console.WriteLine("[click] " + target.name);
        }
    }

    static void Report()
    {
        var levels = CurrentMapFarmFactorySkillManager.instance.skillNames
            .Select(s => s + " " + CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel(s).Value);
        var buffs = Enumerable.Range(0, BuffManager.totalBuffCount)
            .Where(i => BuffManager.instance.GetBuffState(i).Value)
            .Select(i => BuffManager.instance.GetRewardName(i));
        Console.WriteLine(string.Format(
            "[farm {0,5:0.0}s] sheep {1}, wool {2}, trucks {3}, uncollected ${4}, coins ${5} | {6} | buffs: {7}",
            Time.realtimeSinceStartup,
            AnimalPool.instance.GetComponentsInChildren<Animal>(false).Length,
            Digit.Format(ObservableProperty<double>.GetValue("WarehouseWoolAtMap0"), 3),
            TruckController.instance.GetComponentsInChildren<Truck>(false).Length,
            Digit.Format(ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap"), 3),
            Digit.Format(DataManager.instance.dCoins.Value, 3),
            string.Join(", ", levels),
            string.Join(", ", buffs)));
    }
}
