/*
 * Maps an id to a panel name; the rows are read once from the Resources asset
 * table/TableFullScreen with JsonUtility and kept in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableFullScreen
{
    public int id;
    public string panel_Name;
}

[Serializable]
public class TableFullScreenList
{
    public List<TableFullScreen> list;
    private static TableFullScreenList _inst;
    public static TableFullScreenList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableFullScreen");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableFullScreenList>(textAsset.text);
                }
                else
                {
                    // The fallback for a missing or empty asset is an empty list, which is also
                    // cached and not retried.
                    _inst = new TableFullScreenList();
                    _inst.list = new List<TableFullScreen>();
                }
            }
            return _inst;
        }
    }
}
