// Part of the Unity engine stand-in: the platform and language enums.
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Japanese = 22 }
}
