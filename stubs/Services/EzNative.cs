// Stand-in for the phone's share sheet and photo gallery behind EzNative (plain stand-in): shares are logged, gallery images are written under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class EzNative
{
    public static void ShareText(string text, string subject, string title)
    {
        Debug.Log($"EzNative.ShareText: \"{text}\" subject \"{subject}\" title \"{title}\"");
    }

    public static void ShareImage(string path, string text, string subject, string title = "")
    {
        Debug.Log($"EzNative.ShareImage: {path} ({(File.Exists(path) ? "found" : "missing")}) \"{text}\" subject \"{subject}\" title \"{title}\"");
    }

    // The gallery is persistentDataPath/Gallery/album; fileNameFormat gets the time stamp as {0}.
    public static void SaveImageToGallery(Texture2D texture, string album, string fileNameFormat)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, string.Format(fileNameFormat, DateTime.Now.ToString("yyyyMMddHHmmssfff")));
        File.WriteAllBytes(path, texture.EncodeToJPG());
        Debug.Log("EzNative.SaveImageToGallery: " + path);
    }
}
