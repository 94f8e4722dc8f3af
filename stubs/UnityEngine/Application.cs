// Part of the Unity engine stand-in: the application (levels, data path, quit, URLs, language, platform).
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The last level LoadLevel loaded ("" before the first).</summary>
		public static string loadedLevelName => EngineHost.LoadedLevels.Count > 0 ? EngineHost.LoadedLevels[^1] : "";
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => EngineHost.Language;
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }

		/// <summary>Loads the level at the end of the frame (see EngineHost.OnLoadLevel).</summary>
		public static void LoadLevel(string iName) { EngineCore.sPendingLevel = iName; }

		/// <summary>Sends OnApplicationQuit to every script in the scene, then writes PlayerPrefs, as Unity does on quit.</summary>
		public static void Quit()
		{
			EngineCore.broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void OpenURL(string iUrl)
		{
			EngineHost.OpenedUrls.Add(iUrl);
			Debug.Log("OpenURL: " + iUrl);
		}
	}
}
