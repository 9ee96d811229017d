/*
 * Defines a VIP row and loads every row once from Resources table/TableVip through JsonUtility,
 * returning the cached list on later accesses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableVip
{
    // 索引id
    public int id;
    public string desc;
    public int value;//注释:数值
    /// <summary>
    /// Stored as a string here, unlike the int icon columns in the other tables.
    /// </summary>
    public string icon;
}

[Serializable]
public class TableVipList
{
    public List<TableVip> list;
    private static TableVipList _inst;
    public static TableVipList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableVip");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableVipList>(textAsset.text);
                }
                else
                {
                    // An absent or empty asset yields an empty, non-null list.
                    _inst = new TableVipList();
                    _inst.list = new List<TableVip>();
                }
            }
            return _inst;
        }
    }
}
