// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (plain C# replacement, not Unity; no Java VM).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Answers the Android calls of the clipboard: the activity's clipboard service keeps one plain-text clip in memory,
    /// so text set through it is read back. Any other Java call throws, as a missing Java method would.
    /// </summary>
    public class AndroidJavaObject
    {
        private static string s_ClipText;

        private readonly string m_ClassName;
        private object m_Value;

        internal AndroidJavaObject()
        {
        }

        /// <summary>
        /// The args are ignored, and an unknown class fails only at its first call; Unity passes
        /// args to the Java constructor and fails there.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        static AndroidJavaObject Of(string className, object value)
        {
            return new AndroidJavaObject(className) { m_Value = value };
        }

        internal static void Reset()
        {
            s_ClipText = null;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            switch (m_ClassName + "." + methodName)
            {
                case "android.app.Activity.getSystemService":
                    // Other service names fall through to the NoSuchMethodError below, although
                    // Android would return that service.
                    if ((string)args[0] == "clipboard")
                    {
                        return Return<ReturnType>(Of("android.content.ClipboardManager", null));
                    }
                    break;
                case "android.content.ClipboardManager.setPrimaryClip":
                    s_ClipText = (string)((AndroidJavaObject)args[0]).m_Value;
                    return default(ReturnType);
                case "android.content.ClipboardManager.hasPrimaryClip":
                    return Return<ReturnType>(s_ClipText != null);
                case "android.content.ClipboardManager.getPrimaryClipDescription":
                    return Return<ReturnType>(s_ClipText == null ? null : Of("android.content.ClipDescription", "text/plain"));
                case "android.content.ClipDescription.hasMimeType":
                    return Return<ReturnType>((string)m_Value == (string)args[0]);
                case "android.content.ClipboardManager.getPrimaryClip":
                    return Return<ReturnType>(s_ClipText == null ? null : Of("android.content.ClipData", s_ClipText));
                case "android.content.ClipData.getItemAt":
                    if ((int)args[0] == 0)
                    {
                        return Return<ReturnType>(Of("android.content.ClipData$Item", m_Value));
                    }
                    break;
                case "android.content.ClipData$Item.getText":
                    return Return<ReturnType>(Of("java.lang.CharSequence", m_Value));
                case "java.lang.CharSequence.toString":
                    return Return<ReturnType>(m_Value);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (m_ClassName == "android.content.ClipData" && methodName == "newPlainText")
            {
                // The label in args[0] is dropped and only the text is kept, whereas Android keeps
                // both.
                return Return<ReturnType>(Of("android.content.ClipData", (string)args[1]));
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            switch (m_ClassName + "." + fieldName)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return Return<FieldType>(Of("android.app.Activity", null));
                case "android.content.Context.CLIPBOARD_SERVICE":
                    return Return<FieldType>("clipboard");
                case "android.content.ClipDescription.MIMETYPE_TEXT_PLAIN":
                    return Return<FieldType>("text/plain");
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + m_ClassName + "." + fieldName);
        }

        static T Return<T>(object value)
        {
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
