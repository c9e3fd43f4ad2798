// The scene as the Host starts it, on a save folder of its own, driven by the Host's commands.
using System;
using System.IO;
using GooglePlayGames;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class Game
	{
		// A first start: no save yet. Pass the folder of an earlier start to start again on its save,
		// and a user to start signed in.
		public static string Start(string dataPath = null, string user = null)
		{
			PlayGamesPlatform.SignedInUser = user;
			PlayGamesPlatform.Instance.SignOut();
			PlayGamesPlatform.Instance.Scores.Clear();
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

		// The save and the popup that most checks read.
		public static DataSet Data { get { return Find<DataSet>("DataObject"); } }
		public static EasySaveManager Save { get { return Find<EasySaveManager>("DataObject"); } }
		public static N_Popup Popup { get { return Find<N_Popup>("N_PopupObject"); } }

		public static string Screen()
		{
			return Run("screen");
		}

		public static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}

		// What the action printed (the stand-ins print the store's, the boards' and the ads' answers).
		public static string Console(Action a)
		{
			StringWriter w = new StringWriter();
			TextWriter old = System.Console.Out;
			System.Console.SetOut(w);
			try { a(); } finally { System.Console.SetOut(old); }
			return w.ToString();
		}
	}
}
