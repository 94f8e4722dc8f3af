// Part of the Unity engine stand-in: the platform and language enums.
namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }

	public enum SystemLanguage { English = 10, Japanese = 22 }
}
