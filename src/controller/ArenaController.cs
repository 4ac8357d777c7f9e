using proto;

public class ArenaController
{
	public void GetArenaInfo()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_arena_info_tos());
	}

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
}
