using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// A sold stack: lowers it, adds the coin and closes the sell picker, so that the screen below
	/// refreshes as it becomes active again.
	/// </summary>
	public class GoodsSellModel : GoodsChangeModel
	{
		public GoodsSellModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_sell_toc message = new m_goods_sell_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13003, message, 2);
			Apply(message.result, message.goods_change, new List<p_hero>(), message.player_change);
		}

		public override bool Update ()
		{
			UIGoodsSell sell = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIGoodsSell;
			if (result == 1 && sell != null)
			{
				sell.Close();
			}
			return base.Update();
		}
	}
}
