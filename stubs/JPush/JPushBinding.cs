// Stand-in for the JPush SDK binding (JPush; plain stand-in, not the SDK): keeps tags and local notifications on this machine and logs each call.
using System.Collections.Generic;
using UnityEngine;

namespace JPush
{
    public class JPushBinding : MonoBehaviour
    {
        static bool running;
        static readonly List<string> tags = new List<string>();
        static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();

        // gameObject names the object that gets the SDK's callbacks.
        public static void Init(string gameObject)
        {
            running = true;
            Debug.Log("JPush.Init for " + gameObject);
        }

        /// <summary>
        /// Unlike JPush, no tag result is sent back to the object named in Init.
        /// </summary>
        public static void AddTags(int sequence, List<string> tags)
        {
            foreach (string tag in tags)
            {
                if (!JPushBinding.tags.Contains(tag))
                    JPushBinding.tags.Add(tag);
            }
            Debug.Log($"JPush.AddTags #{sequence}: {string.Join(", ", JPushBinding.tags)}");
        }

        public static void RequestPermission()
        {
            Debug.Log("JPush.RequestPermission: granted");
        }

        public static bool IsPushStopped()
        {
            return !running;
        }

        public static void ResumePush()
        {
            running = true;
            Debug.Log("JPush.ResumePush");
        }

        public static void ClearAllNotifications()
        {
            Debug.Log($"JPush.ClearAllNotifications: {notifications.Count} removed");
            notifications.Clear();
        }

        /// <summary>
        /// JPush schedules it for broadcastTime; here it is only kept by id and never shown.
        /// </summary>
        public static void AddLocalNotification(int builderId, string content, string title, int notificationId, int broadcastTime, string extrasStr)
        {
            notifications[notificationId] = title;
            Debug.Log($"JPush.AddLocalNotification #{notificationId} at {broadcastTime}: {title} - {content} {extrasStr}");
        }
    }
}
