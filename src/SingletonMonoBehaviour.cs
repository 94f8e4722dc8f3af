using UnityEngine;

/// <summary>
/// One instance of T per scene (or per run, for a manager that keeps itself with DontDestroyOnLoad).
/// GetInstance finds it in the scene or makes it; a second copy destroys itself in Awake.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	private static T sInstance;
	private bool mIsInitialized;

	/// <summary>
	/// The instance in the scene, else a new GameObject named after T carrying it. The instance is
	/// initialized before it is handed out, even when its own Awake has not run yet, so the order
	/// in which a scene's objects wake up does not matter.
	/// </summary>
	public static T GetInstance()
	{
		if (!sInstance) {
			sInstance = FindObjectOfType<T>();
			if (!sInstance) {
				sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
		}
		((SingletonMonoBehaviour<T>)sInstance).initializeOnce();
		return sInstance;
	}

	/// <summary>
	/// Set-up of the instance, run once.
	/// </summary>
	protected virtual void Initialize() {}

	/// <summary>
	/// A second copy is destroyed; the first records itself and is initialized.
	/// </summary>
	protected virtual void Awake()
	{
		if (sInstance && sInstance != this) {
			enabled = false;
			Destroy(this);
			return;
		}
		sInstance = (T)this;
		initializeOnce();
	}

	private void initializeOnce()
	{
		if (mIsInitialized) {
			return;
		}
		mIsInitialized = true;
		Initialize();
	}
}
