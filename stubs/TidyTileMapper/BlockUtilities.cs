// Stands in for TidyTileMapper's BlockUtilities (asset store tile mapper): map creation, block placement,
// grid <-> position conversion and shortest paths. Cell (x, y) lies at (-x, depth, -y) * tileSize from the
// map's transform.
using System.Collections.Generic;
using UnityEngine;

namespace DopplerInteractive.TidyTileMapper.Utilities
{
	public static class BlockUtilities
	{
		/// <summary>
		/// The grid grows one way only here, so the growth axis is not read.
		/// </summary>
		public static BlockMap CreateBlockMap(string name, Vector3 tileSize, int width, int height, BlockMap.GrowthAxis growthAxis)
		{
			BlockMap map = new GameObject(name).AddComponent<BlockMap>();
			map.tileSize = tileSize;
			map.blocks = new Block[width, height];
			return map;
		}

		/// <summary>
		/// Parents the block under the map at the cell's position. The flags (the game passes false)
		/// are not read: RefreshMap has no orientation to work out here.
		/// </summary>
		public static void AddBlockToMap(BlockMap map, Block block, bool flag, int depth, bool refresh, int x, int y)
		{
			block.transform.parent = map.transform;
			block.transform.localPosition = GetMathematicalPosition(map, x, y, depth);
			map.blocks[x, y] = block;
		}

		/// <summary>
		/// Destroys the block at (x, y) and leaves an empty block in its place, so the cell is open for
		/// GetBlockStateFor and GetPath while GetBlockAt still gives its position. The flags are not read.
		/// </summary>
		public static void RemoveBlockFromMap(BlockMap map, int x, int y, int depth, bool flag, bool refresh)
		{
			Block old = map.GetBlock(x, y);
			if (old == null)
				return;
			Block empty = new GameObject("EmptyBlock").AddComponent<Block>();
			empty.isEmpty = true;
			empty.transform.parent = map.transform;
			empty.transform.localPosition = old.transform.localPosition;
			map.blocks[x, y] = empty;
			Object.Destroy(old.gameObject);
		}

		/// <summary>
		/// The block at (x, y), or null for an open cell or a cell off the map.
		/// </summary>
		public static Block GetBlockAt(BlockMap map, int x, int y)
		{
			return map.GetBlock(x, y);
		}

		/// <summary>
		/// Blocks here have no orientation meshes to choose, so there is nothing to refresh.
		/// </summary>
		public static void RefreshMap(BlockMap map)
		{
		}

		public static Vector3 GetMathematicalPosition(BlockMap map, int x, int y)
		{
			return GetMathematicalPosition(map, x, y, 0);
		}

		public static Vector3 GetMathematicalPosition(BlockMap map, int x, int y, int depth)
		{
			return Vector3.Scale(new Vector3(-x, depth, -y), map.tileSize);
		}

		/// <summary>
		/// The inverse of GetMathematicalPosition for a world position: (x, y, depth) of the nearest cell.
		/// </summary>
		public static Vector3 GetMathematicalCoordinates(BlockMap map, Vector3 position)
		{
			Vector3 local = position - map.transform.position;
			return new Vector3(Mathf.Round(-local.x / map.tileSize.x), Mathf.Round(-local.z / map.tileSize.z), Mathf.Round(local.y / map.tileSize.y));
		}

		public static List<Vector3> GetPath(BlockMap map, int fromX, int fromY, int toX, int toY)
		{
			return GetPath(map, fromX, fromY, toX, toY, 0, false);
		}

		/// <summary>
		/// A shortest path of cells (x, y, depth) from the start to the goal, both included, stepping
		/// between open cells that share a side; empty when there is none. The flag (the game passes
		/// false) is not read.
		/// </summary>
		public static List<Vector3> GetPath(BlockMap map, int fromX, int fromY, int toX, int toY, int depth, bool flag)
		{
			List<Vector3> path = new List<Vector3>();
			int width = map.blocks.GetLength(0);
			int height = map.blocks.GetLength(1);
			if (fromX < 0 || fromY < 0 || fromX >= width || fromY >= height || toX < 0 || toY < 0 || toX >= width || toY >= height)
				return path;
			int[] dx = { 1, -1, 0, 0 };
			int[] dy = { 0, 0, 1, -1 };
			int start = fromY * width + fromX;
			int goal = toY * width + toX;
			int[] previous = new int[width * height];
			for (int i = 0; i < previous.Length; i++)
				previous[i] = -1;
			previous[start] = start;
			Queue<int> queue = new Queue<int>();
			queue.Enqueue(start);
			while (queue.Count > 0 && previous[goal] < 0)
			{
				int cell = queue.Dequeue();
				for (int d = 0; d < 4; d++)
				{
					int x = cell % width + dx[d];
					int y = cell / width + dy[d];
					if (x < 0 || y < 0 || x >= width || y >= height || map.IsSolid(x, y) || previous[y * width + x] >= 0)
						continue;
					previous[y * width + x] = cell;
					queue.Enqueue(y * width + x);
				}
			}
			if (previous[goal] < 0)
				return path;
			for (int cell = goal; ; cell = previous[cell])
			{
				path.Insert(0, new Vector3(cell % width, cell / width, depth));
				if (cell == start)
					break;
			}
			return path;
		}
	}
}
