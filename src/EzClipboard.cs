using System;
using UnityEngine;

public class EzClipboard
{
    static IClipboard _clipboard;

    static IClipboard clipboard
    {
        get
        {
            if (_clipboard == null)
            {
#if UNITY_EDITOR
                _clipboard = new EditorClipboard();
#elif UNITY_ANDROID
				_clipboard = new AndroidClipboard();
#elif UNITY_IOS
				_clipboard = new IOSClipboard();
#endif
            }
            return _clipboard;
        }
    }

    public static void SetText(string text)
    {
        try
        {
            if (!String.IsNullOrEmpty (text))
                clipboard.SetText(text);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed to set text to clipboard: " + e.Message);
        }
    }


    public static string GetText()
    {
        string text = String.Empty;

        try
        {
            text = clipboard.GetText();
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed to get text from clipboard: " + e.Message);
        }

        return text;
    }
}
