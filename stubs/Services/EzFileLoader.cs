// Stand-in for the download cache behind EzFileLoader (plain stand-in, no network): local files and file:// URLs are copied into a cache under persistentDataPath.
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EzFileLoader
{
    const string Folder = "Files";

    public static void Init()
    {
        Debug.Log("EzFileLoader.Init: cache at " + Directory.CreateDirectory(CacheFolder(Folder)).FullName);
    }

    internal static string CacheFolder(string folder)
    {
        return Path.Combine(Application.persistentDataPath, "Cache", folder);
    }

    // The cached copy of url in folder, or null when it is not cached.
    internal static string GetCachedFile(string folder, string url)
    {
        if (string.IsNullOrEmpty(url))
            return null;
        string path = CachePath(folder, url);
        return File.Exists(path) ? path : null;
    }

    // Copies url (a local path or file:// URL) into folder's cache; takes a frame, as a download would.
    internal static IEnumerator Cache(string folder, string url, string logName)
    {
        yield return null;
        if (string.IsNullOrEmpty(url))
            yield break;
        string source = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
        if (!File.Exists(source))
        {
            Debug.Log($"{logName}: cannot fetch {url} (only local files here)");
            yield break;
        }
        Directory.CreateDirectory(CacheFolder(folder));
        File.Copy(source, CachePath(folder, url), true);
        Debug.Log($"{logName}: cached {url}");
    }

    // One file per URL, named by its hash and keeping its extension.
    static string CachePath(string folder, string url)
    {
        string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url)));
        return Path.Combine(CacheFolder(folder), hash + Path.GetExtension(url));
    }
}
