/*
 * Stores a string property through EzPrefs' string getter and setter under its key, falling back
 * to the constructor's default when loading.
 */
using System;

[Serializable]
public class StringPersistentProperty : PersistentProperty<string>
{
    public StringPersistentProperty()
    {
    }

    public StringPersistentProperty(string key, string defaultValue = "", bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override string Load(string key, string defaultValue)
    {
        return EzPrefs.GetString(key, defaultValue);
    }

    protected override void Save(string key, string value)
    {
        EzPrefs.SetString(key, value);
    }
}
