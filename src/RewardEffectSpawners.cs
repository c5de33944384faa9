/*
 * Sends each claim to a spawner and credits DataManager one piece at a time as its effect lands,
 * so the balance rises in steps rather than at once.
 */
using System;

/// <summary>
/// Claims currencies with flying effects; each piece is credited to DataManager when it arrives.
/// </summary>
public class RewardEffectSpawners : Singleton<RewardEffectSpawners>
{
    public RewardDCoinEffectSpawner coinSpawner;
    public RewardDCoinEffectSpawner diamondSpawner;

    public void ClaimCoins(double total, double perEffect, string reason)
    {
        coinSpawner.Spawn(total, perEffect, amount => DataManager.instance.GainCoins(amount, reason));
    }

    public void ClaimCoins(int total, int perEffect, string reason)
    {
        // Convert.ToInt32 turns each arriving amount into an int before EarnCoins credits it.
        coinSpawner.Spawn(total, perEffect, amount => DataManager.instance.EarnCoins(Convert.ToInt32(amount), reason));
    }

    public void ClaimDiamonds(int total, int perEffect, string reason)
    {
        diamondSpawner.Spawn(total, perEffect, amount => DataManager.instance.GainDiamonds(Convert.ToInt32(amount), reason));
    }
}
