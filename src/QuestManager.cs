/*
 * Keeps three persistent daily-quest counters and one flag saying whether any daily quest can be
 * claimed. The flag is registered globally under a name so other code can look it up and observe
 * it. Each quest is initialized and observed, and any change in a quest's claimable state
 * recomputes the flag. All quests are reset when CheckInManager reports one or more offline days.
 */
using UnityEngine;
using UnityEngine.Events;

public class QuestManager : BaseManager<QuestManager>
{
    public IntPersistentProperty dailyQuest1 { get; private set; }
    public IntPersistentProperty dailyQuest2 { get; private set; }
    public DoublePersistentProperty dailyQuest3 { get; private set; }

    public BoolObservableProperty dailyQuestClaimable { get; private set; }

    public Quest[] dailyQuests;

    protected override void Initialize()
    {
        base.Initialize();

        dailyQuest1 = new IntPersistentProperty("DailyQuest1", 0, true);
        dailyQuest2 = new IntPersistentProperty("DailyQuest2", 0, true);
        dailyQuest3 = new DoublePersistentProperty("DailyQuest3", 0, true);

        dailyQuestClaimable = new BoolObservableProperty(false);
        // Registration under "DailyQuestClaimable" makes the flag reachable by name through
        // ObservableProperty<bool>.
        ObservableProperty<bool>.Register("DailyQuestClaimable", dailyQuestClaimable);

        CheckInManager.instance.offlineDays.AddObserver(UpdateOfflineDays);

        foreach (var dailyQuest in dailyQuests)
        {
            dailyQuest.Init();
            dailyQuest.claimable.AddObserver(UpdateDailyQuestClaimable);
        }
    }

    // reset daily quests
    void ResetDailyQuests()
    {
        foreach (var dailyQuest in dailyQuests)
            dailyQuest.Reset();
    }

    // update daily quest each day
    void UpdateOfflineDays(int days)
    {
        // Zero offline days means the same day, so quests keep their progress.
        if (days > 0)
        {
            ResetDailyQuests();
        }
    }

    // claim quest
    void UpdateDailyQuestClaimable(bool value)
    {
        // A true value sets the flag at once. A false value forces a rescan, since another quest
        // may still be claimable. For example, if A and B are claimable and A is claimed, the scan
        // finds B and the flag stays true.
        if (value)
        {
            dailyQuestClaimable.Value = value;
        }
        else
        {
            foreach (var dailyQuest in dailyQuests)
            {
                if (dailyQuest.claimable.Value)
                {
                    dailyQuestClaimable.Value = true;
                    return;
                }
            }
            dailyQuestClaimable.Value = false;
        }
    }
}
