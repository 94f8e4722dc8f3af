// Part of the Unity engine stand-in: position, rotation and scale in the scene tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A node's place in the tree; world values follow from the parents.</summary>
	public class Transform : Component
	{
		[NonSerialized] internal Transform mParent;
		[NonSerialized] internal readonly List<Transform> mChildren = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles => localRotation.eulerAngles;

		public Vector3 position
		{
			get => mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition);
			set => localPosition = mParent == null ? value : divide(Quaternion.Inverse(mParent.rotation) * (value - mParent.position), mParent.lossyScale);
		}
		public Quaternion rotation
		{
			get => mParent == null ? localRotation : mParent.rotation * localRotation;
			set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}
		public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

		static float divide(float a, float b) => b == 0f ? 0f : a / b;
		static Vector3 divide(Vector3 a, Vector3 b) => new Vector3(divide(a.x, b.x), divide(a.y, b.y), divide(a.z, b.z));

		/// <summary>The parent; setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => mParent;
			set
			{
				if (ReferenceEquals(value, mParent)) return;
				Vector3 lPosition = position, lScale = lossyScale;
				Quaternion lRotation = rotation;
				mParent?.mChildren.Remove(this);
				mParent = value;
				value?.mChildren.Add(this);
				position = lPosition;
				rotation = lRotation;
				localScale = mParent == null ? lScale : divide(lScale, mParent.lossyScale);
				EngineCore.refresh(mGameObject);
			}
		}

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount => mChildren.Count;
		public Transform GetChild(int iIndex) => mChildren[iIndex];

		/// <summary>The direct child with the name, or the descendant along a path "a/b".</summary>
		public Transform Find(string iName)
		{
			Transform t = this;
			foreach (string lPart in iName.Split('/'))
			{
				t = t.mChildren.Find(c => c.name == lPart);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string iName) => Find(iName);
	}
}
