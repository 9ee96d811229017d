using System;
using System.Collections.Generic;

/// <summary>
/// Null-safe walks and lookups over lists and maps; a missing index or key gives the default value.
/// </summary>
public static class UtilsCollections
{
    public static void ListDoSomething<T>(this IList<T> list, Action<T, int> action)
    {
        if (list == null || action == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            action(list[i], i);
        }
    }

    /// <summary>
    /// Walks a copy of the entries, so the action may change the map.
    /// </summary>
    public static void DicDoSomething<K, V>(this Dictionary<K, V> dic, Action<K, V> action)
    {
        if (dic == null || action == null)
        {
            return;
        }
        foreach (var pair in new List<KeyValuePair<K, V>>(dic))
        {
            action(pair.Key, pair.Value);
        }
    }

    public static T GetByIndex<T>(this IList<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return default(T);
        }
        return list[index];
    }

    public static V GetByKey<K, V>(this Dictionary<K, V> dic, K key)
    {
        V v;
        if (dic == null || key == null || !dic.TryGetValue(key, out v))
        {
            return default(V);
        }
        return v;
    }
}
