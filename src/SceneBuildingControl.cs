using UnityEngine;

/// <summary>
/// The main scene's buildings: a shop's building shows only while the shop is available.
/// </summary>
public class SceneBuildingControl : MonoBehaviour
{
	public static SceneBuildingControl Instance;

	public ShopID[] Shops;
	public GameObject[] Buildings;

	private void Awake()
	{
		Instance = this;
		CheckBuildings();
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	public void CheckBuildings()
	{
		for (int i = 0; i < Shops.Length; i++)
		{
			Buildings[i].SetActive(MyShopManager.Instance.ShopAvailable(Shops[i]));
		}
	}
}
