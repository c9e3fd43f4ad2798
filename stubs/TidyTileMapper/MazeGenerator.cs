// Stands in for TidyTileMapper's maze generator (asset store tile mapper): perfect mazes by recursive
// backtracker or by Prim's algorithm.
using System.Collections.Generic;
using UnityEngine;

namespace DopplerInteractive.TidyTileMapper.LevelGeneration
{
	public class MazeGenerator
	{
		public enum MazeType { RecursiveBacktracker, Prims }

		/// <summary>
		/// A width x height grid, true = open, with a wall all round. Rooms sit at odd coordinates and
		/// the walls between them open along a spanning tree, so every open cell is reached by exactly
		/// one way. When a side is even, every room beside its last inner line gets a dead end into that
		/// line, so open cells touch the outer wall on every side.
		/// </summary>
		public static bool[,] GenerateMaze(int width, int height, MazeType type)
		{
			bool[,] maze = new bool[width, height];
			int rooms = (width - 1) / 2;
			int rows = (height - 1) / 2;
			if (rooms < 1 || rows < 1)
				return maze;
			int first = Random.Range(0, rooms * rows);
			maze[first % rooms * 2 + 1, first / rooms * 2 + 1] = true;
			// Recursive backtracker: a stack of rooms, always digging on from the newest to a room not
			// yet in the maze. Prim's: the walls from the maze to rooms outside it, one at random a step.
			List<int> stack = new List<int> { first };
			List<int[]> walls = new List<int[]>();
			AddWalls(walls, first, rooms, rows);
			while (type == MazeType.Prims ? walls.Count > 0 : stack.Count > 0)
			{
				int from, to;
				if (type == MazeType.Prims)
				{
					int pick = Random.Range(0, walls.Count);
					from = walls[pick][0];
					to = walls[pick][1];
					walls.RemoveAt(pick);
					if (maze[to % rooms * 2 + 1, to / rooms * 2 + 1])
						continue;
					AddWalls(walls, to, rooms, rows);
				}
				else
				{
					from = stack[stack.Count - 1];
					List<int[]> next = new List<int[]>();
					AddWalls(next, from, rooms, rows);
					next.RemoveAll(w => maze[w[1] % rooms * 2 + 1, w[1] / rooms * 2 + 1]);
					if (next.Count == 0)
					{
						stack.RemoveAt(stack.Count - 1);
						continue;
					}
					to = next[Random.Range(0, next.Count)][1];
					stack.Add(to);
				}
				int toX = to % rooms * 2 + 1;
				int toY = to / rooms * 2 + 1;
				maze[toX, toY] = true;
				maze[(from % rooms * 2 + 1 + toX) / 2, (from / rooms * 2 + 1 + toY) / 2] = true;
			}
			for (int y = 1; y < height - 1 && width % 2 == 0; y += 2)
				maze[width - 2, y] = true;
			for (int x = 1; x < width - 1 && height % 2 == 0; x += 2)
				maze[x, height - 2] = true;
			return maze;
		}

		static void AddWalls(List<int[]> walls, int room, int rooms, int rows)
		{
			int x = room % rooms;
			int y = room / rooms;
			if (x > 0) walls.Add(new[] { room, room - 1 });
			if (x < rooms - 1) walls.Add(new[] { room, room + 1 });
			if (y > 0) walls.Add(new[] { room, room - rooms });
			if (y < rows - 1) walls.Add(new[] { room, room + rooms });
		}
	}
}
