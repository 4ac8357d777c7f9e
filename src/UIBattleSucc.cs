/*
 * Fills the victory popup. SetHeroes looks up each hero id and shows the heroes it finds in the
 * grid, and SetDropCount writes level, coin and exp as plain numbers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Victory screen: the heroes who fought and what the battle gave.
/// </summary>
public class UIBattleSucc : UIPopBase
{
	public GridLayout Heroes;
	public TextMesh Level;
	public TextMesh Coin;
	public TextMesh Exp;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetHeroes(int[] heroes)
	{
		List<IGridDataHolder> infos = new List<IGridDataHolder>();
		foreach (int id in heroes)
		{
			HeroInfo info = mySingleton<MyHeroManager>.Instance.getHeroInfo(id);
			// Unknown ids are skipped, so ids 3, 7 and 9 with no info for 7 give a grid of two
			// entries.
			if (info != null)
				infos.Add(info);
		}
		Heroes.SetData(infos);
	}

	public void SetDropCount(int level, int coin, int exp)
	{
		Level.text = level.ToString();
		Coin.text = coin.ToString();
		Exp.text = exp.ToString();
	}
}
