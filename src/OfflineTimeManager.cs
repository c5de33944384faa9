using System;
using UnityEngine;

/// <summary>
/// Calculating the offline time and total offline time.
/// </summary>
public class OfflineTimeManager : BaseManager<OfflineTimeManager>
{
    // only for debug using system time
    public bool useSystemTime = false;

    // the time to update offline time
    public float updateInterval = 60;

    // for updating offline time
    private float updateTime = 0;

    // updating offline time flag
    private bool updatingOfflineTime = false;

    // the time the game has run since the online time was last updated, which is not offline
    private float runningTime = 0;

    public DateTimePersistentProperty onlineTime { get; private set; }
    public DateTimePersistentProperty lastOnlineTime { get; private set; }

    public TimeSpanObservableProperty offlineTime { get; private set; }

    public string[] totalOfflineTimeObserables;

    protected override void Initialize()
    {
        base.Initialize();

        onlineTime = new DateTimePersistentProperty("OnlineTime");
        lastOnlineTime = new DateTimePersistentProperty("LastOnlineTime");

        offlineTime = new TimeSpanObservableProperty(TimeSpan.Zero);

        InitTotalOfflineTimes();

        updateTime = 0;

        UpdateOfflineTime();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            UpdateOfflineTime();
    }

    void Update()
    {
        runningTime += Time.unscaledDeltaTime;
        updateTime += Time.unscaledDeltaTime;
        if (updateTime >= updateInterval)
        {
            updateTime -= updateInterval;
            UpdateOfflineTime();
        }
    }

    //update offline time
    public void GetCurrentTime(Action<DateTime> onSuccess, Action<string> onError = null)
    {
        if (useSystemTime) {
            // only for debug using system time
            onSuccess(DateTime.Now);
        } else {
            StartCoroutine(EzTime.GetNetworkTime(onSuccess, onError));
        }
    }

    void UpdateOfflineTime()
    {
        if (updatingOfflineTime)
        {
            Debug.Log("updating offline time, please wait...");
            return;
        }
        updatingOfflineTime = true;

        GetCurrentTime((dateTime) =>
        {
            Debug.Log("resume game at:" + dateTime);

            //update last online time
            if (onlineTime.Value != default(DateTime))
                lastOnlineTime.Value = onlineTime.Value;
            else
                lastOnlineTime.Value = dateTime;

            //update online time
            onlineTime.Value = dateTime;

            // check last online time, less the time the game has run since
            var running = TimeSpan.FromSeconds(runningTime);
            runningTime = 0;
            if (onlineTime.Value - lastOnlineTime.Value > running)
            {
                //calculate offline time
                offlineTime.Value = onlineTime.Value - lastOnlineTime.Value - running;

                Debug.Log("offline time:" + offlineTime.Value);

                //update total offline time
                UpdateTotalOfflineTimes();
            }

            updatingOfflineTime = false;
        },
        (error) =>
        {
            updatingOfflineTime = false;
        });
    }

    // total offline time

    void InitTotalOfflineTimes()
    {
        //ensure timespan observable exists
        foreach (var name in totalOfflineTimeObserables)
        {
            new TimeSpanPersistentProperty(name, TimeSpan.Zero, true);
        }
    }

    void UpdateTotalOfflineTimes()
    {
        //update global total offline time
        foreach (var name in totalOfflineTimeObserables)
        {
            var timeSpan = ObservableProperty<TimeSpan>.GetGlobal(name);
            if (timeSpan != null)
            {
                timeSpan.Value += offlineTime.Value;

                Debug.Log($"totatl offline time of {name}: {timeSpan.Value}");
            }
        }
    }

    public void ResetTotalOfflineTime(string name)
    {
        var timeSpan = ObservableProperty<TimeSpan>.GetGlobal(name);
        if (timeSpan != null)
        {
            timeSpan.Value = TimeSpan.Zero;
        }
    }
}
