/*
 * Defines a luck-spin slot row and loads the table once from Resources table/TableLuckSpin through
 * JsonUtility, keeping it in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableLuckSpin
{
    /// <summary>
    /// Page_Award reads this list at position id - 1, so row order must follow id starting at 1.
    /// </summary>
    public int id;
    public int icon;//图标
    public string desc;
    public int award_id;
    public int award_value;
    public int rate;//概率上限
}

[Serializable]
public class TableLuckSpinList
{
    public List<TableLuckSpin> list;
    private static TableLuckSpinList _inst;
    public static TableLuckSpinList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableLuckSpin");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableLuckSpinList>(textAsset.text);
                }
                else
                {
                    // An empty list stands in for a missing or empty asset.
                    _inst = new TableLuckSpinList();
                    _inst.list = new List<TableLuckSpin>();
                }
            }
            return _inst;
        }
    }
}
