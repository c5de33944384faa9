// Stand-in for Unity asset bundle downloads behind AssetBundleLoader (plain stand-in, no network): a bundle is a local folder of assets in the stand-in's JSON form.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class AssetBundleLoader
{
    // url: the bundle folder (path or file:// URL); name: the asset in it. Progress 0 and 1, then onComplete(asset, url, name) or onError.
    public static IEnumerator DownloadObjectFromAssetBundle<T>(string url, string name, int version, Action<T, string, string> onComplete,
        Action<string> onError, Action<float> onProgress) where T : UnityEngine.Object
    {
        if (onProgress != null)
            onProgress(0f);
        yield return null;
        string folder = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
        if (!Directory.Exists(folder))
        {
            Fail(onError, $"AssetBundleLoader: no bundle at {url}");
            yield break;
        }
        string file = Path.Combine(folder, name);
        if (!File.Exists(file))
        {
            string[] files = Directory.GetFiles(folder, name + ".*");
            file = files.Length > 0 ? files[0] : null;
        }
        T asset = file != null ? UnityHost.LoadAssetFile(file, typeof(T)) as T : null;
        if (asset == null)
        {
            Fail(onError, $"AssetBundleLoader: no {typeof(T).Name} named {name} in bundle {url}");
            yield break;
        }
        if (onProgress != null)
            onProgress(1f);
        Debug.Log($"AssetBundleLoader: loaded {name} from {url} (version {version})");
        onComplete(asset, url, name);
    }

    static void Fail(Action<string> onError, string error)
    {
        if (onError != null)
            onError(error);
        else
            Debug.LogError(error);
    }
}
