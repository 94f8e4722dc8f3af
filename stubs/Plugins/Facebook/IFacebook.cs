// Stand-in for the Facebook SDK's IFacebook: the platform implementation that FB forwards to.
using System.Collections.Generic;

namespace Facebook
{
	/// <summary>The calls FB hands on to the platform's implementation.</summary>
	public interface IFacebook
	{
		bool IsLoggedIn { get; }

		void Init(FB.InitDelegate onInitComplete, FB.HideUnityDelegate onHideUnity);

		void Login(string scope, FB.FacebookDelegate callback);

		void Logout();

		void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FB.FacebookDelegate callback);
	}
}
