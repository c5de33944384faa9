/*
 * Holds key/value pairs stored in a ScriptableObject asset and exposes them as a dictionary. Reset
 * builds that dictionary lazily on the first access to dict, copying the serialized items and
 * calling Localize on each kept value. Every other member forwards to that dictionary.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Config", menuName = "EzPlugins/Config", order = 1)]
public class EzConfig : ScriptableObject
{
    [Serializable, InlineProperty(LabelWidth = 13)]
    public struct ConfigItem
    {
        [HorizontalGroup]
        public string k;
        [HorizontalGroup]
        public EzVariant v;
    }

    [SerializeField]
    private ConfigItem[] items;

    private Dictionary<string, EzVariant> _dict;
    public Dictionary<string, EzVariant> dict
    {
        get
        {
            if (_dict == null)
                Reset();
            return _dict;
        }
    }

    /// <summary>
    /// Rebuilding from items discards runtime changes made through the indexer, Add, Remove or
    /// Clear, because those touch only the dictionary and not the serialized array. Reset does
    /// nothing when items is null.
    /// </summary>
    public void Reset()
    {
        if (items != null)
        {
            _dict = new Dictionary<string, EzVariant>();
            foreach (ConfigItem c in items)
            {
                // A repeated key keeps its first entry; later ones are logged and skipped.
                if (_dict.ContainsKey(c.k))
                {
                    Debug.Log("Duplicated config key: " + c.k);
                }
                else
                {
                    c.v.Localize();
                    _dict.Add(c.k, c.v);
                }
            }
        }
    }

    public EzVariant this[string key]
    {
        get
        {
            // Throws KeyNotFoundException for a missing key; TryGetValue avoids that, and the
            // setter adds or overwrites.
            return dict[key];
        }
        set
        {
            dict[key] = value;
        }
    }

    public int Count
    {
        get
        {
            return dict.Count;
        }
    }
    public bool ContainsKey(string key)
    {
        return dict.ContainsKey(key);
    }
    public bool ContainsValue(EzVariant value)
    {
        return dict.ContainsValue(value);
    }
    public void Add(string key, EzVariant value)
    {
        dict.Add(key, value);
    }
    public bool Remove(string key)
    {
        return dict.Remove(key);
    }
    public void Clear()
    {
        dict.Clear();
    }
    public bool TryGetValue(string key, out EzVariant value)
    {
        return dict.TryGetValue(key, out value);
    }
}
