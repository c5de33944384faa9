// Stand-in for Unity's UnityEngine.Debug, ILogger and LogType (plain C# replacement, not Unity): logs go to the
// console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert as value 1, which this enum leaves out.
    /// </summary>
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>
    /// Unity's ILogger also declares logHandler, filterLogType and the Log methods; this one
    /// carries only logEnabled.
    /// </summary>
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    internal sealed class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        public void Log(LogType logType, object message)
        {
            Write(logType, message == null ? "Null" : message.ToString(), "");
        }

        public void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        void Write(LogType type, string message, string stackTrace)
        {
            if (!logEnabled)
            {
                return;
            }
            Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.RaiseLog(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        static readonly Logger logger = new Logger();

        public static ILogger unityLogger { get { return logger; } }

        public static void Log(object message) { logger.Log(LogType.Log, message); }

        public static void LogWarning(object message) { logger.Log(LogType.Warning, message); }

        public static void LogError(object message) { logger.Log(LogType.Error, message); }

        public static void LogException(Exception exception) { logger.LogException(exception); }

        internal static void Reset()
        {
            logger.logEnabled = true;
        }
    }
}
