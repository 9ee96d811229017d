/*
 * Level unlock table: each row has an id, description, value and icon, and all rows are parsed
 * once from Resources table/TableLevelUnlock with JsonUtility and reused after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableLevelUnlock
{
    // 索引id
    public int id;
    public string desc;
    public int value;//注释:基础数提升一倍等级
    public int icon;
}

[Serializable]
public class TableLevelUnlockList
{
    public List<TableLevelUnlock> list;
    private static TableLevelUnlockList _inst;
    public static TableLevelUnlockList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableLevelUnlock");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableLevelUnlockList>(textAsset.text);
                }
                else
                {
                    // A missing or empty asset yields an empty list, cached so it is not loaded
                    // again.
                    _inst = new TableLevelUnlockList();
                    _inst.list = new List<TableLevelUnlock>();
                }
            }
            return _inst;
        }
    }
}
