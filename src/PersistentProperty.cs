using System;

/// <summary>
/// An ObservableProperty kept in EzPrefs under its name, the key: it loads the saved value when
/// it is set up (the value given to it is the default while nothing is saved) and saves every
/// change. The subclasses say how their type is stored.
/// </summary>
[Serializable]
public abstract class PersistentProperty<T> : ObservableProperty<T>
{
    protected PersistentProperty()
    {
    }

    protected PersistentProperty(string key, T defaultValue, bool global) : base(defaultValue, key, global)
    {
    }

    protected override void OnInit()
    {
        value = Load(name, value);
    }

    protected override void OnValueChanged()
    {
        Save(name, value);
    }

    protected abstract T Load(string key, T defaultValue);

    protected abstract void Save(string key, T value);
}
