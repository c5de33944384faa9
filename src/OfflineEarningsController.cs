using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a total offline time of OfflineTimeManager (one of its totalOfflineTimeObserables) into coins
/// at earningsPerMinute; claiming credits them and restarts the total.
/// </summary>
public abstract class OfflineEarningsController : MonoBehaviour
{
    public string totalOfflineTime = "OfflineEarningsTime";
    public Text earningsText;
    public Button claimButton;

    public abstract double earningsPerMinute { get; }

    public double earnings
    {
        get { return Math.Floor(ObservableProperty<TimeSpan>.GetValue(totalOfflineTime).TotalMinutes * earningsPerMinute); }
    }

    private void Awake()
    {
        claimButton.onClick.AddListener(Claim);
    }

    private void Update()
    {
        if (earningsText != null)
            earningsText.text = Digit.Format(earnings);
    }

    public void Claim()
    {
        DataManager.instance.GainCoins(earnings, "OfflineEarnings");
        OfflineTimeManager.instance.ResetTotalOfflineTime(totalOfflineTime);
    }
}
