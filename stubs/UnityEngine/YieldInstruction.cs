// Part of the Unity engine stand-in: yield instructions for coroutines.
using System;

namespace UnityEngine
{
	/// <summary>Waits the given seconds of scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float iSeconds) { mSeconds = iSeconds; }
	}

	/// <summary>A yield that waits while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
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

	/// <summary>An operation that the engine finishes at once (a coroutine yielding it goes on the next frame).</summary>
	public class AsyncOperation { }
}
