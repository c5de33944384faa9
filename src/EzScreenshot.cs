using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Screenshot coroutines: read the screen (or a part of it, a RectTransform's on an overlay canvas)
/// at the end of the frame, optionally into a target texture, and save it as a JPG.
/// </summary>
public static class EzScreenshot
{
    public static IEnumerator Capture(Action<Texture2D> onComplete)
    {
        yield return new WaitForEndOfFrame();
        onComplete(Read(new Rect(0, 0, Screen.width, Screen.height), null, 0, 0));
    }

    public static IEnumerator Capture(string path, Action<string> onComplete)
    {
        return Capture(path, new Rect(0, 0, Screen.width, Screen.height), onComplete);
    }

    public static IEnumerator Capture(string path, Rect fromRect, Action<string> onComplete)
    {
        return Capture(path, fromRect, null, 0, 0, onComplete);
    }

    public static IEnumerator Capture(string path, RectTransform rectTransform, Action<string> onComplete)
    {
        return Capture(path, rectTransform.GetWorldRect(), onComplete);
    }

    public static IEnumerator Capture(string path, RectTransform rectTransform, Texture2D toTex, int toX, int toY, Action<string> onComplete)
    {
        return Capture(path, rectTransform.GetWorldRect(), toTex, toX, toY, onComplete);
    }

    public static IEnumerator Capture(string path, RectTransform rectTransform, Texture2D toTex, Rect toRect, Action<string> onComplete)
    {
        return Capture(path, rectTransform.GetWorldRect(), toTex, toRect, onComplete);
    }

    /// <summary>
    /// Reads the screen rect into toTex at (toX, toY), or into a new texture of its size when toTex is null.
    /// </summary>
    public static IEnumerator Capture(string path, Rect fromRect, Texture2D toTex, int toX, int toY, Action<string> onComplete)
    {
        yield return new WaitForEndOfFrame();
        Save(path, Read(fromRect, toTex, toX, toY), onComplete);
    }

    /// <summary>
    /// Reads the screen rect and scales it into toRect of toTex.
    /// </summary>
    public static IEnumerator Capture(string path, Rect fromRect, Texture2D toTex, Rect toRect, Action<string> onComplete)
    {
        yield return new WaitForEndOfFrame();
        Texture2D shot = Read(fromRect, null, 0, 0);
        for (int y = 0; y < (int)toRect.height; y++)
        {
            for (int x = 0; x < (int)toRect.width; x++)
            {
                Color color = shot.GetPixel((int)(x * shot.width / toRect.width), (int)(y * shot.height / toRect.height));
                toTex.SetPixel((int)toRect.x + x, (int)toRect.y + y, color);
            }
        }
        toTex.Apply();
        Save(path, toTex, onComplete);
    }

    private static Texture2D Read(Rect fromRect, Texture2D toTex, int toX, int toY)
    {
        if (toTex == null)
            toTex = new Texture2D((int)fromRect.width, (int)fromRect.height);
        toTex.ReadPixels(fromRect, toX, toY);
        toTex.Apply();
        return toTex;
    }

    private static void Save(string path, Texture2D texture, Action<string> onComplete)
    {
        File.WriteAllBytes(path, texture.EncodeToJPG());
        onComplete(path);
    }
}
