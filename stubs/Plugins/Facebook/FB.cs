// Stand-in for the Facebook SDK's FB entry point: loads the platform's IFacebook and forwards init, login, logout and feed to it.
using System.Collections.Generic;
using UnityEngine;
using Facebook;

/// <summary>
/// Facebook SDK entry point. Init adds the Android loader (the stand-in's platform is Android) to the SDK's
/// GameObject; when the loader starts it hands its IFacebook over and that one is initialised. Login and Feed
/// are only called once Init has completed.
/// </summary>
public static class FB
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	private static IFacebook mFacebook;
	private static InitDelegate mOnInit;
	private static HideUnityDelegate mOnHideUnity;

	public static bool IsLoggedIn
	{
		get { return mFacebook != null && mFacebook.IsLoggedIn; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		Debug.Log("FB.Init");
		mOnInit = onInitComplete;
		mOnHideUnity = onHideUnity;
		FBComponentFactory.GetComponent<AndroidFacebookLoader>(IfNotExist.AddNew);
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		mFacebook.Login(scope, callback);
	}

	public static void Logout()
	{
		mFacebook.Logout();
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		mFacebook.Feed(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName,
			actionLink, reference, properties, callback);
	}

	/// <summary>Loader of an implementation compiled into the game; it supplies it when started.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		protected void Start()
		{
			mFacebook = fb;
			mFacebook.Init(mOnInit, mOnHideUnity);
			Destroy(this);
		}
	}

	/// <summary>Loader of an implementation fetched by class name (the web one); the stand-in never loads it.</summary>
	public abstract class RemoteFacebookLoader : MonoBehaviour
	{
		protected abstract string className { get; }
	}
}
