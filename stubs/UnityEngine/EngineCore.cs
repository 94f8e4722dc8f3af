// Part of the Unity engine stand-in: the internals (registry, messages, life cycle, destroy, instantiate, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>The engine's bookkeeping; EngineHost drives it a frame at a time.</summary>
	internal static class EngineCore
	{
		static readonly Assembly sEngine = typeof(Object).Assembly;
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		/// <summary>Pending Invokes: the script, the method, the time it is due and the frame it was asked in.</summary>
		static readonly List<(MonoBehaviour mOwner, string mName, double mAt, int mFrame)> sInvokes = new List<(MonoBehaviour, string, double, int)>();
		/// <summary>Objects to destroy at the end of this frame.</summary>
		static readonly List<Object> sDestroys = new List<Object>();
		internal static string sPendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

		internal static void attach(GameObject iObject, Component iComponent)
		{
			iComponent.mGameObject = iObject;
			iObject.mComponents.Add(iComponent);
		}

		/// <summary>Every script on an object that is not destroyed, object by object in the order they were made.</summary>
		static MonoBehaviour[] behaviours() => sObjects.SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToArray();

		/// <summary>The object and all below it, depth first.</summary>
		internal static List<GameObject> tree(GameObject iRoot, List<GameObject> iList = null)
		{
			iList = iList ?? new List<GameObject>();
			iList.Add(iRoot);
			foreach (Transform t in iRoot.mTransform.mChildren) tree(t.mGameObject, iList);
			return iList;
		}

		internal static IEnumerable<GameObject> sceneObjects() => sObjects.Where(g => g.live).ToArray();

		/// <summary>The components of the type on active scene objects.</summary>
		internal static IEnumerable<T> findAll<T>() => sceneObjects().SelectMany(g => g.mComponents.OfType<T>());

		// ---- messages ----

		/// <summary>The instance method by name with at most one parameter, most derived declaration first, any access.</summary>
		internal static MethodInfo method(Type iType, string iName)
		{
			if (sMethods.TryGetValue((iType, iName), out MethodInfo m)) return m;
			for (Type t = iType; m == null && t != null && t.Assembly != sEngine; t = t.BaseType)
				m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == iName && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
			return sMethods[(iType, iName)] = m;
		}

		/// <summary>Calls the method; the argument is converted to the parameter type; exceptions are logged as in Unity.</summary>
		internal static object invoke(MonoBehaviour iTarget, MethodInfo iMethod, object iValue)
		{
			try
			{
				ParameterInfo[] p = iMethod.GetParameters();
				return iMethod.Invoke(iTarget, p.Length == 0 ? null : new[] { convert(iValue, p[0].ParameterType) });
			}
			catch (Exception e)
			{
				Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		/// <summary>A number converted to a parameter of another number type (SendMessage("SetTime", anInt) to a float).</summary>
		static object convert(object iValue, Type iType) => iValue != null && iType.IsPrimitive && !iType.IsInstanceOfType(iValue)
			? Convert.ChangeType(iValue, iType, CultureInfo.InvariantCulture) : iValue;

		/// <summary>Sends a message to one script: false when it has no such method. A returned IEnumerator runs as a coroutine.</summary>
		internal static bool call(MonoBehaviour iTarget, string iName, object iValue = null)
		{
			MethodInfo m = method(iTarget.GetType(), iName);
			if (m == null) return false;
			if (invoke(iTarget, m, iValue) is IEnumerator e) startCoroutine(iTarget, e, null);
			return true;
		}

		// ---- life cycle ----

		internal static void refresh(GameObject iObject)
		{
			foreach (GameObject g in tree(iObject))
				foreach (Component c in g.mComponents.ToArray()) refresh(c);
		}

		/// <summary>Brings a script's state in line with its object: Awake once live, OnEnable/OnDisable as it starts/stops running.</summary>
		internal static void refresh(Component iComponent)
		{
			if (!(iComponent is MonoBehaviour b) || b.mDestroyed) return;
			bool live() => !b.mDying && b.mGameObject.live;
			if (!b.mAwoken && live())
			{
				b.mAwoken = true;
				call(b, "Awake");
			}
			bool lRun = b.mAwoken && b.enabled && live();
			if (lRun != b.mRunning)
			{
				b.mRunning = lRun;
				call(b, lRun ? "OnEnable" : "OnDisable");
			}
			if (!live()) stopCoroutines(c => ReferenceEquals(c.mOwner, b));
		}

		/// <summary>Sends a message to every script that is awake and in the scene.</summary>
		internal static void broadcast(string iName, object iValue = null)
		{
			foreach (MonoBehaviour b in behaviours())
				if (b.mAwoken && b.mGameObject.live) call(b, iName, iValue);
		}

		/// <summary>Start for scripts that have not started, then Update, for the scripts running at the start of the frame.</summary>
		internal static void update()
		{
			MonoBehaviour[] lList = behaviours();
			foreach (MonoBehaviour b in lList)
				if (b.mRunning && !b.mStarted) { b.mStarted = true; call(b, "Start"); }
			foreach (MonoBehaviour b in lList)
				if (b.mRunning && b.mStarted) call(b, "Update");
		}

		internal static void lateUpdate()
		{
			foreach (MonoBehaviour b in behaviours())
				if (b.mRunning && b.mStarted) call(b, "LateUpdate");
		}

		// ---- serialized fields ----

		/// <summary>The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized];
		/// for the engine's own classes every field not [NonSerialized] (they stand for native state).</summary>
		static FieldInfo[] fields(Type iType)
		{
			if (sFields.TryGetValue(iType, out FieldInfo[] f)) return f;
			List<FieldInfo> lList = new List<FieldInfo>();
			for (Type t = iType; t != null && t != typeof(object); t = t.BaseType)
				lList.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => !x.IsDefined(typeof(NonSerializedAttribute), false) && (t.Assembly == sEngine
						|| (!x.IsInitOnly && (x.IsPublic || x.IsDefined(typeof(SerializeField), true))))));
			return sFields[iType] = lList.ToArray();
		}

		static bool isPlain(Type t) => t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

		static bool isList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static object create(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		/// <summary>As Unity's serializer leaves a new script: null strings "", arrays and lists empty, [Serializable] classes created.</summary>
		internal static void applyDefaults(object iObject, int iDepth)
		{
			if (iDepth > 7) return;
			foreach (FieldInfo f in fields(iObject.GetType()))
			{
				if (f.DeclaringType.Assembly == sEngine) continue;
				Type t = f.FieldType;
				object v = f.GetValue(iObject);
				if (v == null)
				{
					v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
						: isList(t) || isPlain(t) ? create(t) : null;
					if (v != null) f.SetValue(iObject, v);
				}
				if (v != null && isPlain(t)) applyDefaults(v, iDepth + 1);
			}
		}

		static void copyFields(object iFrom, object iTo, Dictionary<object, object> iMap)
		{
			foreach (FieldInfo f in fields(iFrom.GetType()))
				if (copy(f.GetValue(iFrom), f.DeclaringType.Assembly == sEngine, iMap, out object v)) f.SetValue(iTo, v);
		}

		/// <summary>A copy of a serialized value: objects in the copied tree remapped, arrays/lists/[Serializable] classes
		/// copied; false when Unity would not serialize it (the copy keeps its own value).</summary>
		static bool copy(object iValue, bool iEngine, Dictionary<object, object> iMap, out object oCopy)
		{
			oCopy = iValue;
			if (iValue == null || iValue is string || iValue.GetType().IsValueType) return true;
			if (iMap.TryGetValue(iValue, out oCopy)) return true;
			oCopy = iValue;
			if (iValue is Object) return true;
			Type t = iValue.GetType();
			if (iValue is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				iMap[iValue] = n;
				for (int i = 0; i < a.Length; i++)
				{
					if (!copy(a.GetValue(i), iEngine, iMap, out object e)) return false;
					n.SetValue(e, i);
				}
				oCopy = n;
				return true;
			}
			if (isList(t) || (iEngine && iValue is IDictionary))
			{
				object n = Activator.CreateInstance(t);
				iMap[iValue] = n;
				if (iValue is IDictionary d)
				{
					foreach (DictionaryEntry e in d)
					{
						copy(e.Key, true, iMap, out object k);
						copy(e.Value, true, iMap, out object v);
						((IDictionary)n)[k] = v;
					}
				}
				else
				{
					foreach (object e in (IList)iValue)
					{
						if (!copy(e, iEngine, iMap, out object c)) return false;
						((IList)n).Add(c);
					}
				}
				oCopy = n;
				return true;
			}
			if (isPlain(t) || (iEngine && t.Assembly == sEngine))
			{
				object n = create(t);
				iMap[iValue] = n;
				copyFields(iValue, n, iMap);
				oCopy = n;
				return true;
			}
			return iEngine;
		}

		// ---- instantiate ----

		/// <summary>A deep copy of the tree of a GameObject or of a component's object, placed at the original's world
		/// position and rotation; the copy is a scene object that is awake (and enabled, if active) before this returns.</summary>
		internal static Object instantiate(Object iOriginal)
		{
			GameObject lSource = iOriginal as GameObject ?? ((Component)iOriginal).mGameObject;
			Dictionary<object, object> lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> lPairs = new List<(Component, Component)>();
			GameObject lRoot = cloneTree(lSource.mTransform, null, lMap, lPairs);
			foreach ((Component s, Component d) in lPairs) copyFields(s, d, lMap);
			lRoot.name = lSource.name + "(Clone)";
			lRoot.mTransform.localPosition = lSource.mTransform.position;
			lRoot.mTransform.localRotation = lSource.mTransform.rotation;
			lRoot.mAsset = false;
			refresh(lRoot);
			return (Object)lMap[iOriginal];
		}

		static GameObject cloneTree(Transform iSource, Transform iParent, Dictionary<object, object> iMap, List<(Component, Component)> iPairs)
		{
			GameObject s = iSource.mGameObject;
			GameObject g = new GameObject(s.name) { tag = s.tag, mActive = s.mActive };
			if (iParent == null) g.mAsset = true; // no messages until the whole copy is built
			else { g.mTransform.mParent = iParent; iParent.mChildren.Add(g.mTransform); }
			iMap[s] = g;
			iMap[iSource] = g.mTransform;
			iPairs.Add((iSource, g.mTransform));
			foreach (Component c in s.mComponents)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				attach(g, n);
				iMap[c] = n;
				iPairs.Add((c, n));
			}
			foreach (Transform t in iSource.mChildren) cloneTree(t, g.mTransform, iMap, iPairs);
			return g;
		}

		// ---- destroy ----

		internal static void destroyLater(Object iObject) => sDestroys.Add(iObject);

		/// <summary>The pending destroys, including those requested while running them.</summary>
		internal static void runDestroys()
		{
			while (sDestroys.Count > 0)
			{
				Object o = sDestroys[0];
				sDestroys.RemoveAt(0);
				destroyNow(o);
			}
		}

		/// <summary>Destroys now: OnDisable then OnDestroy for the scripts that were awake, then the objects read as null.</summary>
		internal static void destroyNow(Object iObject)
		{
			if (iObject is null || iObject.mDestroyed || iObject.mDying) return;
			if (iObject is GameObject g)
			{
				List<GameObject> lAll = tree(g);
				foreach (GameObject x in lAll) x.mDying = true;
				foreach (GameObject x in lAll) foreach (Component c in x.mComponents.ToArray()) refresh(c);
				foreach (GameObject x in lAll)
					foreach (MonoBehaviour b in x.mComponents.OfType<MonoBehaviour>().ToArray())
						if (b.mAwoken) call(b, "OnDestroy");
				g.mTransform.mParent?.mChildren.Remove(g.mTransform);
				foreach (GameObject x in lAll)
				{
					foreach (Component c in x.mComponents) kill(c);
					x.mDestroyed = true;
				}
				sObjects.RemoveAll(x => x.mDestroyed);
			}
			else if (iObject is Component c)
			{
				c.mDying = true;
				refresh(c);
				if (c is MonoBehaviour b && b.mAwoken) call(b, "OnDestroy");
				c.mGameObject.mComponents.Remove(c);
				kill(c);
			}
			else iObject.mDestroyed = true;
		}

		static void kill(Component iComponent)
		{
			iComponent.mDestroyed = true;
			if (!(iComponent is MonoBehaviour b)) return;
			stopCoroutines(c => ReferenceEquals(c.mOwner, b));
			sInvokes.RemoveAll(i => ReferenceEquals(i.mOwner, b));
		}

		/// <summary>A pending LoadLevel: destroys every scene root not kept by DontDestroyOnLoad, then builds the level.</summary>
		internal static void runLevelLoad()
		{
			if (sPendingLevel == null) return;
			string lLevel = sPendingLevel;
			sPendingLevel = null;
			foreach (GameObject g in sObjects.ToArray())
				if (g.mTransform.mParent == null && !g.mKeep && !g.mAsset) destroyNow(g);
			EngineHost.LoadedLevels.Add(lLevel);
			EngineHost.OnLoadLevel?.Invoke(lLevel);
		}

		/// <summary>Destroys everything (scripts that were awake get OnDisable/OnDestroy, as when the player quits) and
		/// forgets all state.</summary>
		internal static void reset()
		{
			foreach (GameObject g in sObjects.ToArray()) if (g.mTransform.mParent == null) destroyNow(g);
			foreach (GameObject g in sObjects) // made by OnDestroy handlers during the teardown
			{
				g.mDestroyed = true;
				foreach (Component c in g.mComponents) c.mDestroyed = true;
			}
			sObjects.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sPendingLevel = null;
		}

		// ---- coroutines and invokes ----

		internal static Coroutine startCoroutine(MonoBehaviour iOwner, IEnumerator iRoutine, string iName)
		{
			if (!iOwner.mGameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + iOwner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mOwner = iOwner, mRoutine = iRoutine, mName = iName };
			sCoroutines.Add(c);
			step(c);
			return c;
		}

		static void step(Coroutine c)
		{
			bool lMore;
			try { lMore = c.mRoutine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); lMore = false; }
			if (c.mDone) return;
			if (!lMore)
			{
				c.mDone = true;
				sCoroutines.Remove(c);
				Coroutine w = c.mWaiter;
				if (w != null && !w.mDone && w.mWait == c) step(w);
				return;
			}
			c.mWait = c.mRoutine.Current;
			c.mFrame = Time.sFrameCount;
			if (c.mWait is WaitForSeconds s) c.mUntil = Time.sTime + s.mSeconds;
			if (c.mWait is Coroutine n) n.mWaiter = c;
		}

		static bool ready(Coroutine c)
		{
			if (Time.sFrameCount <= c.mFrame) return false;
			switch (c.mWait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.sTime + 1e-5 >= c.mUntil;
				case Coroutine n: return n.mDone;
				case CustomYieldInstruction y: return !y.keepWaiting;
				default: return true; // AsyncOperation: done at once
			}
		}

		internal static void stopCoroutines(Predicate<Coroutine> iWhich)
		{
			foreach (Coroutine c in sCoroutines.FindAll(iWhich)) c.mDone = true;
			sCoroutines.RemoveAll(iWhich);
		}

		internal static void invokeLater(MonoBehaviour iOwner, string iName, float iDelay)
			=> sInvokes.Add((iOwner, iName, Time.sTime + iDelay, Time.sFrameCount));

		/// <summary>Resumes the coroutines whose wait is over, then calls the Invokes that are due.</summary>
		internal static void runCoroutinesAndInvokes()
		{
			foreach (Coroutine c in sCoroutines.ToArray())
				if (!c.mDone && ready(c)) step(c);
			foreach (var i in sInvokes.ToArray())
			{
				if (Time.sFrameCount <= i.mFrame || Time.sTime + 1e-5 < i.mAt) continue;
				sInvokes.Remove(i);
				if (!call(i.mOwner, i.mName))
					Debug.LogError("Trying to Invoke method: " + i.mOwner.GetType().Name + "." + i.mName + " couldn't be called.");
			}
		}
	}
}
