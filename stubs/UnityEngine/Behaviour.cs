// Part of the Unity engine stand-in: a component that can be enabled and disabled.
namespace UnityEngine
{
	/// <summary>A component with an enabled flag; a MonoBehaviour gets OnEnable/OnDisable when it changes.</summary>
	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get => mEnabled;
			set { if (mEnabled == value) return; mEnabled = value; EngineCore.refresh(this); }
		}
	}
}
