/*
 * Task category table: each row has an id and two descriptions, and all rows are loaded once from
 * Resources table/TaskClassify with JsonUtility and kept in a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TaskClassify
{
    // 索引id
    public int id;
    public string desc;
    public string desc2;//注释:任务界面显示
}

[Serializable]
public class TaskClassifyList
{
    public List<TaskClassify> list;
    private static TaskClassifyList _inst;
    public static TaskClassifyList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TaskClassify");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TaskClassifyList>(textAsset.text);
                }
                else
                {
                    // The fallback for a missing or empty asset is an empty list, which is not
                    // reloaded later.
                    _inst = new TaskClassifyList();
                    _inst.list = new List<TaskClassify>();
                }
            }
            return _inst;
        }
    }
}
