/*
 * Loads the daily-task table once from the JSON text asset at "table/DailyTask" and caches it in a
 * static instance. Each DailyTask row holds an id, two description strings, a money type and two
 * integer amounts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class DailyTaskList
{
    private static DailyTaskList _inst;
    public static DailyTaskList inst
    {
        get
        {
            // The table is read on first access only. A missing or blank asset gives an empty list
            // rather than null, so callers can read list.Count directly.
            if (_inst == null)
            {
                TextAsset ta = Resources.Load<TextAsset>("table/DailyTask");
                if (ta != null && !string.IsNullOrEmpty(ta.text))
                {
                    _inst = JsonUtility.FromJson<DailyTaskList>(ta.text);
                }
                else
                {
                    _inst = new DailyTaskList();
                    _inst.list = new List<DailyTask>();
                }
            }
            return _inst;
        }
    }

    public List<DailyTask> list;
}

[Serializable]
public class DailyTask
{
    public int id;
    public string desc1;
    public string desc2;
    public int moneyType;
    public int bonusValue;
    public int value;        
}
