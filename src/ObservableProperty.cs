using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A value that calls its observers with the new value whenever it changes. A named global
/// property is also kept in a registry by name, one registry per value type, so other scripts
/// reach it through GetGlobal and GetValue.
/// </summary>
[Serializable]
public class ObservableProperty<T>
{
    private static readonly Dictionary<string, ObservableProperty<T>> registry = new Dictionary<string, ObservableProperty<T>>();

    [SerializeField]
    protected T value;

    [SerializeField]
    protected string name = string.Empty;

    [SerializeField]
    protected bool global = true;

    [NonSerialized]
    private List<UnityAction<T>> observers;

    [NonSerialized]
    private bool initialized;

    /// <summary>
    /// Used by Unity for serialized fields: their prefab data is set after construction, so the
    /// property registers itself on first use.
    /// </summary>
    public ObservableProperty()
    {
    }

    public ObservableProperty(T value, string name = "", bool global = true)
    {
        this.value = value;
        this.name = name;
        this.global = global;
        Init();
    }

    public string Name
    {
        get
        {
            Init();
            return name;
        }
    }

    /// <summary>
    /// Setting an equal value changes nothing and calls no observer.
    /// </summary>
    public T Value
    {
        get
        {
            Init();
            return value;
        }
        set
        {
            Init();
            if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
            this.value = value;
            OnValueChanged();
            if (observers == null) return;
            // A copy, so observers may add or remove observers while being called.
            foreach (var observer in observers.ToArray())
            {
                observer(value);
            }
        }
    }

    public void AddObserver(UnityAction<T> observer)
    {
        if (observers == null) observers = new List<UnityAction<T>>();
        observers.Add(observer);
    }

    public void RemoveObserver(UnityAction<T> observer)
    {
        if (observers != null) observers.Remove(observer);
    }

    public void RemoveAllObservers()
    {
        if (observers != null) observers.Clear();
    }

    /// <summary>
    /// Runs once, from the constructor or on first use. A global property with a name takes that
    /// name in the registry, replacing an older property of the same name.
    /// </summary>
    protected void Init()
    {
        if (initialized) return;
        initialized = true;
        OnInit();
        if (global && !string.IsNullOrEmpty(name)) Register(name, this);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnValueChanged()
    {
    }

    public static void Register(string name, ObservableProperty<T> property)
    {
        registry[name] = property;
    }

    public static bool IsRegistered(string name)
    {
        return registry.ContainsKey(name);
    }

    /// <summary>
    /// Returns null when no property is registered under the name.
    /// </summary>
    public static ObservableProperty<T> GetGlobal(string name)
    {
        ObservableProperty<T> property;
        registry.TryGetValue(name, out property);
        return property;
    }

    /// <summary>
    /// Returns default(T) when no property is registered under the name.
    /// </summary>
    public static T GetValue(string name)
    {
        var property = GetGlobal(name);
        return property != null ? property.Value : default(T);
    }

    public static implicit operator T(ObservableProperty<T> property)
    {
        return property.Value;
    }
}
