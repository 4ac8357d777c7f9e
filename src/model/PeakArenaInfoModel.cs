/*
 * Handles the arena info reply (25001). setData stores the first arena_state entry on the arena
 * manager and leaves the state unchanged when the list is empty. Update then queues a
 * PeakArenaUpdateModel so the arena screens redraw.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaInfoModel : Model
	{
		public PeakArenaInfoModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_info_toc message = new m_peak_arena_info_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25001, message, 2);
		
		    // 设置竞技状态数据 
			if(message.arena_state.Count > 0)
			{
				mySingleton<MyPeakArenaManager>.Instance.SetArenaState(message.arena_state[0]);
			}		
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new PeakArenaUpdateModel());
			return false;
		}
	}
}
