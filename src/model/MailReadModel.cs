/*
 * Handles the mail read reply (16002). On result 1, the mail manager gets the mail id and whether
 * the mail is deleted (a nonzero is_del). Update queues a mailbox refresh whatever the result.
 */
using proto;
using System.IO;

namespace model
{
	public class MailReadModel : Model
	{
		public MailReadModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{
			m_mail_read_toc message = new m_mail_read_toc();
			
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(16002, message, 2);
			
			if( message.result == 1 )
			{
				mySingleton<MyMailManager>.Instance.CheckOnRead(message.id,message.is_del != 0);
			}
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new MailClickUpdateModel());
			return false;
		}
	}
}
