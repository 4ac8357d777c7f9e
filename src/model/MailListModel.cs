/*
 * setData replaces the mail manager's list with the full list from reply 16001. Update then queues
 * a MailClickUpdateModel so that an open mailbox redraws.
 */
using proto;
using System.IO;

namespace model
{
	public class MailListModel : Model
	{
		public MailListModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{
			m_mail_list_toc message = new m_mail_list_toc();
			
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(16001, message, 2);
			
			mySingleton<MyMailManager>.Instance.InitMailList(message.mail_list);
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new MailClickUpdateModel());
			return false;
		}
	}
}
