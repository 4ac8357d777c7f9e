/*
 * Handles the challenge times reset reply (25012). setData stores the first arena_state entry if
 * there is one, and queues a player-info model for the first player_change entry if there is one.
 * Both updates apply whatever the result. A non-1 result also shows the server notice. Update then
 * queues a PeakArenaUpdateModel so the arena screens redraw.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaTimesResetModel : Model
	{
		public PeakArenaTimesResetModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_challenge_times_reset_toc message = new m_peak_arena_challenge_times_reset_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25012, message, 2);
		
		    // 设置竞技状态数据 
			if(message.arena_state.Count > 0)
			{
				mySingleton<MyPeakArenaManager>.Instance.SetArenaState(message.arena_state[0]);
			}	
			
			// 更新玩家信息 
			if(message.player_change.Count > 0)
			{
				GetPlayerInfoModel playerModel = new GetPlayerInfoModel();
				playerModel.setData(message.player_change[0]);
				mySingleton<MyModelManager>.Instance.AddModel(playerModel);
			}
		
		    if(message.result != 1)
		    {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
		    }
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new PeakArenaUpdateModel());
			return false;
		}
	}
}
