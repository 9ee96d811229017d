/*
 * Defines a task row, with type, target values and reward, and lazily loads all tasks from
 * Resources table/Task via JsonUtility into a static cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Task
{
    /// <summary>
    /// The enum is nested in Task, while type is stored as a plain int.
    /// </summary>
    public enum TaskType { KillBoss = 22 }//boss任务类型，不计入合成等级任务
    public int id;
    public int type;//任务类型
    public int value;
    public int rewardId;//任务奖励ID
    public int rewardCount;//任务奖励数目
    /// <summary>
    /// A second target value next to value; both come straight from the JSON.
    /// </summary>
    public int value2;
    /*
    同一大类任务，比如解锁任务，随着等级提升，value2会下降，表示新等级的任务
    */
}

[Serializable]
public class TaskList
{
    public List<Task> list;
    private static TaskList _inst;
    public static TaskList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/Task");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TaskList>(textAsset.text);
                }
                else
                {
                    // An empty list is cached when the asset is missing or blank.
                    _inst = new TaskList();
                    _inst.list = new List<Task>();
                }
            }
            return _inst;
        }
    }
}
