/*
 * Handles the target change reply (25006). On result 1 with a non-empty arena_state, the first
 * state replaces the arena manager's state; any non-1 result shows the server notice. Update
 * queues a PeakArenaUpdateModel whatever the result.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaChangeTargetModel : Model
	{
		public PeakArenaChangeTargetModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_change_target_toc message = new m_peak_arena_change_target_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25006, message, 2);
		
            if(message.result == 1 && message.arena_state.Count > 0)
			{
			    mySingleton<MyPeakArenaManager>.Instance.SetArenaState(message.arena_state[0]);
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
