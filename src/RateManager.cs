/*
 * Decides when to ask for an app-store rating and judges whether the player actually rated.
 * CheckRate counts calls and opens the rate panel on a remote-configured schedule. GotoRate opens
 * the rating URL and marks the jump. The app's pause and resume are then timed. An absence shorter
 * than rateMinTime counts as failure; a longer one counts as success, which stores rated for the
 * current app version. Either outcome calls the matching callback from GotoRate.
 */
using UnityEngine;

public class RateManager : BaseManager<RateManager>
{
    enum JumpStatus
    {
        Resumed,
        Jumping,
        Paused
    }

    JumpStatus rateStatus;

    float rateTime;

    int rateCount = 0;
    int checkTimes = 0;

    System.Action onRateSucceeded;
    System.Action onRateFailed;

    bool paused;

    public bool rated
    {
        // The key is the app version string, so each new version starts unrated.
        get { return EzPrefs.GetInt(Application.version) != 0; }
        set { EzPrefs.SetInt(Application.version, value ? 1 : 0); }
    }

    //check rate
    public bool CheckRate()
    {
        checkTimes++;
        // With rateFirst 3 and rateInterval 2, checks 3, 5 and 7 prompt, up to rateMaxCount
        // prompts. rateCount is not persisted, so that limit is per run.
        if (!rated && EzRemoteConfig.online
            && !string.IsNullOrEmpty(EzRemoteConfig.rateUrl)
            && rateCount < EzRemoteConfig.rateMaxCount
            && checkTimes >= EzRemoteConfig.rateFirst
            && (checkTimes - EzRemoteConfig.rateFirst) % EzRemoteConfig.rateInterval == 0)
        {
            rateCount++;
            OpenRate();
            return true;
        }
        return false;
    }

    public void OpenRate()
    {
        Panel.Open(nameof(RatePanel));
    }

    public void GotoRate(System.Action onRateSucceeded = null, System.Action onRateFailed = null)
    {
        if (string.IsNullOrEmpty(EzRemoteConfig.rateUrl))
            return;

        this.onRateSucceeded = onRateSucceeded;
        this.onRateFailed = onRateFailed;

        rateStatus = JumpStatus.Jumping;
        EzAnalytics.LogEvent("Rate", "Goto");
        Application.OpenURL(EzRemoteConfig.rateUrl);
    }

    //check rate, according to app pasued time
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause: " + pauseStatus);
        if (pauseStatus)
            OnPause();
        else
            OnResume();
    }

    void OnResume()
    {
        paused = false;
        UpdateRateStatus();
    }

    void OnPause()
    {
        paused = true;
        UpdateRateStatus();
    }

    void UpdateRateStatus()
    {
        // Only a pause that follows GotoRate counts, and its start time is stamped.
        if (paused && rateStatus == JumpStatus.Jumping)
        {
            rateStatus = JumpStatus.Paused;

            rateTime = Time.realtimeSinceStartup;
        }
        else if (!paused && rateStatus == JumpStatus.Paused)
        {
            rateStatus = JumpStatus.Resumed;

            // rateTime is reused to hold the time spent away. For example, 2 seconds away with
            // rateMinTime 5 counts as a failure.
            rateTime = Time.realtimeSinceStartup - rateTime;
            if (rateTime < EzRemoteConfig.rateMinTime)
                OnRateFailed();
            else
                OnRateSucceeded();
        }
    }

    void OnRateSucceeded()
    {
        rated = true;
        EzAnalytics.LogEvent("Rate", "Succeeded");
        if (onRateSucceeded != null)
            onRateSucceeded();
    }

    void OnRateFailed()
    {
        EzAnalytics.LogEvent("Rate", "Failed");
        if (onRateFailed != null)
            onRateFailed();
    }
}
