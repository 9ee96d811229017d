/*
 * Defines a description row and loads the full table once from the Resources asset
 * table/TableDescription through JsonUtility, returning the same cached list afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableDescription
{
    /// <summary>
    /// JsonUtility fills public fields by name, so renaming a field stops that column from loading.
    /// </summary>
    public int id;
    public string name;
    public string desc;
    public int tipsBg;//注释:等级升级提示框图标
    public int tipsId;//注释:对应TableTips表
}

[Serializable]
public class TableDescriptionList
{
    public List<TableDescription> list;
    private static TableDescriptionList _inst;
    public static TableDescriptionList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableDescription");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableDescriptionList>(textAsset.text);
                }
                else
                {
                    // An absent or empty asset leaves an empty list that is cached for the
                    // session.
                    _inst = new TableDescriptionList();
                    _inst.list = new List<TableDescription>();
                }
            }
            return _inst;
        }
    }
}
