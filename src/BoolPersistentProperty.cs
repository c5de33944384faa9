/*
 * A PersistentProperty of bool, stored through EzPrefs as the int 1 or 0.
 */
using System;

[Serializable]
public class BoolPersistentProperty : PersistentProperty<bool>
{
    public BoolPersistentProperty()
    {
    }

    public BoolPersistentProperty(string key, bool defaultValue = false, bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override bool Load(string key, bool defaultValue)
    {
        // A key that was never saved reads as defaultValue.
        return EzPrefs.GetBool(key, defaultValue);
    }

    protected override void Save(string key, bool value)
    {
        EzPrefs.SetBool(key, value);
    }
}
