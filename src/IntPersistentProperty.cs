/*
 * A PersistentProperty of int that loads and saves its value under its key through EzPrefs, with
 * defaultValue when nothing is stored.
 */
using System;

[Serializable]
public class IntPersistentProperty : PersistentProperty<int>
{
    public IntPersistentProperty()
    {
    }

    public IntPersistentProperty(string key, int defaultValue = 0, bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override int Load(string key, int defaultValue)
    {
        return EzPrefs.GetInt(key, defaultValue);
    }

    protected override void Save(string key, int value)
    {
        EzPrefs.SetInt(key, value);
    }
}
