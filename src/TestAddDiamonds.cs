/*
 * A test button that opens a reward panel showing the diamond amount and claims the diamonds with
 * an effect when the panel calls back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestAddDiamonds : SimpleButton
{
    public Sprite diamondIcon;

    public int diamonds = 20;

    public int effectCount = 20;

    public override void OnClick()
    {
        RewardPanel.Open(delegate
        {
            // Integer division sets the per-effect share: 20 / 20 gives 1, and 10 / 20 gives 0.
            Singleton<RewardEffectSpawners>.GetInstance().ClaimDiamonds(diamonds, diamonds / effectCount, "Test");
        }, diamondIcon, "+" + Digit.Format(diamonds));
    }
}
