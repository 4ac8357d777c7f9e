/*
 * Keeps the player's arena state from the server and answers availability, attempts left, rank and
 * targets from it. Reading any of these while the state is marked dirty first asks the arena
 * controller to fetch fresh info and clears the flag, so one request goes out until SetDirty is
 * called again.
 */
using System.Collections.Generic;
using proto;

public class MyArenaManager : mySingleton<MyArenaManager>
{
	public bool Challenged = false;
	public int CHALLENGE_INTERVAL;
	public int MAX_CHALLENGE_TIMES;

	t_arena_state _arenaState = null;
	bool _arena_dirty = true;

	public void SetArenaState(t_arena_state state)
	{
		var rules = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").ArenaRulesList;
		CHALLENGE_INTERVAL = rules.challenge_cd;
		MAX_CHALLENGE_TIMES = rules.challenge_times;
		_arenaState = state;
		_arena_dirty = false;
	}

	public void SetDefender(List<int> heroIds)
	{
		if (_arenaState == null)
			return;
		_arenaState.defend_hero_ids.Clear();
		_arenaState.defend_hero_ids.AddRange(heroIds);
	}

	public void SetDirty()
	{
		_arena_dirty = true;
	}

	void CheckArenaDirty()
	{
		if (_arena_dirty)
		{
			mySingleton<MyNetManager>.Instance.arenaController.GetArenaInfo();
			_arena_dirty = false;
		}
	}

	public bool ChallengeAvailable
	{
		get
		{
			CheckArenaDirty();
			// True once the cooldown has fully passed and attempts remain, e.g. last challenge at
			// 1000 with cd 600 gives true from time 1601.
			return _arenaState != null && ServerTime.Time - (_arenaState.last_challenge_time + CHALLENGE_INTERVAL) > 0 && MAX_CHALLENGE_TIMES > _arenaState.times;
		}
	}

	public int TimesLeft
	{
		get
		{
			CheckArenaDirty();
			return _arenaState != null ? MAX_CHALLENGE_TIMES - _arenaState.times : 0;
		}
	}

	public int Rank
	{
		get
		{
			CheckArenaDirty();
			// Returns 999 until a state arrives.
			return _arenaState != null ? _arenaState.rank : 999;
		}
	}

	public List<t_arena_target> ArenaTargets
	{
		get
		{
			CheckArenaDirty();
			return _arenaState != null ? _arenaState.arena_targets : new List<t_arena_target>();
		}
	}
}
