/*
 * Describes one thing row (name, cost, unlock level, attack cooldown and display levels) and loads
 * the whole table once from Resources table/TableThing via JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableThing
{
    public int id;
    public string name;
    public string desc;
    public int diamond_coin;//钻石兑换巢币
    public int new_thing_lvl;//新道具解锁等级
    /// <summary>
    /// The only float column here; every other numeric field is an int.
    /// </summary>
    public float atk_cd;//道具的攻速
    public int display_Atk;//展示等级的ATK等级
    public int display_Speed;//展示等级的攻速等级
    public int gameScene_AdsUpgradeLv;//在游戏里观看广告可以获得的等级
}

[Serializable]
public class TableThingList
{
    public List<TableThing> list;
    private static TableThingList _inst;
    public static TableThingList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableThing");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableThingList>(textAsset.text);
                }
                else
                {
                    // If the asset is absent or blank, the cached list is empty rather than null.
                    _inst = new TableThingList();
                    _inst.list = new List<TableThing>();
                }
            }
            return _inst;
        }
    }
}
