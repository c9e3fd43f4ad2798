// Stands in for TidyTileMapper's map and block components (asset store tile mapper): a BlockMap holds a
// width x height grid of blocks parented under its GameObject; Block and OrientedBlock sit on the block prefab.
using UnityEngine;

public class BlockMap : MonoBehaviour
{
	public enum GrowthAxis { Forward }

	public Vector3 tileSize = Vector3.one;
	public bool hasInitializedBase;
	internal Block[,] blocks = new Block[0, 0];

	/// <summary>
	/// The 3x3 neighbourhood of cell (x, y): [i, j] is cell (x + i - 1, y + j - 1), true where a block
	/// stands. Cells off the map count as open. The grid has one layer, so depth is not read; nor is
	/// the flag (the game passes false).
	/// </summary>
	public bool[,] GetBlockStateFor(int x, int y, int depth, bool flag)
	{
		bool[,] state = new bool[3, 3];
		for (int j = 0; j < 3; j++)
			for (int i = 0; i < 3; i++)
				state[i, j] = IsSolid(x + i - 1, y + j - 1);
		return state;
	}

	internal Block GetBlock(int x, int y)
	{
		if (x < 0 || y < 0 || x >= blocks.GetLength(0) || y >= blocks.GetLength(1))
			return null;
		return blocks[x, y];
	}

	internal bool IsSolid(int x, int y)
	{
		Block block = GetBlock(x, y);
		return block != null && !block.isEmpty;
	}
}

public class Block : MonoBehaviour
{
	// True for the empty block left where a block was removed: the cell is open but keeps its place.
	internal bool isEmpty;
}

public class OrientedBlock : Block
{
}
