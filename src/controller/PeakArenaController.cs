/*
 * Sends the peak arena's requests through the shared network manager: info, records, rank list, a
 * player's rank details, the rank award, target and defender changes, challenges and the two
 * resets. Each method builds or forwards one message and returns without waiting. Challenge sends
 * a message the caller built.
 */
using System.Collections.Generic;
using proto;

public class PeakArenaController
{
	public void GetInfo()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_info_tos());
	}

	public void Challenge(m_peak_arena_challenge_tos tos)
	{
		mySingleton<MyNetManager>.Instance.Send(tos);
	}

	public void GetBattleRecord()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_battle_record_list_tos());
	}

	public void ChangeTarget()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_change_target_tos());
	}

	/// <summary>
	/// The defender is not a plain hero id array as in the arena. It is a list of formation
	/// entries, copied in order into formation_list.
	/// </summary>
	public void ChangeDefender(List<t_peak_arena_formation_hero_id> formations)
	{
		m_peak_arena_change_defender_tos tos = new m_peak_arena_change_defender_tos();
		tos.formation_list.AddRange(formations);
		mySingleton<MyNetManager>.Instance.Send(tos);
	}

	public void GetRanklist()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_rank_list_tos());
	}

	public void GetPlayerInfo(int playerId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_rank_player_tos { player_id = playerId });
	}

	public void GetRankAward()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_get_award_tos());
	}

	public void ChallengeTimeReset()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_challenge_time_reset_tos());
	}

	public void ChallengeTimesReset()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_peak_arena_challenge_times_reset_tos());
	}
}
