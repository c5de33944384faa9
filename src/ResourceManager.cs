/*
 * Caches Unity Resources assets in one dictionary and picks a font for the current language. Load
 * and LoadAsync key entries by the requested path and check the cache first. LoadAll, used for the
 * Sprites folder unless lazyLoad is set, keys entries by asset name, so a preloaded sprite is
 * found only by its bare name. Unload and UnloadAll remove entries and release assets, and
 * Instantiate builds prefab copies through the same cache. Fonts are mapped by upper-cased
 * language at Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fonts in localization
/// </summary>
[Serializable]
public class LocalFont
{
    public string language;
    public Font font;
}

public class ResourceManager : BaseManager<ResourceManager>
{
    /// <summary>
    /// Lazy loading
    /// </summary>
    public bool lazyLoad = false; // for lazy load sprites, don't preload all sprites

    /// <summary>
    /// Dictionary with all font in it
    /// </summary>
    [SerializeField]
    LocalFont[] fonts;

    /// <summary>
    /// Global resource dictionary
    /// </summary>
    public Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Keys are upper-cased in InitFonts, while the localFont getter looks up
    /// Localization.GetLanguage() exactly as returned.
    /// </summary>
    public Dictionary<string, Font> localFonts;

    protected override void Initialize()
    {
        base.Initialize();
        InitFonts();

        if (!lazyLoad)
            LoadAll<Sprite>("Sprites");
    }

    public Font localFont
    {
        get
        {
            var language = Localization.GetLanguage();
            if (localFonts.ContainsKey(language))
                return localFonts[language];
            else
                return null;
        }
    }

    void InitFonts()
    {
        localFonts = new Dictionary<string, Font>();
        foreach(var font in fonts)
        {
            // Two entries with the same language make Dictionary.Add throw.
            localFonts.Add(font.language.ToUpper(), font.font);
        }
    }

    /// <summary>
    /// Synchronously loading
    /// </summary>
    public T Load<T>(string path) where T : UnityEngine.Object
    {
        if (assets.ContainsKey(path))
        {
            // The as cast yields null when the cached object is another type, and there is no
            // fallback to Resources in that case.
            return assets[path] as T;
        }
        else
        {
            T asset = Resources.Load<T>(path);
            // Failed loads are not cached, so each later call tries Resources again.
            if (asset != null)
            {
                assets.Add(path, asset);
            }
            return asset;
        }
    }

    void LoadAll<Type>(string path) where Type : UnityEngine.Object
    {
        foreach (Type t in Resources.LoadAll<Type>(path))
        {
            // When a folder holds two assets with one name, the first stays and the rest only log
            // a warning.
            if (assets.ContainsKey(t.name))
            {
                Debug.LogWarning(typeof(Type).Name + " of " + t.name + " has already been loaded");
            }
            else
            {
                assets.Add(t.name, t);
            }
        }
    }

    /// <summary>
    /// Asynchronously loading
    /// </summary>
    public void LoadAsync<T>(string path, System.Action<T> onLoad = null) where T : UnityEngine.Object
    {
        if (assets.ContainsKey(path))
        {
            onLoad?.Invoke(assets[path] as T);
        }
        else
        {
            // Two requests for one path before the first finishes each start a coroutine; the
            // caching check below handles the overlap.
            StartCoroutine(DoLoadAsync(path, onLoad));
        }
    }

    IEnumerator DoLoadAsync<T>(string path, System.Action<T> onLoad = null) where T : UnityEngine.Object
    {
        ResourceRequest req = Resources.LoadAsync<T>(path);
        yield return req;

        T asset = req.asset as T;
        if (asset != null)
        {
            // A concurrent load may already have cached this path; the cached entry is kept and
            // this caller still gets its own asset.
            if (assets.ContainsKey(path))
            {
                Debug.LogWarning(typeof(T).Name + " of " + path + " has already been loaded");
            }
            else
            {
                assets.Add(path, asset);
            }
            // onLoad is not called when the asset is not found.
            onLoad?.Invoke(asset);
        }
    }

    /// <summary>
    /// Unload single resource
    /// </summary>
    public bool Unload(string path, bool unloadUnused = true)
    {
        if (assets.ContainsKey(path))
        {
            UnityEngine.Object asset = assets[path];
            assets.Remove(path);
            // Resources.UnloadAsset rejects GameObjects, so prefabs are released only through
            // UnloadUnusedAssets.
            if (!(asset is GameObject))
            {
                Resources.UnloadAsset(asset);
            }
            else if(unloadUnused)
            {
                // it will make game pause, dont use this method when game is running
                Resources.UnloadUnusedAssets();
            }
            return true;
        }
        return false;
    }

    public void UnloadAll()
    {
        // The keys are copied because Unload removes entries during the loop.
        foreach (string key in new List<string>(assets.Keys))
        {
            // Passing false avoids one UnloadUnusedAssets call per asset; a single call follows
            // the loop.
            Unload(key, false);
        }

        // it will make game pause, dont use this method when game is running
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Instantiate a prefab with name
    /// </summary>
    public GameObject Instantiate(string path)
    {
        GameObject prefab = Load<GameObject>(path);
        if (prefab != null)
        {
            GameObject instance = Instantiate(prefab);
            // Restoring the prefab name drops the "(Clone)" suffix that Unity appends.
            instance.name = prefab.name;
            return instance;
        }
        return null;
    }

    public T Instantiate<T>(string path) where T : Component
    {   
        GameObject instance = Instantiate(path);
        if(instance!= null)
        {
            // Returns null when the prefab is missing or lacks a T component.
            return instance.GetComponent<T>();
        }   
        return null;
    }
}
