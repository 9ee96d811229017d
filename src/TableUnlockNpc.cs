/*
 * Uses the same lvl and count row shape as the grid table, loaded once from Resources
 * table/TableUnlockNpc with JsonUtility and reused afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableUnlockNpc
{
    public int lvl;
    public int count;
}

[Serializable]
public class TableUnlockNpcList
{
    public List<TableUnlockNpc> list;
    private static TableUnlockNpcList _inst;
    public static TableUnlockNpcList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableUnlockNpc");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableUnlockNpcList>(textAsset.text);
                }
                else
                {
                    // When the asset text is absent or empty, an empty list is cached instead.
                    _inst = new TableUnlockNpcList();
                    _inst.list = new List<TableUnlockNpc>();
                }
            }
            return _inst;
        }
    }
}
