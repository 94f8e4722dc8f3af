/*
 * Makes the remote Facebook loader use the class named CanvasFacebook.
 */
using UnityEngine;

namespace Facebook
{
	public class CanvasFacebookLoader : FB.RemoteFacebookLoader
	{
		protected override string className
		{
			get{return "CanvasFacebook";}
		}

	}
}
