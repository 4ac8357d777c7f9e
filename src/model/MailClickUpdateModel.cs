/*
 * Refreshes the mailbox when it is the top UI of the current layer; the other mail models queue
 * this after they change mail data.
 */
using UnityEngine;

namespace model
{
	public class MailClickUpdateModel : Model
	{
		public MailClickUpdateModel ()
		{
		}
		
		public override bool Update ()
		{
			UIMailbox mailbox = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIMailbox;
			if(mailbox != null)
			{
				mailbox.UpdateMailbox();
			}
			return false;
		}
	}
}
