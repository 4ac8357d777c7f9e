using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// Replaces the bag with the listed goods, then refreshes the top screen when it shows goods.
	/// </summary>
	public class GoodsListModel : Model
	{
		public GoodsListModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_goods_list_toc message = new m_goods_list_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(13001, message, 2);

			List<GoodsNode> nodes = new List<GoodsNode>();
			foreach (p_goods goods in message.goods_list)
			{
				nodes.Add(new GoodsNode().Init(goods.id, goods.type_id, goods.num, goods.hero_id, goods.star, goods.strengthen, MyGoodsManager.Instance.GetGoodsConfig(goods.type_id), -1));
			}
			MyGoodsManager.Instance.SetGoodsList(nodes);
		}

		public override bool Update ()
		{
			// The red dots of the heroes count their stones: they are detected once both are in.
			if (mySingleton<MyHeroManager>.Instance.HeroMap.Count > 0)
			{
				mySingleton<MyHeroManager>.Instance.InitTrackDetector();
				mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Heroes);
			}
			IGoodsModule module = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as IGoodsModule;
			if (module != null)
			{
				module.UpdateGoodsModule();
			}
			return false;
		}
	}
}
