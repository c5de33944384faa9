/*
 * A PersistentProperty of DateTime that stores its value through EzPrefs.GetString and SetString,
 * and reads it back with DateTime.FromBinary.
 */
using System;
using System.Globalization;

/// <summary>
/// Saved as the text of DateTime.ToBinary, which keeps the ticks and the kind.
/// </summary>
[Serializable]
public class DateTimePersistentProperty : PersistentProperty<DateTime>
{
    public DateTimePersistentProperty()
    {
    }

    public DateTimePersistentProperty(string key, DateTime defaultValue = default(DateTime), bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override DateTime Load(string key, DateTime defaultValue)
    {
        long binary;
        // GetString gives null for a missing key, so TryParse fails and defaultValue is returned.
        // The same happens for any text that is not a whole number.
        return long.TryParse(EzPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out binary) ? DateTime.FromBinary(binary) : defaultValue;
    }

    protected override void Save(string key, DateTime value)
    {
        // The invariant culture keeps the stored digits the same on every device locale.
        EzPrefs.SetString(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }
}
