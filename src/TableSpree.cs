/*
 * Defines a spree reward row, with icon, award and rate, and loads the table once from Resources
 * table/TableSpree through JsonUtility into a static cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableSpree
{
    // 索引id
    public int id;
    public int icon;//图标
    public string desc2;//描述2type=1是播放视频可以获得
    public int award_id;//奖励ID
    /// <summary>
    /// Public fields map to JSON keys by name, so keep these names aligned with the data.
    /// </summary>
    public int award_value;//奖励值value2
    public int rate;//概率上限
}

[Serializable]
public class TableSpreeList
{
    public List<TableSpree> list;
    private static TableSpreeList _inst;
    public static TableSpreeList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableSpree");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableSpreeList>(textAsset.text);
                }
                else
                {
                    // A missing or empty asset leaves an empty list for the session.
                    _inst = new TableSpreeList();
                    _inst.list = new List<TableSpree>();
                }
            }
            return _inst;
        }
    }
}
