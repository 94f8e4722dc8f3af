// The host's part of the game (what Unity's player and the scenes would do): builds the start object of each scene
// that the game loads, fills the prefabs the boot creates, runs frames and prints what the game logs.
using System;
using UnityEngine;

/// <summary>
/// Starts the game at its first scene and runs the boot until the title is loaded.
/// </summary>
public static class Program
{
	/// <summary>
	/// The logo menus' transition clip length in seconds, as the prefab's animation would have it.
	/// </summary>
	private const float TRANSITION_LENGTH = 0.5f;

	public static int Main()
	{
		EngineHost.OnLoadLevel = buildScene;
		fillLogoMenu<Menu_DalrimexLogo>("UIs/Menu_DalrimexLogo");
		fillLogoMenu<Menu_ProjectLogo>("UIs/Menu_ProjectLogo");

		Console.WriteLine("[host] scene DALRIMEX_LOGO");
		new GameObject("Scene_DalrimexLogo").AddComponent<Scene_DalrimexLogo>();
		bool lTitle = EngineHost.RunUntil(() => Application.loadedLevelName == Scene.TITLE.ToString(), 20);
		Console.WriteLine(lTitle ? "[host] TITLE loaded" : "[host] TITLE was not reached");
		return lTitle ? 0 : 1;
	}

	/// <summary>
	/// Fills a logo menu prefab the way its inspector does: one transition animation with a clip.
	/// </summary>
	private static void fillLogoMenu<T>(string iPath) where T : BRTransitionMenu
	{
		T lMenu = Resources.Load<T>(iPath);
		Animation lAnimation = lMenu.gameObject.AddComponent<Animation>();
		AnimationClip lClip = new AnimationClip();
		lClip.name = "Transition";
		lClip.length = TRANSITION_LENGTH;
		lAnimation.AddClip(lClip, lClip.name);
		lMenu.transitions = new Animation[] { lAnimation };
	}

	/// <summary>
	/// Builds the start object of the scene that Application.LoadLevel asked for.
	/// </summary>
	private static void buildScene(string iLevel)
	{
		Console.WriteLine("[host] scene " + iLevel);
		if (iLevel == Scene.PROJECT_LOGO.ToString()) {
			new GameObject("Scene_ProjectLogo").AddComponent<Scene_ProjectLogo>();
		}
	}
}
