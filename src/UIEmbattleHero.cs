using UnityEngine;

/// <summary>
/// A hero in a line-up screen, in its list or in its bucket. A touch goes to the grid's OnClick, and
/// in the peak arena's line-up to its _OnListHeroClick or _OnBucketHeroClick.
/// </summary>
public class UIEmbattleHero : UIGridItem
{
	public tk2dUIItem UIItem;
	public tk2dSprite Icon;
	public TextMesh Name;
	public TextMesh Level;
	public HeroInfo HeroInfo;
	public bool IsBucketHero;

	private void Awake()
	{
		UIItem.OnClick += OnItemClick;
	}

	private void OnItemClick()
	{
		if (OnClick != null)
		{
			OnClick(this);
		}
		UIPeakArenaEmbattle embattle = GetComponentInParent<UIPeakArenaEmbattle>();
		if (embattle != null)
		{
			embattle.SendMessage(IsBucketHero ? "_OnBucketHeroClick" : "_OnListHeroClick", this);
		}
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		// A null entry is an empty slot of a peak-arena defence line-up: the item hides.
		HeroInfo = data as HeroInfo;
		gameObject.SetActive(HeroInfo != null);
		if (HeroInfo == null)
		{
			return;
		}
		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + HeroInfo.heroConfig.icon);
		Name.text = HeroInfo.heroConfig.name;
		Level.text = "Lv." + HeroInfo.heroData.level;
	}
}
