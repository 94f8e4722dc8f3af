// Stand-in for the native dialog plug-in's DialogManager: logs the dialog and keeps it open until the host answers.
using System;
using UnityEngine;

/// <summary>
/// Native select dialog. <see cref="ShowSelectDialog"/> opens it (<see cref="IsOpen"/>, <see cref="Title"/>,
/// <see cref="Message"/>); the player's answer is given by <see cref="Press"/>, which calls the callback.
/// </summary>
public class DialogManager : MonoBehaviour
{
	private static DialogManager mInstance;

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

	public string DecideLabel { get; private set; }

	public string CancelLabel { get; private set; }

	public string CloseLabel { get; private set; }

	public string Title { get; private set; }

	public string Message { get; private set; }

	public bool IsOpen
	{
		get { return mCallback != null; }
	}

	public void SetLabel(string decide, string cancel, string close)
	{
		DecideLabel = decide;
		CancelLabel = cancel;
		CloseLabel = close;
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Debug.Log("DialogManager: [" + title + "] " + message + " (" + DecideLabel + " / " + CancelLabel + ")");
		Title = title;
		Message = message;
		mCallback = callback;
	}

	/// <summary>The player's answer: true for the decide button, false for cancel.</summary>
	public void Press(bool decide)
	{
		if (!IsOpen) {
			Debug.LogWarning("DialogManager: no dialog is open");
			return;
		}
		Debug.Log("DialogManager: pressed " + (decide ? DecideLabel : CancelLabel));
		Action<bool> _callback = mCallback;
		mCallback = null;
		_callback(decide);
	}
}
