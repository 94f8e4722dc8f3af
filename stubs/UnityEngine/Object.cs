// Part of the Unity engine stand-in: the base of every engine object (destroyed-is-null, Destroy, Instantiate, Find).
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of engine objects; a destroyed object compares equal to null and converts to false.</summary>
	public class Object
	{
		static int sNextId;
		[NonSerialized] internal bool mDestroyed, mDying;
		[NonSerialized] int mId = ++sNextId;
		string mName = "";

		public string name { get => getName(); set => setName(value); }
		internal virtual string getName() => mName;
		internal virtual void setName(string iName) { mName = iName; }
		public int GetInstanceID() => mId;
		internal void newId() { mId = ++sNextId; }

		public static bool operator ==(Object a, Object b)
		{
			bool lNullA = a is null || a.mDestroyed, lNullB = b is null || b.mDestroyed;
			return lNullA || lNullB ? lNullA && lNullB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.mDestroyed;
		public override bool Equals(object o) => o is Object lOther ? this == lOther : o is null && mDestroyed;
		public override int GetHashCode() => mId;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Destroys the object at the end of the frame (or after iDelay seconds of scaled time).</summary>
		public static void Destroy(Object iObject, float iDelay = 0f) => EngineCore.destroyLater(iObject, iDelay);
		public static void DestroyObject(Object iObject, float iDelay = 0f) => Destroy(iObject, iDelay);
		public static void DestroyImmediate(Object iObject) => EngineCore.destroyNow(iObject);

		/// <summary>Keeps the root of the object's tree through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object iObject)
		{
			GameObject lObject = iObject as GameObject ?? (iObject as Component)?.gameObject;
			if (lObject) lObject.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object iOriginal) => EngineCore.instantiate(iOriginal, null, null);
		public static Object Instantiate(Object iOriginal, Vector3 iPosition, Quaternion iRotation)
			=> EngineCore.instantiate(iOriginal, iPosition, iRotation);
		public static T Instantiate<T>(T iOriginal) where T : Object => (T)Instantiate((Object)iOriginal);
		public static T Instantiate<T>(T iOriginal, Vector3 iPosition, Quaternion iRotation) where T : Object
			=> (T)Instantiate((Object)iOriginal, iPosition, iRotation);

		/// <summary>The first active scene object of the type (not assets, not inactive objects), or null.</summary>
		public static Object FindObjectOfType(Type iType) => FindObjectsOfType(iType).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type iType) => EngineCore.findAll(iType).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => EngineCore.findAll(typeof(T)).Cast<T>().ToArray();
	}
}
