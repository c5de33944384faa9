using System;
using System.Globalization;

/// <summary>
/// Short text for big numbers: thousands, millions, billions and trillions as K, M, B and T, then
/// aa, ab, ... for each further factor of 1000.
/// </summary>
public static class Digit
{
    private static readonly string[] units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// digits is how many significant digits to show, rounded down so an amount never shows more
    /// than it is: Format(1234.5, 3) gives "1.23K", Format(999, 3) "999", Format(0.5, 3) "0.5".
    /// With 0 the number of units is shown whole: Format(1234) gives "1K".
    /// </summary>
    public static string Format(double value, int digits = 0)
    {
        if (double.IsNaN(value) || double.IsInfinity(value)) return value.ToString(CultureInfo.InvariantCulture);

        string sign = value < 0 ? "-" : "";
        double number = Math.Abs(value);
        int unit = 0;
        while (number >= 1000)
        {
            number /= 1000;
            unit++;
        }

        int integerDigits = number < 1 ? 1 : (int)Math.Floor(Math.Log10(number)) + 1;
        int decimals = Math.Max(0, digits - integerDigits);
        double scale = Math.Pow(10, decimals);
        // The small nudge keeps values such as 1.23 (stored as 1.2299999...) from rounding down to 1.22.
        number = Math.Floor(number * scale + 1e-9) / scale;

        return sign + number.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + UnitName(unit);
    }

    private static string UnitName(int unit)
    {
        if (unit < units.Length) return units[unit];
        int index = unit - units.Length;
        return new string(new[] { (char)('a' + index / 26 % 26), (char)('a' + index % 26) });
    }
}
