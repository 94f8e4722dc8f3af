// Part of the Unity engine stand-in: the base of every engine object (destroyed-is-null, Destroy, Instantiate, Find).
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of engine objects; a destroyed object compares equal to null and converts to false.</summary>
	public class Object
	{
		[NonSerialized] internal bool mDestroyed, mDying;

		public virtual string name { get; set; } = "";

		public static bool operator ==(Object a, Object b)
		{
			bool lNullA = a is null || a.mDestroyed, lNullB = b is null || b.mDestroyed;
			return lNullA || lNullB ? lNullA && lNullB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.mDestroyed;
		public override bool Equals(object o) => o is Object lOther ? this == lOther : o is null && mDestroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object iObject) => EngineCore.destroyLater(iObject);
		public static void DestroyObject(Object iObject) => Destroy(iObject);

		/// <summary>Keeps the root of the object's tree through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object iObject)
		{
			GameObject lObject = iObject as GameObject ?? (iObject as Component)?.gameObject;
			if (lObject) lObject.transform.root.gameObject.mKeep = true;
		}

		public static T Instantiate<T>(T iOriginal) where T : Object => (T)EngineCore.instantiate(iOriginal);

		/// <summary>The first active scene object of the type (not assets, not inactive objects), or null.</summary>
		public static T FindObjectOfType<T>() where T : Object => EngineCore.findAll<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => EngineCore.findAll<T>().ToArray();
	}
}
