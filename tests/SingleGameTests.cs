// The single game (with its skills, quitting, sharing the record, the pads and the side-view map) and the rules
// it rests on, played through the Host's commands.
using System;
using System.Globalization;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Tests.Game;

namespace Tests
{
	public class SingleGameTests
	{
		static Main Main { get { return Game.Find<Main>("GameMain"); } }
		static Transform Player { get { return Main.player; } }
		static int Lang { get { return LocalizedString.LANGUAGE; } }

		// A first start to the main screen with a hero from the roulette (30 of the 60 gems); change
		// the save first if asked.
		static void ToMain(Action<EasySaveManager> save = null)
		{
			Game.Start();
			if (save != null) save(Save);
			Game.Run("wait 2", "click btnPopup1", "click playBtn",
				"click centerBtn_0", "wait 8", "click centerBtn_0");
		}

		// Play, Single, then the map list's button on the last unlocked map (map unlocked first when
		// given); waits out the countdown unless told not to.
		static void Play(int map = 0, bool countdown = true)
		{
			if (map > 0) Save.saveMyStuffIndex(Save.MY_SINGLE_MAP_INDEX, map);
			Game.Run("click rightBtn_4", "click btnPopup2", "click centerBtn_0");
			if (countdown) Game.Run("wait 7");
		}

		static string Put(string name, Vector3 p)
		{
			return string.Format(CultureInfo.InvariantCulture, "put {0} {1} {2} {3}", name, p.x, p.y, p.z);
		}

		// Into the maze through the start box, out through the finish box (the far side of each).
		static void Finish()
		{
			Vector3 s = GameObject.Find("StartBox").transform.position, f = GameObject.Find("FinishBox").transform.position;
			Game.Run(Put("player", s - new Vector3(Math.Sign(s.x) * 0.5f, 0, 0)), "trigger StartBox player exit",
				Put("player", f + new Vector3(Math.Sign(f.x) * 0.5f, 0, 0)), "trigger FinishBox player exit");
		}

		static int Count(string prefix)
		{
			return GameObject.Find("GameSceneObjects").GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith(prefix));
		}

		// The map's maze, the countdown, the timer and walking.
		[Fact]
		public void SingleGameCountsDownThenTimesAndWalks()
		{
			ToMain();
			Play(0, false);
			Assert.Equal(6, GameData.instance.GetMazeX());
			Assert.Contains("countdown: 3", Game.Run("wait 2.5", "screen"));
			Assert.Contains("countdown: GO!", Game.Run("wait 3", "screen"));
			Game.Run("wait 1.5");
			Assert.Matches("OtherText: 00:00:0[12]", Game.Screen());
			Vector3 at = Player.position;
			Game.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
			Vector3 moved = Player.position - at;
			Assert.InRange(new Vector2(moved.x, moved.z).magnitude, 1.8f, 2.2f);
			Assert.True(moved.x < 0);
			Assert.Matches("OtherText: 00:00:0[34]", Game.Run("wait 1", "screen"));
		}

		// Coins and gems picked up count into the saved gold and gems and the game's counters.
		[Fact]
		public void PickupsAddToSavedGoldAndGems()
		{
			ToMain();
			Play(5);
			EarnObjectControl coin = Main.EarnObjectControls.First(e => e.Type == "coin"), gem = Main.EarnObjectControls.Last();
			Assert.Equal(new[] { 10, 1 }, new[] { coin.earnValue, gem.earnValue });
			Game.Run("trigger player " + coin.name + " enter", "trigger player " + gem.name + " enter", "frames 2");
			Assert.Equal(5010, Data.getGoldES2());
			Assert.Equal(31, Data.getGemES2());
			Assert.Equal(new[] { 10, 1 }, new[] { PlayerData.instance.EarnGold, PlayerData.instance.EarnGem });
			string screen = Game.Screen();
			Assert.Contains("text_gold: 5010", screen);
			Assert.Contains("text_gem: 31", screen);
			Assert.Equal(Main.EarnObjectControls.Length - 2, Main.EarnObjectControls.Count(e => e));
		}

		// A ghost's hit; with gems the player revives in place for one, with none a
		// countdown of 5 to 0 brings it back to the start.
		[Fact]
		public void HitRevivesForAGemOrRespawnsAfterCountdown()
		{
			ToMain();
			Play(5);
			Vector3 start = Player.position;
			Game.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
			Vector3 at = Player.position;
			Game.Run("trigger player Ghost0 enter", "wait 2");
			Assert.False(Player.gameObject.activeSelf);
			Assert.True(Popup.isPopupOpen);
			Assert.Contains(GameVar.RevivalGemCost + " ", Popup.txtDescription.text);
			Game.Run("click btnPopup1");
			Assert.True(Player.gameObject.activeSelf);
			Assert.Equal(29, Data.getGemES2());
			Assert.Contains("text_gem: 29", Game.Screen());
			Assert.Equal(at.x, Player.position.x, 2);

			Data.setGemES2(0);
			Game.Run("wait 6", "trigger player Ghost0 enter", "wait 2");
			Assert.Equal("5", Popup.txtDescription.text);
			Assert.Equal("3", Game.Run("wait 2") + Popup.txtDescription.text);
			Assert.False(Player.gameObject.activeSelf);
			Game.Run("wait 4");
			Assert.False(Popup.isPopupOpen);
			Assert.True(Player.gameObject.activeSelf);
			Assert.Equal(start.x, Player.position.x, 2);
			Assert.Equal(0, Data.getGemES2());
		}

		// The finish: the result, the next map unlocked, the best time saved and sent to Parse,
		// the first clear's achievement, then back on the map list with the SNS prompt.
		[Fact]
		public void FinishShowsResultUnlocksSavesBestTimeAndPrompts()
		{
			ToMain();
			Play();
			Game.Run("wait 3");
			Finish();
			Assert.True(Popup.isPopupOpen);
			Assert.Equal(LocalizedString.GAME_OVER_TITLE[Lang, 0], Popup.txtTitle.text);
			string time = Popup.mapClearPopupData[5];
			Assert.InRange(float.Parse(time), 3f, 5f);
			Assert.Contains(time + "  " + LocalizedString.GAME_OVER_DESCRIPTION[Lang, 3], Popup.txtDescription.text);
			Assert.Equal(time, Data.getSingleMapHighestTimeES2(0));
			Assert.Equal(1, Data.getSingleMapES2());
			Assert.Equal(1, Data.getTotalGameES2());
			Assert.Equal(5000 + Data.ACHIEVEMENT_CLEAR_SINGLEGAME[0, 1], Data.getGoldES2());
			Assert.True(Save.getMyStuffBoolArray(Save.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION)[0]);

			Game.Run("click btnPopup1", "wait 2");
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.True(Player == null);
			Assert.Contains("centerTxt_2: 8 x 8", Game.Screen());
			Assert.Equal(LocalizedString.SNS_REVIEW_TITLE[Lang, 0], Popup.txtTitle.text);

			ParseObject row = new ParseQuery<ParseObject>("SingleRank").WhereEqualTo("nick", PlayerData.instance.MyProfileName)
				.WhereEqualTo("mapIndex", 0).OrderBy("-createdAt").Limit(1).FindAsync().Result.Single();
			Assert.Equal(float.Parse(time), row.Get<float>("clearTime"), 2);
		}

		// Rules after a clear: best time (lower is better, "0" none yet), the review prompt on the fifth
		// map or every seventh game while not rated, the SNS prompt for a new record.
		[Theory]
		[InlineData(0, 4, 0, "0", 10)]
		[InlineData(1, 0, 5, "0", 10)]
		[InlineData(2, 0, 0, "999", 9)]
		[InlineData(2, 0, 0, "0.5", -1)]
		public void BestTimeAndPromptsAfterAClear(int rating, int map, int games, string best, int popup)
		{
			ToMain();
			Data.setRatingES2(rating);
			Data.setTotalGameES2(games);
			if (best != "0") Data.setSingleMapHighestTimeES2(map, best);
			Play(map);
			Game.Run("wait 1");
			Finish();
			string time = Popup.mapClearPopupData[5];
			Assert.Equal(best == "0.5" ? best : time, Data.getSingleMapHighestTimeES2(map));
			Game.Run("click btnPopup1", "wait 2");
			Assert.Equal(popup >= 0, Popup.isPopupOpen);
			if (popup >= 0) Assert.Equal(LocalizedString.SNS_REVIEW_TITLE[Lang, popup - 9], Popup.txtTitle.text);
		}

		// Sharing the record pays 3000 gold; a refused post says so.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ShareAfterRecord(bool refuses)
		{
			ToMain();
			Play();
			Finish();
			Game.Run("click btnPopup1", "wait 2");
			int gold = Data.getGoldES2();
			SPTwitter.AccountRefuses = refuses;
			try { Game.Run("click btnPopup1", "frames 2"); }
			finally { SPTwitter.AccountRefuses = false; }
			Assert.Equal(gold + (refuses ? 0 : 3000), Data.getGoldES2());
			Assert.Equal(refuses, Popup.isPopupOpen);
			if (refuses) Assert.Equal(LocalizedString.SNS_REVIEW_DESCRIPTION[Lang, 2], Popup.txtDescription.text);
		}

		// The back key asks; no keeps playing, yes leaves for the map list with nothing won.
		[Fact]
		public void QuitSingleGame()
		{
			ToMain();
			Play();
			Game.Run("key Escape");
			Assert.Equal(LocalizedString.NOTIFICATIO_DESCRIPTION[Lang, 3], Popup.txtDescription.text);
			Game.Run("key Escape");
			Assert.False(Popup.isPopupOpen);
			Assert.Equal(ViewState.SingleGame, StateManager.instance.ViewState);
			Game.Run("key Escape", "click btnPopup1", "frames 2");
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.Null(GameObject.Find("GameSceneObjects"));
			Assert.Contains("centerTxt_2: 6 x 6", Game.Screen());
			Assert.Equal(new[] { 0, 0 }, new[] { Data.getSingleMapES2(), Data.getTotalGameES2() });
		}

		// The skills and their cool-downs: pets at level 1 give 7 s skills; shield breaks a ghost and is used
		// up, speed walks 3 a second, the hint pet walks the path, giant grows and shrinks back; shield
		// and speed cool down in 40 s, hint and giant in 60 s.
		[Fact]
		public void SkillsLastTheirLevelsTimeAndCoolDown()
		{
			ToMain(save =>
			{
				var pets = save.getMyPetDictionary(save.MY_PETS_INFOMATION);
				foreach (PetInfoClass p in pets.Values) { p.isPurchase = true; p.level = "1"; }
				save.saveMyPetDictionary(save.MY_PETS_INFOMATION, pets);
			});
			Play(5);
			Game.Run("click Power");
			Assert.NotNull(Player.Find("shield"));
			Assert.Contains("error", Game.Run("click Power"));
			Game.Run("trigger player Ghost0 enter", "frames 2");
			Assert.Null(GameObject.Find("Ghost0"));
			Assert.Null(Player.Find("shield"));
			Assert.True(Player.gameObject.activeSelf);
			Assert.Equal(1, PlayerData.instance.KillZombie);

			Game.Run("click Fast", "click Hint", "click Giant");
			float t = Time.time;
			Vector3 at = Player.position;
			Game.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
			Assert.InRange(new Vector2(Player.position.x - at.x, Player.position.z - at.z).magnitude, 2.7f, 3.3f);
			Assert.Equal(0.9f, Player.localScale.x, 1);
			Transform pet = GameObject.Find("GameSceneObjects").GetComponentsInChildren<Teddy>()[0].transform;
			Vector3 petAt = pet.position;
			Until(t + 6.5f);
			Assert.NotEqual(petAt, pet.position);
			Assert.True(PlayerData.instance.IsFast && PlayerData.instance.IsGiant);
			Until(t + 7.5f);
			Assert.False(PlayerData.instance.IsFast || PlayerData.instance.IsHint);
			Assert.Empty(GameObject.Find("GameSceneObjects").GetComponentsInChildren<Teddy>());
			Until(t + 10f);
			Assert.Equal(0.5f, Player.localScale.x, 2);

			Func<string, bool> ready = n => GameObject.Find(n).GetComponent<Button>().enabled;
			Until(t + 39.5f);
			Assert.False(ready("Power") || ready("Fast"));
			Until(t + 40.5f);
			Assert.True(ready("Power") && ready("Fast"));
			Assert.False(ready("Hint") || ready("Giant"));
			Until(t + 60.5f);
			Assert.True(ready("Hint") && ready("Giant"));
		}

		static void Until(float time)
		{
			Game.Run(string.Format(CultureInfo.InvariantCulture, "wait {0}", time - Time.time));
		}

		// The joystick and the Jpad axes: a finger held still on the move pad walks the player; the pad's
		// drag gives axes clamped to its range of 100, moves the player and shows the diagonal buttons
		// from 80 up; letting go stops it. The look pad's drag turns the player by half its x movement.
		[Fact]
		public void JoystickMovesAndLookPadTurns()
		{
			ToMain();
			Play();
			Vector3 pad = GameObject.Find("Jpad").transform.position;
			Func<float, float, string> at = (x, y) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", pad.x + x, pad.y + y);
			Vector3 from = Player.position;
			Game.Run("mouse down " + at(0, 100) + " Jpad", "wait 1");
			Assert.InRange(from.x - Player.position.x, 1.8f, 2.2f);
			Game.Run("mouse up " + at(0, 100) + " Jpad");
			Game.Run("mouse down " + at(0, 0) + " Jpad", "mouse move " + at(30, -20) + " Jpad");
			Assert.Equal(new Vector2(0.3f, -0.2f), new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical")));
			Assert.Null(GameObject.Find("UpRight"));
			Game.Run("mouse move " + at(300, 400) + " Jpad");
			Assert.Equal(0.6f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
			Assert.Equal(0.8f, CrossPlatformInputManager.GetAxis("Vertical"), 3);
			Assert.NotNull(GameObject.Find("UpRight"));
			Game.Run("mouse move " + at(0, 100) + " Jpad");
			from = Player.position;
			Game.Run("wait 1");
			Assert.InRange(from.x - Player.position.x, 1.8f, 2.2f);
			Game.Run("mouse up " + at(0, 100) + " Jpad");
			Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
			Assert.Null(GameObject.Find("UpRight"));
			from = Player.position;
			Game.Run("wait 1");
			Assert.Equal(from.x, Player.position.x, 3);

			Func<float> yaw = () => (float)(Math.Atan2(Player.forward.x, Player.forward.z) * 180 / Math.PI);
			float before = yaw();
			Game.Run("mouse down 500 100 JpadLook");
			Assert.Null(GameObject.Find("LookPad"));
			Game.Run("mouse move 540 100 JpadLook", "mouse move 560 100 JpadLook", "mouse up 560 100 JpadLook");
			Assert.Equal(30f, (yaw() - before + 540f) % 360f - 180f, 2);
			Assert.NotNull(GameObject.Find("LookPad"));
		}

		// The maze of a map: its size, enemies weighing (int)(area * 0.005) (a dinosaur 2, a ghost 1),
		// coins 20% and gems 1% of the open cells, doors on inner rows beside an open cell, a path
		// from start to finish.
		[Theory]
		[InlineData(0, 6)]
		[InlineData(7, 20)]
		public void MazeOfMapSizeWithEnemiesCoinsAndDoors(int map, int size)
		{
			ToMain();
			Play(map, false);
			Assert.Equal(new[] { size, size }, new[] { GameData.instance.GetMazeX(), GameData.instance.GetMazeY() });
			Assert.Equal((int)(size * size * 0.005), Count("Ghost") + 2 * Count("Dinosaur"));
			int open = GameData.instance.GetEmptyBlocksPosition().Length;
			Assert.Equal(open, GameData.instance.GetMazeData().Cast<bool>().Count(b => b));
			Assert.Equal((int)(open * 0.2f), Count("3DCoin"));
			Assert.Equal((int)(open * 0.01f), Count("Gem"));
			bool[,] maze = GameData.instance.GetMazeData();
			int start = GameData.instance.GetStartIdx(), finish = GameData.instance.GetFinishIdx();
			Assert.InRange(start, 1, size - 2);
			Assert.InRange(finish, 1, size - 2);
			Assert.True(maze[1, start] && maze[size - 2, finish]);
			Assert.False(GameData.instance.GetMap().GetBlockStateFor(0, start, 0, false)[1, 1]);
			Assert.False(GameData.instance.GetMap().GetBlockStateFor(size - 1, finish, 0, false)[1, 1]);
			Assert.NotEmpty(GameData.instance.GetMapPathPosition());
		}

		// The maze data sent to a guest: flattened row by row (index y * width + x) and back.
		[Fact]
		public void MazeDataRoundTrip()
		{
			bool[,] maze = new bool[3, 2];
			maze[2, 1] = maze[1, 0] = true;
			bool[] flat = DynamicMapController.ToOneDimension(maze);
			Assert.Equal(new[] { false, true, false, false, false, true }, flat);
			Assert.Equal(maze, DynamicMapController.TotwoDimension(flat, 3, 2));
		}

		// InGameUIControl: metres are world distance * 5, from the start box until the player enters,
		// then from the player; the rank badge changes in a match (a tie is first), never alone.
		[Fact]
		public void DistancesAndRanks()
		{
			ToMain();
			Play();
			InGameUIControl ui = Main.iguc;
			Vector3 s = GameObject.Find("StartBox").transform.FindChild("DisObj").position, f = GameObject.Find("FinishBox").transform.FindChild("DisObj").position;
			string name = PlayerData.instance.MyProfileName + " : ";
			Assert.Contains("MyText: " + name + (int)(Vector3.Distance(s, f) * 5) + "M", Game.Screen());
			Vector3 inside = s - new Vector3(Math.Sign(s.x) * 0.5f, 0, 0);
			Game.Run(Put("player", inside), "trigger StartBox player exit", "frames 2");
			Assert.Contains("MyText: " + name + (int)(Vector3.Distance(Player.position, f) * 5) + "M", Game.Screen());

			Image badge = ui.UiPanel.Find("myRankObject").GetComponent<Image>();
			ui.otherTr = new GameObject("other").transform;
			GameData.instance.IsOtherEnterMaze = true;
			Game.Run(Put("other", f), "frames 2");
			Assert.Equal("1ST (1)", badge.sprite.name);
			Assert.False(badge.gameObject.activeSelf);
			Game.Run(Put("other", Player.position), "frames 2");
			StateManager.instance.ViewState = ViewState.MultiGame;
			Game.Run(Put("other", f), "frames 2");
			Assert.Equal("2ND (1)", badge.sprite.name);
			Game.Run(Put("other", Player.position), "frames 2");
			Assert.Equal("1ST (1)", badge.sprite.name);
			StateManager.instance.ViewState = ViewState.SingleGame;
		}

		// The side-view map that the Host hands out as the tile mapper: each column solid from
		// a noise height down, heights changing smoothly along the columns, a new map each call.
		[Fact]
		public void PerlinSideViewMap()
		{
			Game.Start();
			Func<string[]> map = () => Game.Run("perlin 60 10").Split('\n', StringSplitOptions.RemoveEmptyEntries);
			string[] a = map(), b = map();
			Assert.Equal(10, a.Length);
			Assert.All(a, row => Assert.Equal(60, row.Length));
			int[] heights = new int[60];
			for (int x = 0; x < 60; x++)
			{
				int h = 0;
				while (h < 10 && a[h][x] == '.') h++;
				for (int y = h; y < 10; y++) Assert.Equal('#', a[y][x]);
				heights[x] = h;
			}
			Assert.True(heights.Zip(heights.Skip(1), (p, q) => Math.Abs(p - q)).Max() <= 2);
			Assert.True(heights.Distinct().Count() > 1);
			Assert.NotEqual(a, b);
		}
	}
}
