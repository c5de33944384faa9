// Stand-in for the image downloads behind EzImageLoader (plain stand-in, no network): local files and file:// URLs are cached under persistentDataPath.
using System.Collections;
using System.IO;
using UnityEngine;

public static class EzImageLoader
{
    const string Folder = "Images";

    public static void Init()
    {
        Debug.Log("EzImageLoader.Init: cache at " + Directory.CreateDirectory(EzFileLoader.CacheFolder(Folder)).FullName);
    }

    public static IEnumerator CacheImages(string[] urls)
    {
        if (urls == null)
            yield break;
        foreach (string url in urls)
            yield return CacheImage(url);
    }

    public static IEnumerator CacheImage(string url)
    {
        return EzFileLoader.Cache(Folder, url, "EzImageLoader");
    }

    // The local path of the cached image, or null when it is not cached.
    public static string GetCachedFile(string url)
    {
        return EzFileLoader.GetCachedFile(Folder, url);
    }
}
