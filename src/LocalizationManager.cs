using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The language table Resources/Localization.csv: a key column, then a column of texts for each
/// language, headed by its SystemLanguage name. The phone's language is used when the table has
/// it, else the first. Changing the language announces Events.ChangeLanguage with the language's
/// number in the table (1 for the first), the number of its LangName key.
/// </summary>
public class LocalizationManager : ILocalizationManager
{
    private readonly List<SystemLanguage> languages = new List<SystemLanguage>();
    private readonly Dictionary<SystemLanguage, Dictionary<string, string>> texts = new Dictionary<SystemLanguage, Dictionary<string, string>>();
    private SystemLanguage current;

    public void Init()
    {
        string[] lines = Resources.Load<TextAsset>("Localization").text.Split('\n');
        string[] head = lines[0].Trim().Split(',');
        for (int i = 1; i < head.Length; i++)
        {
            var language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), head[i]);
            languages.Add(language);
            texts[language] = new Dictionary<string, string>();
        }
        for (int l = 1; l < lines.Length; l++)
        {
            string[] cells = lines[l].TrimEnd('\r').Split(',');
            for (int i = 1; i < cells.Length && i <= languages.Count; i++)
            {
                texts[languages[i - 1]][cells[0]] = cells[i];
            }
        }
        current = languages.Contains(Application.systemLanguage) ? Application.systemLanguage : languages[0];
    }

    public bool IsInited()
    {
        return languages.Count > 0;
    }

    public bool CanSkip()
    {
        return false;
    }

    public void Dispose()
    {
    }

    public List<SystemLanguage> GetExistLanguage()
    {
        return languages;
    }

    public SystemLanguage GetCurLanguage()
    {
        return current;
    }

    /// <summary>
    /// Only the table's languages can be chosen.
    /// </summary>
    public void ChangeLanguage(SystemLanguage language)
    {
        if (!texts.ContainsKey(language))
        {
            return;
        }
        current = language;
        AppEntry.Evt.FireEvent(Events.ChangeLanguage, languages.IndexOf(language) + 1);
    }

    public Dictionary<string, string> GetCurDic()
    {
        return texts[current];
    }

    /// <summary>
    /// A key the table lacks shows as itself.
    /// </summary>
    public string GetStr(string k)
    {
        string text;
        return texts[current].TryGetValue(k, out text) ? text : k;
    }

    public Sprite GetSprite(string k)
    {
        return Resources.Load<Sprite>(GetStr(k));
    }

    public Font GetFont()
    {
        return Resources.Load<Font>(current.ToString());
    }
}
