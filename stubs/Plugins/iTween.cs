// Stand-in for the iTween tweening plug-in: moves, scales and fades GameObjects over time, one iTween component per tween.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A running tween on the GameObject it is added to. It interpolates in Update with Time.deltaTime, then
/// sends "oncomplete" to "oncompletetarget" (the game always names both) and removes itself, so callers can
/// poll <c>GetComponent&lt;iTween&gt;()</c> until it is gone. A time of zero applies at once without a component.
/// Keys: x, y, z, time (default 1), islocal, easetype (default easeOutExpo), oncomplete, oncompletetarget, a.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>The ease curves the game uses (easeOutExpo as the default).</summary>
	public enum EaseType
	{
		linear, easeOutSine, easeOutExpo
	}

	private Func<Action<float>> mBegin;	// reads the start values and gives the setter for an eased fraction
	private Action<float> mApply;
	private float mTime;
	private float mElapsed;
	private EaseType mEase;
	private Hashtable mArgs;

	/// <summary>Builds the argument table from key, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable _hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			_hash[args[i]] = args[i + 1];
		}
		return _hash;
	}

	/// <summary>Moves to the given x/y/z (world position, or localPosition with islocal).</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		move(target, args, false);
	}

	/// <summary>Moves by the given x/y/z amounts.</summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		move(target, args, true);
	}

	/// <summary>Scales localScale to the given x/y/z.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform _t = target.transform;
		start(target, args, () => {
			Vector3 _from = _t.localScale;
			Vector3 _to = destination(args, _from, false);
			return e => _t.localScale = _from + (_to - _from) * e;
		});
	}

	/// <summary>
	/// Called every frame: moves localScale toward the given x/y/z by this frame's share of "time".
	/// </summary>
	public static void ScaleUpdate(GameObject target, Hashtable args)
	{
		float _time = number(args, "time", 1f);
		float _k = _time > 0f ? Math.Min(1f, Time.deltaTime / _time) : 1f;
		Vector3 _scale = target.transform.localScale;
		target.transform.localScale = _scale + (destination(args, _scale, false) - _scale) * _k;
	}

	/// <summary>Fades every SpriteRenderer in the target and its children to alpha over time.</summary>
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("a", alpha, "time", time));
	}

	/// <summary>Fades every SpriteRenderer in the target and its children to "a".</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		float _alpha = number(args, "a", 0f);
		start(target, args, () => {
			SpriteRenderer[] _sprites = target.GetComponentsInChildren<SpriteRenderer>(true);
			float[] _from = Array.ConvertAll(_sprites, s => s.color.a);
			return e => {
				for (int i = 0; i < _sprites.Length; i++) {
					Color _c = _sprites[i].color;
					_c.a = _from[i] + (_alpha - _from[i]) * e;
					_sprites[i].color = _c;
				}
			};
		});
	}

	private static void move(GameObject iTarget, Hashtable iArgs, bool iRelative)
	{
		Transform _t = iTarget.transform;
		bool _local = iArgs.ContainsKey("islocal") && (bool)iArgs["islocal"];
		start(iTarget, iArgs, () => {
			Vector3 _from = _local ? _t.localPosition : _t.position;
			Vector3 _to = destination(iArgs, _from, iRelative);
			return e => {
				Vector3 _p = _from + (_to - _from) * e;
				if (_local) {
					_t.localPosition = _p;
				} else {
					_t.position = _p;
				}
			};
		});
	}

	/// <summary>Starts a tween, or applies it at once when its time is zero.</summary>
	private static void start(GameObject iTarget, Hashtable iArgs, Func<Action<float>> iBegin)
	{
		float _time = number(iArgs, "time", 1f);
		if (_time <= 0f) {
			iBegin()(1f);
			complete(iArgs);
			return;
		}
		iTween _tween = iTarget.AddComponent<iTween>();
		_tween.mBegin = iBegin;
		_tween.mTime = _time;
		_tween.mArgs = iArgs;
		_tween.mEase = iArgs.ContainsKey("easetype") ? (EaseType)iArgs["easetype"] : EaseType.easeOutExpo;
	}

	private void Update()
	{
		if (mApply == null) {
			mApply = mBegin();
		}
		mElapsed += Time.deltaTime;
		float _p = Math.Min(1f, mElapsed / mTime);
		mApply(ease(mEase, _p));
		if (_p >= 1f) {
			complete(mArgs);
			Destroy(this);
		}
	}

	private static void complete(Hashtable iArgs)
	{
		if (iArgs.ContainsKey("oncomplete")) {
			((GameObject)iArgs["oncompletetarget"]).SendMessage((string)iArgs["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The start value with the axes given in args replaced (or, relative, added).</summary>
	private static Vector3 destination(Hashtable iArgs, Vector3 iFrom, bool iRelative)
	{
		return new Vector3(axis(iArgs, "x", iFrom.x, iRelative), axis(iArgs, "y", iFrom.y, iRelative),
			axis(iArgs, "z", iFrom.z, iRelative));
	}

	private static float axis(Hashtable iArgs, string iKey, float iFrom, bool iRelative)
	{
		if (!iArgs.ContainsKey(iKey)) {
			return iFrom;
		}
		return number(iArgs, iKey, 0f) + (iRelative ? iFrom : 0f);
	}

	private static float number(Hashtable iArgs, string iKey, float iDefault)
	{
		return iArgs.ContainsKey(iKey) ? Convert.ToSingle(iArgs[iKey]) : iDefault;
	}

	private static float ease(EaseType iType, float iT)
	{
		switch (iType) {
		case EaseType.easeOutSine:
			return (float)Math.Sin(iT * Math.PI / 2);
		case EaseType.easeOutExpo:
			return 1f - (float)Math.Pow(1 - iT, 6);
		default:
			return iT;
		}
	}
}
