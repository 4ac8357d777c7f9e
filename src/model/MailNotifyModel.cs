/*
 * setData adds the one new mail from notice 16004 to the mail manager. Update then queues a
 * MailClickUpdateModel so that an open mailbox shows the new mail.
 */
using proto;
using System.IO;

namespace model
{
	public class MailNotifyModel : Model
	{
		public MailNotifyModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{
			m_mail_has_new_toc message = new m_mail_has_new_toc();
			
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream,message, message.GetType());
            myDebug.ProtoLog(16004, message, 2);
			
			mySingleton<MyMailManager>.Instance.AddMail(message.mail);
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new MailClickUpdateModel());
			return false;
		}
	}
}
