/*
 * Stores a TimeSpan in EzPrefs as its tick count written in invariant-culture text, so a saved
 * value reads back the same under any locale.
 */
using System;
using System.Globalization;

/// <summary>
/// Saved as the text of its ticks.
/// </summary>
[Serializable]
public class TimeSpanPersistentProperty : PersistentProperty<TimeSpan>
{
    public TimeSpanPersistentProperty()
    {
    }

    public TimeSpanPersistentProperty(string key, TimeSpan defaultValue = default(TimeSpan), bool global = true) : base(key, defaultValue, global)
    {
    }

    protected override TimeSpan Load(string key, TimeSpan defaultValue)
    {
        long ticks;
        // Text that does not parse as a whole number loads as the default; for example,
        // "600000000" loads as one minute.
        return long.TryParse(EzPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks) ? TimeSpan.FromTicks(ticks) : defaultValue;
    }

    protected override void Save(string key, TimeSpan value)
    {
        EzPrefs.SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));
    }
}
