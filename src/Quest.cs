/*
 * Groups several objectives into one quest whose init, current and target are sums over them and
 * whose progress is their mean. The quest counts as completed once every objective is completed.
 * Init must run before anything else, since it creates the completed, claimable and progress
 * properties and subscribes to each objective's completed and progress changes. After that the
 * quest updates itself whenever an objective changes. ClaimRewards hands the rewards to a panel,
 * and Reset and ClearAllObservers undo the state and the subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

[Serializable]
public class Quest : IObjective
{
    #region Public variable

    public string name;
    public ObjectiveDatum[] objectives;
    public ClaimableReward[] rewards;

    #endregion

    #region Properties

    public ObservableProperty<bool> completed { get; private set; }
    public ObservableProperty<float> progress { get; private set; }
    public ObservableProperty<bool> claimable { get; private set; }

    public double init
    {
        get
        {
            var sum = 0d;
            foreach (var objective in objectives) sum += objective.objective.init;
            return sum;
        }
    }

    public double current
    {
        get
        {
            var sum = 0d;
            foreach (var objective in objectives) sum += objective.objective.current;
            return sum;
        }
    }

    public double target
    {
        get
        {
            var sum = 0d;
            foreach (var objective in objectives) sum += objective.objective.target;
            return sum;
        }
    }

    #endregion

    #region Initialize

    public void Init()
    {
        completed = new BoolPersistentProperty(name + "Completed", false);
        claimable = new BoolPersistentProperty(name + "Claimable", false);
        progress = new ObservableProperty<float>();

        foreach (var objective in objectives)
        {
            objective.objective.completed.AddObserver(UpdateCompleted);
            objective.objective.progress.AddObserver(UpdateProgress);
        }

        // When completed is already true at start, progress is set to 1 and the objectives are not
        // rechecked; otherwise both values are derived from the objectives at once instead of
        // waiting for their next change.
        if (completed.Value) progress.Value = 1;
        else
        {
            UpdateCompleted();
            UpdateProgress();
        }
    }

    #endregion

    protected bool CheckTarget()
    {
        foreach (var objective in objectives)
        {
            // Stops at the first unfinished objective, and an empty objectives array counts as
            // done.
            if (!objective.objective.completed.Value) return false;
        }
        return true;
    }

    /// <summary>
    /// The unused parameter lets this serve as an observer, and one result sets both flags, so each
    /// recheck overwrites claimable with the value of completed.
    /// </summary>
    protected void UpdateCompleted(bool value = false) => claimable.Value = completed.Value = CheckTarget();

    protected float CalculateProgress()
    {
        // Guards the division below, which would give NaN for an empty quest.
        if (objectives.Length <= 0) return 0;

        var progress = 0f;
        foreach (var objective in objectives)
        {
            progress += objective.objective.progress.Value;
        }
        // Mean of the objectives' progress: two objectives at 1 and 0.5 give 0.75.
        return progress / objectives.Length;
    }

    protected void UpdateProgress(float value = 0f) => progress.Value = CalculateProgress();

    /// <summary>
    /// Rewards are claimed under the quest name, and claimable is cleared, only inside the callback
    /// given to RewardPanel.Open, not at this call itself.
    /// </summary>
    public void ClaimRewards() => RewardPanel.Open(() =>
    {
        foreach (var reward in rewards)
        {
            reward.Claim(name);
        }
        
        claimable.Value = false;
    }, rewards);

    public void Reset()
    {
        foreach (var objective in objectives) objective.objective.Reset();
        // Every objective is reset first, then the quest's own flags and progress are cleared.
        claimable.Value = completed.Value = false;
        progress.Value = 0;
    }
    
    public void ClearAllObservers()
    {
        foreach (var objective in objectives)
        {
            objective.objective.completed.RemoveAllObservers();
            objective.objective.progress.RemoveAllObservers();
        }
        completed.RemoveAllObservers();
        progress.RemoveAllObservers();
    }
}
