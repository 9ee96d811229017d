/*
 * Buff table: each row holds an id and a description; all rows are read once from Resources
 * table/TableBuff with JsonUtility and kept statically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableBuff
{
    public int id;//注释:对应TableThingList的id
    public string desc;
}

[Serializable]
public class TableBuffList
{
    public List<TableBuff> list;
    private static TableBuffList _inst;
    public static TableBuffList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableBuff");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableBuffList>(textAsset.text);
                }
                else
                {
                    // Fallback when the asset is absent or blank: an empty list, cached so later
                    // accesses do not reload.
                    _inst = new TableBuffList();
                    _inst.list = new List<TableBuff>();
                }
            }
            return _inst;
        }
    }
}
