/*
 * Handles the rank list reply (25008). setData stores rank_players on the arena manager and keeps
 * the message. Update passes the same list to the rank screen when that screen is the top UI.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaRanklistModel : Model
	{
		m_peak_arena_rank_list_toc message;
		
		public PeakArenaRanklistModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			message = new m_peak_arena_rank_list_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25008, message, 2);
			
			// 设置排行榜数据 
			mySingleton<MyPeakArenaManager>.Instance.Ranklist = message.rank_players;
		}
		
		public override bool Update ()
		{
			// 刷新排行榜 
			UIPeakArenaRank rank = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPeakArenaRank;
			if(rank != null)
			{
				rank.SetRank(message.rank_players);
			}
			return false;
		}
	}
}
