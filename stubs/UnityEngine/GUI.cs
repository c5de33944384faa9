// Stand-in for Unity's immediate-mode GUI (GUILayout, GUIUtility; plain C# replacement, not Unity; draws nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUILayout
    {
        /// <summary>True once for a press that the host queued for this label (UnityHost.ClickGUI).</summary>
        public static bool Button(string text)
        {
            return GUIState.Press(text);
        }
    }

    public class GUIUtility
    {
        /// <summary>The system clipboard, kept in memory.</summary>
        public static string systemCopyBuffer
        {
            get { return GUIState.copyBuffer; }
            set { GUIState.copyBuffer = value ?? string.Empty; }
        }
    }

    /// <summary>The stand-in's IMGUI state: button presses queued by the host last for the frame they are answered in.</summary>
    internal static class GUIState
    {
        private static readonly List<string> s_Presses = new List<string>();

        internal static string copyBuffer = string.Empty;

        internal static void Queue(string label)
        {
            s_Presses.Add(label);
        }

        internal static bool Press(string label)
        {
            return s_Presses.Remove(label);
        }

        /// <summary>A press that no button took this frame is lost, as a real click on empty space would be.</summary>
        internal static void EndFrame()
        {
            s_Presses.Clear();
        }

        internal static void Reset()
        {
            s_Presses.Clear();
            copyBuffer = string.Empty;
            Social.Reset();
            AndroidJavaObject.Reset();
            EventSystems.EventSystem.current = null;
        }
    }
}
