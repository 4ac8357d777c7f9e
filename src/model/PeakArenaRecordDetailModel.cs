/*
 * Deserializes the battle record detail reply (25005) and keeps it in a field. setData only shows
 * the server notice on a non-1 result, and Update does nothing.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaRecordDetailModel : Model
	{
		m_peak_arena_battle_record_toc message;
		
		public PeakArenaRecordDetailModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			message = new m_peak_arena_battle_record_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25005, message, 2);
		
		    if(message.result != 1)
		    {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return;
			}
		}
		
		public override bool Update ()
		{			
			return false;
		}
	}
}
