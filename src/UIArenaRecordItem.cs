using UnityEngine;

/// <summary>
/// One arena battle in the record list; its replay button reports a click.
/// </summary>
public class UIArenaRecordItem : UIGridItem
{
	public TextMesh Text;
	public tk2dUIItem ButtonReplay;

	public ArenaRecordData Data;

	void Awake()
	{
		ButtonReplay.OnClick += OnReplayClick;
	}

	void OnReplayClick()
	{
		if (OnClick != null)
			OnClick(this);
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		Data = data as ArenaRecordData;
		Text.text = string.Format("{0} -> {1}: {2} {3}->{4}", Data.data.attacker_nick, Data.data.defender_nick, Data.data.battle_result, Data.data.old_rank, Data.data.new_rank);
	}
}

public class ArenaRecordData : IGridDataHolder
{
	public proto.t_arena_battle_record data;
}
