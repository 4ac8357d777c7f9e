using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// A composed item: the materials and coin taken; the new item comes with a fresh goods list.
	/// </summary>
	public class GoodsComposeModel : GoodsChangeModel
	{
		public GoodsComposeModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_compose_toc message = new m_goods_compose_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13004, message, 2);
			Apply(message.result, message.goods_change, new List<p_hero>(), message.player_change);
		}
	}
}
