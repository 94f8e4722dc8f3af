// Part of the Unity engine stand-in: the attributes the scripts use (SerializeField is honoured by AddComponent and Instantiate).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string iItemName) { } }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class ContextMenuItem : Attribute { public ContextMenuItem(string iName, string iFunction) { } }

	/// <summary>AddComponent adds the required components first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type iType0) { m_Type0 = iType0; }
		public RequireComponent(Type iType0, Type iType1) { m_Type0 = iType0; m_Type1 = iType1; }
		public RequireComponent(Type iType0, Type iType1, Type iType2) { m_Type0 = iType0; m_Type1 = iType1; m_Type2 = iType2; }
	}
}
