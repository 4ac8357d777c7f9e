/*
 * Handles the battle record list reply (25004). setData stores the list on the arena manager and
 * keeps the message. Update passes the same list to the record screen when that screen is the top
 * UI.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaBattleRecordListModel : Model
	{
		m_peak_arena_battle_record_list_toc message;
		
		public PeakArenaBattleRecordListModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			message = new m_peak_arena_battle_record_list_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25004, message, 2);
			
			// 设置战报列表数据 
			mySingleton<MyPeakArenaManager>.Instance.Records = message.battle_record_list;
		}
		
		public override bool Update ()
		{
			// 刷新战报列表 
			UIPeakArenaRecord record = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPeakArenaRecord;
			if(record != null)
			{
				record.SetRecord(message.battle_record_list);
			}		
			return false;
		}
	}
}
