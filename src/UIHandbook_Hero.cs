using UnityEngine;

/// <summary>
/// Handbook page of a hero; ShowGain adds the stone that raises its stars and how many the player owns.
/// </summary>
public class UIHandbook_Hero : UIPopBase
{
	public TextMesh Name;
	public TextMesh Desc;
	public TextMesh Gain;
	public tk2dUIItem ButtonClose;

	HeroInfo _info;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetData(HeroInfo info)
	{
		_info = info;
		Name.text = info.heroConfig.name;
		Desc.text = info.heroConfig.desc;
		Gain.gameObject.SetActive(false);
	}

	public void ShowGain()
	{
		int stone = _info.heroConfig.star_goods;
		Gain.text = MyGoodsManager.Instance.GetGoodsConfig(stone).name + " " + MyGoodsManager.Instance.GetCountByTypeID(stone);
		Gain.gameObject.SetActive(true);
	}
}
