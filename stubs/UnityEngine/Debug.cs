// Part of the Unity engine stand-in: logging to the console.
using System;

namespace UnityEngine
{
	/// <summary>Writes log lines to the console; errors start with "Error: ", warnings with "Warning: ".</summary>
	public static class Debug
	{
		public static void Log(object iMessage) => Console.WriteLine(iMessage);
		public static void LogWarning(object iMessage) => Console.WriteLine("Warning: " + iMessage);
		public static void LogError(object iMessage)
		{
			EngineHost.Errors.Add(iMessage?.ToString());
			Console.WriteLine("Error: " + iMessage);
		}
	}
}
