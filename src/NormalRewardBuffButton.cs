/*
 * Reward button that labels itself with the buff's granted duration or, for ids past the buff
 * range, the coin amount the reward would pay. It disables and masks itself whenever no rewarded
 * video is ready.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using DG.Tweening;
using UnityEngine.UI;

public class NormalRewardBuffButton : RewardBuffButton
{
    [SerializeField]
    private Text rewardText;

    [SerializeField]
    private GameObject buttonMask;

    [SerializeField]
    protected Button button;

    [SerializeField]
    private Text timeText;

    public override void Init(int id)
    {
        base.Init(id);

        if (id < BuffManager.totalBuffCount)
        {
            // With 30 from the manager and timeMultiplier 2 the label reads 60s.
            timeText.text = BaseManager<BuffManager>.instance.GetBuffDurationById(id, 1) * timeMultiplier + "s";
        }
        else
        {
            // Coin rewards watch the current map's expected coin speed so the label follows it.
            BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentExceptedCoinSpeed().AddObserver(OnExceptedCoinChange);
            OnExceptedCoinChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentExceptedCoinSpeed().Value);
        }

        rewardText.text = Localization.GetText(BaseManager<BuffManager>.instance.GetRewardName(id));
    }

    private void OnExceptedCoinChange(double value)
    {
        // The observed value is not used; the speed is fetched again for the current map id and
        // multiplied by extraRewardCoinTime, so 2 with 3600 shows 7200 formatted.
        timeText.text = "$" + Digit.Format(extraRewardCoinTime * BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetExceptedCoinSpeedByMapId(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMap()), 3);
    }

    private void Update()
    {
        bool canClick = EzAds.IsRewardedVideoReady();

        button.interactable = canClick;
        buttonMask.SetActive(!canClick);
    }
}
