using UnityEngine;

/// <summary>
/// One row of the rank info list: rank, name and the ranked value.
/// </summary>
public class UIRankItem : UIGridItem
{
	public TextMesh TextRank;
	public TextMesh TextName;
	public TextMesh TextValue;
	public tk2dUIItem UIItem;

	public RankInfoData RankData;

	void Awake()
	{
		UIItem.OnClick += OnUIItemClick;
	}

	void OnUIItemClick()
	{
		if (OnClick != null)
			OnClick(this);
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		RankData = data as RankInfoData;
		TextRank.text = RankData.data.rank.ToString();
		TextName.text = RankData.data.nick;
		TextValue.text = RankData.data.data1.ToString();
	}
}
