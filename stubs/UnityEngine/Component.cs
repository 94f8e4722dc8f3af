// Part of the Unity engine stand-in: a part attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A part of a GameObject; the lookups and messages forward to the object.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject?.mTransform;
		internal override string getName() => mGameObject != null ? mGameObject.name : base.getName();
		internal override void setName(string iName) { if (mGameObject != null) mGameObject.name = iName; else base.setName(iName); }
		public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
		public bool CompareTag(string iTag) => mGameObject.tag == iTag;

		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public Component GetComponent(Type iType) => mGameObject.GetComponent(iType);
		public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false) => mGameObject.GetComponentsInChildren<T>(iIncludeInactive);
		public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();

		public void SendMessage(string iName, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver)
			=> mGameObject.SendMessage(iName, iValue, iOptions);
		public void SendMessage(string iName, SendMessageOptions iOptions) => mGameObject.SendMessage(iName, null, iOptions);
	}
}
