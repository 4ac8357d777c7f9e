/*
 * Sends the arena's requests through the shared network manager: info, rank lists, battle records,
 * a ranked player's details, target and defender changes, challenges and the two resets. Every
 * method builds one message, fills it from its arguments and returns at once. Nothing here keeps
 * state or waits for a reply.
 */
using proto;

public class ArenaController
{
	public void GetArenaInfo()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_info_tos());
	}

	/// <summary>
	/// The hero ids are appended in array order, so heroes {3, 9} goes out as hero_ids 3 then 9,
	/// beside the target player's id.
	/// </summary>
	public void Challenge(int playerId, int[] heroes)
	{
		m_arena_challenge_tos tos = new m_arena_challenge_tos { player_id = playerId };
		tos.hero_ids.AddRange(heroes);
		mySingleton<MyNetManager>.Instance.Send(tos);
	}

	public void RankPlayer(int playerId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_rank_player_tos { player_id = playerId });
	}

	public void ChallengeTimeReset()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_challenge_time_reset_tos());
	}

	public void ChallengeTimesReset()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_challenge_times_reset_tos());
	}

	public void GetBattleRecord()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_battle_record_list_tos());
	}

	public void GetRecordDetail(int id)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_battle_record_tos { id = id });
	}

	public void ChangeTarget()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_change_target_tos());
	}

	public void ChangeDefender(int[] heroes)
	{
		m_arena_change_defender_tos tos = new m_arena_change_defender_tos();
		tos.hero_ids.AddRange(heroes);
		mySingleton<MyNetManager>.Instance.Send(tos);
	}

	public void GetRanklist()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_rank_list_tos());
	}
}
