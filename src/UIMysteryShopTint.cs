using UnityEngine;

/// <summary>
/// Tells that a mystery shop was found.
/// </summary>
public class UIMysteryShopTint : UIPopBase
{
	public TextMesh ShopName;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetShop(ShopID id)
	{
		ShopName.text = MyShopManager.Instance.GetShopConfig(id).shop_name;
	}
}
