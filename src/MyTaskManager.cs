using System.Collections.Generic;

public class MyTaskManager : mySingleton<MyTaskManager>
{
	public readonly HashSet<int> FinishedTasks = new HashSet<int>();

	/// <summary>
	/// Fills the list with the given tasks that are not finished yet.
	/// </summary>
	public void GetAwakenTaskList(List<IGridDataHolder> list, TaskType type, string[] taskIds)
	{
		list.Clear();
		foreach (string taskId in taskIds)
		{
			int id;
			if (int.TryParse(taskId.Trim(), out id) && !FinishedTasks.Contains(id))
				list.Add(new TaskData() { id = id, type = type });
		}
	}
}

public class TaskData : IGridDataHolder
{
	public int id;
	public TaskType type;
}
