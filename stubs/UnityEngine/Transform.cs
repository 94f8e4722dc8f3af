// Part of the Unity engine stand-in: position, rotation and scale in the scene tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A node's place in the tree; world values follow from the parents.</summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform mParent;
		[NonSerialized] internal readonly List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition, mLocalScale = Vector3.one;
		Quaternion mLocalRotation = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }
		public Quaternion localRotation { get => mLocalRotation; set => mLocalRotation = value; }
		public Vector3 localScale { get => mLocalScale; set => mLocalScale = value; }
		public Vector3 localEulerAngles { get => mLocalRotation.eulerAngles; set => mLocalRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => mParent == null ? mLocalPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, mLocalPosition);
			set => mLocalPosition = mParent == null ? value : divide(Quaternion.Inverse(mParent.rotation) * (value - mParent.position), mParent.lossyScale);
		}
		public Quaternion rotation
		{
			get => mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation;
			set => mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);

		static float divide(float a, float b) => b == 0f ? 0f : a / b;
		static Vector3 divide(Vector3 a, Vector3 b) => new Vector3(divide(a.x, b.x), divide(a.y, b.y), divide(a.z, b.z));

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		public void Translate(Vector3 d) { position += rotation * d; }
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 e) { mLocalRotation = mLocalRotation * Quaternion.Euler(e); }
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		/// <summary>The parent; setting it keeps the world position, rotation and scale.</summary>
		public Transform parent { get => mParent; set => SetParent(value, true); }

		public void SetParent(Transform iParent) => SetParent(iParent, true);
		public void SetParent(Transform iParent, bool iWorldPositionStays)
		{
			if (ReferenceEquals(iParent, mParent)) return;
			Vector3 lPosition = position, lScale = lossyScale;
			Quaternion lRotation = rotation;
			mParent?.mChildren.Remove(this);
			mParent = iParent;
			iParent?.mChildren.Add(this);
			if (iWorldPositionStays)
			{
				position = lPosition;
				rotation = lRotation;
				mLocalScale = mParent == null ? lScale : divide(lScale, mParent.lossyScale);
			}
			EngineCore.refresh(mGameObject);
		}

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount => mChildren.Count;
		public Transform GetChild(int iIndex) => mChildren[iIndex];
		public bool IsChildOf(Transform iParent) { for (Transform t = this; t != null; t = t.mParent) if (t == iParent) return true; return false; }
		public int GetSiblingIndex() => mParent == null ? 0 : mParent.mChildren.IndexOf(this);
		public void SetAsLastSibling() { if (mParent != null) { mParent.mChildren.Remove(this); mParent.mChildren.Add(this); } }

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

		public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
	}
}
