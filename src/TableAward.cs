/*
 * Defines one row of the award table and loads all rows once from the Resources text asset
 * table/TableAward via JsonUtility, caching them in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableAward
{
    public int id;//注释:对应TableThing的id
    public string desc1;//注释:自动生成提示
    public string desc2;//注释:获得箱子提示
}

[Serializable]
public class TableAwardList
{
    public List<TableAward> list;
    private static TableAwardList _inst;
    public static TableAwardList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableAward");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableAwardList>(textAsset.text);
                }
                else
                {
                    // A missing or empty asset gives an empty list, which stays cached for the
                    // rest of the session.
                    _inst = new TableAwardList();
                    _inst.list = new List<TableAward>();
                }
            }
            return _inst;
        }
    }
}
