using System;

/// <summary>
/// Row of localized text, one field per language, looked up by key.
/// </summary>
[Serializable]
public class Language
{
    // 索引id
    public string key;
    //英语
    public string en;
    //简体中文
    public string cn;
    //繁体中文
    public string hant;
    //德文
    public string ger;
    //法文
    public string fran;
    //日文
    public string jap;
    //韩文
    public string kor;
}
