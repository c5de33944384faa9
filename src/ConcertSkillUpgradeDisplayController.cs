/*
 * Shows and hides scene objects according to the current map's total skill level and, optionally,
 * one named skill's level on the current map. Start subscribes to both levels and to the map id
 * and runs the map handler once; OnDestroy removes the same handlers. A level change updates only
 * its own preset group. A map change first deactivates every object in both groups and then
 * re-applies both levels, read fresh from their properties.
 */
using UnityEngine;
public class ConcertSkillUpgradeDisplayController : MonoBehaviour
{
    /// <summary>
    /// The on objects are active only while the total skill level is at least
    /// totalSkillLevelRequire; there is no off list, so below the threshold they are just hidden.
    /// </summary>
    [System.Serializable]
    public class TotalSkillLevelPreset
    {
        public int totalSkillLevelRequire;
        public GameObject[] on;
    }
    /// <summary>
    /// Toggles two lists in opposition: on is active and off hidden once the skill level reaches
    /// skillLevelRequire, and the reverse below it.
    /// </summary>
    [System.Serializable]
    public class ConcertSkillLevelPreset
    {
        public int skillLevelRequire;
        public GameObject[] on;
        public GameObject[] off;
    }
    /// <summary>
    /// When empty, no per-skill observer is added and the concert presets are evaluated with level
    /// 0, so a preset requiring 0 still shows its on objects.
    /// </summary>
    [SerializeField]
    private string concertSkillName;
    [SerializeField]
    private TotalSkillLevelPreset[] totalSkillLevelPresets;
    [SerializeField]
    private ConcertSkillLevelPreset[] concertSkillLevelPresets;
    private void Start()
    {
        ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapTotalSkillLevelStr).AddObserver(OnCurrentMapTotalSkillLevelChange);
        if (!string.IsNullOrEmpty(this.concertSkillName))
        {
            BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(this.concertSkillName).AddObserver(OnConcertSkillLevelChange);
        }
        ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapIdStr).AddObserver(OnCurrentMapIdChange);
        OnCurrentMapIdChange(ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapIdStr).Value);
    }
    private void OnDestroy()
    {
        ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapTotalSkillLevelStr).RemoveObserver(OnCurrentMapTotalSkillLevelChange);
        if (!string.IsNullOrEmpty(this.concertSkillName))
        {
            BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(this.concertSkillName).RemoveObserver(OnConcertSkillLevelChange);
        }
        ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapIdStr).RemoveObserver(OnCurrentMapIdChange);
    }
    /// <summary>
    /// The map id argument is not used; both levels are read from their current properties, and
    /// every listed object is deactivated before SetShowHideByLevel sets each one again.
    /// </summary>
    private void OnCurrentMapIdChange(int value)
    {
        int totalSkillLevel = ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapTotalSkillLevelStr).Value;
        int concertSkillLevel = 0;
        if (!string.IsNullOrEmpty(this.concertSkillName))
        {
            concertSkillLevel = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(this.concertSkillName).Value;
        }
        for (int i = 0; i < totalSkillLevelPresets.Length; i++)
        {
            for (int j = 0; j < totalSkillLevelPresets[i].on.Length; j++)
            {
                totalSkillLevelPresets[i].on[j].SetActive(false);
            }
        }
        for (int i = 0; i < concertSkillLevelPresets.Length; i++)
        {
            for (int j = 0; j < concertSkillLevelPresets[i].on.Length; j++)
            {
                concertSkillLevelPresets[i].on[j].SetActive(false);
            }
            for (int j = 0; j < concertSkillLevelPresets[i].off.Length; j++)
            {
                concertSkillLevelPresets[i].off[j].SetActive(false);
            }
        }
        SetShowHideByLevel(concertSkillLevel, totalSkillLevel);
    }
    private void OnConcertSkillLevelChange(int value)
    {
        SetShowHideByConcertSkillLevel(value);
    }
    private void OnCurrentMapTotalSkillLevelChange(int value)
    {
        SetShowHideByTotalSkillLevel(value);
    }
    /// <summary>
    /// The threshold is inclusive: with skillLevelRequire 5, level 5 activates on and hides off,
    /// and level 4 does the opposite.
    /// </summary>
    private void SetShowHideByConcertSkillLevel(int concertSkillLevel)
    {
        for (int i = 0; i < concertSkillLevelPresets.Length; i++)
        {
            if (concertSkillLevel >= concertSkillLevelPresets[i].skillLevelRequire)
            {
                for (int j = 0; j < concertSkillLevelPresets[i].on.Length; j++)
                {
                    concertSkillLevelPresets[i].on[j].SetActive(true);
                }
                for (int j = 0; j < concertSkillLevelPresets[i].off.Length; j++)
                {
                    concertSkillLevelPresets[i].off[j].SetActive(false);
                }
            }
            else
            {
                for (int j = 0; j < concertSkillLevelPresets[i].on.Length; j++)
                {
                    concertSkillLevelPresets[i].on[j].SetActive(false);
                }
                for (int j = 0; j < concertSkillLevelPresets[i].off.Length; j++)
                {
                    concertSkillLevelPresets[i].off[j].SetActive(true);
                }
            }
        }
    }
    private void SetShowHideByTotalSkillLevel(int totalSkillLevel)
    {
        for (int i = 0; i < totalSkillLevelPresets.Length; i++)
        {
            if (totalSkillLevel >= totalSkillLevelPresets[i].totalSkillLevelRequire)
            {
                for (int j = 0; j < totalSkillLevelPresets[i].on.Length; j++)
                {
                    totalSkillLevelPresets[i].on[j].SetActive(true);
                }
            }
            else
            {
                for (int j = 0; j < totalSkillLevelPresets[i].on.Length; j++)
                {
                    totalSkillLevelPresets[i].on[j].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Total-level presets are applied before concert presets, so an object listed in both ends in
    /// the state the concert preset gives it.
    /// </summary>
    private void SetShowHideByLevel(int concertSkillLevel, int totalSkillLevel)
    {
        SetShowHideByTotalSkillLevel(totalSkillLevel);
        SetShowHideByConcertSkillLevel(concertSkillLevel);
    }
}
