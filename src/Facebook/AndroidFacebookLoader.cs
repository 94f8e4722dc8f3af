/*
 * Hands the compiled Facebook loader an AndroidFacebook component, adding one if absent.
 */
using UnityEngine;

namespace Facebook
{
	public class AndroidFacebookLoader : FB.CompiledFacebookLoader
	{
		protected override IFacebook fb
		{
			get{ return FBComponentFactory.GetComponent<AndroidFacebook>(IfNotExist.AddNew);}
		}
	}
}
