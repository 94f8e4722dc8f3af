// Engine stand-in (UnityEngine): the host side of the devices (touch screen, audio log, download host map).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// The devices part of the host: fingers on the screen (TouchDown/TouchMove/TouchUp, Tap, Flick) turned into
	/// Input's touches at the start of each frame, the audio log, and the host names that WWW maps to this machine.
	/// </summary>
	public static partial class EngineHost {
		/// <summary>The name of every clip an AudioSource played (Play and PlayOneShot), in order.</summary>
		public static readonly List<string> AudioLog = new List<string>();

		/// <summary>URL host names WWW replaces by "127.0.0.1:port" (a setting: Reset keeps it).</summary>
		public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();

		/// <summary>A finger the host has put on the screen.</summary>
		private class Finger {
			public int mId;
			public Vector2 mPosition, mReported;
			public bool mBegan, mUp;
		}

		private static readonly List<Finger> sFingers = new List<Finger>();

		/// <summary>Puts a finger down at the screen position (pixels, origin bottom-left); Began in the next frame.</summary>
		public static void TouchDown(Vector2 iScreenPos, int iFinger = 0) {
			sFingers.Add(new Finger { mId = iFinger, mPosition = iScreenPos });
		}

		/// <summary>Moves a finger that is down; Moved in the next frame.</summary>
		public static void TouchMove(Vector2 iScreenPos, int iFinger = 0) {
			Finger lFinger = sFingers.Find(f => f.mId == iFinger && !f.mUp);
			if(lFinger != null) { lFinger.mPosition = iScreenPos; }
		}

		/// <summary>Lifts a finger; Ended in the next frame, then gone.</summary>
		public static void TouchUp(int iFinger = 0) {
			Finger lFinger = sFingers.Find(f => f.mId == iFinger && !f.mUp);
			if(lFinger != null) { lFinger.mUp = true; }
		}

		/// <summary>A tap: down, two frames, up, two frames.</summary>
		public static void Tap(Vector2 iScreenPos) {
			TouchDown(iScreenPos);
			Frame();
			Frame();
			TouchUp();
			Frame();
			Frame();
		}

		/// <summary>A flick: down at iFrom, a frame, moved to iTo, a frame, up, two frames.</summary>
		public static void Flick(Vector2 iFrom, Vector2 iTo) {
			TouchDown(iFrom);
			Frame();
			TouchMove(iTo);
			Frame();
			TouchUp();
			Frame();
			Frame();
		}

		static void resetDevices() {
			sFingers.Clear();
			Input.sTouches.Clear();
			Input.sMousePosition = Vector3.zero;
			AudioLog.Clear();
			PlayerPrefs.forget();
		}

		/// <summary>Turns the fingers into this frame's touches: Began, then Moved or Stationary, Ended after the release.</summary>
		static void beginFrameDevices() {
			Input.sTouches.Clear();
			foreach(Finger lFinger in sFingers.ToArray()) {
				Touch lTouch = new Touch { fingerId = lFinger.mId, position = lFinger.mPosition };
				if(!lFinger.mBegan) {
					lTouch.phase = TouchPhase.Began;
					lFinger.mBegan = true;
				} else {
					lTouch.deltaPosition = lFinger.mPosition - lFinger.mReported;
					if(lFinger.mUp) {
						lTouch.phase = TouchPhase.Ended;
						sFingers.Remove(lFinger);
					} else {
						lTouch.phase = lTouch.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
					}
				}
				lFinger.mReported = lFinger.mPosition;
				Input.sTouches.Add(lTouch);
			}
			if(Input.sTouches.Count > 0) { Input.sMousePosition = Input.sTouches[0].position; }
		}
	}
}
