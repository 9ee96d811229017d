/*
 * Defines a skill row, including its price fields, and lazily loads all rows from Resources
 * table/TableSkill with JsonUtility, caching them statically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableSkill
{
    public int id;//注释:对应TableThingList的id
    public string name;
    public string desc;
    public int moneyType;//注释:1是钻石，2是巢币
    /// <summary>
    /// The price is kept as text, while value is a plain int.
    /// </summary>
    public string moneyValue;
    public int value;
    public string unit;
}

[Serializable]
public class TableSkillList
{
    public List<TableSkill> list;
    private static TableSkillList _inst;
    public static TableSkillList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableSkill");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableSkillList>(textAsset.text);
                }
                else
                {
                    // With no usable asset text, an empty non-null list is cached.
                    _inst = new TableSkillList();
                    _inst.list = new List<TableSkill>();
                }
            }
            return _inst;
        }
    }
}
