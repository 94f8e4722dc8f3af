// Stand-in for the native dialog plug-in's DialogManager: logs the dialog and keeps it open until the host answers.
using System;
using UnityEngine;

/// <summary>
/// Native select dialog. <see cref="ShowSelectDialog"/> opens it (<see cref="IsOpen"/>); the player's answer is
/// given by <see cref="Press"/>, which calls the callback.
/// </summary>
public class DialogManager : MonoBehaviour
{
	private static DialogManager mInstance;

	private string mLabels;
	private Action<bool> mCallback;

	public static DialogManager Instance
	{
		get {
			if (mInstance == null) {
				GameObject _object = new GameObject("DialogManager");
				DontDestroyOnLoad(_object);
				mInstance = _object.AddComponent<DialogManager>();
			}
			return mInstance;
		}
	}

	public bool IsOpen
	{
		get { return mCallback != null; }
	}

	public void SetLabel(string decide, string cancel, string close)
	{
		mLabels = decide + " / " + cancel;
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Debug.Log("DialogManager: [" + title + "] " + message + " (" + mLabels + ")");
		mCallback = callback;
	}

	/// <summary>The player's answer to the open dialog: true for the decide button, false for cancel.</summary>
	public void Press(bool decide)
	{
		Debug.Log("DialogManager: pressed " + (decide ? "decide" : "cancel"));
		Action<bool> _callback = mCallback;
		mCallback = null;
		_callback(decide);
	}
}
