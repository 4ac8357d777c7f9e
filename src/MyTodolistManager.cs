using System.Collections.Generic;
using proto;

public class MyTodolistManager : mySingleton<MyTodolistManager>
{
	public readonly Dictionary<int, TodoAwardListData> ConfigAward = new Dictionary<int, TodoAwardListData>();

	readonly Dictionary<int, TodolistConfig> _configs = new Dictionary<int, TodolistConfig>();
	readonly List<t_daily_activity> _activities = new List<t_daily_activity>();

	public MyTodolistManager()
	{
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		foreach (var config in collection.TodolistConfigList)
			_configs[config.id] = config;
		List<TodoAwardListConfig> awards = new List<TodoAwardListConfig>(collection.TodoAwardConfigList);
		// The awards are added in ascending id order.
		awards.Sort((a, b) => a.id - b.id);
		foreach (var config in awards)
			ConfigAward[config.id] = new TodoAwardListData() { data = config, enabled = true };
	}

	public void SetActivities(List<t_daily_activity> activities)
	{
		// The entries are copied, so the caller's list itself is not kept.
		_activities.Clear();
		_activities.AddRange(activities);
	}

	/// <summary>
	/// Whether the task is done, claimed or not.
	/// </summary>
	public bool IsDone(int activityId)
	{
		// State 0 counts as not done, and any other value counts as done.
		return _activities.Exists(data => data.activity_id == activityId && data.state != 0);
	}

	/// <summary>
	/// Tasks done and not yet claimed come first, then by task id.
	/// </summary>
	public void GetListHolders(List<IGridDataHolder> holders)
	{
		List<TodolistItem> items = new List<TodolistItem>();
		foreach (t_daily_activity data in _activities)
		{
			TodolistConfig config;
			// Activities whose id has no config are left out of the result.
			if (_configs.TryGetValue(data.activity_id, out config))
				items.Add(new TodolistItem() { config = config, data = data });
		}
		// State 1 sorts ahead of every other state, and ties fall to config id. States 2, 1, 0
		// with ids 5, 7, 3 give the order 7, 3, 5.
		items.Sort((a, b) => a.data.state == 1 && b.data.state != 1 ? -1 : b.data.state == 1 && a.data.state != 1 ? 1 : a.config.id - b.config.id);
		holders.Clear();
		holders.AddRange(items);
	}
}
