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

		public static T Load<T>(string iPath) where T : Object => (T)Load(iPath, typeof(T));
		public static Object Load(string iPath) => Load(iPath, typeof(GameObject));

		public static Object Load(string iPath, Type iType)
		{
			string lName = iPath.Substring(iPath.LastIndexOf('/') + 1);
			bool lPrefab = iType == typeof(Object) || iType == typeof(GameObject) || typeof(Component).IsAssignableFrom(iType);
			string lKey = lPrefab ? iPath : iPath + "|" + iType.FullName;
			if (!sAssets.TryGetValue(lKey, out Object lAsset) || !lAsset)
			{
				if (lPrefab) lAsset = new GameObject(lName) { mAsset = true };
				else
				{
					lAsset = (Object)Activator.CreateInstance(iType, true);
					lAsset.name = lName;
				}
				sAssets[lKey] = lAsset;
			}
			if (!lPrefab || iType.IsInstanceOfType(lAsset)) return lAsset;
			GameObject lObject = (GameObject)lAsset;
			return lObject.GetComponent(iType) ?? lObject.AddComponent(iType);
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
