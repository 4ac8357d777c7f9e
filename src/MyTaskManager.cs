using System.Collections.Generic;

public class MyTaskManager : mySingleton<MyTaskManager>
{
	/// <summary>
	/// Fills the list with the given tasks that are not done yet; a task's progress is the
	/// player's daily task of that id.
	/// </summary>
	public void GetAwakenTaskList(List<IGridDataHolder> tasks, TaskType type, string[] taskIds)
	{
		tasks.Clear();
		foreach (string taskId in taskIds)
		{
			int id;
			if (int.TryParse(taskId.Trim(), out id) && !mySingleton<MyTodolistManager>.Instance.IsDone(id))
				tasks.Add(new TaskData() { id = id, type = type });
		}
	}
}

public class TaskData : IGridDataHolder
{
	public int id;
	public TaskType type;
}
