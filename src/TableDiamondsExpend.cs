/*
 * Holds the diamond prices for several features as one table row, loaded once from Resources
 * table/TableDiamondsExpend by JsonUtility and cached in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableDiamondsExpend
{
    /// <summary>
    /// JsonUtility matches JSON keys to these field names exactly, so every name here, as spelled,
    /// must match the data.
    /// </summary>
    public int diamonds_LuckySpin;
    public int dimands_OfflineEarnings;
    public int diamonds_Buff;
    public int diamonds_Spree;
    public int diamonds_ShopFreeUpgrade;
    public int diamones_Victory;
}

[Serializable]
public class TableDiamondsExpendList
{
    public List<TableDiamondsExpend> list;
    private static TableDiamondsExpendList _inst;
    public static TableDiamondsExpendList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableDiamondsExpend");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableDiamondsExpendList>(textAsset.text);
                }
                else
                {
                    // With no asset text the list is empty rather than null.
                    _inst = new TableDiamondsExpendList();
                    _inst.list = new List<TableDiamondsExpend>();
                }
            }
            return _inst;
        }
    }
}
