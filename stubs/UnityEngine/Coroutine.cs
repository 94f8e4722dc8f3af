// Part of the Unity engine stand-in: a running coroutine (also something to yield on).
using System.Collections;

namespace UnityEngine
{
	/// <summary>A coroutine started by StartCoroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal string mName;
		/// <summary>mWait: what it yielded; mUntil: the time a WaitForSeconds ends; mFrame: the frame it yielded in.</summary>
		internal object mWait;
		internal double mUntil;
		internal int mFrame;
		internal bool mDone;
		/// <summary>The coroutine waiting for this one, resumed as soon as this one ends.</summary>
		internal Coroutine mWaiter;

		internal Coroutine() { }
	}
}
