// Stand-in for the maker's asset loader (com.dornetro.unityLibraries.L2.Asset): it keeps the asset and bundle
// registry; there is no CDN, so a bundle counts as downloaded once a scene change asks for the download, and every
// load answers a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2
{
	public class Asset
	{
		public enum AssetType
		{
			Resources, AssetBundle
		}

		static readonly Dictionary<string, string> assets = new Dictionary<string, string>();
		static readonly Dictionary<string, string> bundleUrls = new Dictionary<string, string>();

		public static void Add(string name, AssetType type, string location)
		{
			assets[name] = location;
		}

		public static void AddAssetBundleUrl(string bundleName, string url)
		{
			bundleUrls[bundleName] = url;
		}

		public static string MultiPlatformAssetUrl(string url)
		{
			return url;
		}

		public static bool IsAdded(string name)
		{
			return assets.ContainsKey(name);
		}

		/// <summary>The mark is kept in PlayerPrefs, as a real download stays in the device's cache.</summary>
		public static bool IsDownLoaded(string bundleName)
		{
			return PlayerPrefs.GetInt("L2_Asset_Downloaded_" + bundleName, 0) == 1;
		}

		internal static void MarkAllDownloaded()
		{
			foreach (string bundleName in bundleUrls.Keys) PlayerPrefs.SetInt("L2_Asset_Downloaded_" + bundleName, 1);
		}

		/// <summary>An untyped load answers a blank AudioClip, which the callers' casts to AudioClip need; `as Texture2D` callers get null.</summary>
		public static UnityEngine.Object Load(string name)
		{
			return new AudioClip { name = name };
		}

		/// <summary>A typed load answers a blank asset of that type; a GameObject one carries a blank sprite animation.</summary>
		public static UnityEngine.Object Load(string name, Type type)
		{
			if (type == typeof(GameObject))
			{
				GameObject asset = (GameObject)Resources.Load(name);
				asset.GetComponent<SsSprite>().Animation = new SsAnimation();
				return asset;
			}
			UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
			placeholder.name = name;
			return placeholder;
		}
	}
}
