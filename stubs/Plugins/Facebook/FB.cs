// Stand-in for the Facebook SDK's FB entry point: loads the platform's IFacebook and forwards init, login, logout and feed to it.
using System.Collections.Generic;
using UnityEngine;
using Facebook;

/// <summary>
/// Facebook SDK entry point. Init adds the platform's loader (AndroidFacebookLoader on Android) to the SDK's
/// GameObject; when the loader starts it hands its IFacebook over and that one is initialised.
/// </summary>
public static class FB
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	private static IFacebook mFacebook;
	private static InitDelegate mOnInit;
	private static HideUnityDelegate mOnHideUnity;

	/// <summary>The loaded implementation, or null before it is loaded (or after its object is gone).</summary>
	private static IFacebook facebook
	{
		get { return (mFacebook as UnityEngine.Object) ? mFacebook : null; }
	}

	public static bool IsLoggedIn
	{
		get { return facebook != null && facebook.IsLoggedIn; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		Debug.Log("FB.Init");
		mOnInit = onInitComplete;
		mOnHideUnity = onHideUnity;
		if (facebook != null) {
			facebook.Init(onInitComplete, onHideUnity);
		} else if (Application.platform == RuntimePlatform.Android) {
			FBComponentFactory.GetComponent<AndroidFacebookLoader>(IfNotExist.AddNew);
		} else {
			FBComponentFactory.GetComponent<CanvasFacebookLoader>(IfNotExist.AddNew);
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (isReady(callback)) {
			facebook.Login(scope, callback);
		}
	}

	public static void Logout()
	{
		if (facebook != null) {
			facebook.Logout();
		}
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		if (isReady(callback)) {
			facebook.Feed(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName,
				actionLink, reference, properties, callback);
		}
	}

	/// <summary>Answers the callback with an error when Init has not completed.</summary>
	private static bool isReady(FacebookDelegate iCallback)
	{
		if (facebook != null) {
			return true;
		}
		Debug.LogError("FB: call before FB.Init completed");
		iCallback(new FBResult(null, "FB.Init has not completed"));
		return false;
	}

	/// <summary>Takes the implementation a loader supplies and initialises it.</summary>
	private static void setFacebook(IFacebook iFacebook)
	{
		mFacebook = iFacebook;
		iFacebook.Init(mOnInit, mOnHideUnity);
	}

	/// <summary>Loader of an implementation compiled into the game; it supplies it when started.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		protected void Start()
		{
			setFacebook(fb);
			Destroy(this);
		}
	}

	/// <summary>Loader of an implementation fetched by class name; none is available to this stand-in.</summary>
	public abstract class RemoteFacebookLoader : MonoBehaviour
	{
		protected abstract string className { get; }

		protected void Start()
		{
			Debug.LogError("FB: the remote implementation " + className + " cannot be loaded on this platform");
			Destroy(this);
		}
	}
}
