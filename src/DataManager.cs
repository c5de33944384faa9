/*
 * Holds the player's saved state as persistent properties created in Initialize: coin balances,
 * diamonds, score, best score, play count and settings. It offers earn and spend operations that
 * change a balance and report the change to EzAnalytics. Initialize can first wipe all EzPrefs and
 * can override saved balances with test values that are zero or more. Update polls ad readiness
 * every frame into two observable flags. The generic Earn and Spend overloads act on any property
 * registered globally under a name, while the named helpers act on the fixed fields.
 */
using UnityEngine;

public class DataManager : BaseManager<DataManager>
{
	public BoolPersistentProperty noAds { get; private set; }

	public BoolPersistentProperty vibrateOn { get; private set; }

	public IntPersistentProperty playTimes { get; private set; }

	public IntPersistentProperty iCoins { get; private set; }

	public DoublePersistentProperty dCoins { get; private set; }

	public IntPersistentProperty diamonds { get; private set; }

	public IntPersistentProperty score { get; private set; }

	public IntPersistentProperty bestScore { get; private set; }

	public int defaultLayer { get; private set; }

	private void InitLayers()
	{
		this.defaultLayer = LayerMask.NameToLayer("Default");
	}

	public BoolObservableProperty interstitialReady { get; private set; }

	public BoolObservableProperty rewardedVideoReady { get; private set; }

	protected override void Initialize()
	{
		base.Initialize();
		this.InitLayers();
		if (this.clearPrefs)
		{
			EzPrefs.DeleteAll();
		}
		this.noAds = new BoolPersistentProperty("NoAds", false, true);
		this.vibrateOn = new BoolPersistentProperty("VibrateOn", false, false);
		this.playTimes = new IntPersistentProperty("PlayTimes", 0, false);
		// Rises by one each time this manager initializes, which BaseManager does once for the
		// surviving instance.
		this.playTimes.Value++;
		this.iCoins = new IntPersistentProperty("ICoins", this.initICoins, true);
		// The default test value of -1 keeps the saved balance. Any value of zero or more replaces
		// it on every start.
		if (this.testICoins >= 0)
		{
			this.iCoins.Value = this.testICoins;
		}
		this.dCoins = new DoublePersistentProperty("DCoins", this.initDCoins, true);
		if (this.testDCoins >= 0.0)
		{
			this.dCoins.Value = this.testDCoins;
		}
		this.diamonds = new IntPersistentProperty("Diamonds", this.initDiamonds, true);
		if (this.testDiamonds >= 0)
		{
			this.diamonds.Value = this.testDiamonds;
		}
		this.score = new IntPersistentProperty("Score", 0, true);
		this.bestScore = new IntPersistentProperty("BestScore", 0, true);
		this.interstitialReady = new BoolObservableProperty(false, "InterstitialReady", true);
		this.rewardedVideoReady = new BoolObservableProperty(false, "RewardedVideoReady", true);
	}

	private void Update()
	{
		// Polled every frame, so observers of these flags see changes in ad availability without a
		// separate callback.
		this.interstitialReady.Value = EzAds.IsInterstitialReady();
		this.rewardedVideoReady.Value = EzAds.IsRewardedVideoReady();
	}

	public void Earn(string name, int count, string from = "")
	{
		if (ObservableProperty<int>.IsRegistered(name))
		{
			ObservableProperty<int> global = ObservableProperty<int>.GetGlobal(name);
			global.Value += count;
			EzAnalytics.Earn(name, count, from);
		}
	}

	/// <summary>
	/// Returns -2 when no int property is registered under name. Returns -1 when the balance is too
	/// low, and then nothing changes. Otherwise returns the balance after spending, so spending 30
	/// from 100 returns 70.
	/// </summary>
	public int Spend(string name, int count, string to = "")
	{
		if (!ObservableProperty<int>.IsRegistered(name))
		{
			return -2;
		}
		ObservableProperty<int> global = ObservableProperty<int>.GetGlobal(name);
		if (count > global.Value)
		{
			return -1;
		}
		global.Value -= count;
		EzAnalytics.Spend(name, count, to);
		return global.Value;
	}

	public void Earn(string name, double count, string from = "")
	{
		if (ObservableProperty<double>.IsRegistered(name))
		{
			ObservableProperty<double> global = ObservableProperty<double>.GetGlobal(name);
			global.Value += count;
			EzAnalytics.Earn(name, count, from);
		}
	}

	/// <summary>
	/// Uses the same return codes as the int overload, as doubles.
	/// </summary>
	public double Spend(string name, double count, string to = "")
	{
		if (!ObservableProperty<double>.IsRegistered(name))
		{
			return -2.0;
		}
		ObservableProperty<double> global = ObservableProperty<double>.GetGlobal(name);
		if (count > global.Value)
		{
			return -1.0;
		}
		global.Value -= count;
		EzAnalytics.Spend(name, count, to);
		return global.Value;
	}

	public void EarnCoins(int count, string from = "")
	{
		this.iCoins.Value += count;
		EzAnalytics.Earn(this.iCoins.Name, count, from);
	}

	/// <summary>
	/// Returns -1 when the spend is refused, leaving coins unchanged; otherwise returns the
	/// remaining balance.
	/// </summary>
	public int SpendCoins(int count, string to = "")
	{
		if (count > this.iCoins.Value)
		{
			return -1;
		}
		this.iCoins.Value -= count;
		EzAnalytics.Spend(this.iCoins.Name, count, to);
		return this.iCoins.Value;
	}

	public void GainCoins(double gains, string from = "")
	{
		this.dCoins.Value += gains;
		EzAnalytics.Earn(this.dCoins.Name, gains, from);
	}

	public double CostCoins(double costs, string to = "")
	{
		if (costs > this.dCoins.Value)
		{
			return -1.0;
		}
		this.dCoins.Value -= costs;
		EzAnalytics.Spend(this.dCoins.Name, costs, to);
		return this.dCoins.Value;
	}

	public void GainDiamonds(int gains, string from = "")
	{
		this.diamonds.Value += gains;
		EzAnalytics.Earn(this.diamonds.Name, gains, from);
	}

	public int CostDiamonds(int costs, string to = "")
	{
		if (costs > this.diamonds.Value)
		{
			return -1;
		}
		this.diamonds.Value -= costs;
		EzAnalytics.Spend(this.diamonds.Name, costs, to);
		return this.diamonds.Value;
	}

	public void GainScore(int gains)
	{
		// The new-best result from UpdateScore is discarded here.
		this.UpdateScore(this.score.Value + gains);
	}

	public bool UpdateScore()
	{
		return this.UpdateScore(this.score.Value);
	}

	/// <summary>
	/// Returns true only when the score strictly beats bestScore, which also stores it and reports
	/// it through SocialManager. A score equal to the best returns false.
	/// </summary>
	public bool UpdateScore(int score)
	{
		this.score.Value = score;
		EzAnalytics.PostScore(score);
		if (score > this.bestScore.Value)
		{
			this.bestScore.Value = score;
			BaseManager<SocialManager>.instance.ReportScore(score);
			return true;
		}
		return false;
	}

	public void Vibrate()
	{
		if (this.vibrateOn.Value)
		{
			Handheld.Vibrate();
		}
	}

	public bool clearPrefs;

	public int testICoins = -1;

	public double testDCoins = -1.0;

	public int testDiamonds = -1;

	public int initICoins;

	public double initDCoins;

	public int initDiamonds;

	public Color[] rarityColors;
}
