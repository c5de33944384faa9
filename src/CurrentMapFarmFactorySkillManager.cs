/*
 * Mirrors the per-map skill data held by FarmFactorySkillManager for whichever map is current, and
 * derives values from it: total skill level, spawn point count, expected coin speed per map and
 * for the current map, random wool colour and super-size rolls, skill upgrades and click audio.
 * Global properties are keyed by skill name, "AtMap", map id and a Level, Effect or Cost suffix,
 * e.g. "WoolValueAtMap0Level". Initialize subscribes the mirrors to the persistent map id and to
 * every map's skill properties, so a map switch or a skill change makes them re-read the current
 * map's data.
 */
using System.Collections.Generic;
using UnityEngine;
public class CurrentMapFarmFactorySkillManager : BaseManager<CurrentMapFarmFactorySkillManager>
{
    private IntPersistentProperty currentMapId;
    /// <summary>
    /// Keyed by skill name without map suffix; each value mirrors the current map's level, effect
    /// or cost.
    /// </summary>
    private Dictionary<string, IntObservableProperty> skillLevelDict;
    private Dictionary<string, DoubleObservableProperty> skillEffectDict;
    private Dictionary<string, DoubleObservableProperty> skillCostDict;

    public const string spawnRate = "SpawnRate";
    public const string woolValue = "WoolValue";
    public const string woolQuantity = "WoolQuantity";
    public const string attraction = "Attraction";
    public const string trucksSpeed = "TrucksSpeed";
    public const string trucksSize = "TrucksSize";
    public const string superSize = "SuperSize";
    public const string currentMapTotalSkillLevelStr = "CurrentMapTotalSkillLevel";
    public const string currentMapIdStr = "CurrentMapId";
    /// <summary>
    /// Must equal the number of entries in skillNames, since icons are laid out this many per map
    /// and skill multiplier arrays are sized by it.
    /// </summary>
    public const int skillCountPerMap = 7;

    [SerializeField]
    private Sprite[] skillIcons;
    /// <summary>
    /// Maps each skill name to its position in skillNames; that position is also the icon offset
    /// within a map and the index into skill multiplier arrays.
    /// </summary>
    private Dictionary<string, int> skillNameToIconIndex;
    [HideInInspector]
    public string[] skillNames;

    private IntObservableProperty currentMapTotalSkillLevel;
    private DoubleObservableProperty currentExceptedCoinSpeed;
    private IntObservableProperty spawnPoints;
    private DoubleObservableProperty[] exceptedCoinSpeeds;

    public const string atMap = "AtMap";
    public const string level = "Level";
    public const string effect = "Effect";
    public const string cost = "Cost";

    [SerializeField]
    private int[] showProgressSkillIds;

    [SerializeField]
    private int maxSpawnPointCount = 3;

    /// <summary>
    /// Ascending level thresholds for 1, 2 and 3 spawn points; see SetSpawnPointBySkillLevel.
    /// </summary>
    [SerializeField]
    private int[] spawnPointCountByLevel = new int[] { 0, 25, 75 };

    [SerializeField]
    private int maxSkillLevel = 100;
    [SerializeField]
    private int[] clickAudioCountPerMap;
    /// <summary>
    /// Index of the click sound played last; advanced cyclically on each click.
    /// </summary>
    private int lastClickAudioId;

    /// <summary>
    /// Suffix for per-map keys, e.g. map 2 gives "AtMap2".
    /// </summary>
    public string GetCurrentMapStr()
    {
        return atMap + GetCurrentMap();
    }
    public int GetSkillIndex(string skillName)
    {
        return skillNameToIconIndex[skillName];
    }
    public string GetRawSkillNameInCurrentMap(string skillNameWithoutMapPostfix)
    {
        return skillNameWithoutMapPostfix + GetCurrentMapStr();
    }
    /// <summary>
    /// Icons are stored map by map, skillCountPerMap per map: on map 1, TrucksSpeed at index 4 uses
    /// icon 11. Unknown names fall back to the first icon.
    /// </summary>
    public Sprite GetSkillIconBySkillName(string skillNameWithoutMapPostfix)
    {
        if (skillNameToIconIndex.ContainsKey(skillNameWithoutMapPostfix))
        {
            return skillIcons[currentMapId.Value * skillCountPerMap + this.skillNameToIconIndex[skillNameWithoutMapPostfix]];
        }
        return skillIcons[0];
    }
    public string[] GetSkillNames()
    {
        return skillNames;
    }
    /// <summary>
    /// Ignores its argument and sums all current-map skill levels, so the total is right whichever
    /// skill changed.
    /// </summary>
    private void OnCurrentMapSkillLevelChange(int value)
    {
        int totalSkillLevel = 0;
        for (int i = 0; i < skillNames.Length; i++)
        {
            totalSkillLevel += skillLevelDict[skillNames[i]].Value;
        }
        currentMapTotalSkillLevel.Value = totalSkillLevel;
    }
    protected override void Initialize()
    {
        base.Initialize();
        // Created before the level mirrors because their observer writes to it.
        this.currentMapTotalSkillLevel = new IntObservableProperty(0, CurrentMapFarmFactorySkillManager.currentMapTotalSkillLevelStr, true);
        this.currentMapId = new IntPersistentProperty(CurrentMapFarmFactorySkillManager.currentMapIdStr, 0, true);
        // This order fixes each skill's index used for icons, multiplier arrays and
        // showProgressSkillIds; its length must match skillCountPerMap.
        this.skillNames = new string[] { spawnRate, woolValue, woolQuantity, attraction, trucksSpeed, trucksSize, superSize };
        this.skillNameToIconIndex = new Dictionary<string, int>();
        for (int i = 0; i < skillNames.Length; i++)
        {
            skillNameToIconIndex.Add(skillNames[i], i);
        }
        skillLevelDict = new Dictionary<string, IntObservableProperty>();
        skillEffectDict = new Dictionary<string, DoubleObservableProperty>();
        skillCostDict = new Dictionary<string, DoubleObservableProperty>();
        spawnPoints = new IntObservableProperty();
        for (int i = 0; i < skillNames.Length; i++)
        {
            // A duplicate name is only logged, and the first entry is kept.
            if (!skillLevelDict.ContainsKey(skillNames[i]))
            {
                skillLevelDict.Add(skillNames[i], new IntObservableProperty(BaseManager<FarmFactorySkillManager>.instance.GetSkillLevel(skillNames[i] + CurrentMapFarmFactorySkillManager.atMap + currentMapId.Value), skillNames[i] + "LevelAtCurrentMap", true));
                skillLevelDict[skillNames[i]].AddObserver(OnCurrentMapSkillLevelChange);
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillLevelDict In CurrentMapSkillManager, Key:" + skillNames[i]);
            }
            if (!skillEffectDict.ContainsKey(skillNames[i]))
            {
                skillEffectDict.Add(skillNames[i], new DoubleObservableProperty(BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(skillNames[i] + CurrentMapFarmFactorySkillManager.atMap + currentMapId.Value), skillNames[i] + "EffectAtCurrentMap", true));
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillEffectDict In CurrentMapSkillManager, Key:" + skillNames[i]);
            }
            if (!skillCostDict.ContainsKey(skillNames[i]))
            {
                skillCostDict.Add(skillNames[i], new DoubleObservableProperty(BaseManager<FarmFactorySkillManager>.instance.GetSkillCost(skillNames[i] + CurrentMapFarmFactorySkillManager.atMap + currentMapId.Value), skillNames[i] + "CostAtCurrentMap", true));
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillCostDict In CurrentMapSkillManager, Key:" + skillNames[i]);
            }
            // Copied into a loop-local so each closure below captures this iteration's skill name.
            var skillName = skillNames[i];
            // On a map switch each mirror re-reads the new map's value; the passed map id only
            // triggers the refresh.
            this.currentMapId.AddObserver((value) => { this.SkillLevelOnReferenceChange(skillName, value); });
            this.currentMapId.AddObserver((value) => { this.SkillEffectOnReferenceChange(skillName, value); });
            this.currentMapId.AddObserver((value) => { this.SkillCostOnReferenceChange(skillName, value); });
            this.currentMapId.AddObserver((value) => { this.SpawnPointOnSpawnRateReferenceChange(value); });
            // Watches this skill's level, effect and cost on every map, not only the current one;
            // each handler re-reads the current map's value. The level handler refreshes the
            // mirror before recomputing spawn points, which read that mirror.
            for (int j = 0; j < BaseManager<FarmFactorySkillManager>.instance.GetTotalMapCount(); j++)
            {
                var closureMapId = j;
                ObservableProperty<int>.GetGlobal(skillName + CurrentMapFarmFactorySkillManager.atMap + closureMapId + CurrentMapFarmFactorySkillManager.level).AddObserver((value) =>
                {
                    this.SkillLevelOnReferenceChange(skillName, value);
                    this.SpawnPointOnSpawnRateReferenceChange(value);
                });
                ObservableProperty<double>.GetGlobal(skillName + CurrentMapFarmFactorySkillManager.atMap + closureMapId + CurrentMapFarmFactorySkillManager.effect).AddObserver((value) => { this.SkillEffectOnReferenceChange(skillName, value); });
                ObservableProperty<double>.GetGlobal(skillName + CurrentMapFarmFactorySkillManager.atMap + closureMapId + CurrentMapFarmFactorySkillManager.cost).AddObserver((value) => { this.SkillCostOnReferenceChange(skillName, value); });
            }
            // Seeds the spawn point count; spawnRate is first in skillNames, so its mirror exists
            // from the first pass.
            this.SpawnPointOnSpawnRateReferenceChange(0);
        }
        // Computes the initial total; the argument is unused.
        OnCurrentMapSkillLevelChange(this.currentMapId.Value);
        this.currentExceptedCoinSpeed = new DoubleObservableProperty(0, "CurrentExceptedCoinSpeed", true);
        this.exceptedCoinSpeeds = new DoubleObservableProperty[BaseManager<FarmFactorySkillManager>.instance.GetTotalMapCount()];
        // Attraction is left out, so changing it does not recompute expected coin speed.
        string[] skillNamesWhichEffectResultSpeed = new string[] { woolQuantity, spawnRate, woolValue, superSize, trucksSize, trucksSpeed };
        for (int i = 0; i < BaseManager<FarmFactorySkillManager>.instance.GetTotalMapCount(); i++)
        {
            var mapId = i;
            this.exceptedCoinSpeeds[mapId] = new DoubleObservableProperty(0, "ExceptedCoinSpeedAtMap" + mapId, true);
            for (int j = 0; j < skillNamesWhichEffectResultSpeed.Length; j++)
            {
                ObservableProperty<double>.GetGlobal(skillNamesWhichEffectResultSpeed[j] + CurrentMapFarmFactorySkillManager.atMap + mapId + CurrentMapFarmFactorySkillManager.effect).AddObserver((value) => { this.ExceptedCoinOnSkillEffectChange(mapId, value); });
                this.exceptedCoinSpeeds[mapId].AddObserver(this.ExceptedCoinOnReferenceChange);
            }
            // Seeds this map's expected speed; the second argument is unused.
            this.ExceptedCoinOnSkillEffectChange(mapId, 0);
        }
        // Keeps currentExceptedCoinSpeed equal to the current map's entry on a map switch;
        // ExceptedCoinOnReferenceChange does the same when an entry changes.
        this.currentMapId.AddObserver(this.ExceptedCoinOnCurrentMapChange);
        this.ExceptedCoinOnCurrentMapChange(this.currentMapId.Value);
    }
    public DoubleObservableProperty GetCurrentExceptedCoinSpeed()
    {
        return this.currentExceptedCoinSpeed;
    }
    private void ExceptedCoinOnCurrentMapChange(int value)
    {
        this.currentExceptedCoinSpeed.Value = this.exceptedCoinSpeeds[value].Value;
    }
    private void ExceptedCoinOnReferenceChange(double value)
    {
        // Runs for a change on any map's entry but always copies the current map's value.
        this.currentExceptedCoinSpeed.Value = this.exceptedCoinSpeeds[this.currentMapId.Value].Value;
    }
    private void SkillLevelOnReferenceChange(string skillName, int value)
    {
        // Reads the level by global key for the current map rather than using value, e.g.
        // "TrucksSpeedAtMap1Level" on map 1.
        this.skillLevelDict[skillName].Value = ObservableProperty<int>.GetValue(skillName + atMap + this.currentMapId.Value + level);
    }
    private void SkillEffectOnReferenceChange(string skillName, int value)
    {
        this.skillEffectDict[skillName].Value = BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(skillName + atMap + this.currentMapId.Value);
    }
    private void SkillEffectOnReferenceChange(string skillName, double value)
    {
        this.skillEffectDict[skillName].Value = BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(skillName + atMap + this.currentMapId.Value);
    }
    private void SkillCostOnReferenceChange(string skillName, int value)
    {
        this.skillCostDict[skillName].Value = BaseManager<FarmFactorySkillManager>.instance.GetSkillCost(skillName + atMap + this.currentMapId.Value);
    }
    private void SkillCostOnReferenceChange(string skillName, double value)
    {
        this.skillCostDict[skillName].Value = BaseManager<FarmFactorySkillManager>.instance.GetSkillCost(skillName + atMap + this.currentMapId.Value);
    }
    /// <summary>
    /// Writes the current map's level directly, with no coin cost and no maximum-level check.
    /// </summary>
    public void SetFakeSkillLevel(string skillName, int newLevel)
    {
        Debug.LogWarning("调试用函数, 强制置技能等级:" + skillName + atMap + currentMapId.Value + level);
        ObservableProperty<int>.GetGlobal(skillName + CurrentMapFarmFactorySkillManager.atMap + currentMapId.Value + level).Value = newLevel;
    }
    public IntObservableProperty GetSpawnPoints()
    {
        return this.spawnPoints;
    }
    private void SpawnPointOnSpawnRateReferenceChange(int value)
    {
        int skillLevel = GetCurrentMapSkillLevel(spawnRate).Value;
        SetSpawnPointBySkillLevel(skillLevel);
    }
    /// <summary>
    /// Scans thresholds from highest down and takes the first one reached: with { 0, 25, 75 },
    /// level 30 gives 2 and level 80 gives 3. A level below every threshold yields 1.
    /// </summary>
    private void SetSpawnPointBySkillLevel(int skillLevel)
    {
        for (int i = spawnPointCountByLevel.Length - 1; i >= 0; i--)
        {
            if (spawnPointCountByLevel[i] <= skillLevel)
            {
                this.spawnPoints.Value = i + 1;
                return;
            }
        }
        this.spawnPoints.Value = 1;
    }
    public IntObservableProperty GetCurrentMapSkillLevel(string skillName)
    {
        return skillLevelDict[skillName];
    }
    public DoubleObservableProperty GetCurrentMapSkillEffect(string skillName)
    {
        return skillEffectDict[skillName];
    }
    public DoubleObservableProperty GetCurrentMapSkillCost(string skillName)
    {
        return skillCostDict[skillName];
    }
    public int GetCurrentMap()
    {
        return currentMapId.Value;
    }
    /// <summary>
    /// Each colour id is worth five times the previous one: 0 gives 1, 1 gives 5, 2 gives 25.
    /// </summary>
    public double GetMultiplierByColorId(int colorId)
    {
        double multiplier = System.Math.Pow(5, colorId);
        return multiplier;
    }
    //SuperSize
    public double GetMultiplierBySuperSizeScaleId(int superSizeScaleId)
    {
        // Same base-5 growth; scale 1 is worth 5, which is why the speed formulas add superSize
        // effect times (5 - 1).
        double multiplier = System.Math.Pow(5, superSizeScaleId);
        return multiplier;
    }
    public int GetRandomColorIdBySkill()
    {
        // One more colour per 25 levels: level 60 gives top colour 2.
        int maxLevelColorId = GetCurrentMapSkillLevel(woolQuantity).Value / 25;
        // Tries colours from the top down, each with a 0.25 chance; with top colour 2 the odds are
        // 0.25 for 2, 0.1875 for 1 and 0.5625 for 0, matching GetAvgColorMultiplierByMapId.
        for (int currentColorId = maxLevelColorId; currentColorId > 0; currentColorId--)
        {
            if (UnityEngine.Random.value < 0.25f)
            {
                return currentColorId;
            }
        }
        return 0;
    }
    public double GetAvgColorMultiplierByMapId(int mapId)
    {
        // Closed form of GetRandomColorIdBySkill's odds, but for the given map's level. Colour i
        // of at least 1 has chance 0.25 × 0.75^(top − i), and colour 0 takes the remainder. At
        // level 60 the chances 0.5625, 0.1875 and 0.25 times multipliers 1, 5 and 25 give 0.5625 +
        // 0.9375 + 6.25 = 7.75.
        int maxLevelColorId = BaseManager<FarmFactorySkillManager>.instance.GetSkillLevel(woolQuantity + atMap + mapId) / 25 + 1;
        double[] colorPossibility = new double[maxLevelColorId];
        double[] colorMultipliers = new double[maxLevelColorId];
        for (int i = 0; i < maxLevelColorId; i++)
        {
            colorMultipliers[i] = GetMultiplierByColorId(i);
        }
        colorPossibility[0] = 1;
        for (int i = maxLevelColorId - 1; i >= 1; i--)
        {
            colorPossibility[i] = 0.25 * System.Math.Pow(0.75, maxLevelColorId - i - 1);
            colorPossibility[0] -= colorPossibility[i];
        }
        double avgColorPossibility = 0;
        for (int i = 0; i < maxLevelColorId; i++)
        {
            avgColorPossibility += colorPossibility[i] * colorMultipliers[i];
        }
        return avgColorPossibility;
    }
    public double GetCurrentMapExceptedCoin()
    {
        return exceptedCoinSpeeds[this.currentMapId.Value].Value;
    }
    private void ExceptedCoinOnSkillEffectChange(int mapId, double skillEffect)
    {
        this.exceptedCoinSpeeds[mapId].Value = this.GetExceptedCoinSpeedByMapId(mapId);
    }
    /// <summary>
    /// Same formula as GetExceptedCoinSpeedByMapId, with each skill effect multiplied by its entry
    /// in skillMultipliers and the whole result scaled by gameSpeedMultiplier. The trucks-speed
    /// effect is divided by its factor instead, so a factor of 2 doubles the truck term. With all
    /// factors 1 the result equals the unbuffed speed.
    /// </summary>
    public double GetExceptedCoinWithBuffSpeedByMapId(int mapId, float[] skillMultipliers, float gameSpeedMultiplier)
    {
        double value = gameSpeedMultiplier *
            (BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(woolValue + atMap + mapId) * skillMultipliers[skillNameToIconIndex[woolValue]])
            * System.Math.Min(5.0d
            / (BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(spawnRate + atMap + mapId) * skillMultipliers[skillNameToIconIndex[spawnRate]]) // 单位产生的时间
            * (BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(woolQuantity + atMap + mapId) * skillMultipliers[skillNameToIconIndex[woolQuantity]]) // 单位金币个数
            * (1d + BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(superSize + atMap + mapId) * skillMultipliers[skillNameToIconIndex[superSize]] * (GetMultiplierBySuperSizeScaleId(1) - 1))
            * GetAvgColorMultiplierByMapId(mapId),
            BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(trucksSize + atMap + mapId) * skillMultipliers[skillNameToIconIndex[trucksSize]]
            / (BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(trucksSpeed + atMap + mapId) / skillMultipliers[skillNameToIconIndex[trucksSpeed]]));
        return value;
    }

    /// <summary>
    /// Wool value times the smaller of two rates: production, 5 / spawnRate × woolQuantity × (1 + 4
    /// × superSize) × average colour multiplier, and truck capacity, trucksSize / trucksSpeed; the
    /// lower one caps the expected coins.
    /// </summary>
    public double GetExceptedCoinSpeedByMapId(int mapId)
    {
        double value = BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(woolValue + atMap + mapId) * System.Math.Min(5.0d / BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(spawnRate + atMap + mapId) * BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(woolQuantity + atMap + mapId) * (1d + BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(superSize + atMap + mapId) * (GetMultiplierBySuperSizeScaleId(1) - 1)) * GetAvgColorMultiplierByMapId(mapId), BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(trucksSize + atMap + mapId) / BaseManager<FarmFactorySkillManager>.instance.GetSkillEffect(trucksSpeed + atMap + mapId));
        return value;
    }
    public int GetRandomSuperSizeScaleBySkill()
    {
        // Returns scale 1 with a chance equal to the superSize effect, e.g. an effect of 0.1 gives
        // about one roll in ten.
        if (Random.value <= GetCurrentMapSkillEffect(superSize).Value)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 如果成功, 返回目标等级
    /// </summary>
    /// <param name="skillName"></param>
    /// <returns></returns>
    public int UpgradeSkill(string skillName)
    {
        // Returns the new level, -1 when CostCoins returns a negative result, or -2 at maximum
        // level. The level is read and incremented on the global property for the current map,
        // while the price comes from the current-map cost mirror.
        if (NotMaxLevel(ObservableProperty<int>.GetGlobal(skillName + atMap + currentMapId.Value + level).Value))
        {
            if (BaseManager<DataManager>.instance.CostCoins(skillCostDict[skillName].Value, "UpgradeSkill" + skillName) >= 0)
            {
                int newLevel = ++ObservableProperty<int>.GetGlobal(skillName + atMap + currentMapId.Value + level).Value;
                EzAnalytics.LogEvent("Upgrade", skillName, newLevel.ToString());
                return newLevel;
            }
            else
            {
                Debug.LogWarning("UpgradeSkill: " + skillName + ", Fail, Coin Not Enough.");
                return -1;
            }
        }
        else
        {
            Debug.LogWarning("UpgradeSkill: " + skillName + " Fail, Already Max Level");
            return -2;
        }
    }
    /// <summary>
    /// Strict comparison: with maxSkillLevel 100, level 99 can still upgrade to 100, while level
    /// 100 cannot.
    /// </summary>
    public bool NotMaxLevel(int level)
    {
        return level < maxSkillLevel;
    }
    /// <summary>
    /// Finds the skill's index in skillNames; an unknown name leaves -1, which matches only if -1
    /// is listed in showProgressSkillIds.
    /// </summary>
    public bool ShowSkillProgress(string skillName)
    {
        int skillId = -1;
        for (int i = 0; i < skillNames.Length; ++i)
        {
            if (skillName == skillNames[i])
            {
                skillId = i;
                break;
            }
        }
        for (int i = 0; i < showProgressSkillIds.Length; i++)
        {
            if (skillId == showProgressSkillIds[i])
            {
                return true;
            }
        }
        return false;
    }
    private string GetSequenceClickAudioStrAtCurrentMap()
    {
        // Cycles through the current map's clip count starting after the last id: with 3 clips the
        // ids go 1, 2, 0, 1, giving names such as "DriveAnimal1AtMap0". The counter is shared
        // across maps, so after a switch it continues from its last value modulo the new count.
        lastClickAudioId = (lastClickAudioId + 1) % clickAudioCountPerMap[currentMapId.Value];
        return "DriveAnimal" + lastClickAudioId + GetCurrentMapStr();
    }
    public void PlaySequenceClickAudioStrAtCurrentMap()
    {
        BaseManager<AudioManager>.instance.PlaySound(GetSequenceClickAudioStrAtCurrentMap(), 1f);
    }
}
