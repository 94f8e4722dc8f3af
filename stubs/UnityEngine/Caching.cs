// Engine stand-in (UnityEngine): the asset bundle cache of WWW.LoadFromCacheOrDownload, a folder in Application.persistentDataPath.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	/// <summary>The cache of downloaded asset bundles, kept by URL and version in persistentDataPath/BundleCache.</summary>
	public static class Caching {
		private static string folder { get { return Path.Combine(Application.persistentDataPath, "BundleCache"); } }

		/// <summary>Empties the cache folder.</summary>
		public static bool CleanCache() {
			if(Directory.Exists(folder)) { Directory.Delete(folder, true); }
			return true;
		}

		/// <summary>The cache file of a URL at a version.</summary>
		internal static string pathOf(string iUrl, int iVersion) {
			string lHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(iUrl)));
			return Path.Combine(folder, lHash + "_" + iVersion);
		}
	}
}
