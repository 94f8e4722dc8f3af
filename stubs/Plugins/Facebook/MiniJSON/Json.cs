// Stand-in for the Facebook SDK's Facebook.MiniJSON namespace: the game only imports it and calls nothing in it.
namespace Facebook.MiniJSON
{
	/// <summary>Holds the namespace that TouchViewController and FBPostPlugin import.</summary>
	internal static class Json
	{
	}
}
