// Stand-in for the Facebook SDK's Android implementation: logs each call, succeeds at once and records the last feed post.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// Android Facebook without a device: init completes at once, login logs in, a feed post answers without
	/// error. <see cref="LastFeed"/> keeps the last post's arguments by parameter name (link, linkName,
	/// linkCaption, ...); <see cref="FeedCount"/> counts posts.
	/// </summary>
	public class AndroidFacebook : MonoBehaviour, IFacebook
	{
		public static Dictionary<string, string> LastFeed;
		public static int FeedCount;

		private bool mLoggedIn;

		public bool IsLoggedIn
		{
			get { return mLoggedIn; }
		}

		public void Init(FB.InitDelegate onInitComplete, FB.HideUnityDelegate onHideUnity)
		{
			Debug.Log("AndroidFacebook.Init");
			onInitComplete();
		}

		public void Login(string scope, FB.FacebookDelegate callback)
		{
			Debug.Log("AndroidFacebook.Login scope=" + scope);
			mLoggedIn = true;
			callback(new FBResult("{\"is_logged_in\":true}"));
		}

		public void Logout()
		{
			Debug.Log("AndroidFacebook.Logout");
			mLoggedIn = false;
		}

		public void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FB.FacebookDelegate callback)
		{
			Debug.Log("AndroidFacebook.Feed link=" + link + " linkName=" + linkName + " linkCaption=" + linkCaption
				+ " linkDescription=" + linkDescription + " picture=" + picture + " toId=" + toId);
			if (!mLoggedIn) {
				callback(new FBResult(null, "not logged in"));
				return;
			}
			LastFeed = new Dictionary<string, string> {
				{ "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption },
				{ "linkDescription", linkDescription }, { "picture", picture }, { "mediaSource", mediaSource },
				{ "actionName", actionName }, { "actionLink", actionLink }, { "reference", reference }
			};
			FeedCount++;
			callback(new FBResult("{\"id\":\"post_" + FeedCount + "\"}"));
		}
	}
}
