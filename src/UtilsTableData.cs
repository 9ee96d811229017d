/*
 * Stores collections as JSON text under a PlayerPrefs key. Each Save overload serializes with
 * System.Text.Json and overwrites whatever the key held. Each typed getter goes through Get, which
 * returns a new empty collection when the key is missing or blank.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Saves lists and maps under a PlayerPrefs key as JSON text, and reads them back; a key with
/// nothing saved gives an empty collection.
/// </summary>
public static class UtilsTableData
{
    public static void SaveDatas<T>(string key, List<T> datas)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(datas));
    }

    public static void SaveDatas<K, V>(string key, Dictionary<K, V> datas)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(datas));
    }

    static T Get<T>(string key) where T : new()
    {
        string txt = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(txt))
        {
            return new T();
        }
        // Saving a null collection stores the text null, which comes back here as null rather than
        // an empty collection. Text that isn't JSON of type T makes Deserialize throw.
        return JsonSerializer.Deserialize<T>(txt);
    }

    public static List<int> GetIntListFromCache(string key) { return Get<List<int>>(key); }
    public static List<long> GetLongListFromCache(string key) { return Get<List<long>>(key); }
    public static Dictionary<int, int> GetIntIntDatasFromCache(string key) { return Get<Dictionary<int, int>>(key); }
    public static Dictionary<int, long> GetIntLongDatasFromCache(string key) { return Get<Dictionary<int, long>>(key); }
    public static Dictionary<int, string> GetIntStringDatasFromCache(string key) { return Get<Dictionary<int, string>>(key); }
    public static Dictionary<string, string> GetStringStringDatasFromCache(string key) { return Get<Dictionary<string, string>>(key); }
}
