using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// An opened box: the box and its key taken, its goods and coin granted.
	/// </summary>
	public class GoodsOpenBoxModel : GoodsChangeModel
	{
		public GoodsOpenBoxModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_open_box_toc message = new m_goods_open_box_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13005, message, 2);
			Apply(message.result, message.goods_change, new List<p_hero>(), message.player_change);
		}
	}
}
