// Stand-in for the Facebook SDK's FB class (Facebook.Unity; plain stand-in, not the SDK): logs the calls, nothing leaves the machine.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init()
        {
            Debug.Log("FB.Init");
        }

        public static void LogAppEvent(string logEvent)
        {
            Debug.Log("FB.LogAppEvent: " + logEvent);
        }
    }
}
