using UnityEngine;

/// <summary>
/// A reward as RewardItem shows it: an icon and a count text.
/// </summary>
public interface IReward
{
    Sprite iconSprite { get; }
    string countText { get; }
}
