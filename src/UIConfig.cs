/// <summary>
/// Ids of the screens that MyUIManager opens; ids from 150 up are the framework's own overlays.
/// </summary>
public enum UIConfig
{
	/// <summary>
	/// The members after ui_None count up from 1, so adding one in the middle shifts every later
	/// id. UIControl.ViewPath drops the first three characters of a name, so ui_Arena loads
	/// UI/UIArena.
	/// </summary>
	ui_None = 0,
	ui_Arena,
	ui_ArenaIntro,
	ui_ArenaRank,
	ui_ArenaRecord,
	ui_AwardPanel,
	ui_Backpack,
	ui_BattleFailed,
	ui_BattleSucc,
	ui_ChangeAvatar,
	ui_ChangeName,
	ui_ChargeMain,
	ui_Chat,
	ui_ConsumableHeroList,
	ui_DayLogin,
	ui_Destiny,
	ui_DestinyList,
	ui_DungeonNewDifficulty,
	ui_Dungeons,
	ui_Embattle,
	ui_Fragments,
	ui_GoodsSell,
	ui_GuildMine,
	ui_HandBook,
	ui_Handbook_Equip,
	ui_Handbook_Hero,
	ui_HeroAwaken,
	ui_HeroAwakenIntro,
	ui_Heroes,
	ui_HeroQualityAdvance,
	ui_HeroQualityIntro,
	ui_HeroSkillUnlock,
	ui_LevelUp,
	ui_Loading,
	ui_Mailbox,
	ui_MaterialDungeon,
	ui_NewMaterialDungeon,
	ui_PeakArena,
	ui_PeakArenaChallenge,
	ui_PeakArenaEmbattle,
	ui_PeakArenaRank,
	ui_PeakArenaRecord,
	ui_PlayerPanel,
	ui_RankInfo,
	ui_Shop_MysteryTint,
	ui_ShopTabbed,
	ui_ToDoList,

	/// <summary>
	/// MyUIManager.Init shows ui_Gateway first, and the two members after it get 151 and 152.
	/// </summary>
	ui_Gateway = 150,
	/// <summary>
	/// MyUIManager opens the message box with keepBelow, so the screen under it is not deactivated.
	/// </summary>
	ui_MessageBox,
	/// <summary>
	/// The system notice view takes this id but is made by CreateView directly, not through ShowUI.
	/// </summary>
	ui_SystemNotice,
}

public enum UIType
{
	/// <summary>
	/// UIControl keeps every screen from the topmost Panel upward visible, while a Pop hides
	/// nothing below it.
	/// </summary>
	Panel,
	Pop,
}

public enum UIMessageBoxType
{
	OkCancel,
	SingleOK,
}

public enum UIMessageBoxConfirmType
{
	OK,
	Cancel,
}

public enum UIEffectType
{
	hero_equipon,
	hero_upgrade,
	maze_award_chest,
	maze_chest,
	skill_upgrade,
}
