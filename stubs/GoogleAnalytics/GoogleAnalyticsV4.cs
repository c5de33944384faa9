// Stand-in for the Google Analytics V4 plugin (plain stand-in, not the plugin): logs events and screens, nothing leaves the machine.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 current;

    // The tracker object, made on first use when the scene holds none.
    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (current == null)
            {
                GameObject go = new GameObject("GAv4");
                DontDestroyOnLoad(go);
                current = go.AddComponent<GoogleAnalyticsV4>();
            }
            return current;
        }
    }

    void Awake()
    {
        if (current == null)
            current = this;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log($"GoogleAnalyticsV4 event: {eventCategory} / {eventAction} / {eventLabel} / {value}");
    }

    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalyticsV4 screen: " + title);
    }
}
