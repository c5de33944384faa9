using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key in the player's language, from the table Resources/Localization: one line per
/// key, tab-separated, the first line naming the language code of each column ("Key EN CN").
/// </summary>
public static class Localization
{
    private const string tablePath = "Localization";
    private const string defaultLanguage = "EN";

    private static string language;
    private static Dictionary<string, string> texts;

    /// <summary>
    /// Picks the language, GameManager.testLanguage when set, else the system's, and loads its
    /// texts; a language without a column takes the first one.
    /// </summary>
    public static void Init()
    {
        GameManager gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        SystemLanguage systemLanguage = gameManager != null && gameManager.testLanguage != SystemLanguage.Unknown
            ? gameManager.testLanguage
            : Application.systemLanguage;
        language = LanguageCode(systemLanguage);

        texts = new Dictionary<string, string>();
        TextAsset table = Resources.Load<TextAsset>(tablePath);
        if (table == null)
        {
            Debug.LogWarning("Cannot find localization table " + tablePath);
            return;
        }
        string[] lines = table.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        int column = Math.Max(1, Array.IndexOf(lines[0].Split('\t'), language));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split('\t');
            if (cells.Length > column) texts[cells[0]] = cells[column];
        }
    }

    /// <summary>
    /// "CN" for Chinese, else "EN", the two languages the texts are in.
    /// </summary>
    public static string GetLanguage()
    {
        if (language == null) Init();
        return language;
    }

    /// <summary>
    /// Returns the key itself when it has no text.
    /// </summary>
    public static string GetText(string key)
    {
        if (texts == null) Init();
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }

    private static string LanguageCode(SystemLanguage systemLanguage)
    {
        switch (systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "CN";
            default:
                return defaultLanguage;
        }
    }
}
