/*
 * Handles the award claim reply (25010). setData queues a player-info model from the first
 * player_change entry whenever one exists, even when the result is not 1. On failure it also shows
 * the server notice. Update then requests fresh arena info from the server through the peak-arena
 * controller.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaGetAwardModel : Model
	{
		public PeakArenaGetAwardModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_get_award_toc message = new m_peak_arena_get_award_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25010, message, 2);
			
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
			mySingleton<MyNetManager>.Instance.peakArenaController.GetInfo();
			return false;
		}
	}
}
