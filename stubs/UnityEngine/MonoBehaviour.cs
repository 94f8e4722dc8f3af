// Part of the Unity engine stand-in: the base of game scripts (life cycle, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>A game script; its messages (Awake, Start, Update...) are found by name on the runtime type.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>mAwoken: Awake ran; mRunning: OnEnable ran and OnDisable not since; mStarted: Start ran.</summary>
		[NonSerialized] internal bool mAwoken, mRunning, mStarted;

		/// <summary>Runs the routine to its first yield now, then once a frame after Update while it waits.</summary>
		public Coroutine StartCoroutine(IEnumerator iRoutine) => EngineCore.startCoroutine(this, iRoutine, null);
		public Coroutine StartCoroutine(string iName, object iValue = null)
		{
			System.Reflection.MethodInfo m = EngineCore.method(GetType(), iName);
			if (m == null) { Debug.LogError("Coroutine '" + iName + "' couldn't be started!"); return null; }
			return EngineCore.invoke(this, m, iValue) is IEnumerator e ? EngineCore.startCoroutine(this, e, iName) : null;
		}
		public void StopCoroutine(string iName) => EngineCore.stopCoroutines(c => ReferenceEquals(c.mOwner, this) && c.mName == iName);
		public void StopAllCoroutines() => EngineCore.stopCoroutines(c => ReferenceEquals(c.mOwner, this));

		/// <summary>Calls the method by name after iDelay seconds of scaled time (at the earliest the next frame).</summary>
		public void Invoke(string iName, float iDelay) => EngineCore.invokeLater(this, iName, iDelay);
	}
}
