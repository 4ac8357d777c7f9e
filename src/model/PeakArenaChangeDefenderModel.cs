/*
 * Handles the defender change reply (25007). On result 1 the arena manager receives the new
 * formation list; any other result shows the server notice. Update queues a PeakArenaUpdateModel
 * in either case, so the arena screens redraw.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaChangeDefenderModel : Model
	{
		public PeakArenaChangeDefenderModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_change_defender_toc message = new m_peak_arena_change_defender_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25007, message, 2);
		
		    if(message.result == 1)
		    {
			    mySingleton<MyPeakArenaManager>.Instance.SetDefender(message.formation_list);	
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
