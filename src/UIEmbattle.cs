using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Line-up for a single battle: a click on a listed hero puts it in or takes it out, Start saves the
/// line-up for the battle type and passes it to the callback.
/// </summary>
public class UIEmbattle : UIPanelBase
{
	public GridLayout Content;
	public TextMesh Heroes;
	public tk2dUIItem StartButton;

	const int MAX_HEROES = 5;

	BattleType _type;
	Action<int[]> _callback;
	List<int> _heroes = new List<int>();

	protected override void _Awake()
	{
		base._Awake();
		Content.OnItemClick += OnHeroClick;
		StartButton.OnClick += OnStartClick;
	}

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	public void SetEmbattle(BattleType type, Action<int[]> callback)
	{
		_type = type;
		_callback = callback;
		_heroes.Clear();
		foreach (int id in mySingleton<MyHeroManager>.Instance.GetFormation(type))
		{
			if (mySingleton<MyHeroManager>.Instance.getHeroInfo(id) != null)
				_heroes.Add(id);
		}
		Content.SetData(new List<IGridDataHolder>(mySingleton<MyHeroManager>.Instance.HeroMap.Values));
		ShowHeroes();
	}

	void OnHeroClick(UIGridItem item)
	{
		int id = (item as UIEmbattleHero).HeroInfo.id;
		if (!_heroes.Remove(id) && _heroes.Count < MAX_HEROES)
			_heroes.Add(id);
		ShowHeroes();
	}

	void ShowHeroes()
	{
		List<string> names = _heroes.ConvertAll(id => mySingleton<MyHeroManager>.Instance.getHeroInfo(id).heroConfig.name);
		Heroes.text = string.Join(" ", names.ToArray());
	}

	void OnStartClick()
	{
		if (_heroes.Count == 0)
		{
			mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("embattle_select_tint"));
			return;
		}
		int[] heroes = new int[MAX_HEROES];
		_heroes.CopyTo(heroes);
		mySingleton<MyHeroManager>.Instance.SetHeroFormation(_type, heroes);
		Close();
		_callback(heroes);
	}
}
