// Stands in for Unity's engine (UnityEngine): Time, in fixed frames of 1/30 s.
namespace UnityEngine
{
	public static class Time
	{
		static int frames, levelFrame;

		internal static int frameCount { get { return frames; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)(frames / 30.0); } }
		public static float timeSinceLevelLoad { get { return (float)((frames - levelFrame) / 30.0); } }

		internal static void Advance() { frames++; }
		internal static void LevelLoaded() { levelFrame = frames; }
		internal static void Restart() { frames = levelFrame = 0; }
	}
}
