/*
 * Pairs a level with a count for each row and lazily loads all rows from Resources
 * table/TableUnlockGrid via JsonUtility, caching them in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableUnlockGrid
{
    public int lvl;
    public int count;
}

[Serializable]
public class TableUnlockGridList
{
    public List<TableUnlockGrid> list;
    private static TableUnlockGridList _inst;
    public static TableUnlockGridList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableUnlockGrid");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableUnlockGridList>(textAsset.text);
                }
                else
                {
                    // A missing or empty asset produces an empty list that stays cached.
                    _inst = new TableUnlockGridList();
                    _inst.list = new List<TableUnlockGrid>();
                }
            }
            return _inst;
        }
    }
}
