using System;

public class TodolistItem : IGridDataHolder
{
	public TodolistConfig config;
	public proto.t_daily_activity data;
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
