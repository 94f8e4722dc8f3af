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
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string iName)
		{
			name = iName;
			mTransform = new Transform();
			EngineCore.attach(this, mTransform);
			EngineCore.sObjects.Add(this);
		}
		public GameObject(string iName, params Type[] iComponents) : this(iName)
		{
			foreach (Type lType in iComponents) AddComponent(lType);
		}

		public Transform transform => mTransform;
		public GameObject gameObject => this;
		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy);
		internal bool isAsset => mTransform.root.mGameObject.mAsset;
		/// <summary>Whether the object takes part in the scene: alive, active in the hierarchy and not an asset.</summary>
		internal bool live => !mDying && activeInHierarchy && !isAsset;
		public bool CompareTag(string iTag) => tag == iTag;
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool iActive)
		{
			if (mActive == iActive) return;
			mActive = iActive;
			EngineCore.refresh(this);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type iType) => mComponents.FirstOrDefault(iType.IsInstanceOfType);
		public T[] GetComponents<T>() => mComponents.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false)
			=> EngineCore.tree(this).Where(g => iIncludeInactive || g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
				if (t.mGameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c;
			return default;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>Adds the component (and those it requires) with serialized defaults; Awake/OnEnable if the object is live.</summary>
		public Component AddComponent(Type iType)
		{
			foreach (RequireComponent r in iType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type lNeeded in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (lNeeded != null && GetComponent(lNeeded) == null) AddComponent(lNeeded);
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

		/// <summary>The first active scene object with the name, or with the path "a/b/c" from a root.</summary>
		public static GameObject Find(string iName)
		{
			string[] lParts = iName.Trim('/').Split('/');
			foreach (GameObject g in EngineCore.sceneObjects())
			{
				if (g.name != lParts[0]) continue;
				Transform t = lParts.Length > 1 ? g.mTransform.Find(string.Join("/", lParts.Skip(1))) : g.mTransform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string iTag) => FindGameObjectsWithTag(iTag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string iTag) => FindWithTag(iTag);
		public static GameObject[] FindGameObjectsWithTag(string iTag) => EngineCore.sceneObjects().Where(g => g.tag == iTag).ToArray();
	}
}
