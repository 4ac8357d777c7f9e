using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitResource
{
	public int Id;
	public GameUtility.AssetBundleType Type;
}

public class UnitFactory
{
	static UnitFactory _Instance;
	public static UnitFactory Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = new UnitFactory();
			return _Instance;
		}
	}

	readonly Dictionary<int, UnitResource> _Cache = new Dictionary<int, UnitResource>();

	public bool IsCache(int id)
	{
		return _Cache.ContainsKey(id);
	}

	public void AssetBundleDownload(int id, GameUtility.AssetBundleType type, Action<UnitResource> callback)
	{
		UnitResource resource;
		if (!_Cache.TryGetValue(id, out resource))
		{
			resource = new UnitResource { Id = id, Type = type };
			_Cache[id] = resource;
		}
		if (callback != null)
			callback(resource);
	}

	public GameObject CreateUnitAnim(int id)
	{
		GameObject unit = new GameObject("unit_" + id);
		GameObject anim = new GameObject("anim");
		anim.transform.parent = unit.transform;
		anim.AddComponent<SpriteRenderer>();
		anim.AddComponent<SmoothMoves.BoneAnimation>();
		unit.AddComponent<Hero>();
		return unit;
	}

	public void DestroyUnitAnim(GameObject unit, int id)
	{
		UnityEngine.Object.Destroy(unit);
	}
}
