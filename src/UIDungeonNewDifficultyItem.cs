/*
 * Grid cell for one dungeon difficulty. DoSetData stores the state and picks its sprites. A click
 * checks the player's level, then the chapter cooldown, then the attempts left, and only then
 * opens the embattle screen. OnEnterBattle is the embattle callback and sends the enter request
 * with the chosen heroes and the battle type worked out at click time.
 */
using System;
using System.Collections.Generic;

public class UIDungeonNewDifficultyItem : UIGridItem
{
	public tk2dUIItem UIItem;
	public tk2dSprite Icon;
	public tk2dSprite Nandu;
	public tk2dSprite Nantu;
	
	private DungeonState _state;
	private BattleType _type;
	
	private void Awake()
	{
		UIItem.OnClick += new Action(OnItemClick);
	}
	
	private void OnItemClick()
	{
		if (_state != null) {
			DoSetData(_state);
			if (_state.dungeonConfig.lv > mySingleton<PlayerInfo>.Instance.level) {
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_level_locked"), _state.dungeonConfig.lv));
				return;
			}
			LinkedListNode<DungeonState> latest = null;
			LinkedListNode<DungeonState> node = _state.Chapter.Value.First;
			int timesLeft = _state.dungeonConfig.times;
			// Walks every dungeon of the same chapter, keeping the latest finish and subtracting
			// each played difficulty's attempts from the clicked dungeon's allowance.
			while (node != null && node.Value.Chapter == _state.Chapter) {
				if (node.Value.dungeonState != null) {
					// Only the most recently finished dungeon in the chapter decides the cooldown,
					// and every played difficulty is subtracted from the attempts.
					if (latest == null || latest.Value.dungeonState == null || latest.Value.dungeonState.last_finish_time < node.Value.dungeonState.last_finish_time) {
						latest = node;
					}
					timesLeft -= node.Value.dungeonState.times;
				}
				node = node.Next;
				UnityEngine.Debug.Log("timest:" + timesLeft);
			}
			// Cooldown runs from the chapter's latest finish. Example: finished at 1000 with cd
			// 3600, entry opens at server time 4600. A chapter with nothing played skips the
			// check.
			if (latest == null || latest.Value.dungeonState == null || ServerTime.Time >= latest.Value.dungeonConfig.cd + latest.Value.dungeonState.last_finish_time) {
				if (timesLeft > 0) {
					UIEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle;
					// Battle type code is dungeon type times 100 plus chapter. Example: type 2,
					// chapter 3 gives 203.
					_type = (BattleType)Enum.ToObject(typeof(BattleType), (int)_state.dungeonConfig.type * 100 + _state.dungeonConfig.chapter);
					if (_type == BattleType.Blue) {
						(mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle).SetEmbattle(BattleType.Blue, OnEnterBattle);
					}
					else {
						// Any code other than Blue is replaced by Kong, so OnEnterBattle only ever
						// sends Blue or Kong.
						_type = BattleType.Kong;
						(mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle).SetEmbattle(_type, OnEnterBattle);
					}
				}
				else {
					mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_times_locked"));
				}
			}
			else {
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_time_locked"));
			}
		}
	}
	
	private void OnEnterBattle(int[] heroes)
	{
		if (_state != null) {
			mySingleton<MyNetManager>.Instance.dungeonController.EnterDungeonRequest(_state.dungeonConfig.id, _type, heroes);
		}
	}
	
	protected override void DoSetData(IGridDataHolder data)
	{
		// Any data that is not a DungeonState clears _state, so later clicks do nothing.
		_state = (data as DungeonState);
		if (_state == null) {
			return;
		}
		// Integer division picks the sprite suffix. Example: lv 45 gives 45/10-3 = 1, so "nan1",
		// "nandu1" and "nantu1"; lv 30 gives "0".
		string suffix = (_state.dungeonConfig.lv / 10 - 3).ToString();
		Icon.SetSprite("nan" + suffix);
		Nandu.SetSprite("nandu" + suffix);
		Nantu.SetSprite("nantu" + suffix);
	}
}
