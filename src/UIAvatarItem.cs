/*
 * Grid cell that shows one avatar icon and forwards its click to the grid's OnClick handler.
 * DoSetData accepts only UIAvatarItemData, and its avatar_id becomes the sprite name in the hero
 * head atlas.
 */
using UnityEngine;

public class UIAvatarItem : UIGridItem
{
	public tk2dUIItem UIItem;
	public tk2dSprite Icon;
	
	private UIAvatarItemData _data = null;
	
	void Awake()
	{
		UIItem.OnClick += OnItemClick;
	}
	
	void OnItemClick()
	{
		if(OnClick != null)
			OnClick(this);
	}
	
	protected override void DoSetData (IGridDataHolder data)
	{
		_data = data as UIAvatarItemData;
		if(_data == null)
			return;
		
		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), ""+_data.avatar_id);
	}
	
	public UIAvatarItemData Data
	{
		get
		{
			return _data;
		}
	}
}

public class UIAvatarItemData : IGridDataHolder
{
	public int avatar_id;
}
