using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// Heroes screen: the player's heroes in a grid and the details of the one picked, the first when
/// the screen shows; an upgrade shows the hero's colour and stars before and after.
/// </summary>
public class UIHeroes : UIPanelBase, IHeroModule
{
	public TextMesh Upgrade;
	public GridLayout Heroes;
	public UIHeroes_Details Details;

	private readonly List<IGridDataHolder> _heroes = new List<IGridDataHolder>();

	protected override void _Awake()
	{
		base._Awake();
		Heroes.OnItemClick += OnHeroClick;
	}

	protected override void _SetShow()
	{
		base._SetShow();
		Upgrade.text = string.Empty;
		Details.SetReset();
		UpdateHeroModule();
		if (_heroes.Count > 0)
		{
			SetHero(_heroes[0] as HeroInfo);
		}
	}

	protected override void _OnActived()
	{
		base._OnActived();
		UpdateHeroModule();
	}

	protected override void _SetClose()
	{
		Details.ClearAvatar();
		base._SetClose();
	}

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	private void OnHeroClick(UIGridItem item)
	{
		SetHero((item as UIEmbattleHero).HeroInfo);
	}

	private void SetHero(HeroInfo info)
	{
		Details.SetHero(info);
		Details.LoadAvatar();
	}

	public void UpdateHeroModule()
	{
		_heroes.Clear();
		foreach (HeroInfo info in mySingleton<MyHeroManager>.Instance.HeroMap.Values)
		{
			_heroes.Add(info);
		}
		Heroes.SetData(_heroes, null);
		Details.RefreshSubUI();
	}

	public void ShowUpgradeEffect(HeroInfo info, p_hero lastData, p_hero currentData)
	{
		Upgrade.text = string.Format("{0} {1}/{2} -> {3}/{4}", info.heroConfig.name, lastData.color, lastData.star, currentData.color, currentData.star);
		Details.SetHeroUpgrade(info, lastData, currentData);
	}
}
