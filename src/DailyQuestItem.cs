/*
 * Shows one daily quest as a scroll list row. Load fetches the quest at the row's index, fills the
 * objective and reward packs, and wires up the claim button and the quest's claimable observer.
 * Unload undoes each of these and relies on the quest that Load set.
 */
using UnityEngine.UI;

public class DailyQuestItem : ScrollListItem
{
    public ObjectivePackItem objectivePack;
    public RewardPackItem rewardPack;
    public Button claimButton;
    public Text claimButtonText;

    private Quest quest; // QuestManager.instance.dailyQuests[index]

    public override void Load()
    {
        base.Load();

        quest = QuestManager.instance.dailyQuests[index];

        objectivePack.Load(quest.objectives);
        rewardPack.Load(quest.rewards);

        UpdateClaimable(quest.claimable.Value);
        claimButton.onClick.AddListener(ClaimRewards);
        quest.claimable.AddObserver(UpdateClaimable);
    }

    public override void Unload()
    {
        base.Unload();

        objectivePack.Unload();
        rewardPack.Unload();

        claimButton.onClick.RemoveListener(ClaimRewards);
        quest.claimable.RemoveObserver(UpdateClaimable);
    }

    #region UI Buttons
    private void ClaimRewards()
    {
        quest.ClaimRewards();
    }
    #endregion

    /// <summary>
    /// Visibility comes from quest.completed, read afresh on each claimable change, while claimable
    /// sets both interactivity and the Claim or Claimed label.
    /// </summary>
    private void UpdateClaimable(bool value)
    {
        claimButton.gameObject.SetActive(quest.completed.Value);
        claimButton.interactable = value;
        claimButtonText.text = Localization.GetText(value ? "Claim" : "Claimed");
    }
}
