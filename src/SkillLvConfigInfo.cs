using System;

/// <summary>
/// One level of a skill; next_id is the row of the next level, 0 at the top.
/// </summary>
[Serializable]
public class SkillLvConfigInfo
{
	public int id;
	public int skill_id;
	public int lv;
	public int coin;
	public int player_lv;
	public int next_id;
	public SkillConfig config;
}

[Serializable]
public class SkillConfig
{
	public int id;
	public string name;
	public int icon;
	public string desc;
}

/// <summary>
/// A skill slot opens at role level lv and hero level hero_lv.
/// </summary>
[Serializable]
public class SkillUnlockConfig
{
	public int slot;
	public int lv;
	public int hero_lv;
}
