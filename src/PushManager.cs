/*
 * Sets up JPush notifications on mobile platforms only, and does nothing elsewhere. At init it
 * registers under this object's name, tags the device with the current language and app version,
 * and asks the user for notification permission. PushNotification clears any shown notifications
 * and adds one local notification, serializing the optional extra object to JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using JPush;

public class PushManager : BaseManager<PushManager>
{
    const int TAG_SEQUENCE = 0;

    protected override void Initialize()
    {
        base.Initialize();

        if (Application.isMobilePlatform)
        {
            // init jpush
            JPushBinding.Init(name);

            // tags
            List<string> tags = new List<string>();
            tags.Add(Localization.GetLanguage());
            tags.Add(Application.version);
            for(int i = 0; i < tags.Count; ++i)
            {
                Debug.Log($"{i + 1} tag: {tags[i]}");
            }
            // Both tags go in a single call under the fixed sequence number.
            JPushBinding.AddTags(TAG_SEQUENCE, tags);

            // request for user accepting
            JPushBinding.RequestPermission();
        }
    }

    // check after application resuming
    void CheckPush()
    {
        if (Application.isMobilePlatform && JPushBinding.IsPushStopped())
        {
            Debug.Log("Resume push service");
            JPushBinding.ResumePush();
        }
    }

    // push notification
    public void PushNotification(int id, string content, string title, int delay, object extra = null)
    {
        if (Application.isMobilePlatform)
        {
            // Clearing first leaves at most this one notification shown by this call.
            JPushBinding.ClearAllNotifications();
            // Unity's JsonUtility serializes only serializable fields of extra; a null extra sends
            // null.
            JPushBinding.AddLocalNotification(0, content, title, id, delay, extra != null ? JsonUtility.ToJson(extra) : null);
        }
    }
}
