// Engine stand-in (UnityEngine.UI): the UI text component; the game only imports the namespace.
namespace UnityEngine.UI {
	/// <summary>A UI text label.</summary>
	public class Text : Behaviour {
		public string text = "";
	}
}
