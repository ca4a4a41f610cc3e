using System.Collections.Generic;
using UnityEngine;
using FENRIREL.JB.Events;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

/// <summary>
/// Looks texts up by key in the string table of the chosen language. The choice is kept in
/// PlayerPrefs and changed by JBEvent.LanguageChanged.
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
    /// <summary>
    /// Tables are "Data/Strings_English" and so on: a flat JSON object of key to text.
    /// </summary>
    private const string STRINGS_PATH = "Data/Strings";

    private readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

    public GameLanguage CurrentLanguage { get; private set; }

    public string CurrentLanguageString
    {
        get { return CurrentLanguage.ToString(); }
    }

    protected override void Awake()
    {
        base.Awake();
        CurrentLanguage = (GameLanguage)PlayerPrefs.GetInt(JBConstants.LANGUAGE_KEY, 0);
        JBEvent.LanguageChanged += OnLanguageChanged;
    }

    private void OnDestroy()
    {
        JBEvent.LanguageChanged -= OnLanguageChanged;
    }

    /// <summary>
    /// The key's text in the current language, or in forceLanguage when given; empty for a key
    /// the table lacks.
    /// </summary>
    public string GetTextValue(string key, string forceLanguage = null)
    {
        string text;
        if (key != null && GetTable(forceLanguage ?? CurrentLanguageString).TryGetValue(key, out text))
        {
            return text;
        }
        return string.Empty;
    }

    private void OnLanguageChanged(GameLanguage language)
    {
        CurrentLanguage = language;
        PlayerPrefs.SetInt(JBConstants.LANGUAGE_KEY, (int)language);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The current language's table comes through the data helper; a forced other one is read
    /// from the same path.
    /// </summary>
    private Dictionary<string, string> GetTable(string language)
    {
        Dictionary<string, string> table;
        if (!tables.TryGetValue(language, out table))
        {
            string json;
            if (language == CurrentLanguageString)
            {
                json = FindObjectOfType<JBDataHelper>().LoadFile(STRINGS_PATH);
            }
            else
            {
                TextAsset textAsset = JBResourceHelper.LoadResource<TextAsset>(JBUtil.GetString(STRINGS_PATH, language));
                json = textAsset != null ? textAsset.text : string.Empty;
            }
            table = JBUtil.ToObject<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
            tables.Add(language, table);
        }
        return table;
    }
}
