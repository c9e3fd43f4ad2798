// Stands in for TidyTileMapper's level generator base (asset store tile mapper): a generator gives a
// width x height map of true/false cells.
public abstract class LevelGenerator
{
	public abstract bool[,] GetLevelMap(int levelWidth, int levelHeight);
}
