/*
 * Keeps each map's persisted wool stock and uncollected coin. It mirrors the current map's entries
 * into two observable properties, which refresh when any map's value changes or when the global
 * CurrentMapId changes. Trucks draw wool through MoveWoolToTruck and return coin through
 * EarnUncollectedCoin, while CollectCoin removes coin from a given map. It also decides when an
 * interstitial ad is shown, and defers an ad-reward coin claim with its sound to the next Update.
 */
using Facebook.Unity;
using UnityEngine;

public class FarmFactoryDataManager : BaseManager<FarmFactoryDataManager>
{
    [SerializeField] DoublePersistentProperty[] warehouseWoolAtMap;
    DoubleObservableProperty warehouseWoolAtCurrentMap;

    [SerializeField] DoublePersistentProperty[] uncollectedCoinAtMap;
    DoubleObservableProperty uncollectedCoinAtCurrentMap;

    public const string uncollectedCoinAtCurrentMapStr = "UncollectedCoinAtCurrentMap";

    /// <summary>
    /// Real time of the last interstitial request; starting at -1 lets the time check pass once
    /// startup time exceeds adShowTimeInterval minus one second.
    /// </summary>
    float interstitialTime = -1;
    public int gameOverTimes = 0;
    BoolPersistentProperty audioOn;
    public const string audioOnStr = "AudioOn";

    bool willGainCoinAndPlayAudio = false;
    double willGain = 0d;

    [SerializeField] int specialButtonGainCoinCount = 50;


    protected override void Initialize()
    {
        base.Initialize();


        audioOn = new BoolPersistentProperty(audioOnStr, true);
        //Warehouse Wool Count
        warehouseWoolAtCurrentMap = new DoubleObservableProperty(0d, "WarehouseWoolAtCurrnetMap");
        // Replaces any inspector contents with one persisted property per map, keyed
        // WarehouseWoolAtMap0, WarehouseWoolAtMap1 and so on; FarmFactorySkillManager.instance
        // must already exist.
        warehouseWoolAtMap = new DoublePersistentProperty[FarmFactorySkillManager.instance.GetTotalMapCount()];
        for (int i = 0; i < FarmFactorySkillManager.instance.GetTotalMapCount(); i++)
        {
            warehouseWoolAtMap[i] = new DoublePersistentProperty("WarehouseWoolAtMap" + i, 0d);
            warehouseWoolAtMap[i].AddObserver(WarehouseWoolAtCurrentMapOnReferenceChange);
        }
        ObservableProperty<int>.GetGlobal("CurrentMapId").AddObserver(WarehouseWoolAtCurrentMapOnReferenceChange);
        // The argument is ignored; the call only fills the mirror with the current map's stock
        // before any change arrives.
        WarehouseWoolAtCurrentMapOnReferenceChange(0);

        //Gold count
        uncollectedCoinAtCurrentMap = new DoubleObservableProperty(0d, uncollectedCoinAtCurrentMapStr);
        uncollectedCoinAtMap = new DoublePersistentProperty[FarmFactorySkillManager.instance.GetTotalMapCount()];
        for (int i = 0; i < uncollectedCoinAtMap.Length; i++)
        {
            uncollectedCoinAtMap[i] = new DoublePersistentProperty("UncollectedCoinAtMap" + i, 0d);
            uncollectedCoinAtMap[i].AddObserver(OnUncollectedCoinAtMapChange);
        }
        // Here a map switch indexes by the new map id passed in, whereas the wool handler asks for
        // the current map.
        ObservableProperty<int>.GetGlobal("CurrentMapId").AddObserver(OnCurrentMapChange);
        OnUncollectedCoinAtMapChange(0d);

    }

    //Warehouse Wool Count
    void WarehouseWoolAtCurrentMapOnReferenceChange(int value)
    {
        warehouseWoolAtCurrentMap.Value = warehouseWoolAtMap[CurrentMapFarmFactorySkillManager.instance.GetCurrentMap()];
    }
    void WarehouseWoolAtCurrentMapOnReferenceChange(double value)
    {
        warehouseWoolAtCurrentMap.Value = warehouseWoolAtMap[CurrentMapFarmFactorySkillManager.instance.GetCurrentMap()];
    }
    public void GetWool(double newGet)
    {
        warehouseWoolAtMap[CurrentMapFarmFactorySkillManager.instance.GetCurrentMap()].Value += newGet;
    }

    /// <summary>
    /// Takes up to one truck capacity from the current map's stock: with 120 wool and capacity 50
    /// it leaves 70 and returns 50; with 30 it leaves 0 and returns 30.
    /// </summary>
    public double MoveWoolToTruck()
    {
        int currentMapId = CurrentMapFarmFactorySkillManager.instance.GetCurrentMap();
        double truckSize = CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillEffect("TrucksSize");

        if (warehouseWoolAtMap[currentMapId].Value >= truckSize)
        {
            warehouseWoolAtMap[currentMapId].Value -= truckSize;
            return truckSize;
        }
        else
        {
            double remainingWool = warehouseWoolAtMap[currentMapId].Value;
            warehouseWoolAtMap[currentMapId].Value = 0d;
            return remainingWool;
        }
    }

    //Player Gold Count
    public void CollectCoin(double amount, int mapId)
    {
        uncollectedCoinAtMap[mapId].Value -= amount;
    }

    public void EarnUncollectedCoin(double value)
    {
        uncollectedCoinAtMap[CurrentMapFarmFactorySkillManager.instance.GetCurrentMap()].Value += value;
    }

    void OnCurrentMapChange(int value)
    {
        uncollectedCoinAtCurrentMap.Value = uncollectedCoinAtMap[value];
    }

    void OnUncollectedCoinAtMapChange(double value)
    {
        uncollectedCoinAtCurrentMap.Value = uncollectedCoinAtMap[CurrentMapFarmFactorySkillManager.instance.GetCurrentMap()];
    }

    public bool CheckAds(System.Action next = null)
    {
        if (!DataManager.instance.noAds.Value && !EzRemoteConfig.noAds)
        {
            // Shows when more than adShowTimeInterval seconds have passed since the last show, or
            // on the game-over schedule: with adShowFirst 3 and adShowInterval 2, counts 3, 5, 7
            // and so on qualify.
            if (Time.realtimeSinceStartup - interstitialTime > EzRemoteConfig.adShowTimeInterval || (gameOverTimes >= EzRemoteConfig.adShowFirst && (gameOverTimes - EzRemoteConfig.adShowFirst) % EzRemoteConfig.adShowInterval == 0))
            {
                // Stamped before the show call, so the timer restarts whatever ShowInterstitial
                // returns.
                interstitialTime = Time.realtimeSinceStartup;
                return EzAds.ShowInterstitial(next);
            }
        }
        return false;
    }

    public void SetWillGainCoinAndPlayAudio(double coin)
    {
        // Only a flag and amount are stored; a second call before the next Update overwrites the
        // amount rather than adding to it.
        willGainCoinAndPlayAudio = true;
        willGain = coin;
    }

    void Update()
    {
        if (willGainCoinAndPlayAudio)
        {
            willGainCoinAndPlayAudio = false;
            // The second argument divides the reward by specialButtonGainCoinCount, so 1000 coins
            // with the default 50 give 20.
            RewardEffectSpawners.GetInstance().ClaimCoins(willGain, willGain / specialButtonGainCoinCount, "AdsRewardButton");
            AudioManager.instance.PlaySound("GainCoin");
            willGain = 0d;
        }

    }
}
