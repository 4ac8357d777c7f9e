using UnityEngine;

/// <summary>
/// Handbook page of an equipment: its name, description and how many the player owns.
/// </summary>
public class UIHandbook_Equip : UIPopBase
{
	public TextMesh Name;
	public TextMesh Desc;
	public TextMesh Count;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetData(GoodsTypeCollection goods)
	{
		Name.text = goods.Config.name;
		Desc.text = goods.Config.desc;
		Count.text = goods.Count.ToString();
	}
}
