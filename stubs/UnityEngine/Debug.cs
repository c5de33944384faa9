// Stand-in for Unity's UnityEngine.Debug, ILogger, ILogHandler and LogType (plain C# replacement, not Unity): logs go to the
// console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);

        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        bool logEnabled { get; set; }

        LogType filterLogType { get; set; }

        void Log(LogType logType, object message);
    }

    internal sealed class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        public LogType filterLogType { get; set; } = LogType.Log;

        public void Log(LogType logType, object message)
        {
            Write(logType, message == null ? "Null" : message.ToString(), "");
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            Write(logType, string.Format(format, args), "");
        }

        public void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        // Unity's filter lets through a type up to filterLogType in the order Error, Assert, Warning, Log; exceptions always.
        void Write(LogType type, string message, string stackTrace)
        {
            if (!logEnabled || (type != LogType.Exception && type > filterLogType))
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

        public static void Log(object message, Object context) { logger.Log(LogType.Log, message); }

        public static void LogWarning(object message) { logger.Log(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { logger.Log(LogType.Warning, message); }

        public static void LogError(object message) { logger.Log(LogType.Error, message); }

        public static void LogError(object message, Object context) { logger.Log(LogType.Error, message); }

        public static void LogException(Exception exception) { logger.LogException(exception, null); }

        public static void LogException(Exception exception, Object context) { logger.LogException(exception, context); }

        internal static void Reset()
        {
            logger.logEnabled = true;
            logger.filterLogType = LogType.Log;
        }
    }
}
