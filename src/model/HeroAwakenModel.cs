/*
 * Handles the server reply to a hero stage upgrade (protocol 12011). setData deserializes the
 * reply and keeps its result code. On success (result 1) it applies goods count changes, updates
 * the first changed hero through the hero manager, and queues a player-info model for a player
 * change. Update runs after setData: on failure it shows the server notice; otherwise it plays the
 * upgrade effect on the heroes screen and refreshes the top UI's hero and goods modules.
 */
using System.IO;
using proto;

namespace model
{
	public class HeroAwakenModel : Model
	{
		/// <summary>
		/// heroData of the changed hero, read before UpdateHero is called; passed with
		/// current_hero_info to the upgrade effect.
		/// </summary>
		proto.p_hero last_hero_info;
		proto.p_hero current_hero_info;
	
		HeroInfo heroInfo;
		/// <summary>
		/// Server result code: 1 is success, and any other value is shown as a server notice in
		/// Update.
		/// </summary>
		int result;
		GetPlayerInfoModel playerModel;
		
		public HeroAwakenModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{
			UnityEngine.Debug.Log("HeroQuality Heroinfo model ");
			m_hero_upgrade_stage_toc message = new m_hero_upgrade_stage_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(12011, message, 2);
			
			result = message.result;
			if(message.result == 1)
			{
				foreach(p_goods_list change in message.goods_change)
				{
					MyGoodsManager.Instance.ChangeGoodsNumber(change.goods_id,change.num);
				}
				
				// Only the first hero_change entry is applied; an empty list leaves heroInfo and
				// both snapshots unset.
				if(message.hero_change.Count > 0)
				{
					heroInfo = mySingleton<MyHeroManager>.Instance.getHeroInfo(message.hero_change[0].id);
					last_hero_info = heroInfo.heroData;
					// Through the hero manager, so that a skill it opens queues its popup.
					mySingleton<MyHeroManager>.Instance.UpdateHero(message.hero_change[0]);
					current_hero_info = heroInfo.heroData;
					heroInfo.SetHeroDirty();
					heroInfo.SetEquipDirty();
				}
				// Only the first player_change entry is used, and its model is queued rather than
				// run here.
				if (message.player_change.Count > 0) {
					DC_MONEY_TYPE.DCStatLost("英雄升星", message.player_change[0]);
                    playerModel = new GetPlayerInfoModel();
                    playerModel.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(playerModel);
                }
			}
		}
		
		public override bool Update ()
		{
			if(result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
				return false;
			}
			
			UIBase ui_now = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop();
			if(ui_now.Name == UIConfig.ui_Heroes)
			{
				(ui_now as UIHeroes).ShowUpgradeEffect(heroInfo,last_hero_info,current_hero_info);
			}
			 
            UIBase top = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop();
			// Modules refresh only when the top UI is shown, and the as-casts skip a UI that
			// implements neither interface.
			if( top.IsShow )
			{
				if( (top as IHeroModule) != null )
				{
					(top as IHeroModule).UpdateHeroModule();
				}
				
				if( (top as IGoodsModule) != null )
				{
					(top as IGoodsModule).UpdateGoodsModule();
				}
			}
					
			return false;
		}
	}
}
