/*
 * A test button that grants coins, either straight through the reward effect spawners or after a
 * reward panel showing the amount calls back. countType picks the int or double path.
 * useRewardPanel decides whether the grant waits for the panel's callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestAddCoins : SimpleButton
{
    public Sprite coinIcon;

    public double coins = 10000;

    public NumberType countType;

    public int effectCount = 20;

    public bool useRewardPanel;

    public override void OnClick()
    {
        switch (countType)
        {
            case NumberType.Integer:
                if (useRewardPanel)
                {
                    // coins is rounded to an int here; the default 10000 stays 10000.
                    GainICoins(Convert.ToInt32(coins));
                }
                else
                {
                    OnGainICoins(Convert.ToInt32(coins));
                }
                break;

            case NumberType.BigNumber:
                if (useRewardPanel)
                {
                    GainDCoins(coins);
                }
                else
                {
                    OnGainDCoins(coins);
                }
                break;
        }
    }

    void GainICoins(int coins)
    {
        // The grant runs only when the panel invokes this delegate; the panel label is the
        // formatted amount with a plus sign.
        RewardPanel.Open(delegate
        {
            OnGainICoins(coins);
        }, coinIcon, "+" + Digit.Format(coins));
    }

    void GainDCoins(double coins)
    {
        RewardPanel.Open(delegate
        {
            OnGainDCoins(coins);
        }, coinIcon, "+" + Digit.Format(coins));
    }

    void OnGainICoins(int coins)
    {
        // The second argument is the per-effect share, using integer division: 10000 / 20 gives
        // 500, and 10005 / 20 also gives 500. effectCount must not be zero.
        Singleton<RewardEffectSpawners>.GetInstance().ClaimCoins(coins, coins / effectCount, "Test");
    }

    void OnGainDCoins(double coins)
    {
        // Here the division is floating point, so 10005 / 20 gives 500.25 per effect.
        Singleton<RewardEffectSpawners>.GetInstance().ClaimCoins(coins, coins / effectCount, "Test");
    }
}
