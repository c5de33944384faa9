/*
 * Tracks four timed buffs, each with a real-time end time and an observable effect value, and
 * publishes a buff-adjusted expected coin speed for the current map. Callers queue a buff with
 * WillAddBuff, and the next Update expires finished buffs and then applies the queued one.
 * Expiring a buff clears its state flag and sets its effect to 0. Observers on every buff effect,
 * on the current map id and on each current-map skill effect recompute the buffed speed through
 * CurrentMapFarmFactorySkillManager. Initialize reads that manager's instance, so it must already
 * be available.
 */
using System.Collections.Generic;
using UnityEngine;
public class BuffManager : BaseManager<BuffManager>
{
    /// <summary>
    /// Times are on Time.realtimeSinceStartup, so buffs count down regardless of Time.timeScale;
    /// buffEffect is turned into a factor of effect + 1 wherever this class applies it.
    /// </summary>
    public class Buff
    {
        public float startTime;
        public float endTime;
        public FloatObservableProperty buffEffect;
    }

    /// <summary>
    /// These ids index buffs, buffStates and the serialized rewardNames and buffSprites arrays, so
    /// the Inspector arrays must follow the same order and hold totalBuffCount entries.
    /// </summary>
    public const int truckSpeedBuff = 0;
    public const int woolValueBuff = 1;
    public const int dogBuff = 2;
    public const int gameSpeedBuff = 3;
    public static int totalBuffCount = 4;

    private Buff[] buffs;
    private BoolObservableProperty[] buffStates;
    [SerializeField]
    private string[] rewardNames;

    /// <summary>
    /// Holds the expected coin speed with active buffs applied; this class only assigns it, from
    /// RecalculateCurrentExceptedCoinWithBuffSpeed.
    /// </summary>
    private DoubleObservableProperty currentExceptedCoinWithBuffSpeed;

    [SerializeField]
    private Sprite[] buffSprites;

    /// <summary>
    /// Pending buff request set by WillAddBuff and consumed by the next Update; only one request is
    /// held, so a second call before that Update overwrites the first.
    /// </summary>
    private bool willAddBuff;
    private int willAddBuffId;
    private float willAddBuffDuration;
    private float willAddBuffEffect;
    /// <summary>
    /// Reward names are per map: the serialized base name followed by the current map suffix, e.g.
    /// "AtMap2" on map 2.
    /// </summary>
    public string GetRewardName(int id)
    {
        return rewardNames[id] + BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapStr();
    }
    /// <summary>
    /// Returns the ids whose state flag is false, in ascending order; the flags are refreshed each
    /// Update, so a buff that just expired is listed from that frame on.
    /// </summary>
    public List<int> GetUnenabledBuffs()
    {
        List<int> unEnabledBuffIds = new List<int>();
        for (int i = 0; i < BuffManager.totalBuffCount; i++)
        {
            if (!GetBuffState(i).Value)
            {
                unEnabledBuffIds.Add(i);
            }
        }
        return unEnabledBuffIds;
    }
    public FloatObservableProperty GetBuffEffect(int buffId)
    {
        return buffs[buffId].buffEffect;
    }
    /// <summary>
    /// The final direct call computes the initial buffed speed without waiting for any observed
    /// value to change.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        this.currentExceptedCoinWithBuffSpeed = new DoubleObservableProperty(0, "CurrentExceptedCoinWithBuffSpeed", true);
        buffs = new Buff[totalBuffCount];
        buffStates = new BoolObservableProperty[totalBuffCount];
        for (int i = 0; i < totalBuffCount; i++)
        {
            Buff buff = new Buff()
            {
                startTime = 0f,
                endTime = 0f,
                buffEffect = new FloatObservableProperty()
            };
            buffs[i] = buff;
            buffStates[i] = new BoolObservableProperty();
            buffs[i].buffEffect.AddObserver(this.CurrentExceptedCoinWithBuffInBuffEffectChange);
        }
        ObservableProperty<int>.GetGlobal(CurrentMapFarmFactorySkillManager.currentMapIdStr).AddObserver(this.CurrentExceptedCoinWithBuffInCurrentMapChange);
        string[] skillNames = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSkillNames();
        for (int i = 0; i < skillNames.Length; i++)
        {
            BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect(skillNames[i]).AddObserver(CurrentExceptedCoinWithBuffInSkillEffectChange);
        }
        this.CurrentExceptedCoinWithBuffInCurrentMapChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMap());
    }
    private void CurrentExceptedCoinWithBuffInSkillEffectChange(double value)
    {
        this.RecalculateCurrentExceptedCoinWithBuffSpeed();
    }
    private void CurrentExceptedCoinWithBuffInBuffEffectChange(float value)
    {
        this.RecalculateCurrentExceptedCoinWithBuffSpeed();
    }
    private void CurrentExceptedCoinWithBuffInCurrentMapChange(int value)
    {
        this.RecalculateCurrentExceptedCoinWithBuffSpeed();
    }
    /// <summary>
    /// Game speed scales the whole result as effect + 1, while truck-speed and wool-value buffs go
    /// in as per-skill multipliers; with no active buff every factor is 1 and the result equals the
    /// unbuffed speed.
    /// </summary>
    private void RecalculateCurrentExceptedCoinWithBuffSpeed()
    {
        this.currentExceptedCoinWithBuffSpeed.Value = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetExceptedCoinWithBuffSpeedByMapId(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMap(), BuffEffectToSkillEffectMultiplier(), this.GetBuffEffect(gameSpeedBuff).Value + 1);
    }
    public Sprite GetBuffSprite(int id)
    {
        return buffSprites[id];
    }
    /// <summary>
    /// An expired buff restarts: startTime is now and endTime is now plus duration. An active buff
    /// is extended from its current end, e.g. 30 s left plus 120 s gives 150 s, and keeps its
    /// startTime, so progress spans the whole stacked period. In both cases the effect is
    /// overwritten, not summed.
    /// </summary>
    private void AddBuff(int buffId, float duration, float effect)
    {
        if (buffs[buffId].endTime < Time.realtimeSinceStartup)
        {
            buffs[buffId].endTime = Time.realtimeSinceStartup + duration;
            buffs[buffId].startTime = Time.realtimeSinceStartup;
            buffs[buffId].buffEffect.Value = effect;
        }
        else
        {
            buffs[buffId].endTime += duration;
            buffs[buffId].buffEffect.Value = effect;
        }
    }
    public void WillAddBuff(int id, float duration, float effect)
    {
        willAddBuff = true;
        willAddBuffId = id;
        willAddBuffDuration = duration;
        willAddBuffEffect = effect;
    }
    /// <summary>
    /// A buff counts as active only while now is strictly before endTime; once expired its effect
    /// is set to 0 so it stops contributing to the multipliers. The queued buff is applied after
    /// this pass, so its state flag turns true only on the following Update.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < buffs.Length; i++)
        {
            bool buffState = Time.realtimeSinceStartup < buffs[i].endTime;
            buffStates[i].Value = buffState;
            buffs[i].buffEffect.Value = buffState ? buffs[i].buffEffect.Value : 0;
        }
        if (willAddBuff)
        {
            willAddBuff = false;
            AddBuff(willAddBuffId, willAddBuffDuration, willAddBuffEffect);
        }
    }
    /// <summary>
    /// Returns 1 for each of the four known ids and 0 for any other id; through the effect + 1
    /// convention an effect of 1 becomes a factor of 2.
    /// </summary>
    public float GetBuffOnEffectById(int id)
    {
        switch (id)
        {
            case truckSpeedBuff:
                return 1;
            case dogBuff:
                return 1;
            case woolValueBuff:
                return 1;
            case gameSpeedBuff:
                return 1;
        }
        return 0;
    }
    /// <summary>
    /// Base durations in seconds are scaled by mul, e.g. truckSpeedBuff with mul 2 gives 240; an
    /// unknown id stays 0 whatever mul is.
    /// </summary>
    public float GetBuffDurationById(int id, int mul = 1)
    {
        float duration = 0;
        switch (id)
        {
            case truckSpeedBuff:
                duration = 120;
                break;
            case dogBuff:
                duration = 60;
                break;
            case woolValueBuff:
                duration = 120;
                break;
            case gameSpeedBuff:
                duration = 60;
                break;
        }
        duration *= mul;
        return duration;
    }
    public BoolObservableProperty GetBuffState(int id)
    {
        return buffStates[id];
    }
    /// <summary>
    /// Fraction elapsed between startTime and endTime. Because extensions keep startTime, 60 s into
    /// a 120 s buff that was extended by 120 s gives 60 / 240 = 0.25. The value is not clamped and
    /// exceeds 1 after the end.
    /// </summary>
    public float GetBuffProgress(int id)
    {
        return (Time.realtimeSinceStartup - buffs[id].startTime) / (buffs[id].endTime - buffs[id].startTime);
    }
    /// <summary>
    /// Negative once the buff has expired.
    /// </summary>
    public float GetBuffRemainTime(int id)
    {
        return buffs[id].endTime - Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Builds one factor per current-map skill, indexed in CurrentMapFarmFactorySkillManager's
    /// skill order. Every factor is 1 except trucks speed and wool value, which become their buff
    /// effect + 1; e.g. a wool-value effect of 1 doubles the wool-value factor.
    /// </summary>
    public float[] BuffEffectToSkillEffectMultiplier()
    {
        float[] multiplier = new float[CurrentMapFarmFactorySkillManager.skillCountPerMap];
        for (int i = 0; i < multiplier.Length; i++)
        {
            multiplier[i] = 1;
        }
        multiplier[BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSkillIndex(CurrentMapFarmFactorySkillManager.trucksSpeed)] = this.GetBuffEffect(BuffManager.truckSpeedBuff).Value + 1;
        multiplier[BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSkillIndex(CurrentMapFarmFactorySkillManager.woolValue)] = this.GetBuffEffect(BuffManager.woolValueBuff).Value + 1;
        return multiplier;
    }
}
