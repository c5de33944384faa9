using System;
using UnityEngine;

/// <summary>
/// A count of the global property named by name (an int or double one, e.g. DCoins or Diamonds).
/// </summary>
[Serializable]
public class ClaimableReward : IReward
{
    public string name;
    public double count;
    public Sprite icon;

    public Sprite iconSprite { get { return icon; } }

    public string countText { get { return "+" + Digit.Format(count); } }

    public void Claim(string reason)
    {
        if (ObservableProperty<int>.IsRegistered(name))
            BaseManager<DataManager>.instance.Earn(name, Convert.ToInt32(count), reason);
        else
            BaseManager<DataManager>.instance.Earn(name, count, reason);
    }
}
