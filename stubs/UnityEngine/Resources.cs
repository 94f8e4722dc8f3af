// Part of the Unity engine stand-in: assets by path, with blank placeholders for the ones nobody has made.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// One asset per path (and type, for plain assets). A missing prefab is a blank asset GameObject named after the
	/// last path segment, carrying the requested component; a missing plain asset (AudioClip, Sprite...) is a new
	/// object of the type (made through its parameterless constructor, public or not). A test fills them in as the
	/// inspector would. Assets get no messages and are not found by FindObjectOfType.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		public static T Load<T>(string iPath) where T : Object
		{
			string lName = iPath.Substring(iPath.LastIndexOf('/') + 1);
			bool lPrefab = typeof(Component).IsAssignableFrom(typeof(T));
			string lKey = lPrefab ? iPath : iPath + "|" + typeof(T).FullName;
			if (!sAssets.TryGetValue(lKey, out Object lAsset) || !lAsset)
			{
				lAsset = lPrefab ? new GameObject(lName) { mAsset = true } : (Object)Activator.CreateInstance(typeof(T), true);
				lAsset.name = lName;
				sAssets[lKey] = lAsset;
			}
			if (!lPrefab) return (T)lAsset;
			GameObject lObject = (GameObject)lAsset;
			return lObject.GetComponent<T>() ?? (T)(Object)lObject.AddComponent(typeof(T));
		}

		/// <summary>Nothing to free in the stand-in; the asset stays loaded (null is fine).</summary>
		public static void UnloadAsset(Object iAsset) { }

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		internal static void reset()
		{
			foreach (Object o in sAssets.Values.Where(o => !(o is GameObject))) o.mDestroyed = true;
			sAssets.Clear();
		}
	}
}
