using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// Stores the shop a reply carries; also queued bare with ShopID when a shop vanishes.
	/// </summary>
	public class ShopInfoModel : Model
	{
		public ShopID ShopID;
		int _Result = 1;

		public ShopInfoModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_shop_info_toc message = new m_goods_shop_info_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13006, message, 2);

			_Result = message.result;
			if (message.result == 1)
			{
				MyShopManager.Instance.SetShopInfo(message.shop_info);
			}
		}

		public override bool Update ()
		{
			if (_Result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(_Result));
			}
			return false;
		}
	}
}
