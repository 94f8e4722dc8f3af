using UnityEngine;

/// <summary>
/// Creates the UI prefabs kept in Resources/UIs.
/// </summary>
public class UI_Manager : SingletonMonoBehaviour<UI_Manager>
{
	private const string RESOURCE_PATH = "UIs/";

	/// <summary>
	/// Instantiates UIs/iName and returns the copy.
	/// </summary>
	public T create<T>(string iName) where T : Object
	{
		return Instantiate(Resources.Load<T>(RESOURCE_PATH + iName));
	}
}
