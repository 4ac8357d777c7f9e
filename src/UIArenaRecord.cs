using System.Collections.Generic;
using proto;

/// <summary>
/// Lists the arena battles: attacker, defender, result and the rank change; a record's replay asks
/// for the recorded battle.
/// </summary>
public class UIArenaRecord : UIPopBase
{
	public GridLayout Records;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
		Records.OnItemClick += OnReplayClick;
	}

	protected override void _OnActived()
	{
		base._OnActived();
		mySingleton<MyNetManager>.Instance.arenaController.GetBattleRecord();
	}

	void OnReplayClick(UIGridItem item)
	{
		mySingleton<MyNetManager>.Instance.arenaController.GetRecordDetail((item as UIArenaRecordItem).Data.data.id);
	}

	public void SetRecord(List<t_arena_battle_record> records)
	{
		List<IGridDataHolder> rows = new List<IGridDataHolder>();
		foreach (t_arena_battle_record record in records)
		{
			rows.Add(new ArenaRecordData() { data = record });
		}
		Records.SetData(rows);
	}
}
