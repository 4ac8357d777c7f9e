using System;

public class TodolistItem : IGridDataHolder
{
	public TodolistConfig config;
	public TodolistData data;
}

/// <summary>
/// A daily task: its awards, and the screen (module, tab module_args) that leads to it.
/// </summary>
[Serializable]
public class TodolistConfig
{
	public int id;
	public string name;
	public string desc;
	public int icon;
	public int act_value;
	public int coin;
	public int gold;
	public int exp;
	public int power;
	public int[] goods_tid;
	public int[] goods_num;
	public UIConfig module;
	public int module_args;
}

/// <summary>
/// The player's progress on a task; state 1 is done and not yet claimed.
/// </summary>
public class TodolistData
{
	public int activity_id;
	public int state;
	public int num;
	public int max_num;
}

/// <summary>
/// An activity milestone: reaching activity points gives goods_num of goods_tid.
/// </summary>
[Serializable]
public class TodoAwardListConfig
{
	public int id;
	public int activity;
	public int goods_tid;
	public int goods_num;
}
