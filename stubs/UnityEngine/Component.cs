// Part of the Unity engine stand-in: a part attached to a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>A part of a GameObject; the lookups forward to the object.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.mTransform;
		/// <summary>The object's name.</summary>
		public override string name { get => mGameObject.name; set => mGameObject.name = value; }
		public string tag => mGameObject.tag;

		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false) => mGameObject.GetComponentsInChildren<T>(iIncludeInactive);
	}
}
