using System;
using UnityEngine;

/// <summary>
/// One item of a GridLayout. Subclasses show the data in DoSetData and call OnClick when touched.
/// </summary>
public class UIGridItem : MonoBehaviour
{
	public int Index;
	public Action<UIGridItem> OnClick;

	public void SetData(IGridDataHolder data)
	{
		DoSetData(data);
	}

	protected virtual void DoSetData(IGridDataHolder data)
	{
	}
}
