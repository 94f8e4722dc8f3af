// Part of the Unity engine stand-in: the host side (the player loop and editor settings that a test or example drives).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Drives the engine: Frame() runs one frame (input, Start, Update, coroutines and Invokes, engine components,
	/// LateUpdate, then the end-of-frame Destroys and a pending LoadLevel). Reset() starts over as a new run of the program.
	/// </summary>
	public static partial class EngineHost
	{
		/// <summary>Unscaled seconds per frame; Time.deltaTime is FrameTime * Time.timeScale.</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>Application.persistentDataPath (created on first use).</summary>
		public static string PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
		/// <summary>Builds the objects of a level that Application.LoadLevel loads (called with its name).</summary>
		public static Action<string> OnLoadLevel;
		/// <summary>Every level name loaded, in order (Application.loadedLevelName is the last).</summary>
		public static readonly List<string> LoadedLevels = new List<string>();
		/// <summary>Every URL passed to Application.OpenURL.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Every error logged (Debug.LogError, and the exceptions that scripts throw), in order.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Application.systemLanguage.</summary>
		public static SystemLanguage Language = SystemLanguage.English;

		/// <summary>Destroys every object, clears time, levels, logs, hooks and the devices' state (settings stay).</summary>
		public static void Reset()
		{
			EngineCore.reset();
			Resources.reset();
			Time.reset();
			LoadedLevels.Clear();
			OpenedUrls.Clear();
			Errors.Clear();
			OnLoadLevel = null;
			resetDevices();
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			beginFrameDevices();
			Time.advance(FrameTime);
			EngineCore.update();
			EngineCore.runCoroutinesAndInvokes();
			Animation.advanceAll(Time.deltaTime);
			EngineCore.lateUpdate();
			EngineCore.runDestroys();
			EngineCore.runLevelLoad();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float iSeconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(iSeconds / FrameTime)); i > 0; i--) Frame();
		}

		/// <summary>Runs frames until the condition holds (checked before each frame); false if iMaxSeconds pass first.</summary>
		public static bool RunUntil(Func<bool> iCondition, float iMaxSeconds = 30f)
		{
			for (float t = 0f; t <= iMaxSeconds; t += FrameTime)
			{
				if (iCondition()) return true;
				Frame();
			}
			return iCondition();
		}

		/// <summary>Sends OnApplicationPause(iPaused) to every script in the scene, as when the app goes to/returns from the background.</summary>
		public static void Pause(bool iPaused) => EngineCore.broadcast("OnApplicationPause", iPaused);
	}
}
