// Stand-in for Unity's UnityEngine.Application and its enums (plain C# replacement, not Unity): an Android player run by UnityHost.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>
        /// Always Android here, whatever machine runs it, where Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isMobilePlatform { get { return true; } }

        /// <summary>
        /// Always false, even when run from an editor or a test, where Unity gives true inside the
        /// Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// A fixed string here, where Unity gives the version set in the project's player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        public static string productName { get { return "Farm"; } }

        public static string installerName { get { return "com.android.vending"; } }

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage { get { return UnityHost.Language; } }

        public static NetworkReachability internetReachability
        {
            get { return UnityHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (UnityHost.dataPath == null)
                {
                    UnityHost.dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                }
                Directory.CreateDirectory(UnityHost.dataPath);
                return UnityHost.dataPath;
            }
        }

        // No browser here: the URL is logged.
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            targetFrameRate = -1;
        }
    }
}
