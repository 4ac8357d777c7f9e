// Stand-in for the Misc.Networking.Rpc asset-bundle loader and its HTTP connector (used by HeroCard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;

namespace Misc.Networking.Rpc
{
	public class HttpConnector
	{
		static HttpClient _Client = new HttpClient();

		/// <summary>Reads a file path, a file:// or an http(s) URL; null when there is no such file.</summary>
		public byte[] Fetch(string url)
		{
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
			{
				return _Client.GetByteArrayAsync(uri).Result;
			}
			string path = uri != null && uri.IsFile ? uri.LocalPath : url;
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}
	}

	public class BundleLoaderBase
	{
		Dictionary<string, AssetBundle> _Bundles = new Dictionary<string, AssetBundle>();

		public HttpConnector Connector { get; set; }

		/// <summary>Loads the bundle at path and calls back with it; the stand-in's bundles are blank, so missing art gives a blank one.</summary>
		public void Load(string path, Action<object> callback)
		{
			AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(Connector.Fetch(path));
			bundle.name = Path.GetFileNameWithoutExtension(path);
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
