/*
 * Avatar picker popup with two grids. Basic avatars are read once from the game config and cached;
 * hero avatars are rebuilt from owned heroes on each activation. Picking any cell sends a
 * change-avatar request with that cell's avatar id and closes the popup. Update places the hero
 * section below the basic grid whenever the basic grid reports a new layout.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIChangeAvatar : UIPopBase 
{
	public GridLayout BasicAvatars;
	public GridLayout HeroAvatars;
	public GameObject HeroTitle;
	
	private readonly List<IGridDataHolder> _list_basic = new List<IGridDataHolder>();
	
	protected override void _Awake ()
	{
		BasicAvatars.OnItemClick += OnAvatarItemClick;
		HeroAvatars.OnItemClick += OnAvatarItemClick;
	}
	
	void OnAvatarItemClick (UIGridItem obj)
	{
		UIAvatarItem item = obj as UIAvatarItem;
		mySingleton<MyNetManager>.Instance.playerController.ChangeAvatar( item.Data.avatar_id );
		
		Close();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( BasicAvatars.ManualUpdate() )
		{
			Vector3 local = HeroTitle.transform.localPosition;
			// Example: a basic grid height of 300 puts the title at y -320 and the hero grid
			// offset at -455.
			local.y = -BasicAvatars.AreaSize.y - 20f;
			HeroTitle.transform.localPosition = local;
			
			HeroAvatars.Offset.y = -BasicAvatars.AreaSize.y - 155f;
			HeroAvatars.ManualUpdate();
		}
		
	}
	
	protected override void _OnActived ()
	{
		if( _list_basic.Count == 0 )
		{
			string avatars = mySingleton<MyConfigManager>.Instance.GetGameConfig( "role_create_avatar_list" );
			avatars = GameUtility.ReplaceJSONArray( avatars );
			int[] ids = JsonMapper.ToObject<int[]>( avatars );
			foreach(int i in ids)
			{
				_list_basic.Add( new UIAvatarItemData(){ avatar_id=i } );
			}
		}
		
		List<IGridDataHolder> list_hero = new List<IGridDataHolder>();
		Dictionary<int,HeroInfo> heroes = mySingleton<MyHeroManager>.Instance.GetHeroList();
		foreach(HeroInfo item in heroes.Values)
		{
			// Only heroes with a positive id, loaded data and at least one star are listed, each
			// by its config icon.
			if(item.id > 0 && item.heroData != null && item.heroData.star >= 1)
			{
				list_hero.Add( new UIAvatarItemData(){ avatar_id=item.heroConfig.icon } );
			}
		}
		
		BasicAvatars.SetData( _list_basic );
		HeroAvatars.SetData( list_hero );
	}
}
