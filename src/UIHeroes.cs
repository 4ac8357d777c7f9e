using UnityEngine;
using proto;

/// <summary>
/// Heroes screen; an upgrade shows the hero's colour and stars before and after.
/// </summary>
public class UIHeroes : UIPanelBase
{
	public TextMesh Upgrade;

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	public void ShowUpgradeEffect(HeroInfo info, p_hero lastData, p_hero currentData)
	{
		Upgrade.text = string.Format("{0} {1}/{2} -> {3}/{4}", info.heroConfig.name, lastData.color, lastData.star, currentData.color, currentData.star);
	}
}
