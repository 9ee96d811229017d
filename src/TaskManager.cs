using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tasks of table/Task. Progress is kept per task type: every task of a type reads the same
/// count, and a task is completed once that count reaches its value (value2 only says which merge
/// level a merge task is about, see CombineTaskManager). A task that becomes completed is announced
/// with EventKey.NotifyTaskComplete; its reward (rewardCount of the item rewardId) is paid once,
/// through MoneyManager, when it is claimed, or at once on completion when AutoGetAward is set.
/// The counts and the claimed task ids are saved in PlayerPrefs.
/// </summary>
public class TaskManager : SingerObject<TaskManager>
{
    public bool AutoGetAward = true;

    private Dictionary<int, int> typeValues;
    private List<int> gotTasks;

    private string TypeValuesKey
    {
        get { return Application.productName + "_TaskTypeValues"; }
    }

    private string GotTasksKey
    {
        get { return Application.productName + "_TaskGot"; }
    }

    void init()
    {
        if (typeValues != null)
        {
            return;
        }
        typeValues = UtilsTableData.GetIntIntDatasFromCache(TypeValuesKey);
        gotTasks = UtilsTableData.GetIntListFromCache(GotTasksKey);
    }

    public List<Task> GetTasks()
    {
        return TaskList.inst.list;
    }

    public Task GetTask(int id)
    {
        return GetTasks().Find(t => t.id == id);
    }

    public int GetTypeValue(int type)
    {
        init();
        return UtilsCollections.GetByKey(typeValues, type);
    }

    public bool IsCompleted(Task t)
    {
        return t != null && GetTypeValue(t.type) >= t.value;
    }

    /// <summary>
    /// True once the task's reward was paid.
    /// </summary>
    public bool IsGotAward(Task t)
    {
        init();
        return t != null && gotTasks.Contains(t.id);
    }

    public bool CanGetAward(Task t)
    {
        return IsCompleted(t) && !IsGotAward(t);
    }

    public bool HasCanGetAwardTask()
    {
        return GetTasks().Exists(CanGetAward);
    }

    /// <summary>
    /// Sets the count of a task type (callers pass the current count plus one); a lower value than
    /// the saved one is ignored. Each task of the type that this completes is announced, or paid at
    /// once with AutoGetAward.
    /// </summary>
    public void NotifyCheckCanComplete(int type, int value)
    {
        int old = GetTypeValue(type);
        if (value <= old)
        {
            return;
        }
        typeValues[type] = value;
        UtilsTableData.SaveDatas(TypeValuesKey, typeValues);
        UtilsCollections.ListDoSomething(GetTasks(), (t, ind) =>
        {
            if (t.type != type || old >= t.value || value < t.value || IsGotAward(t))
            {
                return;
            }
            if (AutoGetAward)
            {
                GetAward(t);
            }
            else
            {
                SingerObject<EventDispatcher>.inst.DispatchEvent(EventKey.NotifyTaskComplete, t);
            }
        });
    }

    /// <summary>
    /// Pays a completed task's reward and marks it claimed; false when it is not completed or was
    /// already claimed, so a reward is never paid twice.
    /// </summary>
    public bool GetAward(Task t)
    {
        if (!CanGetAward(t))
        {
            return false;
        }
        gotTasks.Add(t.id);
        UtilsTableData.SaveDatas(GotTasksKey, gotTasks);
        // Reward ids are Item ids, 20000 plus the money type, as in the daily tasks.
        SingerObject<MoneyManager>.inst.AddMoney(t.rewardCount, (MoneyManager.MoneyType)(t.rewardId - 20000));
        return true;
    }
}
