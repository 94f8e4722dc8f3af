// Stand-in for the Facebook SDK's FBComponentFactory: the SDK's components live on one persistent GameObject.
using UnityEngine;

namespace Facebook
{
	/// <summary>Gets (or adds) components on the persistent "UnityFacebookSDKPlugin" GameObject.</summary>
	public static class FBComponentFactory
	{
		private static GameObject mObject;

		/// <summary>The game only asks for <see cref="IfNotExist.AddNew"/>: a missing component is added.</summary>
		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
		{
			if (mObject == null) {
				mObject = new GameObject("UnityFacebookSDKPlugin");
				UnityEngine.Object.DontDestroyOnLoad(mObject);
			}
			T _component = mObject.GetComponent<T>();
			return _component ? _component : mObject.AddComponent<T>();
		}
	}
}
