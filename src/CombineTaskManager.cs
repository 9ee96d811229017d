/*
 * Maps level numbers to tasks from TaskList, keyed by each task's value2. When a level is reached,
 * UpdateTimes raises the matching task type's progress by one through TaskManager.
 */
using System.Collections.Generic;

public class CombineTaskManager : SingerObject<CombineTaskManager>
{
	public Dictionary<int, Task> combineTasks;

	public CombineTaskManager()
	{
	}

	public void Init()
	{
		combineTasks = new Dictionary<int, Task>();
		List<Task> ts = TaskList.inst.list;
		UtilsCollections.ListDoSomething(ts, delegate (Task t, int ind)
		{
			// Tasks of type 0, 24 and KillBoss are left out; a later task with the same value2
			// replaces an earlier one.
			if (t.type != 0 && t.type != 24 && t.type != (int)Task.TaskType.KillBoss)
			{
				combineTasks[t.value2] = t;
			}
		});
	}

	public bool IsComplected(Task t)
	{
		return SingerObject<TaskManager>.inst.IsCompleted(t);
	}

	public int GetTaskIdByLvl(int lvl)
	{
		// The map is built on first use if Init has not run.
		if (combineTasks == null)
		{
			Init();
		}
		if (combineTasks.ContainsKey(lvl))
		{
			return combineTasks[lvl].id;
		}
		return -1;
	}

	public void UpdateTimes(int lvl)
	{
		var id = GetTaskIdByLvl(lvl);
		if (id != -1)
		{
			var task = SingerObject<TaskManager>.inst.GetTask(id);
			if (task != null)
			{
				// Reports the type's current value plus one as the new value.
				SingerObject<TaskManager>.inst.NotifyCheckCanComplete(task.type, SingerObject<TaskManager>.inst.GetTypeValue(task.type) + 1);
			}
		}
	}

}
