/*
 * Indexes charge-related config when built: VIP rows sorted by level, gifts by id and charge shop
 * items by string id, and holds the section charge state handed in from outside. The lookups
 * return null when nothing matches.
 */
using System.Collections.Generic;
using System.Reflection;
using proto;

public class MyChargeManager : mySingleton<MyChargeManager>
{
	readonly List<VipConfig> _vipConfigs = new List<VipConfig>();
	readonly Dictionary<int, GiftConfig> _gifts = new Dictionary<int, GiftConfig>();
	readonly Dictionary<string, ChargeShopData> _shopItems = new Dictionary<string, ChargeShopData>();
	t_section_charge_state _sectionChargeState;

	public MyChargeManager()
	{
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		_vipConfigs.AddRange(collection.VipConfigList);
		// Ascending level order makes GetVipConfigForFunc return the lowest qualifying level.
		_vipConfigs.Sort((a, b) => a.level - b.level);
		foreach (var config in collection.GiftConfigList)
			_gifts[config.id] = config;
		foreach (var config in collection.ChargeShopList)
			_shopItems[config.id] = config;
	}

	public VipConfig GetVipConfig(int level)
	{
		return _vipConfigs.Find(config => config.level == level);
	}

	/// <summary>
	/// The lowest VIP level whose named grant reaches the value.
	/// </summary>
	public VipConfig GetVipConfigForFunc(string func, int value)
	{
		// func must name a public int field of VipConfig, or field is null and the lookup throws;
		// e.g. if that field is 0, 5 and 10 at levels 0, 1 and 2, value 6 gives level 2.
		FieldInfo field = typeof(VipConfig).GetField(func);
		return _vipConfigs.Find(config => (int)field.GetValue(config) >= value);
	}

	public GiftConfig GetGiftConfig(int id)
	{
		GiftConfig config;
		_gifts.TryGetValue(id, out config);
		return config;
	}

	public ChargeShopData GetChargeShopItemData(string id)
	{
		ChargeShopData data;
		_shopItems.TryGetValue(id, out data);
		return data;
	}

	public t_section_charge_state GetSectionChargeState()
	{
		return _sectionChargeState;
	}

	public void SetSectionChargeState(t_section_charge_state state)
	{
		_sectionChargeState = state;
	}
}
