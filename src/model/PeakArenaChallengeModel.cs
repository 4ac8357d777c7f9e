/*
 * Handles the peak-arena challenge reply (25002) and starts the battle. setData keeps the message
 * and derives ArenaNum from the seed, the timestamp and the player id. On result 1, Update stores
 * the opponent formation, sets the battle type and seed, and resets the round and the results. It
 * then gathers icons and effect ids from the player's attack-1 formation and the first opponent
 * formation, plus the scene of the dungeon's first stage. EnterBattleScene receives these three
 * lists. Any other result shows a server notice.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using proto;

namespace model
{
	public class PeakArenaChallengeModel : Model
	{
		m_peak_arena_challenge_toc message;
		
		public PeakArenaChallengeModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			message = new m_peak_arena_challenge_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25002, message, 2);
			
			// + and * bind tighter than ^, so this computes (seed + id) ^ (timestamp + id * 2).
			// Example: seed 5, timestamp 3 and id 1 give 6 ^ 5 = 3.
			mySingleton<MyBattleManager>.Instance.ArenaNum = message.seed + mySingleton<PlayerInfo>.Instance.id ^
				message.timestamp + mySingleton<PlayerInfo>.Instance.id * 2;
		}
		
		public override bool Update ()
		{
			if(message.result == 1)
			{		
				mySingleton<MyBattleManager>.Instance.battleType = BattleType.PeakArena;
				
				// 设置挑战数据，进入战斗场景 
				mySingleton<MyPeakArenaManager>.Instance.formation_list = message.formation_list;
				
				// Only formation_list[0] is used, both here and as the opponent list below.
				mySingleton<MyBattleManager>.Instance.ArenaList = message.formation_list[0].hero_list;
				mySingleton<MyBattleManager>.Instance.RandomSeed = message.seed;
				MyRandom.SetSeed(message.seed);
				
                ArrayList bundleList = new ArrayList();
                ArrayList effects = new ArrayList();
                ArrayList scene = new ArrayList();
				
				mySingleton<MyPeakArenaManager>.Instance.round = 0;
				mySingleton<MyPeakArenaManager>.Instance.result.Clear();
      
                int[] hero_list = mySingleton<MyHeroManager>.Instance.GetFormation(BattleType.PeakArena_Attack_1);
                for(int i = 0; i < hero_list.Length; i++)
                {
                    // Slots holding zero or less are empty and are skipped.
                    if(hero_list[i] > 0)
                    {
                        HeroInfo hero = mySingleton<MyHeroManager>.Instance.getHeroInfo(hero_list[i]);
                        bundleList.Add(hero.heroConfig.icon);
                        string effect = hero.heroConfig.effect_id; 
                        // The literal text "null" means no effects. Otherwise effect_id is a comma
                        // list: "12,0,7" adds 12 and 7, because zero ids are dropped.
                        if(effect != "null")
                        {
                            string[] ids = effect.Split(",".ToCharArray());
	                        for(int j = 0; j < ids.Length; j++)
	                        {
		                        int effectId = int.Parse(ids[j]);
                                // Unlike the opponent loop, this adds the player's own icons and
                                // effect ids without checking for duplicates.
                                if(effectId != 0)
                                {
	                                effects.Add(effectId);
                                }
	                        }
                        }
                    }
                }				
				
                mySingleton<MyBattleManager>.Instance.DungeonId = 888888;
			    
			    List<proto.p_hero> opponents = message.formation_list[0].hero_list;				
				
				DungeonInfo dungeon = mySingleton<MyBattleManager>.Instance.GetCurrentDungeon();
                BattleStage battle_stage = mySingleton<MyDungeonManager>.Instance.GetBattleStage(dungeon.stages[0]);
                scene.Add(battle_stage.scene);
				
                for(int i = 0; i < opponents.Count; i++)
				{						
					int hero_id = opponents[i].hero_tid;
			
			        HeroConfig heroConfig = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero_id);
			        // Icons and effect ids already collected from the player's own team are not
			        // added again.
			        if(!bundleList.Contains(heroConfig.icon))
			        {
				        bundleList.Add(heroConfig.icon);
			        }
			
			        string effect = heroConfig.effect_id; 
			        if(effect != "null")
			        {
				        string[] ids = effect.Split(",".ToCharArray());
				        for(int j = 0; j < ids.Length; j++)
				        {
					        int effectId = int.Parse(ids[j]);
					        if(!effects.Contains(effectId) && effectId != 0)
					        {
						        effects.Add(effectId);
					        }
				        }
			        }		
                }
				
				// 进入战斗场景 
				mySingleton<MyBattleManager>.Instance.EnterBattleScene(bundleList, effects, scene);				
			}
			else
			{ 
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
			}		
			return false;
		}
	}
}
