/*
 * Runs a weighted lucky draw with a persistent cooldown. Prize chances are copied into an array at
 * Initialize, and EzRandom.Roll's returned index is the draw result. The remaining cooldown is
 * stored as a TimeSpan. It shrinks by unscaled frame time every Update and by offline time
 * whenever OfflineTimeManager reports it. When it reaches zero, the observable flag becomes true,
 * meaning a draw is available.
 */
using System;
using UnityEngine;

public class LuckyDrawManager : BaseManager<LuckyDrawManager>
{
    [Serializable]
    public class LuckyPrize : ClaimableReward
    {
        public float chance;
    }

    public LuckyPrize[] luckyPrizes;
    public int luckyDrawCooldownSeconds = 1800; // 30min

    private float[] chances = null;

    public TimeSpanPersistentProperty luckyDrawCooldownTime { get; private set; }
    public BoolObservableProperty luckyDrawCooldown { get; private set; }

    protected override void Initialize()
    {
        base.Initialize();

        luckyDrawCooldownTime = new TimeSpanPersistentProperty("LuckyDrawCooldownTime");
        // The flag starts true when no cooldown remains from a previous session.
        luckyDrawCooldown = new BoolObservableProperty(luckyDrawCooldownTime.Value <= TimeSpan.Zero, "LuckyDrawCooldown", true);

        chances = new float[luckyPrizes.Length];
        for (int i = 0; i < luckyPrizes.Length; ++i)
        {
            chances[i] = luckyPrizes[i].chance;
        }

        // The current offline time is applied once, then later changes arrive through the
        // observer.
        UpdateCooldownTime(OfflineTimeManager.instance.offlineTime.Value);
        OfflineTimeManager.instance.offlineTime.AddObserver(UpdateCooldownTime);
    }

    public int LuckyDraw(bool resetCooldown = false)
    {
        if (resetCooldown)
        {
            //make sure lucky draw is cooldown
            luckyDrawCooldownTime.Value = TimeSpan.FromSeconds(luckyDrawCooldownSeconds);
            luckyDrawCooldown.Value = false;
        }

        // Without resetCooldown, a draw starts no cooldown.
        return EzRandom.Roll(chances);
    }

    void UpdateCooldownTime(TimeSpan timeSpan)
    {
        // A zero cooldown makes every tick and observer call a no-op.
        if (luckyDrawCooldownTime.Value > TimeSpan.Zero)
        {
            timeSpan = luckyDrawCooldownTime.Value - timeSpan;
            // Overshoot is clamped: 5 seconds left minus 60 seconds offline gives zero, not a
            // negative span.
            if (timeSpan <= TimeSpan.Zero)
            {
                timeSpan = TimeSpan.Zero;

                luckyDrawCooldown.Value = true;
            }

            luckyDrawCooldownTime.Value = timeSpan;
        }
    }

    void Update()
    {
        UpdateCooldownTime(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
    }
}
