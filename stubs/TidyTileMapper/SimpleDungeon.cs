// Stands in for TidyTileMapper's SimpleDungeon example namespace (asset store tile mapper). Main.cs names
// it in a using but takes no type from it; a namespace is only seen from another assembly through a type in it.
namespace DopplerInteractive.TidyTileMapper.Examples.SimpleDungeon
{
	static class NamespaceMarker
	{
	}
}
