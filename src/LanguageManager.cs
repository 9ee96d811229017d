/*
 * Reads the Language table from its JSON asset into a dictionary keyed by key, on the first lookup
 * if Init was not called first. GetTxt picks the column for languageType and falls back to the
 * English column when that one is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from table/Language, in the current language; a key with no row reads as itself.
/// </summary>
public class LanguageManager : SingerObject<LanguageManager>
{
    public enum LanguageType
    {
        EN = 0,
        CN = 1,
        HANT = 2,
        GER = 3,
        FRAN = 4,
        JAP = 5,
        KOR = 6,
    }

    [Serializable]
    private class LanguageList
    {
        public List<Language> list;
    }

    public LanguageType languageType = LanguageType.EN;
    private Dictionary<string, Language> texts;

    public void Init()
    {
        texts = new Dictionary<string, Language>();
        TextAsset ta = Resources.Load<TextAsset>("table/Language");
        // A missing or empty asset leaves the dictionary empty, so every key reads as itself.
        if (ta != null && !string.IsNullOrEmpty(ta.text))
        {
            UtilsCollections.ListDoSomething(JsonUtility.FromJson<LanguageList>(ta.text).list, (lan, ind) =>
            {
                // If a key appears twice, the later row replaces the earlier one.
                texts[lan.key] = lan;
            });
        }
    }

    public string GetTxt(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        if (texts == null)
        {
            Init();
        }
        Language lan;
        if (!texts.TryGetValue(key, out lan))
        {
            return key;
        }
        string txt = null;
        // EN has no case here, so txt stays null and the English column is used.
        switch (languageType)
        {
            case LanguageType.CN: txt = lan.cn; break;
            case LanguageType.HANT: txt = lan.hant; break;
            case LanguageType.GER: txt = lan.ger; break;
            case LanguageType.FRAN: txt = lan.fran; break;
            case LanguageType.JAP: txt = lan.jap; break;
            case LanguageType.KOR: txt = lan.kor; break;
        }
        return string.IsNullOrEmpty(txt) ? lan.en : txt;
    }
}
