/*
 * Tracks the current level, how many levels are unlocked, and per-level best records stored in
 * EzPrefs. The unlocked count is a persistent property starting at 1, and a level id is unlocked
 * while it is below that count. OnLevelComplete unlocks the next level only after the newest
 * unlocked level is finished. It then runs the interstitial check, logs analytics, records score,
 * stars, time and cost, and opens the completion panel. Each record key is a constant prefix plus
 * "_" plus the level id. Score and stars keep the maximum; time and cost keep the minimum.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelManager : BaseManager<LevelManager>
{
    public int maxLevels = 10;
    /// <summary>
    /// A positive value overwrites the saved unlocked count on every Initialize, and that value is
    /// persisted.
    /// </summary>
    public int testLevels = 0;

    public int currentLevel; // current level

    /// <summary>
    /// Level ids are zero-based: with maxLevels 10, level 9 has no next level.
    /// </summary>
    public bool hasNextLevel { get { return currentLevel + 1 < maxLevels; } }

    public IntPersistentProperty unlockedLevels { get; private set; }

    protected override void Initialize()
    {
        base.Initialize();

        unlockedLevels = new IntPersistentProperty(UNLOCKED_LEVELS, 1);

        if (testLevels > 0)
        {
            // for test levels
            unlockedLevels.Value = testLevels;
        }
    }

    public bool IsLevelUnlocked(int levelId)
    {
        // With the default unlocked count of 1, only level 0 passes.
        return levelId < unlockedLevels;
    }

    public bool NextLevel()
    {
        // This only advances into a level that is already unlocked; unlocking happens in
        // OnLevelComplete.
        if (IsLevelUnlocked(currentLevel + 1))
        {
            ++currentLevel;
            return true;
        }
        return false;
    }

    //events
    public void OnLevelStart()
    {
        EzAnalytics.LogEvent("LevelStart", "Level" + currentLevel);
    }

    public void OnLevelComplete(int score = default(int), int stars = default(int), float time = default(float)
        , float cost = default(float))
    {
        // Replaying an older level unlocks nothing. With 3 unlocked, completing level 2 raises the
        // count to 4.
        if (currentLevel + 1 == unlockedLevels)
            UnlockLevel();

        GameManager.instance.CheckAds();

        EzAnalytics.LogEvent("LevelComplete", "Level" + currentLevel, score);

        // update level stats
        UpdateScoreOfCurrentLevel(score);
        UpdateStarsOfCurrentLevel(stars);
        UpdateTimeOfCurrentLevel(time);
        UpdateCostOfCurrentLevel(cost);

        OpenLevelComplete();
    }

    public void OpenLevelComplete()
    {
        Panel.Open(nameof(LevelCompletePanel));
    }

    //unlocked levels
    public bool UnlockLevel()
    {
        // The unlocked count is capped at maxLevels.
        if (unlockedLevels < maxLevels)
        {
            ++unlockedLevels.Value;
            return true;
        }
        return false;
    }

    //score
    public int GetScoreOfCurrentLevel()
    {
        return GetScoreOfLevel(currentLevel);
    }

    public void UpdateScoreOfCurrentLevel(int score)
    {
        UpdateScoreOfLevel(currentLevel, score);
    }

    public int GetScoreOfLevel(int levelId)
    {
        return EzPrefs.GetInt(SCORE_OF_LEVEL + "_" + levelId);
    }

    public void UpdateScoreOfLevel(int levelId, int score)
    {
        string key = SCORE_OF_LEVEL + "_" + levelId;
        if (score > EzPrefs.GetInt(key))
            EzPrefs.SetInt(key, score);

        // The score is posted on every completion, even when it is not a new best.
        EzAnalytics.PostScore(score, levelId);
    }

    //stars
    public int GetStarsOfCurrentLevel()
    {
        return GetStarsOfLevel(currentLevel);
    }

    public void UpdateStarsOfCurrentLevel(int stars)
    {
        UpdateStarsOfLevel(currentLevel, stars);
    }

    public int GetStarsOfLevel(int levelId)
    {
        return EzPrefs.GetInt(STARS_OF_LEVEL + "_" + levelId);
    }

    public void UpdateStarsOfLevel(int levelId, int stars)
    {
        string key = STARS_OF_LEVEL + "_" + levelId;
        if (stars > EzPrefs.GetInt(key))
            EzPrefs.SetInt(key, stars);
    }

    //time
    public float GetTimeOfCurrentLevel()
    {
        return GetTimeOfLevel(currentLevel);
    }

    public void UpdateTimeOfCurrentLevel(float time)
    {
        UpdateTimeOfLevel(currentLevel, time);
    }

    public float GetTimeOfLevel(int levelId)
    {
        // Infinity marks "no record yet", so any finite time beats it in UpdateTimeOfLevel.
        return EzPrefs.GetFloat(TIME_OF_LEVEL + "_" + levelId, Mathf.Infinity);
    }

    public void UpdateTimeOfLevel(int levelId, float time)
    {
        string key = TIME_OF_LEVEL + "_" + levelId;
        if (time < EzPrefs.GetFloat(key, Mathf.Infinity))
            EzPrefs.SetFloat(key, time);
    }

    //cost
    public int GetCostOfCurrentLevel()
    {
        return GetCostOfLevel(currentLevel);
    }

    public void UpdateCostOfCurrentLevel(float cost)
    {
        UpdateCostOfLevel(currentLevel, cost);
    }

    public int GetCostOfLevel(int levelId)
    {
        return EzPrefs.GetInt(COST_OF_LEVEL + "_" + levelId, int.MaxValue);
    }

    public void UpdateCostOfLevel(int levelId, float cost)
    {
        string key = COST_OF_LEVEL + "_" + levelId;
        // Cost is compared as a float against the stored int, which defaults to int.MaxValue, and
        // saved rounded. A cost of 12.6 is stored as 13; a later 12.7 is still below 13 and stores
        // 13 again.
        if (cost < GetCostOfLevel(levelId))
            EzPrefs.SetInt(key, Mathf.RoundToInt(cost));
    }

    //constants
    const string UNLOCKED_LEVELS = "UNLOCKED_LEVELS";
    const string SCORE_OF_LEVEL = "SCORE_OF_LEVEL";
    const string STARS_OF_LEVEL = "STARS_OF_LEVEL";
    const string TIME_OF_LEVEL = "TIME_OF_LEVEL";
    const string COST_OF_LEVEL = "COST_OF_LEVEL";
}
