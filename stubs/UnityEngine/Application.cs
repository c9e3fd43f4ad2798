// Stands in for Unity's engine (UnityEngine): Application, Screen, QualitySettings, SleepTimeout and SystemInfo,
// the device and its settings.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese, Japanese, Korean, Unknown }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return SystemLanguage.Chinese;
					default: return SystemLanguage.Unknown;
				}
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
		public static void SetQualityLevel(int index) { } // nothing is drawn
	}

	public static class SystemInfo
	{
		// A hash of the machine's name: the same on every run on this machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}
}
