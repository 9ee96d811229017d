/*
 * Time-limited prop table: each row has an id, icon, description, diamond price and a getTimes
 * count, and all rows are read once from Resources table/TableTimeProps with JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableTimeProps
{
    public int id;//注释:对应TableTips表
    public int icon;//图标
    public string desc;
    public int diamonds_TimeProps;
    public int getTimes;
}

[Serializable]
public class TableTimePropsList
{
    public List<TableTimeProps> list;
    private static TableTimePropsList _inst;
    public static TableTimePropsList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableTimeProps");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableTimePropsList>(textAsset.text);
                }
                else
                {
                    // The fallback is an empty list, cached so the asset is not retried.
                    _inst = new TableTimePropsList();
                    _inst.list = new List<TableTimeProps>();
                }
            }
            return _inst;
        }
    }
}
