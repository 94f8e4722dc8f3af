using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine and an empty save folder, as a first run of the program.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string mDataPath = Path.Combine(Path.GetTempPath(), "escape-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = mDataPath;
	}

	/// <summary>
	/// A script's exception or logged error fails the test; the engine itself only logs them.
	/// </summary>
	public void Dispose()
	{
		string[] lErrors = EngineHost.Errors.ToArray();
		EngineHost.Reset();
		if (Directory.Exists(mDataPath)) {
			Directory.Delete(mDataPath, true);
		}
		Assert.Empty(lErrors);
	}

	/// <summary>
	/// A scene as loaded: the root made inactive, given the game camera, filled, then woken (the frames are the caller's).
	/// </summary>
	public static GameObject scene(Action<GameObject> iFill)
	{
		GameObject lRoot = new GameObject("Scene");
		lRoot.SetActive(false);
		GameObject lCamera = MainScene.child(lRoot, "Main Camera", new Vector3(0, 0, -1000));
		lCamera.tag = "MainCamera";
		lCamera.AddComponent<Camera>();
		iFill(lRoot);
		lRoot.SetActive(true);
		return lRoot;
	}

	/// <summary>
	/// Fills a menu prefab the way its inspector does: one transition animation with a clip of the given length.
	/// </summary>
	protected static T transitionMenu<T>(string iPath, float iLength) where T : BRTransitionMenu
	{
		T lMenu = Resources.Load<T>(iPath);
		Animation lAnimation = lMenu.gameObject.AddComponent<Animation>();
		AnimationClip lClip = new AnimationClip();
		lClip.name = "Transition";
		lClip.length = iLength;
		lAnimation.AddClip(lClip, lClip.name);
		lMenu.transitions = new Animation[] { lAnimation };
		return lMenu;
	}
}
