// Stand-in for the Facebook SDK's FBComponentFactory: the SDK's components live on one persistent GameObject.
using UnityEngine;

namespace Facebook
{
	/// <summary>Gets (or adds) components on the persistent "UnityFacebookSDKPlugin" GameObject.</summary>
	public static class FBComponentFactory
	{
		public const string gameObjectName = "UnityFacebookSDKPlugin";

		private static GameObject mObject;

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			if (mObject == null) {
				mObject = new GameObject(gameObjectName);
				UnityEngine.Object.DontDestroyOnLoad(mObject);
			}
			T _component = mObject.GetComponent<T>();
			if (_component == null && ifNotExist == IfNotExist.AddNew) {
				_component = mObject.AddComponent<T>();
			}
			return _component;
		}
	}
}
