// Stands in for the Unity Ads plug-in (UnityEngine.Advertisements): ready once initialized; a shown ad
// finishes (ShowResult.Finished) one frame later.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool isReady(string zoneId)
		{
			return initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
			Console.WriteLine("Unity Ads: video ad " + result);
			if (options != null && options.resultCallback != null)
			{
				AdFrames.NextFrame(() => options.resultCallback(result));
			}
		}
	}
}
