/*
 * Turns arena server responses into client state and UI changes. Each model decodes one protobuf
 * response into a field in setData(MemoryStream) and pushes lasting data, such as arena state,
 * defender ids or player changes, into the manager singletons there. It leaves UI work, battle
 * entry and error notices to Update, which reads that field, so setData must run first on the same
 * instance. Several handlers only queue an ArenaUpdateModel, which redraws the arena screen when a
 * UIArena is the top UI. A result of 1 counts as success; any other code is shown as server notice
 * text, and every Update here returns false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using proto;
using ProtoBuf;

namespace model
{
    /// <summary>
    /// 竞技场数据变化
    /// </summary>
    public class ArenaUpdateModel : Model
    {
        public ArenaUpdateModel()
            : base()
        {
        }

        /// <summary>
        /// Needs no message: it only asks the arena screen to redraw from manager state. It does so
        /// only when the UI controller and its current layer both exist and the topmost UI of that
        /// layer is a UIArena; any other top UI, including an arena screen lying under another
        /// panel, gets no refresh.
        /// </summary>
        public override bool Update()
        {
            if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
                UIArena tUIArena = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIArena;
                if (tUIArena != null)
                {
                    tUIArena.UpdateArenaState();
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 竞技场信息
    /// </summary>
    public class ArenaInfoModel : Model
    {
        /// <summary>
        /// Holds the last state passed to setData(t_arena_state), after it has been forwarded to
        /// the arena and hero managers.
        /// </summary>
        proto.t_arena_state _state;

        public ArenaInfoModel()
            : base()
        {
        }

        /// <summary>
        /// Only the first arena_state entry is applied; an empty list leaves arena and formation
        /// state untouched, while Update still asks the arena screen to redraw.
        /// </summary>
        public override void setData(MemoryStream stream)
        {
            m_arena_info_toc message = new m_arena_info_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19001, message, 2);
            if (message.arena_state.Count > 0)
            {
                setData(message.arena_state[0]);
            }
        }

        /// <summary>
        /// Public so a caller that already holds a decoded t_arena_state can apply it without a
        /// stream. It copies defend_hero_ids into an array and stores it as the ArenaDefend
        /// formation, so the hero manager's defender team is replaced by each state applied here.
        /// </summary>
        public void setData(proto.t_arena_state state)
        {
            _state = state;
            mySingleton<MyArenaManager>.Instance.SetArenaState(_state);
            // 阵容
            mySingleton<MyHeroManager>.Instance.SetHeroFormation(BattleType.ArenaDefend, _state.defend_hero_ids.ToArray());
        }

        /// <summary>
        /// Same refresh rule as ArenaUpdateModel: only a UIArena on top of the current layer is
        /// redrawn.
        /// </summary>
        public override bool Update()
        {
            if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
                UIArena tUIArena = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIArena;
                if (tUIArena != null)
                {
                    tUIArena.UpdateArenaState();
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 竞技场挑战
    /// </summary>
    public class ArenaChallengeModel : Model
    {
        /// <summary>
        /// Response kept between setData and Update; Update dereferences it, so it is null until
        /// setData has run.
        /// </summary>
        private m_arena_challenge_toc message;

        public ArenaChallengeModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_challenge_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19002, message, 2);
            // C# binds + and * tighter than ^, so this is (seed + id) ^ (timestamp + id * 2). With
            // seed 5, player id 3 and timestamp 10 it gives 8 ^ 16 = 24. The arena info request on
            // the next line is made for every response, whatever its result.
            mySingleton<MyBattleManager>.Instance.ArenaNum = message.seed + mySingleton<PlayerInfo>.Instance.id ^ message.timestamp + mySingleton<PlayerInfo>.Instance.id * 2;
            mySingleton<MyNetManager>.Instance.arenaController.GetArenaInfo();
        }

        public override bool Update()
        {
            // On success the client starts the arena battle itself: the battle manager gets the
            // battle type, the opponent heroes and the seed, and the same seed goes to MyRandom
            // before any asset lists are built.
            if (message.result == 1)
            {
                // Assigned first because the GetFormation call below reads the formation for the
                // current battle type, which is therefore ArenaChallenge.
                mySingleton<MyBattleManager>.Instance.battleType = BattleType.ArenaChallenge;

                mySingleton<MyBattleManager>.Instance.ArenaList = message.heros;
                mySingleton<MyBattleManager>.Instance.RandomSeed = message.seed;
                MyRandom.SetSeed(message.seed);

                // These three lists are what EnterBattleScene receives: hero icons, non-zero
                // hit-effect ids, and the stage scene.
                ArrayList mSceneChar = new ArrayList();
                ArrayList mEquipChar = new ArrayList();

                ArrayList mScene = new ArrayList();

                //获取角色受击特效
                int[] formation = mySingleton<MyHeroManager>.Instance.GetFormation(mySingleton<MyBattleManager>.Instance.battleType);
                for (int j = 0; j < formation.Length; j++)
                {
                    // Formation slots holding 0 or less are skipped; only positive ids are looked
                    // up as heroes.
                    if (formation[j] > 0)
                    {
                        HeroInfo hero = mySingleton<MyHeroManager>.Instance.getHeroInfo(formation[j]);
                        mSceneChar.Add(hero.heroConfig.icon);

                        string hit_effect = hero.heroConfig.effect_id;
                        // The literal text "null" means the hero has no hit effects. Otherwise it
                        // is a comma-separated id list, so "101,0,102" adds 101 and 102 and drops
                        // the 0. int.Parse throws on any entry that is not a number, including an
                        // empty one left by a trailing comma. Own-team ids are added here without
                        // a duplicate check.
                        if (hit_effect != "null")
                        {
                            string[] effects = hit_effect.Split(',');
                            for (int x = 0; x < effects.Length; x++)
                            {
                                int eid = int.Parse(effects[x]);
                                if (eid != 0) mEquipChar.Add(eid);
                            }

                        }
                    }
                }

                // The fixed dungeon id is assigned right before GetCurrentDungeon is queried; the
                // scene is then taken from stages[0], so that dungeon's stage list must not be
                // empty.
                mySingleton<MyBattleManager>.Instance.DungeonId = 888888;
                List<proto.p_hero> mBoss = message.heros;
                DungeonInfo mDungeon = mySingleton<MyBattleManager>.Instance.GetCurrentDungeon();
                BattleStage stage = mySingleton<MyDungeonManager>.Instance.GetBattleStage(mDungeon.stages[0]);

                mScene.Add(stage.scene);

                // Opponent heroes are looked up by template id, and their icons and effect ids are
                // added only when not already present. A hero or effect shared with the player's
                // team therefore appears once in the lists.
                for (int j = 0; j < mBoss.Count; j++)
                {
                    int hero_id = mBoss[j].hero_tid;
                    HeroConfig tHero = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero_id);
                    if (!mSceneChar.Contains(tHero.icon)) mSceneChar.Add(tHero.icon);
                    string hit_effect = tHero.effect_id;
                    if (hit_effect != "null")
                    {
                        string[] effects = hit_effect.Split(',');
                        for (int x = 0; x < effects.Length; x++)
                        {
                            int eid = int.Parse(effects[x]);
                            if (!mEquipChar.Contains(eid) && eid != 0) mEquipChar.Add(eid);
                        }
                    }
                }

                mySingleton<MyBattleManager>.Instance.EnterBattleScene(mSceneChar, mEquipChar, mScene);
            }
            else
            {
                // Any result other than 1 maps to localized server text, and no battle state is
                // touched.
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场挑战结果
    /// </summary>
    public class ArenaChallengeResultModel : Model
    {
        private m_arena_challenge_result_toc message;

        public ArenaChallengeResultModel()
            : base()
        {
        }

        /// <summary>
        /// If the server sent an arena state, it is applied as soon as the response is decoded,
        /// even when result is not 1.
        /// </summary>
        public override void setData(MemoryStream stream)
        {
            message = new m_arena_challenge_result_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19003, message, 2);

            if (message.arena_state.Count > 0)
            {
                mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state[0]);
            }
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                // A battle_result of 1 opens the victory panel with the ArenaChallenge formation's
                // heroes and a drop count built from the player level and two zeros. Any other
                // value opens the failure panel.
                if (message.battle_result == 1)
                {
                    UIBattleSucc tUIBattleSucc = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleSucc, 0) as UIBattleSucc;
                    tUIBattleSucc.SetHeroes(mySingleton<MyHeroManager>.Instance.GetFormation(BattleType.ArenaChallenge));
                    tUIBattleSucc.SetDropCount(mySingleton<PlayerInfo>.Instance.level, 0, 0);
                }
                else
                {
                    mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleFailed, 0);
                }
            }
            else
            {
                // A failed request shows only the server notice; neither result panel is opened.
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场重置CD时间
    /// </summary>
    public class ArenaChallengeTimeResetModel : Model
    {
        private m_arena_challenge_time_reset_toc message;

        public ArenaChallengeTimeResetModel()
            : base()
        {
        }

        /// <summary>
        /// The arena state and player change are applied whether or not result is 1.
        /// ArenaChallengeTimesResetModel, by contrast, applies them only on success.
        /// </summary>
        public override void setData(MemoryStream stream)
        {
            message = new m_arena_challenge_time_reset_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19004, message, 2);

            if (message.arena_state.Count > 0)
            {
                mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state[0]);
            }
            if (message.player_change.Count > 0)
            {
                // The player change is logged under a label, then loaded into a new
                // GetPlayerInfoModel through its direct setData overload. That model is queued on
                // MyModelManager instead of being run here.
                DC_MONEY_TYPE.DCStatLost("竞技场重置CD", message.player_change[0]);
                GetPlayerInfoModel tGetPlayerInfoModel = new GetPlayerInfoModel();
                tGetPlayerInfoModel.setData(message.player_change[0]);
                mySingleton<MyModelManager>.Instance.AddModel(tGetPlayerInfoModel, false);
            }
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                // The screen refresh is deferred by queuing an ArenaUpdateModel instead of
                // touching the UI from this handler.
                mySingleton<MyModelManager>.Instance.AddModel(new ArenaUpdateModel(), false);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场重置次数
    /// </summary>
    public class ArenaChallengeTimesResetModel : Model
    {
        private m_arena_challenge_times_reset_toc message;

        public ArenaChallengeTimesResetModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_challenge_times_reset_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19005, message, 2);

            // Nothing is applied on failure, so a rejected purchase leaves arena and player data
            // as they were.
            if (message.result == 1)
            {
                if (message.arena_state.Count > 0)
                {
                    mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state[0]);
                }
                if (message.player_change.Count > 0)
                {
                    DC_MONEY_TYPE.DCStatLost("竞技场购买次数", message.player_change[0]);
                    GetPlayerInfoModel tGetPlayerInfoModel = new GetPlayerInfoModel();
                    tGetPlayerInfoModel.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(tGetPlayerInfoModel, false);
                }
            }
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                // On success the arena screen refresh is queued, as for the CD reset.
                mySingleton<MyModelManager>.Instance.AddModel(new ArenaUpdateModel(), false);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场战报列表
    /// </summary>
    public class ArenaBattleRecordListModel : Model
    {
        private m_arena_battle_record_list_toc message;

        public ArenaBattleRecordListModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_battle_record_list_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19006, message, 2);
        }

        /// <summary>
        /// Records reach the record screen only if a UIArenaRecord is the top UI of the current
        /// layer; otherwise the list is dropped.
        /// </summary>
        public override bool Update()
        {
            if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
                UIArenaRecord tUIArenaRecord = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIArenaRecord;
                if (tUIArenaRecord != null)
                {
                    tUIArenaRecord.SetRecord(message.battle_records);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场战报
    /// </summary>
    public class ArenaBattleRecordModel : Model
    {
        private m_arena_battle_record_toc message;

        public ArenaBattleRecordModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_battle_record_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19007, message, 2);
        }

        public override bool Update()
        {
            // A success with an empty battle_record list does nothing and shows no notice.
            if (message.result == 1)
            {
                if (message.battle_record.Count > 0)
                {
                    // Replay setup mirrors a live challenge, but the seed, event timeline and
                    // skill list all come from the stored record.
                    mySingleton<MyBattleManager>.Instance.battleType = BattleType.ArenaRecord;
                    p_battle_record data = message.battle_record[0];
                    mySingleton<MyBattleManager>.Instance.RandomSeed = data.seed;
                    MyRandom.SetSeed(data.seed);
                    mySingleton<MyBattleManager>.Instance.SetRecordTimer(data.event_list);
                    mySingleton<MyBattleManager>.Instance.SetRecordInfos(data.skill_list);

                    // Attackers go to ArenaRecordList and defenders to ArenaList, the same list
                    // that ArenaChallengeModel fills with opponents.
                    mySingleton<MyBattleManager>.Instance.ArenaRecordList = data.attacker_heros;
                    mySingleton<MyBattleManager>.Instance.ArenaList = data.defender_heros;

                    // AttOrDef is 1 when the local player is the record's attacker, and 2 for
                    // every other case, including records where the player defended.
                    if (mySingleton<PlayerInfo>.Instance.id == data.attacker_id)
                    {
                        mySingleton<MyBattleManager>.Instance.AttOrDef = 1;
                    }
                    else
                    {
                        mySingleton<MyBattleManager>.Instance.AttOrDef = 2;
                    }
                    ArrayList mSceneChar = new ArrayList();
                    ArrayList mEquipChar = new ArrayList();

                    ArrayList mScene = new ArrayList();

                    //获取角色受击特效
                    List<proto.p_hero> mHeros = mySingleton<MyBattleManager>.Instance.ArenaRecordList;
                    // Attacker icons and effect ids are collected first without de-duplication;
                    // the defender entries below are added only when not already present.
                    for (int i = 0; i < mHeros.Count; i++)
                    {
                        int hero_id = mHeros[i].hero_tid;
                        HeroConfig tHero = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero_id);
                        mSceneChar.Add(tHero.icon);

                        string hit_effect = tHero.effect_id;
                        if (hit_effect != "null")
                        {
                            string[] effects = hit_effect.Split(',');
                            for (int x = 0; x < effects.Length; x++)
                            {
                                int eid = int.Parse(effects[x]);
                                if (eid != 0) mEquipChar.Add(eid);
                            }
                        }
                    }

                    // Uses the same fixed dungeon and first-stage scene as a live challenge.
                    mySingleton<MyBattleManager>.Instance.DungeonId = 888888;
                    List<proto.p_hero> mBoss = mySingleton<MyBattleManager>.Instance.ArenaList;
                    DungeonInfo mDungeon = mySingleton<MyBattleManager>.Instance.GetCurrentDungeon();
                    BattleStage stage = mySingleton<MyDungeonManager>.Instance.GetBattleStage(mDungeon.stages[0]);

                    mScene.Add(stage.scene);
                    for (int j = 0; j < mBoss.Count; j++)
                    {
                        int hero_id = mBoss[j].hero_tid;
                        HeroConfig tHero = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero_id);
                        if (!mSceneChar.Contains(tHero.icon)) mSceneChar.Add(tHero.icon);
                        string hit_effect = tHero.effect_id;
                        if (hit_effect != "null")
                        {
                            string[] effects = hit_effect.Split(',');
                            for (int x = 0; x < effects.Length; x++)
                            {
                                int eid = int.Parse(effects[x]);
                                if (!mEquipChar.Contains(eid) && eid != 0) mEquipChar.Add(eid);
                            }
                        }
                    }

                    mySingleton<MyBattleManager>.Instance.EnterBattleScene(mSceneChar, mEquipChar, mScene);
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场换目标
    /// </summary>
    public class ArenaChangeTargetModel : Model
    {
        private m_arena_change_target_toc message;

        public ArenaChangeTargetModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_change_target_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19008, message, 2);

            // On success the first arena_state entry is applied, before Update asks the arena
            // screen to rebuild its target list.
            if (message.result == 1)
            {
                mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state[0]);
            }
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
                {
                    UIArena tUIArena = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIArena;
                    if (tUIArena != null)
                    {
                        // Only a UIArena on top of the current layer gets the new targets; the
                        // call passes true.
                        tUIArena.SetChallengeTargets(true);
                    }
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场战斗记录更新
    /// </summary>
    public class ArenaBattleRecordUpdateModel : Model
    {
        private m_arena_battle_record_update_toc message;

        public ArenaBattleRecordUpdateModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_battle_record_update_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19009, message, 2);
            // The decoded record is not applied here: the arena manager is only marked dirty, and
            // Update then queues the usual arena screen refresh.
            mySingleton<MyArenaManager>.Instance.SetDirty();
        }

        public override bool Update()
        {
            mySingleton<MyModelManager>.Instance.AddModel(new ArenaUpdateModel(), false);
            return false;
        }
    }

    /// <summary>
    /// 竞技场变更防守队伍
    /// </summary>
    public class ArenaChangeDefenderModel : Model
    {
        private m_arena_change_defender_toc message;

        public ArenaChangeDefenderModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_change_defender_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19010, message, 2);

            // hero_ids goes to the arena manager as the defender team before result is checked. It
            // is therefore applied even when Update then shows an error notice.
            mySingleton<MyArenaManager>.Instance.SetDefender(message.hero_ids);
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                mySingleton<MyModelManager>.Instance.AddModel(new ArenaUpdateModel(), false);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }

    /// <summary>
    ///  竞技场排名列表
    /// </summary>
    public class ArenaRankListModel : Model
    {
        private m_arena_rank_list_toc message;

        public ArenaRankListModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_rank_list_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19011, message, 2);
        }

        public override bool Update()
        {
            if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
                UIArenaRank tUIArenaRank = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIArenaRank;
                if (tUIArenaRank != null)
                {
                    // rank_players reaches the rank screen only when a UIArenaRank is the top UI.
                    tUIArenaRank.SetRank(message.rank_players);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 竞技场排名玩家
    /// </summary>
    public class ArenaRankPlayerModel : Model
    {
        private m_arena_rank_player_toc message;

        public ArenaRankPlayerModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_arena_rank_player_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(19012, message, 2);
        }

        public override bool Update()
        {
            if (message.result == 1)
            {
                if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
                {
                    UIBase mUIBase = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop();
                    // Dispatches on the top UI's name: the arena rank screen and the general rank
                    // info screen each show a tip for the first arena_rank_player entry. Any other
                    // top UI ignores the response.
                    switch (mUIBase.Name)
                    {
                        case UIConfig.ui_ArenaRank:
                            UIArenaRank mUIArenaRank = mUIBase as UIArenaRank;
                            mUIArenaRank.ShowPlayerTip(message.arena_rank_player[0]);
                            break;
                        case UIConfig.ui_RankInfo:
                            UIRankInfo mUIRankInfo = mUIBase as UIRankInfo;
                            mUIRankInfo.ShowPlayerTip(message.arena_rank_player[0]);
                            break;
                    }
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }
    }
}
