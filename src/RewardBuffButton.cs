/*
 * Base button that grants a buff, or a lump of coins, after a rewarded video. Init stores the id
 * and, for ids inside BuffManager's range, caches the buff's effect and duration. A click copies
 * the id, the multiplied duration and the effect into separate fields before showing the ad. The
 * ad callback uses those copies to log analytics and then either queues the buff or pays coins
 * worth extraRewardCoinTime of the current map's expected income.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class RewardBuffButton : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;

    [SerializeField]
    protected int timeMultiplier = 1;

    [SerializeField]
    protected double extraRewardCoinTime = 3600;

    /// <summary>
    /// Captured at click time so the ad callback acts on the values as they were when the video was
    /// requested.
    /// </summary>
    private int willEnableBuffid;

    [SerializeField]
    private int buffId;

    private float buffOnEffect;
    private float buffDuration;

    private float finalDuration;
    private float finalBuffOnEffect;

    private void Start()
    {
        Init(buffId);
    }

    public virtual void Init(int id)
    {
        buffId = id;

        // Ids outside 0 to totalBuffCount - 1 leave the cached effect and duration untouched; the
        // coin path they take does not read them.
        if (buffId >= 0 && buffId < BuffManager.totalBuffCount)
        {
            buffOnEffect = BaseManager<BuffManager>.instance.GetBuffOnEffectById(id);
            buffDuration = BaseManager<BuffManager>.instance.GetBuffDurationById(id, 1);
        }
        iconImage.sprite = BaseManager<BuffManager>.instance.GetBuffSprite(id);
    }

    [SkipRename]
    public virtual void OnClickedRewardBuffButton()
    {
        if (EzAds.IsRewardedVideoReady())
        {
            willEnableBuffid = buffId;
            // A 30 second buff with timeMultiplier 2 is granted for 60 seconds.
            finalDuration = buffDuration * timeMultiplier;
            finalBuffOnEffect = buffOnEffect;
            EzAds.ShowRewardedVideo(ActionByBuffId, null);
        }
    }

    void ActionByBuffId()
    {
        // Only multipliers 1 and 2 are logged; other values skip analytics but still grant the
        // reward.
        switch (timeMultiplier)
        {
            case 1:
                EzAnalytics.LogEvent("AdsBuff", BaseManager<BuffManager>.instance.GetRewardName(willEnableBuffid));
                break;
            case 2:
                EzAnalytics.LogEvent("AdsBuffX2", BaseManager<BuffManager>.instance.GetRewardName(willEnableBuffid), "Click");
                break;
        }

        if (willEnableBuffid >= 0 && willEnableBuffid < BuffManager.totalBuffCount)
        {
            BaseManager<BuffManager>.instance.WillAddBuff(willEnableBuffid, finalDuration, finalBuffOnEffect);
        }
        else
        {
            // An expected coin value of 5 times the default 3600 pays 18000.
            double willGainCoin = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapExceptedCoin() * extraRewardCoinTime;
            BaseManager<FarmFactoryDataManager>.instance.SetWillGainCoinAndPlayAudio(willGainCoin);
        }
    }
}
