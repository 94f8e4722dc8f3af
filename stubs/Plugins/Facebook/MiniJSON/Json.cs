// Stand-in for the Facebook SDK's Facebook.MiniJSON namespace: TouchViewController and FBPostPlugin import it and call nothing in it.
namespace Facebook.MiniJSON {}
