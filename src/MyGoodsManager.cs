using System;
using System.Collections.Generic;

/// <summary>
/// The bag: goods nodes keyed by id, and the unworn ones grouped by goods type.
/// </summary>
public class MyGoodsManager
{
	static MyGoodsManager _instance;
	public static MyGoodsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MyGoodsManager();
			}
			return _instance;
		}
	}

	public static void DisposeInstance()
	{
		_instance = null;
	}

	readonly Dictionary<int, GoodsConfig> _Configs = new Dictionary<int, GoodsConfig>();
	readonly Dictionary<int, ComposeConfig> _ComposeConfigs = new Dictionary<int, ComposeConfig>();
	readonly Dictionary<int, GoodsNode> _Goods = new Dictionary<int, GoodsNode>();
	readonly Dictionary<int, GoodsTypeCollection> _Collections = new Dictionary<int, GoodsTypeCollection>();
	readonly HashSet<int> _NewEquips = new HashSet<int>();
	bool _Loaded;

	MyGoodsManager()
	{
		var collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		foreach (var config in collection.GoodsConfigList)
		{
			_Configs[config.id] = config;
		}
		foreach (var config in collection.ComposeConfigList)
		{
			_ComposeConfigs[config.material_tid] = config;
		}
	}

	/// <summary>
	/// Replaces the whole bag; equipment that was not in the bag before, after the first list,
	/// counts as new.
	/// </summary>
	public void SetGoodsList(List<GoodsNode> nodes)
	{
		var old = new Dictionary<int, GoodsNode>(_Goods);
		_Goods.Clear();
		foreach (var collection in _Collections.Values)
		{
			collection.List.Clear();
			collection.Count = 0;
		}
		foreach (var node in nodes)
		{
			if (_Loaded && !old.ContainsKey(node.Id) && node.Config != null && node.Config.type == GoodsType.Equip)
			{
				_NewEquips.Add(node.Id);
			}
			Add(node);
		}
		_NewEquips.RemoveWhere(id => !_Goods.ContainsKey(id));
		_Loaded = true;
	}

	/// <summary>
	/// Sets the number of the node with this id; 0 or less removes it.
	/// </summary>
	public void ChangeGoodsNumber(int id, int number)
	{
		GoodsNode node = Get(id);
		if (node == null)
		{
			return;
		}
		if (number <= 0)
		{
			_Goods.Remove(id);
			_NewEquips.Remove(id);
			GetCollection(node.TypeId).Remove(node);
		}
		else
		{
			node.Number = number;
			GetCollection(node.TypeId).Recount();
		}
	}

	void Add(GoodsNode node)
	{
		_Goods[node.Id] = node;
		if (node.HeroID <= 0)
		{
			GetCollection(node.TypeId).Add(node);
		}
	}

	public void ForEach(Action<GoodsNode> action)
	{
		foreach (var node in _Goods.Values)
		{
			action(node);
		}
	}

	public GoodsNode Get(int id)
	{
		GoodsNode node = null;
		_Goods.TryGetValue(id, out node);
		return node;
	}

	public GoodsConfig GetGoodsConfig(int typeId)
	{
		GoodsConfig config = null;
		_Configs.TryGetValue(typeId, out config);
		return config;
	}

	/// <summary>
	/// The unworn stacks of one goods type; empty when the bag holds none.
	/// </summary>
	public GoodsTypeCollection GetCollection(int typeId)
	{
		GoodsTypeCollection collection = null;
		if (!_Collections.TryGetValue(typeId, out collection))
		{
			collection = new GoodsTypeCollection() { Config = GetGoodsConfig(typeId) };
			_Collections[typeId] = collection;
		}
		return collection;
	}

	public int GetCountByTypeID(int typeId)
	{
		GoodsTypeCollection collection = null;
		return _Collections.TryGetValue(typeId, out collection) ? collection.Count : 0;
	}

	public bool IsNewEquip(int id)
	{
		return _NewEquips.Contains(id);
	}

	/// <summary>
	/// The compose rule using this material, with max_count set from the bag.
	/// </summary>
	public ComposeConfig GetComposeConfigByMaterialId(int typeId)
	{
		ComposeConfig config = null;
		if (_ComposeConfigs.TryGetValue(typeId, out config))
		{
			config.max_count = GetCountByTypeID(typeId) / config.material_num;
		}
		return config;
	}
}

public class GoodsTypeCollection
{
	public GoodsConfig Config;
	public int Count;
	public readonly LinkedList<GoodsNode> List = new LinkedList<GoodsNode>();

	public void Add(GoodsNode node)
	{
		List.AddLast(node);
		Recount();
	}

	public void Remove(GoodsNode node)
	{
		List.Remove(node);
		Recount();
	}

	public void Recount()
	{
		Count = 0;
		foreach (var node in List)
		{
			Count += node.Number;
		}
	}
}
