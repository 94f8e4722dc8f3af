/*
 * Logo scene startup: hides the banner ad, creates the logo menu by name through UI_Manager and
 * records a view of this screen.
 */
using UnityEngine;

public class Scene_DalrimexLogo : SingletonMonoBehaviour<Scene_DalrimexLogo> {

	// Use this for initialization
	protected override void Initialize () {
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewHide();
		SingletonMonoBehaviour<UI_Manager>.GetInstance().create<Menu_DalrimexLogo>("Menu_DalrimexLogo");

		AnalyticsWrapper.analyticsTrackView("Dalrimex Logo");
	}
}
