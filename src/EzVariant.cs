using System;
using System.Globalization;

/// <summary>
/// A config value (EzConfig) kept as text, read as the type the reader needs: int, float,
/// bool, string, or a list in values. A localized value holds a Localization key until
/// Localize puts the text of the player's language in its place.
/// </summary>
[Serializable]
public class EzVariant
{
    public string value = string.Empty;

    public string[] values = new string[0];

    public bool localized;

    public void Localize()
    {
        if (!localized) return;
        value = Localization.GetText(value);
        localized = false;
    }

    public static implicit operator string(EzVariant v)
    {
        return v.value;
    }

    public static implicit operator string[](EzVariant v)
    {
        return v.values;
    }

    public static implicit operator int(EzVariant v)
    {
        return int.Parse(v.value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public static implicit operator float(EzVariant v)
    {
        return float.Parse(v.value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "true" (any case) or "1" is true.
    /// </summary>
    public static implicit operator bool(EzVariant v)
    {
        return v.value == "1" || string.Equals(v.value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
