/*
 * Handles the attachment collect reply (16003). On success, setData tells the mail manager the
 * mail id and whether the mail is deleted (a nonzero is_del). It builds a player-info model from
 * the first player entry and asks the server for the backpack goods list. Update then queues a
 * mailbox refresh and, if it was built, the player model.
 */
using proto;
using System.IO;

namespace model
{
	public class MailGetAttachmentsModel : Model
	{
		GetPlayerInfoModel playerModel;
		public MailGetAttachmentsModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{
			m_mail_get_attachment_toc message = new m_mail_get_attachment_toc();
			
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(16003, message, 2);
			
			if(message.result == 1)
			{
				mySingleton<MyMailManager>.Instance.CheckOnFetchAttachments(message.id,message.is_del != 0);
				if(message.player.Count > 0)
				{
                    DC_MONEY_TYPE.DCStatGain("邮箱领取",message.player[0]);
					playerModel = new GetPlayerInfoModel();
				    playerModel.setData(message.player[0]);
				}
                //邮箱领取的物品可能进入背包
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
			}
		}
		
		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new MailClickUpdateModel());
			if ( playerModel != null ) 
			{
				mySingleton<MyModelManager>.Instance.AddModel(playerModel);
			}
			return false;
		}
	}
}
