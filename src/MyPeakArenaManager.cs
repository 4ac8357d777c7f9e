/*
 * Holds the peak arena state sent by the server and derives rank rewards, reset costs, cooldown,
 * remaining challenges and defender lineups from it. SetArenaState stores the state, reloads the
 * rule values for the current VIP level, clears the dirty flag and pushes the defender formations
 * into the hero manager. Most getters first call CheckArenaDirty, which sends one info request
 * after SetDirty and then reads the state already stored. Until a state exists they return 0, null
 * or 999. SetNextFight loads the battle scene, and once it is loaded EnterBattle collects the
 * icons, effects and scene for the current round's opponent.
 */
using System;
using System.Collections.Generic;
using sydaLio;
using proto;
using System.Collections;
using Misc.Core.Signals;

public class MyPeakArenaManager : mySingleton<MyPeakArenaManager> {

    public int CHALLENGE_INTERVAL;
    public int MAX_CHALLENGE_TIMES;
    public int[] CHALLENGE_TIME_RESETCOST;
    public int[] CHALLENGE_TIMES_RESETCOST;

    private t_peak_arena_state _arenaState = null;

    public List<int> result = new List<int>();

    public bool Challenged = false;
    public int round = 0;
    public List<t_peak_arena_formation> formation_list = null;
    public readonly List<PeakArenaAwardConfig> PeakArenaAwardMap = new List<PeakArenaAwardConfig>();

    bool _arena_dirty = true;

    public List<t_peak_arena_rank_player> Ranklist {
        get;
        set;
    }

    public List<t_peak_arena_battle_record> Records {
        get;
        set;
    }

    public void Initialize() {

        GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
        if (collection != null) {
            var vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
            // A VIP config with a nonzero reset_arena_cd_times removes the cooldown; otherwise the
            // rule's challenge_cd applies. SetArenaState calls Initialize again, so a changed VIP
            // level takes effect with the next state.
            CHALLENGE_INTERVAL = vipConfig != null && vipConfig.reset_arena_cd_times != 0 ? 0 : collection.ArenaRulesList.challenge_cd;
            MAX_CHALLENGE_TIMES = collection.ArenaRulesList.challenge_times;
            CHALLENGE_TIME_RESETCOST = collection.ArenaRulesList.challenge_time_reset_cost;
            CHALLENGE_TIMES_RESETCOST = collection.ArenaRulesList.challenge_times_reset_cost;
        }
    }

    public void InitPeakArenaAwardConfig() {
        GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");

        // Bands are appended without clearing the list, so each call adds another copy of every
        // band.
        foreach (var config in collection.PeakArenaAwardList) {
            PeakArenaAwardMap.Add(config);
        }
    }

    public int GetPeakArenaAward() {
        // Returns the awards of the first band whose inclusive range holds Rank. With bands 1–10
        // and 11–50, rank 11 gets the second band. When no band matches, the result is 0.
        foreach (var band in PeakArenaAwardMap) {
            if (Rank >= band.rank_start && Rank <= band.rank_to) {
                return band.awards;
            }
        }

        return 0;
    }

    public List<t_peak_arena_target> GetTargets() {
        return _arenaState == null ? null : _arenaState.arena_targets;
    }

    public void SetArenaState(t_peak_arena_state arena_state) {
        _arenaState = arena_state;
        Initialize();
        // Marks the state just received as current, so the getters do not request it again.
        _arena_dirty = false;

        // Runs after the assignment because RefreshFormation reads _arenaState.
        RefreshFormation();
    }

    public void RefreshFormation() {
        if (_arenaState == null) {
            return;
        }
        for (int i = 0; i < _arenaState.defend_formation_list.Count; ++i) {
            // 前端的HeroId应该固定位5个
            var heroIds = new List<int>(_arenaState.defend_formation_list[i].hero_id);
            // Shorter id lists are padded with 0 up to five entries; longer lists pass through
            // unchanged.
            while (heroIds.Count < 5) {
                heroIds.Add(0);
            }
            // Formation index 0 maps to the enum member named PeakArena_Defend_1, index 1 to
            // PeakArena_Defend_2, and so on. Enum.Parse throws if no member has that name.
            mySingleton<MyHeroManager>.Instance.SetHeroFormation((BattleType)Enum.Parse(typeof(BattleType), "PeakArena_Defend_" + (i + 1)), heroIds.ToArray());
        }
    }

    public int GetTimesResetCost() {
        CheckArenaDirty();
        if (_arenaState == null) {
            return 0;
        }

        int resetTimes = _arenaState.challenge_times_reset_times;

        int configLength = this.CHALLENGE_TIMES_RESETCOST.Length;
        // The index is clamped to the last entry. With costs [10,20,50], one reset costs 20 and
        // five resets cost 50. Challenge-time resets use the same rule.
        var cost = this.CHALLENGE_TIMES_RESETCOST[resetTimes < configLength ? resetTimes : configLength - 1];

        return cost;
    }

    public int GetTimeResetCost() {
        CheckArenaDirty();
        if (_arenaState == null) {
            return 0;
        }

        int resetTimes = _arenaState.challenge_time_reset_times;

        int configLength = this.CHALLENGE_TIME_RESETCOST.Length;
        var cost = this.CHALLENGE_TIME_RESETCOST[resetTimes < configLength ? resetTimes : configLength - 1];

        return cost;

    }

    public int NextChallengeTime {
        get {
            CheckArenaDirty();
            int time = 0;
            if (_arenaState != null) {
                var vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
                // With the cooldown removed by VIP, the next challenge time equals the last
                // challenge time. Otherwise the interval is added: a last challenge at 1000 with
                // interval 600 gives 1600.
                if (vipConfig != null && vipConfig.reset_arena_cd_times != 0) {
                    time = _arenaState.last_challenge_time;
                } else {
                    time = _arenaState.last_challenge_time + this.CHALLENGE_INTERVAL;
                }
            }
            return time;
        }
    }

    public bool ChallengeAvailable {
        get {
            CheckArenaDirty();
            // Requires server time strictly after NextChallengeTime and fewer challenges used than
            // the maximum. With a maximum of 5 and times at 5, it returns false.
            return _arenaState != null && (ServerTime.Time - NextChallengeTime) > 0 && this.MAX_CHALLENGE_TIMES > _arenaState.times;
        }
    }

    public int TimesLeft {
        get {
            CheckArenaDirty();
            return _arenaState != null ? MAX_CHALLENGE_TIMES - _arenaState.times : 0;
        }
    }

    public int Rank {
        get {
            CheckArenaDirty();
            // GetPeakArenaAward compares this value against the band ranges, so without a state
            // the reward depends on whether some band covers 999.
            return _arenaState != null ? _arenaState.rank : 999;
        }
    }

    public int TotalAwards {
        get {
            CheckArenaDirty();
            return _arenaState != null ? _arenaState.score : 0;
        }
    }

    public void SetDefender(List<t_peak_arena_formation_hero_id> formations) {
        if (_arenaState == null) {
            return;
        }

        // Refills the existing list in place, so the list returned by GetDefenderList reflects the
        // change. The hero manager's formations are not updated here.
        _arenaState.defend_formation_list.Clear();

        formations.ForEach((formation) => _arenaState.defend_formation_list.Add(formation));
    }

    // 列表中为null的话时空位
    public List<IGridDataHolder>[] GetDefenderHeroes() {
        CheckArenaDirty();
        List<IGridDataHolder>[] lineups = null;
        List<IGridDataHolder> sigleList = null;
        if (_arenaState != null) {
            // Returns null rather than an empty array when no state exists.
            lineups = new List<IGridDataHolder>[_arenaState.defend_formation_list.Count];
            for (int i = 0; i < _arenaState.defend_formation_list.Count; ++i) {
                sigleList = new List<IGridDataHolder>();

                int caculateLength = _arenaState.defend_formation_list[i].hero_id.Count;
                // Every lineup gets exactly five slots. Slots past the id count, ids of 0 or less,
                // and ids the hero manager does not know all become null.
                for (int n = 0, length = 5; n < length; ++n) {
                    int hero_id = 0;
                    if (n < caculateLength && (hero_id = _arenaState.defend_formation_list[i].hero_id[n]) > 0) {
                        HeroInfo defender = mySingleton<MyHeroManager>.Instance.getHeroInfo(hero_id);
                        if (defender != null) {
                            sigleList.Add(defender);
                        } else {
                            sigleList.Add(null);
                        }
                    } else {
                        sigleList.Add(null);
                    }
                }
                lineups[i] = sigleList;
            }
        }

        return lineups;
    }

    public List<t_peak_arena_formation_hero_id> GetDefenderList() {
        return _arenaState == null ? null : _arenaState.defend_formation_list;
    }

    private void CheckArenaDirty() {
        if (_arena_dirty) {
            mySingleton<MyNetManager>.Instance.peakArenaController.GetInfo();
            // The flag is cleared as soon as the request is sent, not when the reply arrives.
            _arena_dirty = false;
        }
    }

    public void SetDirty() {
        _arena_dirty = true;
    }

    public void SetNextFight() {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading) as UILoading).LoadScene((int)MySystemManager.LevelLevel.Scene);
        // Subscribes after starting the load, so EnterBattle runs on the next level-loaded signal.
        MySystemManager.Instance.LevelLoadedSignal.Connect(EnterBattle);
    }

    private void EnterBattle(int param) {
        // Unsubscribes first, so the handler runs once per SetNextFight and later scene loads do
        // not re-enter it.
        MySystemManager.Instance.LevelLoadedSignal.Disconnect(EnterBattle);

        mySingleton<MyBattleManager>.Instance.battleType = BattleType.PeakArena;
        // round indexes formation_list directly and must be a valid index.
        mySingleton<MyBattleManager>.Instance.ArenaList = formation_list[round].hero_list;
        ArrayList heroIconList = new ArrayList();
        ArrayList effectIDs = new ArrayList();
        ArrayList sceneList = new ArrayList();
        BattleType type;
        // Round 1 uses attack formation 2; any other round, for example 2, uses attack formation
        // 3.
        if (round == 1) {
            type = BattleType.PeakArena_Attack_2;
        } else {
            type = BattleType.PeakArena_Attack_3;
        }
        int[] heroIds = mySingleton<MyHeroManager>.Instance.GetFormation(type);
        for (int i = 0; i < heroIds.Length; ++i) {
            // Slots with id 0 are empty and are skipped.
            if (heroIds[i] > 0) {
                HeroInfo info = mySingleton<MyHeroManager>.Instance.getHeroInfo(heroIds[i]);
                heroIconList.Add(info.heroConfig.icon);
                string effects = info.heroConfig.effect_id;
                // effect_id holds comma-separated ids or the literal "null". Ids of 0 are dropped,
                // and int.Parse throws on a piece that is not numeric. Attacker effects are added
                // without a duplicate check.
                if (effects != "null") {
                    string[] ids = effects.Split(",".ToCharArray());
                    for (int j = 0; j < ids.Length; ++j) {
                        int eid = int.Parse(ids[j]);
                        if (eid != 0) {
                            effectIDs.Add(eid);
                        }
                    }
                }
            }
        }
        mySingleton<MyBattleManager>.Instance.DungeonId = 888888;
        List<p_hero> defender = formation_list[round].hero_list;
        DungeonInfo battleInfo = mySingleton<MyBattleManager>.Instance.GetCurrentDungeon();
        // Only the scene of the first stage of the current dungeon is collected.
        BattleStage stageInfo = mySingleton<MyDungeonManager>.Instance.GetBattleStage(battleInfo.stages[0]);
        sceneList.Add(stageInfo.scene);

        for (int i = 0; i < defender.Count; ++i) {
            int tid = defender[i].hero_tid;
            HeroConfig config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(tid);
            // Defender icons and effects are added only if they have not been collected already.
            if (!heroIconList.Contains(config.icon)) {
                heroIconList.Add(config.icon);
            }

            string effects = config.effect_id;
            if (effects != "null") {
                string[] ids = effects.Split(",".ToCharArray());
                for (int j = 0; j < ids.Length; ++j) {
                    int eid = int.Parse(ids[j]);
                    if (!effectIDs.Contains(eid) && eid != 0) {
                        effectIDs.Add(eid);
                    }
                }
            }

        }
        mySingleton<MyBattleManager>.Instance.EnterBattleScene(heroIconList, effectIDs, sceneList);
    }

}

[Serializable]
public class PeakArenaAwardConfig {
    public int rank_start;
    public int rank_to;
    public int awards;
}

public class PeakArenaAwardConfigList {
    public List<PeakArenaAwardConfig> rules;
}
