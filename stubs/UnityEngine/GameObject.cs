// Part of the Unity engine stand-in: an object in the scene (or an asset) carrying components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A node of the scene tree with its components; the first component is always its Transform.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> mComponents = new List<Component>();
		[NonSerialized] internal Transform mTransform;
		/// <summary>mAsset: the root of an asset tree (Resources); mKeep: a root kept by DontDestroyOnLoad.</summary>
		[NonSerialized] internal bool mActive = true, mAsset, mKeep;

		public string tag { get; set; } = "Untagged";

		public GameObject(string iName)
		{
			name = iName;
			mTransform = new Transform();
			EngineCore.attach(this, mTransform);
			EngineCore.sObjects.Add(this);
		}

		public Transform transform => mTransform;
		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy);
		internal bool isAsset => mTransform.root.mGameObject.mAsset;
		/// <summary>Whether the object takes part in the scene: alive, active in the hierarchy and not an asset.</summary>
		internal bool live => !mDying && activeInHierarchy && !isAsset;
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool iActive)
		{
			if (mActive == iActive) return;
			mActive = iActive;
			EngineCore.refresh(this);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type iType) => mComponents.FirstOrDefault(iType.IsInstanceOfType);
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false)
			=> EngineCore.tree(this).Where(g => iIncludeInactive || g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>Adds the component (and those it requires) with serialized defaults; Awake/OnEnable if the object is live.</summary>
		public Component AddComponent(Type iType)
		{
			foreach (RequireComponent r in iType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.mType) == null) AddComponent(r.mType);
			Component lComponent = (Component)Activator.CreateInstance(iType, true);
			EngineCore.applyDefaults(lComponent, 0);
			EngineCore.attach(this, lComponent);
			EngineCore.refresh(lComponent);
			return lComponent;
		}

		/// <summary>Calls the method on every script (enabled or not) of the object if it is active in the scene; an error
		/// when none has it unless DontRequireReceiver.</summary>
		public void SendMessage(string iName, object iValue = null, SendMessageOptions iOptions = SendMessageOptions.RequireReceiver)
		{
			bool lReceived = false;
			if (activeInHierarchy && !isAsset)
				foreach (MonoBehaviour b in mComponents.OfType<MonoBehaviour>().ToArray())
					lReceived |= EngineCore.call(b, iName, iValue);
			if (!lReceived && iOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + iName + " has no receiver!");
		}
		public void SendMessage(string iName, SendMessageOptions iOptions) => SendMessage(iName, null, iOptions);

		/// <summary>The first active scene object with the name, or with the path "a/b/c" from it.</summary>
		public static GameObject Find(string iName)
		{
			string[] lParts = iName.Split('/');
			foreach (GameObject g in EngineCore.sceneObjects())
			{
				if (g.name != lParts[0]) continue;
				Transform t = lParts.Length > 1 ? g.mTransform.Find(string.Join("/", lParts.Skip(1))) : g.mTransform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
