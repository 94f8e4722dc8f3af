// Engine stand-in (UnityEngine): JSON into plain objects, handed on to System.Text.Json (fields included).
using System.Text.Json;

namespace UnityEngine {
	/// <summary>JSON into plain objects with public fields.</summary>
	public static class JsonUtility {
		private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string iJson) { return JsonSerializer.Deserialize<T>(iJson, sOptions); }
	}
}
