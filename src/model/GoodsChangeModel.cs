using System.Collections.Generic;
using proto;

namespace model
{
	/// <summary>
	/// Base for the replies that change goods: setData applies the stacks' new numbers, the changed
	/// heroes and the player; goods new to the bag come with a fresh goods list. Update shows the
	/// notice of a failed result, or refreshes the active screen on top.
	/// </summary>
	public abstract class GoodsChangeModel : Model
	{
		protected int result;
		List<p_player> _Player;

		protected void Apply (int result, List<p_goods_list> goods, List<p_hero> heroes, List<p_player> player)
		{
			this.result = result;
			_Player = player;
			if (result != 1)
			{
				return;
			}
			bool fresh = false;
			foreach (p_goods_list change in goods)
			{
				if (MyGoodsManager.Instance.Get(change.goods_id) == null)
				{
					fresh = true;
				}
				MyGoodsManager.Instance.ChangeGoodsNumber(change.goods_id, change.num);
			}
			if (fresh)
			{
				mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
			}
			// A hero whose level opens a skill queues the skill unlock popup here.
			mySingleton<MyHeroManager>.Instance.UpdateHeros(heroes);
		}

		public override bool Update ()
		{
			if (!GetPlayerInfoModel.Apply(result, _Player))
			{
				return false;
			}
			// A screen that is not active yet refreshes as it becomes active.
			UIBase top = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop();
			if (top == null || !top.IsActived)
			{
				return false;
			}
			if (top is IHeroModule)
			{
				(top as IHeroModule).UpdateHeroModule();
			}
			if (top is IGoodsModule)
			{
				(top as IGoodsModule).UpdateGoodsModule();
			}
			return false;
		}
	}
}
