/*
 * Handles the ranked player detail reply (25009) and keeps the message for Update. On result 1,
 * Update shows the first arena_rank_player entry as a tip when the rank screen is on top. On any
 * other result the server notice is shown twice, once from setData and once from Update.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaRankPlayerDetailModel : Model
	{
		m_peak_arena_rank_player_toc message;
		
		public PeakArenaRankPlayerDetailModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			message = new m_peak_arena_rank_player_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25009, message, 2);
			
			if(message.result != 1)
			{
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
			}
		}
		
		public override bool Update ()
		{
			if(message.result == 1)
			{
                // 显示玩家tip 
                UIPeakArenaRank rank = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPeakArenaRank;
                if(rank != null)
                {
                    rank.ShowPlayerTip(message.arena_rank_player[0]);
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
