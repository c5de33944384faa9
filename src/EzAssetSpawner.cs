/*
 * Caches prefabs downloaded from asset bundles and instantiates copies of them. Cache starts a
 * coroutine download unless the url/name pair is already stored. On success, OnComplete files the
 * prefab under a "url:name" key and raises onCached; errors are logged, and progress goes to
 * onCacheProgress. Spawn and GetCachedPrefab read only that dictionary, so they return null until
 * a download has completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EzAssetSpawner : Singleton<EzAssetSpawner>
{
    [Serializable]
    public class OnCachedEvent : UnityEvent<GameObject>
    {
        public OnCachedEvent()
        {

        }
    }

    [Serializable]
    public class OnCacheProgress : UnityEvent<float>
    {
        public OnCacheProgress()
        {

        }
    }

    /// <summary>
    /// Keyed by GetKeyOfPrefab; only OnComplete writes entries, and no code here removes them.
    /// </summary>
    Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    [SerializeField]
    OnCachedEvent onCached = new OnCachedEvent();

    [SerializeField]
    OnCacheProgress onCacheProgress = new OnCacheProgress();

    public GameObject Spawn(string url, string name)
    {
        GameObject prefab = GetCachedPrefab(url, name);
        if (prefab == null)
            return null;
        return Instantiate(prefab);
    }

    public T Spawn<T>(string url, string name) where T : Component
    {
        GameObject go = Spawn(url, name);
        // Returns null when the prefab is not cached. Otherwise the clone is created even without
        // a T component, and GetComponent then yields null.
        return go != null ? go.GetComponent<T>() : default(T);
    }

    static string GetKeyOfPrefab(string url, string name)
    {
        // Example: url "bundles/ui" and name "Button" give the key "bundles/ui:Button".
        return url + ":" + name;
    }

    public bool IsCached(string url, string name)
    {
        return prefabs.ContainsKey(GetKeyOfPrefab(url, name));
    }

    public GameObject GetCachedPrefab(string url, string name)
    {
        var key = GetKeyOfPrefab(url, name);
        if (prefabs.ContainsKey(key))
        {
            return prefabs[key];
        }
        else
        {
            return null;
        }
    }

    public void Cache(string url, string name, UnityAction<GameObject> onComplete = null, UnityAction<float> onProgress = null)
    {
        if (!IsCached(url, name))
        {
            // This call's callbacks hear only its own download; a failed one completes with null.
            StartCoroutine(AssetBundleLoader.DownloadObjectFromAssetBundle<GameObject>(url, name, 0,
                (prefab, prefabUrl, prefabName) => { OnComplete(prefab, prefabUrl, prefabName); if (onComplete != null) onComplete(prefab); },
                (error) => { OnError(error); if (onComplete != null) onComplete(null); },
                (progress) => { OnProgress(progress); if (onProgress != null) onProgress(progress); }));
        }
        else if (onComplete != null)
        {
            // When the prefab is already cached, the callback runs at once, before Cache returns,
            // rather than from a coroutine.
            onComplete(GetCachedPrefab(url, name));
        }
    }

    void OnComplete(GameObject prefab, string url, string name)
    {
        prefabs[GetKeyOfPrefab(url, name)] = prefab;

        onCached.Invoke(prefab);
    }

    void OnProgress(float progress)
    {
        onCacheProgress.Invoke(progress);
    }

    void OnError(string error)
    {
        Debug.LogError(error);
    }
}
