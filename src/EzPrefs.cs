using UnityEngine;

/// <summary>
/// The game's saved values over PlayerPrefs. A bool is kept as the int 1 or 0, and
/// PersistentProperty keeps its other types as text.
/// </summary>
public static class EzPrefs
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// global is the flag that Guide passes, as PersistentProperty carries one: all prefs share
    /// the one store of the device, so it does not change where the value is kept.
    /// </summary>
    public static bool GetBool(string key, bool defaultValue = false, bool global = true)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value, bool global = true)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Returns defaultValue, null when left out, for a key that holds nothing.
    /// </summary>
    public static string GetString(string key, string defaultValue = null)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
