// Stand-in for the Misc.Networking.Rpc asset-bundle loader and its HTTP connector (used by HeroCard).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Misc.Networking.Rpc
{
	public class HttpConnector
	{
	}

	public class BundleLoaderBase
	{
		Dictionary<string, AssetBundle> _Bundles = new Dictionary<string, AssetBundle>();

		public HttpConnector Connector { get; set; }

		/// <summary>Calls back with the bundle at path; the stand-in's bundles are blank.</summary>
		public void Load(string path, Action<object> callback)
		{
			AssetBundle bundle = new AssetBundle();
			_Bundles[path] = bundle;
			callback(bundle);
		}

		public bool HasLoaded(string path)
		{
			return _Bundles.ContainsKey(path);
		}

		public AssetBundle Get(string path)
		{
			AssetBundle bundle;
			_Bundles.TryGetValue(path, out bundle);
			return bundle;
		}

		public void UnloadAll(bool unloadAllLoadedObjects)
		{
			foreach (AssetBundle bundle in _Bundles.Values)
			{
				bundle.Unload(unloadAllLoadedObjects);
			}
			_Bundles.Clear();
		}
	}
}
