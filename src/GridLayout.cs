using System;
using System.Collections.Generic;
using UnityEngine;

public interface IGridDataHolder
{
}

/// <summary>
/// A grid of items made from ItemPrefab, one per data entry, laid out in Columns from Offset. Items
/// are reused when the data changes. New data is laid out by ManualUpdate, which runs every frame by
/// itself while AutoUpdate is set, or at once by Refresh.
/// </summary>
public class GridLayout : MonoBehaviour
{
	public UIGridItem ItemPrefab;
	public tk2dUIScrollableArea ScrollableArea;
	public int Columns = 1;
	public Vector2 CellSize = new Vector2(100f, 100f);
	public Vector3 Offset;
	public Vector2 AreaSize;
	public bool AutoUpdate = true;
	public readonly List<UIGridItem> Items = new List<UIGridItem>();

	public event Action<UIGridItem> OnItemClick;

	private readonly List<IGridDataHolder> _data = new List<IGridDataHolder>();
	private readonly List<UIGridItem> _pool = new List<UIGridItem>();
	private bool _dirty;

	public UIGridItem Template
	{
		get { return ItemPrefab; }
	}

	public void SetData(List<IGridDataHolder> data, object param = null)
	{
		_data.Clear();
		_data.AddRange(data);
		while (Items.Count > _data.Count)
		{
			UIGridItem item = Items[Items.Count - 1];
			Items.RemoveAt(Items.Count - 1);
			item.gameObject.SetActive(false);
			_pool.Add(item);
		}
		while (Items.Count < _data.Count)
		{
			Items.Add(CreateItem());
		}
		SetItemsData();
		_dirty = true;
	}

	private UIGridItem CreateItem()
	{
		UIGridItem item;
		if (_pool.Count > 0)
		{
			item = _pool[_pool.Count - 1];
			_pool.RemoveAt(_pool.Count - 1);
		}
		else
		{
			item = Instantiate(ItemPrefab) as UIGridItem;
			item.transform.parent = transform;
			item.name = "Item" + Items.Count;
			item.OnClick = OnGridItemClick;
		}
		item.gameObject.SetActive(true);
		return item;
	}

	private void OnGridItemClick(UIGridItem item)
	{
		if (OnItemClick != null)
		{
			OnItemClick(item);
		}
	}

	private void SetItemsData()
	{
		for (int i = 0; i < Items.Count; i++)
		{
			Items[i].Index = i;
			Items[i].SetData(_data[i]);
		}
	}

	/// <summary>
	/// Sets each item's data again, as the data objects may have changed, and lays the items out now.
	/// </summary>
	public void Refresh()
	{
		SetItemsData();
		_dirty = false;
		Layout();
	}

	public void Clear()
	{
		SetData(new List<IGridDataHolder>());
	}

	/// <summary>
	/// Lays the items out if the data changed since the last layout; returns whether it did.
	/// </summary>
	public bool ManualUpdate()
	{
		if (!_dirty)
		{
			return false;
		}
		_dirty = false;
		Layout();
		return true;
	}

	private void Layout()
	{
		int rows = (Items.Count + Columns - 1) / Columns;
		for (int i = 0; i < Items.Count; i++)
		{
			Items[i].transform.localPosition = Offset + new Vector3(i % Columns * CellSize.x, -(i / Columns) * CellSize.y, 0f);
		}
		AreaSize = new Vector2(Mathf.Min(Items.Count, Columns) * CellSize.x, rows * CellSize.y);
	}

	private void LateUpdate()
	{
		if (AutoUpdate)
		{
			ManualUpdate();
		}
	}
}
