// The scene as the Host starts it, on a save folder of its own, driven by the Host's commands.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class Game
	{
		// A first start: no save yet. Pass the folder of an earlier start to start again on its save.
		public static string Start(string dataPath = null)
		{
			Engine.Reset();
			PhotonCloud.Reset();
			Engine.DataPath = dataPath ?? Directory.CreateTempSubdirectory("maze-test").FullName;
			Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Scene.Load();
			Engine.Frame();
			return Engine.DataPath;
		}

		// Runs the commands, one a line, and gives what they printed.
		public static string Run(params string[] lines)
		{
			StringWriter output = new StringWriter();
			foreach (string line in lines) Commands.Run(line, output);
			return output.ToString();
		}

		public static string Screen()
		{
			return Run("screen");
		}

		public static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}
	}
}
