using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UIFrameworkTests : IDisposable
{
	public UIFrameworkTests()
	{
		UnityPlayer.Reset();
	}

	public void Dispose()
	{
		mySingleton<MyUIManager>.Instance.DisposeInstance();
		MyGoodsManager.DisposeInstance();
		UnityPlayer.Reset();
	}

	static GoodsNode Goods(int id, int typeId)
	{
		return new GoodsNode().Init(id, typeId, 1, 0, 0, 0, MyGoodsManager.Instance.GetGoodsConfig(typeId), 0);
	}

	[Fact]
	public void ScreenOpenedByIdShowsOnTopTakesItsGridClickAndClosingPopsIt()
	{
		MyUIManager manager = mySingleton<MyUIManager>.Instance;
		manager.Init();
		// A soul stone has no backpack tab, so the All tab leaves it out.
		MyGoodsManager.Instance.SetGoodsList(new List<GoodsNode> { Goods(1, 10001), Goods(2, 30001), Goods(3, 40003), Goods(4, 51001) });
		UnityPlayer.Frame(0.02f);
		UIBase gateway = manager.UI_Control.CurrentLayer.GetTop();

		UIBackpack backpack = manager.UI_Control.ShowUI(UIConfig.ui_Backpack) as UIBackpack;
		UnityPlayer.Frame(0.02f);
		Assert.Same(backpack, manager.UI_Control.CurrentLayer.GetTop());
		Assert.True(backpack.IsActived);
		Assert.False(gateway.IsActived);
		Assert.Equal(3, backpack.Goods.Items.Count);

		UIGoodsItem item = (UIGoodsItem)backpack.Goods.Items[1];
		item.UIItem.SimulateClick();
		Assert.Equal(item.GoodsData.Config.name, backpack.Details.Name.text);

		backpack.Mask.SimulateClick();
		Assert.False(backpack.gameObject.activeSelf);
		Assert.Same(gateway, manager.UI_Control.CurrentLayer.GetTop());
		UnityPlayer.Frame(0.02f);
		Assert.True(gateway.IsActived);
	}
}
