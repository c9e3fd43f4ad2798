// The start: does Unity's part. Points the stand-in's settings at this machine, loads the scene,
// then runs frames of 1/30 s driven by the commands read from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	static class Program
	{
		static void Main()
		{
			Engine.DataPath = Environment.GetEnvironmentVariable("GAME_DATA")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maze-game");
			Directory.CreateDirectory(Engine.DataPath);
			if (Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1") Engine.Reachability = NetworkReachability.NotReachable;
			PhotonCloud.Refuse = Environment.GetEnvironmentVariable("PHOTON_SERVER_FULL") == "1";
			Engine.Log = Console.Error;

			Scene.Load();
			Engine.Frame();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line, Console.Out)) { }
		}
	}
}
