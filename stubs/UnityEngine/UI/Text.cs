// Engine stand-in (UnityEngine.UI): the UI text component; the game only imports the namespace.
namespace UnityEngine.UI {
	/// <summary>A UI text label (here only so that the namespace exists).</summary>
	public class Text : Behaviour {}
}
