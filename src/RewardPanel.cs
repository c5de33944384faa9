using System;
using UnityEngine;

/// <summary>
/// Shows rewards; closing it (its claim button) runs the claim callback, cancelling it does not.
/// </summary>
public class RewardPanel : Panel
{
    public RewardPackItem rewardPack;

    private class Reward : IReward
    {
        public Sprite iconSprite { get; set; }
        public string countText { get; set; }
    }

    public static void Open(Action onClaim, params IReward[] rewards)
    {
        RewardPanel panel = Panel.Open(nameof(RewardPanel), onClaim) as RewardPanel;
        if (panel != null)
            panel.rewardPack.Load(rewards);
    }

    public static void Open(Action onClaim, Sprite icon, string text)
    {
        Open(onClaim, new Reward { iconSprite = icon, countText = text });
    }
}
