/*
 * Keeps the current language and text direction, the loaded text table, and the UI elements and
 * callbacks that must refresh when the language changes. InitStaticData reads the saved language,
 * finds the Fungus Localization object by tag and sets its active language, then loads the text
 * table. SetLanguage stores a new choice in the save data and in Language, then calls
 * ChangeLanguage to refresh each registered LocalizeUI and listener. Get returns the text for a
 * key in the current language, and GetTextAnchor mirrors text alignment when the language is
 * right-to-left.
 */
using UnityEngine;
using System.Collections.Generic;
using Fungus;
using ArabicSupport;

/// <summary>
/// RTL is chosen for Arabic and Persian. GetTextAnchor reads it to right-align text.
/// </summary>
public enum WriterMode
{
    LTR,    //Left to Right
    RTL,    //Right to Left
}

public enum MyLanguage
{
    English,
    TraditionalChinese,
    SimplifiedChinese,
    Portuguese,
    Spanish,
    French,
    Italian,
    German,
    Arabic,
    Persian,
    Turkish,
    MENA,
}

public class MyLocalization
{
    /// <summary>
    /// Set by InitStaticData. SetLanguage uses it, so InitStaticData must run first.
    /// </summary>
    public static Fungus.Localization m_FungusLocalization;

    public int ID;
    public string Type;
    public string TraditionalChinese;
    public string SimplifiedChinese;
    public string English;
    public string Portuguese;
    public string Spanish;
    public string French;
    public string Italian;
    public string German;
    public string Arabic;
    public string Persian;
    public string Turkish;
    public string MENA;

    /// <summary>
    /// Holds the name of a MyLanguage value, such as "Arabic", because Get matches on these
    /// strings. It stays null until InitStaticData runs.
    /// </summary>
    public static string Language = null;
    public static WriterMode NowWriteMode = WriterMode.LTR;
    public static Dictionary<int, MyLocalization> s_LocalizationMap = new Dictionary<int, MyLocalization>();
    /// <summary>
    /// Called after every registered LocalizeUI has been refreshed.
    /// </summary>
    public static List<System.Action> m_ChangeLanguageListener = new List<System.Action>();

    public static void InitStaticData(string inDataText)
    {
        // The language setup runs on every call, even when the table is already loaded, so calling
        // this again re-applies the saved language.
        Language = PlayerSaveData.s_PlayerData.Language;
        m_FungusLocalization = GameObject.FindWithTag("FungusLocalization").GetComponent<Fungus.Localization>();

        switch (Language)
        {
            case "English":
                NowWriteMode = WriterMode.LTR;
                // For English, Fungus is given an empty language name instead of "English".
                m_FungusLocalization.SetActiveLanguage(string.Empty, true);
                break;

            case "Arabic":
                NowWriteMode = WriterMode.RTL;
                m_FungusLocalization.SetActiveLanguage(Language, true);
                break;
			case "Persian":
                NowWriteMode = WriterMode.RTL;
                m_FungusLocalization.SetActiveLanguage(Language, true);
                break;

            default:
                NowWriteMode = WriterMode.LTR;
                m_FungusLocalization.SetActiveLanguage(Language, true);
                break;
        }

        // This guard comes after the language setup so that a second call still updates the writer
        // mode. MyStaticDataManager clears the map before reloading it.
        if (s_LocalizationMap.Count > 0)
        {
            return;
        }
        MyDataTable csvTable = new MyDataTable(inDataText);
        MyLocalization[] arr = csvTable.CreateDataObjectByTable<MyLocalization>();
        foreach (MyLocalization item in arr)
        {
            s_LocalizationMap.Add(item.ID, item);
        }
    }

    /// <summary>
    /// Language is updated before ChangeLanguage runs, so the OnLocalize calls there already read
    /// the new language through Get.
    /// </summary>
    public static void SetLanguage(MyLanguage language)
    {
        switch (language)
        {
            case MyLanguage.Arabic:
                NowWriteMode = WriterMode.RTL;
                m_FungusLocalization.SetActiveLanguage(language.ToString(), true);
                break;

			case MyLanguage.Persian:
				NowWriteMode = WriterMode.RTL;
				m_FungusLocalization.SetActiveLanguage(language.ToString(), true);
				break;

            case MyLanguage.English:
                NowWriteMode = WriterMode.LTR;
                m_FungusLocalization.SetActiveLanguage(string.Empty, true);
                break;

            default:
                NowWriteMode = WriterMode.LTR;
                m_FungusLocalization.SetActiveLanguage(language.ToString(), true);
                break;
        }
        PlayerSaveData.s_PlayerData.Language = language.ToString();
        Language = language.ToString();

        ChangeLanguage();
    }

    public static void ChangeLanguage()
    {
        // For each registered UI element, font and alignment are set before the text, so the new
        // text is drawn with the new settings.
        for (int i = 0; i < m_localizeUI.Count; i++)
        {
            if (m_localizeUI != null)
            {
                m_localizeUI[i].OnSetFont();
                m_localizeUI[i].OnSetAlignment();
                m_localizeUI[i].OnLocalize();
            }
        }
        for (int i = 0; i < m_ChangeLanguageListener.Count; i++)
        {
            m_ChangeLanguageListener[i].Invoke();
        }
    }

    /// <summary>
    /// An element is added by AddLocalizeUI and stays in the list until RemoveLocalizeUI is called
    /// with it.
    /// </summary>
    public static List<LocalizeUI> m_localizeUI = new List<LocalizeUI>();

    public static void AddLocalizeUI(LocalizeUI the_UI)
    {
        m_localizeUI.Add(the_UI);
    }

    public static void RemoveLocalizeUI(LocalizeUI the_UI)
    {
        m_localizeUI.Remove(the_UI);
    }

    /// <summary>
    /// In RTL mode, a left or right anchor becomes the right anchor of the same row: UpperLeft
    /// becomes UpperRight and LowerLeft becomes LowerRight. Centered anchors, and every anchor in
    /// LTR mode, are returned unchanged.
    /// </summary>
    public static TextAnchor GetTextAnchor(TextAnchor original)
    {
        string tmpString = original.ToString();

        // This check comes first because names such as "UpperCenter" also contain "Upper".
        if (tmpString.IndexOf("Center") != -1)
        {
            return original;
        }

        if (tmpString.IndexOf("Upper") != -1)
        {
            if (NowWriteMode == WriterMode.RTL)
            {
                return TextAnchor.UpperRight;
            }
            else
            {
                return original;
            }
        }
        else if (tmpString.IndexOf("Middle") != -1)
        {
            if (NowWriteMode == WriterMode.RTL)
            {
                return TextAnchor.MiddleRight;
            }
            else
            {
                return original;
            }
        }
        else if (tmpString.IndexOf("Lower") != -1)
        {
            if (NowWriteMode == WriterMode.RTL)
            {
                return TextAnchor.LowerRight;
            }
            else
            {
                return original;
            }
        }
        else
        {
            return original;
        }
    }

    /// <summary>
    /// Returns an empty string when the table is empty, when Language is null or empty, or when
    /// Language is not a known name. A key missing from the table returns its own number as text,
    /// for example 5012 gives "5012".
    /// </summary>
    public static string Get(int key)
    {
        if (s_LocalizationMap.Count < 1)
        {
            return string.Empty;
        }

        if (!string.IsNullOrEmpty(Language))
        {
            switch (Language)
            {
                case "English":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].English : key.ToString();

                case "TraditionalChinese":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].TraditionalChinese : key.ToString();

                case "SimplifiedChinese":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].SimplifiedChinese : key.ToString();

                case "Portuguese":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].Portuguese : key.ToString();

                case "Spanish":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].Spanish : key.ToString();


                case "French":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].French : key.ToString();

                case "Italian":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].Italian : key.ToString();

                case "German":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].German : key.ToString();

                case "Arabic":
                    // Arabic and Persian text goes through ArabicFixer.Fix before it is returned.
                    return s_LocalizationMap.ContainsKey(key) ? ArabicFixer.Fix(s_LocalizationMap[key].Arabic) : key.ToString();

                case "Persian":
                    return s_LocalizationMap.ContainsKey(key) ? ArabicFixer.Fix(s_LocalizationMap[key].Persian) : key.ToString();

                case "Turkish":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].Turkish : key.ToString();

                case "MENA":
                    return s_LocalizationMap.ContainsKey(key) ? s_LocalizationMap[key].MENA : key.ToString();

                default:
                    return string.Empty;
            }
        }
        else
        {
            return string.Empty;
        }
    }
}
