// Stand-in for the Facebook SDK's Android implementation: logs each call, succeeds and records the last feed post.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// Android Facebook without a device: init completes at once, login logs in after <see cref="LoginSeconds"/>
	/// (the user's time over the dialog, which a test sets), a feed post answers without error.
	/// <see cref="LastFeed"/> keeps the last post's link, linkName and linkCaption; <see cref="FeedCount"/> counts posts.
	/// </summary>
	public class AndroidFacebook : MonoBehaviour, IFacebook
	{
		public static Dictionary<string, string> LastFeed;
		public static int FeedCount;
		public static float LoginSeconds;

		public bool IsLoggedIn { get; private set; }

		public void Init(FB.InitDelegate onInitComplete, FB.HideUnityDelegate onHideUnity)
		{
			Debug.Log("AndroidFacebook.Init");
			onInitComplete();
		}

		public void Login(string scope, FB.FacebookDelegate callback)
		{
			Debug.Log("AndroidFacebook.Login scope=" + scope);
			StartCoroutine(login(callback));
		}

		private IEnumerator login(FB.FacebookDelegate iCallback)
		{
			yield return new WaitForSeconds(LoginSeconds);
			IsLoggedIn = true;
			iCallback(new FBResult(null));
		}

		public void Logout()
		{
			Debug.Log("AndroidFacebook.Logout");
			IsLoggedIn = false;
		}

		public void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FB.FacebookDelegate callback)
		{
			Debug.Log("AndroidFacebook.Feed link=" + link + " linkName=" + linkName + " linkCaption=" + linkCaption);
			LastFeed = new Dictionary<string, string> { { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption } };
			FeedCount++;
			callback(new FBResult(null));
		}
	}
}
