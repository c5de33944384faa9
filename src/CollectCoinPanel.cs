/*
 * Panel that offers the coins waiting on the current map for collection, either plainly or
 * multiplied after a rewarded video. On enable it snapshots the amount and the map id. Collecting
 * spawns coin effects for the multiplied amount, hands the base amount to FarmFactoryDataManager
 * and raises a flag. Update pulses the bonus button while a video is ready, and when it sees the
 * flag it plays the sound and closes the panel, so a collect fired from an ad callback completes
 * on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Beebyte.Obfuscator;

public class CollectCoinPanel : Panel
{
    [SerializeField]
    private double coins;

    [SerializeField]
    private int mapId;

    [SerializeField]
    private Text coinText;

    [SerializeField]
    private Button collectX2Button;

    /// <summary>
    /// Raised by a collect and cleared by Update, which then plays the sound and closes the panel.
    /// </summary>
    private bool willPlaySoundAndClose;

    [SerializeField]
    private int normalCoinCount = 10;

    [SerializeField]
    private float collectX2ButtonMaxScale = 1.2f;

    [SerializeField]
    private float collectX2ButtonScaleTime = 0.25f;

    public void SetCoins(double value)
    {
        coins = value;
        coinText.text = Digit.Format(coins, 3);
    }

    private void OnEnable()
    {
        coins = ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap");
        mapId = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMap();
        coinText.text = Digit.Format(coins, 3);
        // Starts disabled so the first Update that sees a ready video starts the pulse; the
        // interactable flag doubles as the record of whether the tween is running.
        collectX2Button.interactable = false;
        willPlaySoundAndClose = false;
    }

    [SkipRename]
    public void OnClickedCollectButton()
    {
        EzAnalytics.LogEvent("Collect", "Collect");
        CollectCoinAndWillClosePanelAndPlaySound(1);
    }

    [SkipRename]
    public void OnClickedCollectDoubleButton()
    {
        EzAnalytics.LogEvent("Collect", "AdsCollect");
        if (EzAds.IsRewardedVideoReady())
        {
            // The ad reward multiplies the coins by 3.
            EzAds.ShowRewardedVideo(() => CollectCoinAndWillClosePanelAndPlaySound(3), null);
        }
    }

    private void CollectCoinAndWillClosePanelAndPlaySound(int multiplier)
    {
        // With 500 coins and multiplier 3, ClaimCoins gets 1500 and 1500 / (10 * 3) = 50; a plain
        // collect passes 500 and 500 / 10 = 50.
        double gainCoin = coins * multiplier;
        Singleton<RewardEffectSpawners>.GetInstance().ClaimCoins(gainCoin, gainCoin / (normalCoinCount * multiplier), "CollectX" + multiplier);
        // Only the base amount goes to the data manager, not gainCoin.
        BaseManager<FarmFactoryDataManager>.instance.CollectCoin(coins, mapId);
        willPlaySoundAndClose = true;
    }

    protected override void Update()
    {
        base.Update();

        if (EzAds.IsRewardedVideoReady())
        {
            if (!collectX2Button.interactable)
            {
                // A loop count of -1 repeats the yoyo until DOKill stops it.
                collectX2Button.GetComponent<RectTransform>().DOScale(collectX2ButtonMaxScale, collectX2ButtonScaleTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                collectX2Button.interactable = true;
            }
        }
        else
        {
            if (collectX2Button.interactable)
            {
                collectX2Button.transform.DOKill();
                collectX2Button.interactable = false;
            }
        }

        if (willPlaySoundAndClose)
        {
            willPlaySoundAndClose = false;
            BaseManager<AudioManager>.instance.PlaySound("GainCoin", 1f);
            Close();
        }
    }
}
