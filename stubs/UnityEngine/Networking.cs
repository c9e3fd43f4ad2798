// Stands in for Unity's engine (UnityEngine): the UnityEngine.Networking namespace, which a game file
// names in a using but takes nothing from. A namespace is seen from another assembly only through a
// type in it, so it holds this empty one.
namespace UnityEngine.Networking
{
	internal static class NetworkingNamespace { }
}
