using System;
using System.Globalization;

/// <summary>
/// Saved as text, since a float pref would lose the precision of big coin amounts.
/// </summary>
[Serializable]
public class DoublePersistentProperty : PersistentProperty<double>
{
    public DoublePersistentProperty()
    {
    }

    public DoublePersistentProperty(string key, double defaultValue = 0, bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override double Load(string key, double defaultValue)
    {
        double value;
        return double.TryParse(EzPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    protected override void Save(string key, double value)
    {
        EzPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }
}
