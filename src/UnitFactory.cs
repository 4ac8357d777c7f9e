/*
 * Keeps one UnitResource per unit id, made on first request and handed straight to the callback,
 * and builds or destroys a unit's GameObject: a root carrying Hero with a child "anim" that holds
 * the sprite renderer and the bone animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitResource
{
}

public class UnitFactory : mySingleton<UnitFactory>
{
	readonly Dictionary<int, UnitResource> _Cache = new Dictionary<int, UnitResource>();

	public bool IsCache(int id)
	{
		return _Cache.ContainsKey(id);
	}

	public void AssetBundleDownload(int id, GameUtility.AssetBundleType type, Action<UnitResource> callback)
	{
		UnitResource resource;
		// A second request for an id returns the same instance, and the callback runs before this
		// method returns, whatever the type.
		if (!_Cache.TryGetValue(id, out resource))
			_Cache[id] = resource = new UnitResource();
		callback(resource);
	}

	public GameObject CreateUnitAnim(int id)
	{
		// Id 7 gives a root named "unit_7".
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
