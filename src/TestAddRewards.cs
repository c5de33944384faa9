/*
 * A test button that shows the configured rewards in a reward panel and claims every one of them,
 * tagged "Test", once the panel invokes its callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestAddRewards : SimpleButton
{
    public ClaimableReward[] rewards;

    public override void OnClick()
    {
        RewardPanel.Open(delegate
        {
            foreach (var reward in rewards)
            {
                reward.Claim("Test");
            }
        }, rewards);
    }
}
