/*
 * Reaches the Android clipboard through Unity's Java bridge. Each call fetches the current
 * activity from UnityPlayer and asks it for the clipboard system service. It then either stores a
 * new plain-text clip or reads the text of the primary clip's first item. Reading returns an empty
 * string when there is no clip or the clip has no plain-text MIME type.
 */
using UnityEngine;

class AndroidClipboard : IClipboard
{
    public void SetText(string text)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject clipboardManager = activity.Call<AndroidJavaObject>("getSystemService", context.GetStatic<string>("CLIPBOARD_SERVICE"));

        AndroidJavaClass clipDataClass = new AndroidJavaClass("android.content.ClipData");
        // The first argument is the clip's label and the second is its text.
        AndroidJavaObject clip = clipDataClass.CallStatic<AndroidJavaObject>("newPlainText", "data", text);

        clipboardManager.Call("setPrimaryClip", clip);
    }

    public string GetText()
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject clipboardManager = activity.Call<AndroidJavaObject>("getSystemService", context.GetStatic<string>("CLIPBOARD_SERVICE"));

        if (!clipboardManager.Call<bool>("hasPrimaryClip"))
        {
            return string.Empty;
        }

        AndroidJavaObject description = clipboardManager.Call<AndroidJavaObject>("getPrimaryClipDescription");
        AndroidJavaClass clipDescriptionClass = new AndroidJavaClass("android.content.ClipDescription");
        // This check runs before reading, so a clip without a plain-text MIME type yields an empty
        // string.
        if (!description.Call<bool>("hasMimeType", clipDescriptionClass.GetStatic<string>("MIMETYPE_TEXT_PLAIN")))
        {
            return string.Empty;
        }

        AndroidJavaObject clip = clipboardManager.Call<AndroidJavaObject>("getPrimaryClip");
        // Only the first item is read; any further items in the clip are ignored.
        AndroidJavaObject clipItem = clip.Call<AndroidJavaObject>("getItemAt", 0);
        AndroidJavaObject sequence = clipItem.Call<AndroidJavaObject>("getText");
        return sequence.Call<string>("toString");
    }
}
