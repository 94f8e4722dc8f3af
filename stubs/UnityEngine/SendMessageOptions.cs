// Part of the Unity engine stand-in: whether SendMessage needs a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
