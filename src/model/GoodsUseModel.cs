using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// Used consumables: the stacks' new numbers and the heroes that gained exp.
	/// </summary>
	public class GoodsUseModel : GoodsChangeModel
	{
		public GoodsUseModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_use_toc message = new m_goods_use_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13002, message, 2);
			Apply(message.result, message.goods_change, message.hero_change, new List<p_player>());
		}
	}
}
