// Stands in for the Google Play Games plug-in's PlayGamesPlatform (the sign-in and leaderboard service).
// Nobody is signed in unless the setting SignedInUser names a user (default: the environment
// variable PLAY_GAMES_USER). Reported scores are kept per board; ShowLeaderboardUI prints the board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static string SignedInUser = Environment.GetEnvironmentVariable("PLAY_GAMES_USER");

		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		// best score of the local user per board id
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public ILocalUser localUser
		{
			get { return user; }
		}

		public static void Activate()
		{
			Social.Active = Instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok)
			{
				long best;
				if (!Scores.TryGetValue(board, out best) || score > best)
				{
					Scores[board] = score;
				}
			}
			if (callback != null)
			{
				callback(ok);
			}
		}

		public void ShowLeaderboardUI(string board)
		{
			long best;
			Console.WriteLine("Leaderboard " + board + ": " + (Scores.TryGetValue(board, out best) ? user.userName + " " + best : "no scores"));
		}

		public void SignOut()
		{
			user.authenticated = false;
		}
	}

	class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; set; }
		public string userName { get; set; }
		public Texture2D image { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !string.IsNullOrEmpty(PlayGamesPlatform.SignedInUser);
			userName = authenticated ? PlayGamesPlatform.SignedInUser : "";
			image = authenticated ? new Texture2D(96, 96) : null;
			callback(authenticated);
		}
	}
}
