/*
 * Tracks a daily check-in streak against the online time that OfflineTimeManager provides. It
 * stores the last check-in date, the current day number and a claimed flag for each entry of
 * dailyRewards. Each new online time runs UpdateCheckInDate, which advances, keeps or restarts the
 * day number. Claimable is recomputed whenever the day or any claimed flag changes. A day's
 * rewards are granted through RewardPanel, after which that day's flag becomes true.
 */
using System;
using UnityEngine;

public class CheckInManager : BaseManager<CheckInManager>
{
	public DateTimePersistentProperty checkInDate { get; private set; }

	public IntPersistentProperty checkInDays { get; private set; }

	public ObservableProperty<int> offlineDays { get; private set; }

	public ObservableProperty<bool> claimable { get; private set; }

	public CheckInManager.DailyRewards checkInRewards
	{
		get
		{
			// checkInDays counts from 1, so day 3 reads dailyRewards[2].
			return this.dailyRewards[this.checkInDays.Value - 1];
		}
	}

	protected override void Initialize()
	{
		base.Initialize();
		this.checkInDate = new DateTimePersistentProperty("CheckInDate", DateTime.MinValue, false);
		this.checkInDays = new IntPersistentProperty("CheckInDays", 0, false);
		this.offlineDays = new ObservableProperty<int>(0, string.Empty, false);
		this.claimable = new ObservableProperty<bool>(false, string.Empty, false);
		for (int i = 0; i < this.dailyRewards.Length; i++)
		{
			this.dailyRewards[i].claimed = new BoolPersistentProperty("ClaimedDailyRewards" + (i + 1), false, false);
			this.dailyRewards[i].claimed.AddObserver(this.UpdateClaimable);
		}
		ObservableProperty<bool>.Register("DailyRewardsClaimable", this.claimable);
		this.UpdateCheckInDate(BaseManager<OfflineTimeManager>.instance.onlineTime.Value);
		// Removing before adding leaves exactly one subscription of this callback even if the same
		// handler was registered earlier.
		BaseManager<OfflineTimeManager>.instance.onlineTime.RemoveObserver(this.UpdateCheckInDate);
		BaseManager<OfflineTimeManager>.instance.onlineTime.AddObserver(this.UpdateCheckInDate);
	}

	private void UpdateCheckInDate(DateTime dateTime)
	{
		// Counts whole days since the stored check-in date, rounding down. For a stored date of
		// midnight on day 10 and an online time of 18:00 on day 12, the gap is 2.75 days, which
		// becomes 2.
		this.offlineDays.Value = Convert.ToInt32(Math.Floor((dateTime - this.checkInDate.Value).TotalDays));
		// The same day keeps the day reached; only the first check-in starts at day 1.
		if (this.offlineDays.Value == 0 && this.checkInDays.Value > 0)
		{
			this.claimable.Value = this.CheckClaimable();
			return;
		}
		this.checkInDate.Value = dateTime.Date;
		int day = this.checkInDays.Value;
		// The day advances only after exactly one day away, or after any longer gap when
		// accumulative. Otherwise it restarts at 1 with every claim cleared.
		if (this.offlineDays.Value != 1 && (this.offlineDays.Value <= 1 || !this.accumulative))
		{
			day = 1;
			this.ResetClaimed();
		}
		else if (++day > this.dailyRewards.Length)
		{
			// Past the last reward the cycle wraps. With seven rewards, day 7 plus one gives 8,
			// which restarts at 1 with every claim cleared.
			day = 1;
			this.ResetClaimed();
		}
		this.checkInDays.Value = day;
		this.claimable.Value = this.CheckClaimable();
	}

	private void ResetClaimed()
	{
		for (int i = 0; i < this.dailyRewards.Length; i++)
		{
			this.dailyRewards[i].claimed.Value = false;
		}
	}

	private bool CheckClaimable()
	{
		// The rewards are claimable when any day up to and including the current one is unclaimed.
		// A missed earlier day therefore stays claimable until the cycle restarts.
		for (int i = 0; i < this.checkInDays.Value; i++)
		{
			if (!this.dailyRewards[i].claimed.Value)
			{
				return true;
			}
		}
		return false;
	}

	private void UpdateClaimable(bool value)
	{
		this.claimable.Value = this.CheckClaimable();
	}

	public bool accumulative;

	public CheckInManager.DailyRewards[] dailyRewards;

	public bool autoClaim = true;

	[Serializable]
	public class DailyRewards
	{
		public BoolPersistentProperty claimed { get; set; }

		public void Claim()
		{
			RewardPanel.Open(this.OnClaimed, this.rewards);
		}

		private void OnClaimed()
		{
			foreach (ClaimableReward claimableReward in this.rewards)
			{
				claimableReward.Claim("CheckIn");
			}
			// Setting the flag triggers UpdateClaimable through the observer added in Initialize.
			this.claimed.Value = true;
		}

		public Sprite cover;

		public ClaimableReward[] rewards;
	}
}
