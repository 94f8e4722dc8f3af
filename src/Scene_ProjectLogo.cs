/*
 * Project logo scene startup: hides the banner ad, creates the project logo menu by name through
 * UI_Manager and records a view of this screen.
 */
using UnityEngine;

public class Scene_ProjectLogo : SingletonMonoBehaviour<Scene_ProjectLogo> {

	// Use this for initialization
	protected override void Initialize () {
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewHide();
		SingletonMonoBehaviour<UI_Manager>.GetInstance().create<Menu_ProjectLogo>("Menu_ProjectLogo");

		AnalyticsWrapper.analyticsTrackView("Project Logo");
	}
}
