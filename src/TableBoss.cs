/*
 * Describes one boss row and lazily builds the boss list from the JSON text asset table/TableBoss,
 * keeping it in a static field after the first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableBoss
{
    public string name;
    public int lvl;//阶层
    /// <summary>
    /// Kept as text rather than a number and paired with hp_unit, just as skill_point pairs with
    /// skill_point_unit.
    /// </summary>
    public string hp;//血量
    public string hp_unit;//血量单位
    public int iconID;//头像
    public string skill_point;
    public string skill_point_unit;
    public int pass_time;
}

[Serializable]
public class TableBossList
{
    public List<TableBoss> list;
    private static TableBossList _inst;
    public static TableBossList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableBoss");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableBossList>(textAsset.text);
                }
                else
                {
                    // Without asset text the list is empty, not null.
                    _inst = new TableBossList();
                    _inst.list = new List<TableBoss>();
                }
            }
            return _inst;
        }
    }
}
