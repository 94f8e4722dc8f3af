// Part of the Unity engine stand-in: yield instructions for coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Waits the given seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float iSeconds) { mSeconds = iSeconds; }
	}

	/// <summary>A yield that waits while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> mPredicate;
		public WaitUntil(Func<bool> iPredicate) { mPredicate = iPredicate; }
		public override bool keepWaiting => !mPredicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> mPredicate;
		public WaitWhile(Func<bool> iPredicate) { mPredicate = iPredicate; }
		public override bool keepWaiting => mPredicate();
	}

	/// <summary>An operation that the engine finishes at once (isDone is true).</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
		public float progress => 1f;
	}
}
