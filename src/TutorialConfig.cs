using System;

/// <summary>
/// A tutorial: started by event_type (with event_param, 0 for any) on the activator screen, it
/// runs the triggers in items.
/// </summary>
[Serializable]
public class TutorialConfig
{
	public int id;
	public TutorialActivatorID activator;
	public TutorialEventType event_type;
	public int event_param;
	public int[] items;
}

/// <summary>
/// One step: the item to touch; param names the target, e.g. a dungeon id.
/// </summary>
[Serializable]
public class TutorialTriggerConfig
{
	public int id;
	public int param;
}

public class TutorialEvent
{
	public TutorialEventType Type;
}

public class TutorialTrigger_UI
{
	public TutorialTriggerConfig TriggerConfig;
	public tk2dUIItem UIItem;
}

public enum TutorialActivatorID
{
	Backpack = 1,
	ConsumableHerolist = 2,
	Dungeons = 3,
	Embattle = 4,
	Fragments = 5,
	Todolist = 6,
}

public enum TutorialTriggerType
{
	UI = 1,
}

public enum TutorialEventType
{
	FeatureEnabled = 1,
	HeroCanSummon = 2,
	HeroCanStarUP = 3,
}
