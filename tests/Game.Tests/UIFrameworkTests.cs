using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UIFrameworkTests : IDisposable
{
	class Entry : IGridDataHolder
	{
	}

	public UIFrameworkTests()
	{
		UnityPlayer.Reset();
	}

	public void Dispose()
	{
		mySingleton<MyUIManager>.Instance.DisposeInstance();
		UnityPlayer.Reset();
	}

	[Fact]
	public void ScreenOpensOnTopLayerTakesItsClickAndClosesAndGridHoldsOneItemPerEntry()
	{
		MyUIManager manager = mySingleton<MyUIManager>.Instance;
		manager.Init();
		UnityPlayer.Frame(0.02f);
		UIBase gateway = manager.UI_Control.CurrentLayer.GetTop();
		Assert.Equal(UIConfig.ui_Gateway, gateway.Name);
		Assert.True(gateway.IsActived);

		manager.UI_Control.CreateLayer();
		UILayer layer = manager.UI_Control.CurrentLayer;
		UIMessageBox box = manager.UI_Control.ShowUI(UIConfig.ui_MessageBox) as UIMessageBox;
		UIMessageBoxConfirmType? answer = null;
		box.SetMessage("quit?", UIMessageBoxType.OkCancel, type => answer = type, 0f);
		UnityPlayer.Frame(0.02f);
		Assert.Same(box, layer.GetTop());
		Assert.True(box.IsActived && box.gameObject.activeInHierarchy);
		Assert.False(gateway.IsActived);
		Assert.Equal("quit?", box.Text.text);

		box.ButtonOK.SimulateClick();
		Assert.Equal(UIMessageBoxConfirmType.OK, answer);
		Assert.False(box.gameObject.activeSelf);
		Assert.Single(manager.UI_Control.Layers);
		Assert.Same(gateway, manager.UI_Control.CurrentLayer.GetTop());
		UnityPlayer.Frame(0.02f);
		Assert.True(gateway.IsActived);

		GameObject go = new GameObject("Grid");
		go.SetActive(false);
		GridLayout grid = go.AddComponent<GridLayout>();
		grid.ItemPrefab = new GameObject("Item").AddComponent<UIGridItem>();
		grid.ItemPrefab.transform.parent = go.transform;
		grid.Columns = 2;
		go.SetActive(true);
		grid.SetData(new List<IGridDataHolder> { new Entry(), new Entry(), new Entry() });
		UnityPlayer.Frame(0.02f);
		Assert.Equal(3, grid.Items.Count);
		Assert.Equal(new Vector2(200f, 200f), grid.AreaSize);
		Assert.Equal(new Vector3(0f, -100f, 0f), grid.Items[2].transform.localPosition);
		UIGridItem first = grid.Items[0];
		grid.SetData(new List<IGridDataHolder> { new Entry() });
		Assert.Same(first, grid.Items[0]);
		Assert.Single(grid.Items);
		Assert.False(go.transform.Find("Item1").gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
