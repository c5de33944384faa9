/*
 * Shows one check-in day's rewards and claim button, reusing the inherited reward pack loader for
 * the reward icons. Load takes a position in the check-in manager's daily rewards list. The button
 * state follows two observed values: the number of check-in days reached and whether this day was
 * claimed. Unload detaches both observers and the click listener that Load attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardsItem : RewardPackItem
{
    public Text titleText;
    public Image coverImage;
    public Button claimButton;
    public Text claimButtonText;

    protected int index; // CheckInManager.instance.dailyRewards[index]
    protected CheckInManager.DailyRewards dailyRewards;

    public virtual void Load(int index)
    {
        // Date && Cover
        this.index = index;
        // The object is named by day number, so index 0 becomes "1".
        name = (index + 1).ToString();
        if (titleText != null)
            titleText.text = string.Format(Localization.GetText("CheckInDayFormat"), index + 1);
        dailyRewards = CheckInManager.instance.dailyRewards[index];
        if (coverImage != null)
        {
            coverImage.sprite = dailyRewards.cover;
            coverImage.preserveAspect = true;
        }
        // Claim Button
        claimButton.onClick.AddListener(Claim);
        // Both overloads run once with the current values before observing, so the button is
        // correct before any change arrives.
        UpdateClaimButton(CheckInManager.instance.checkInDays.Value);
        UpdateClaimButton(dailyRewards.claimed);
        CheckInManager.instance.checkInDays.AddObserver(UpdateClaimButton);
        dailyRewards.claimed.AddObserver(UpdateClaimButton);
        // Reward Items
        Load(dailyRewards.rewards);
    }

    public override void Unload()
    {
        base.Unload();

        claimButton.onClick.RemoveListener(Claim);
        dailyRewards.claimed.RemoveObserver(UpdateClaimButton);
        CheckInManager.instance.checkInDays.RemoveObserver(UpdateClaimButton);
        if (coverImage != null)
            coverImage.sprite = null;
    }

    #region UI Buttons
    private void Claim()
    {
        dailyRewards.Claim();
    }
    #endregion

    private void UpdateClaimButton(int days)
    {
        // The button shows once enough days are reached: index 2 is day 3, visible when days is 3
        // or more.
        claimButton.gameObject.SetActive(index < days);
    }

    private void UpdateClaimButton(bool claimed)
    {
        claimButton.interactable = !claimed;
        claimButtonText.text = Localization.GetText(claimButton.interactable ? "Claim" : "Claimed");
    }
}
