// Stands in for Unity's engine (UnityEngine): Random, the engine's random numbers.

namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; } // max excluded
		public static float value { get { return (float)rng.Next(0, 1 << 24) / ((1 << 24) - 1); } } // 0..1, both included
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					var v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
					if (v.magnitude <= 1) return v;
				}
			}
		}
	}
}
