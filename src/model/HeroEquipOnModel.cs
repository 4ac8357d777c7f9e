using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// An item put on a hero: the changed hero, and a fresh goods list that holds who wears what.
	/// </summary>
	public class HeroEquipOnModel : GoodsChangeModel
	{
		public HeroEquipOnModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_hero_equip_on_toc message = new m_hero_equip_on_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(12003, message, 2);
			Apply(message.result, new List<p_goods_list>(), message.hero_change, new List<p_player>());
			if (message.result == 1)
			{
				mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
			}
		}
	}
}
