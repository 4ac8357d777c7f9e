/*
 * Holds the parameters of the battle about to start, such as its type, dungeon id, seed, arena and
 * recorded heroes, and recorded events and skills. EnterBattleScene stores the icons, effects and
 * scenes to use, then opens the loading screen and has it load BATTLE_LEVEL.
 */
using System.Collections;
using System.Collections.Generic;
using proto;

public class MyBattleManager : mySingleton<MyBattleManager>
{
	public const int BATTLE_LEVEL = 2;

	public BattleType battleType;
	public int DungeonId;
	public int RandomSeed;
	public int ArenaNum;
	public int AttOrDef;
	public List<p_hero> ArenaList;
	public List<p_hero> ArenaRecordList;
	public List<p_battle_event> RecordTimer;
	public List<p_battle_skill> RecordInfos;

	public ArrayList HeroIcons;
	public ArrayList EffectIds;
	public ArrayList Scenes;

	public DungeonInfo GetCurrentDungeon()
	{
		// Looks the dungeon up by the stored DungeonId.
		return mySingleton<MyDungeonManager>.Instance.GetDungeonInfo(DungeonId);
	}

	public void SetRecordTimer(List<p_battle_event> events)
	{
		RecordTimer = events;
	}

	public void SetRecordInfos(List<p_battle_skill> skills)
	{
		RecordInfos = skills;
	}

	public void EnterBattleScene(ArrayList heroIcons, ArrayList effectIds, ArrayList scenes)
	{
		HeroIcons = heroIcons;
		EffectIds = effectIds;
		Scenes = scenes;
		(mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading) as UILoading).LoadScene(BATTLE_LEVEL);
	}
}
