using System.Collections.Generic;
using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// Lists the arena battles: attacker, defender, result and the rank change.
/// </summary>
public class UIArenaRecord : UIPopBase
{
	public TextMesh Records;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetRecord(List<t_arena_battle_record> records)
	{
		StringBuilder sb = new StringBuilder();
		foreach (t_arena_battle_record record in records)
		{
			sb.AppendLine(string.Format("{0} -> {1}: {2} {3}->{4}", record.attacker_nick, record.defender_nick, record.battle_result, record.old_rank, record.new_rank));
		}
		Records.text = sb.ToString();
	}
}
