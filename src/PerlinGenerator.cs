using UnityEngine;

/// <summary>
/// Builds a side-view map: each column is true from a noise-driven height up to the top row.
/// </summary>
public class PerlinGenerator : LevelGenerator
{
    /// <summary>
    /// Returns a map based on Perlin noise.
    /// </summary>
    /// <param name="levelWidth">Level width</param>
    /// <param name="levelHeight">Level height</param>
    public override bool[,] GetLevelMap(int levelWidth, int levelHeight)
    {
        bool[,] result = new bool[levelWidth, levelHeight];
        // A random second noise coordinate per call, so each map differs.
        float seed = UnityEngine.Random.value;
        for (int x = 0; x < levelWidth; x++)
        {
            float n = Mathf.PerlinNoise((float)x / levelHeight, seed);
            // With levelHeight 10 and n 0.5: (int)(5 - 2) + 1 = 4, so rows 4-9 are true.
            int h = (int)(n * levelHeight - 2) + 1;
            for (int y = h; y < levelHeight; y++)
                result[x, y] = true;
        }
        return result;
    }
}
