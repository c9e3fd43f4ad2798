// Multiplayer matches (random by stake, by room name, the guest's side, quitting one) against the Photon
// stand-in's opponent, and the rules they rest on: the stakes, the opponent leaving, the guest rebuilding the
// master's maze.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DopplerInteractive.TidyTileMapper.Utilities;
using UnityEngine;
using Xunit;
using static Tests.Game;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Tests
{
	public class MultiTests
	{
		const string Body = "opponent instantiate Prefabs/character/MazeCraft_Body -20 10 0 0";

		// From a first start (hero from the roulette) to the map list of a play mode (3 VS world, 4 VS friend),
		// the carousel dragged to the stake's slot (0: 1000, 1: 5000, 2: 10000 gold).
		static void ToMapList(int mode, int stake = 0, int gold = 0)
		{
			Game.Start();
			Game.Run("wait 2", "click btnPopup1", "click playBtn", "click centerBtn_0",
				"wait 8", "click centerBtn_0");
			if (gold > 0) Game.Find<DataSet>("DataObject").setGoldES2(gold);
			Game.Run("click rightBtn_4", "click btnPopup" + mode, "frames 2");
			// A slow drag (100 pixels a unit, 9 units a slot), so the carousel settles on the slot it was left on.
			if (stake > 0) Game.Run("mouse down " + (100 + 900 * stake) + " 400", "mouse move 120 400", "mouse move 110 400",
				"mouse move 100 400", "mouse up 100 400", "frames 30");
		}

		// The result popup's title: 1 win, 2 lose.
		static string Title(int n) { return LocalizedString.GAME_OVER_TITLE[LocalizedString.LANGUAGE, n]; }


		// The opponent joins the room, its character appears, it says it is ready: the countdown runs to the race.
		static void ToRace()
		{
			Game.Run("opponent join Bob", Body, "wait 12", "opponent rpc OnReadyOk", "wait 7");
		}

		// The local player crosses the start line into the maze, then the finish line out of it.
		static void RunThrough()
		{
			Vector3 s = GameObject.Find("StartBox").transform.position, f = GameObject.Find("FinishBox").transform.position;
			Game.Run(Put(s, -1), "trigger StartBox player exit", Put(f, 1), "trigger FinishBox player exit", "wait 1");
		}

		// A point one unit off the box, toward the middle (-1) or outward (1).
		static string Put(Vector3 box, int way)
		{
			return FormattableString.Invariant($"put player {box.x + way * Math.Sign(box.x)} 1 {box.z}");
		}

		[Fact]
		public void RandomMatchByStakeIsWonAtTheFinish()
		{
			ToMapList(3);
			Assert.Contains("centerTxt_2: 1000 Gold", Game.Screen());
			string matching = Game.Run("click centerBtn_0", "frames 5", "screen");
			Assert.Contains("gui: Cancel", matching);
			Assert.Contains("myName: Guest_", matching);

			// No open room of that stake: this player made one with its maze.
			Room room = PhotonNetwork.room;
			Assert.True(PhotonNetwork.isMasterClient);
			Assert.Equal(0, room.customProperties[RoomProperty.MapIndex]);
			Assert.Equal(1000, room.customProperties[RoomProperty.EntryFee]);
			Assert.Equal(GameData.instance.GetOneDimensionMazeData(), (bool[])room.customProperties[RoomProperty.MazeData]);

			// Found, both stakes' coins fly to the pot: this player is ready when the last has landed.
			Game.Run("opponent join Bob");
			for (int n = 0; n < 600 && !PhotonCloud.Sent.Contains("RPC 1 JoinReadyOk 1"); n++) Game.Run("frames 1");
			Assert.Contains("RPC 1 JoinReadyOk 1", PhotonCloud.Sent);
			Assert.Null(GameObject.Find("0"));   // each side's coin 0 lands last
			Assert.Contains("opName: Bob", Game.Screen());
			Assert.False(room.open);

			string race = Game.Run(Body, "opponent rpc OnReadyOk", "wait 3", "screen", "wait 4", "screen");
			Assert.Contains("countdown: ", race);
			// Both racers at the start line: the opponent's character is known and as far from the finish.
			string far = Regex.Match(race, @"MyText: .* : (\d+)M").Groups[1].Value;
			Assert.NotEqual("0", far);
			Assert.Contains("OtherText: Bob : " + far + "M", race);
			Assert.Equal(ViewState.MultiGame, StateManager.instance.ViewState);
			// The HUD's own countdown image takes the count it is given.
			Game.Run("send MobilePadcraftControls OnRedyAni 3");
			Assert.Equal("3", GameObject.Find("ReadyCountImage").GetComponent<UnityEngine.UI.Image>().sprite.name);

			// The opponent runs into the maze from its end: its copy here follows what it sends, and this
			// player, still at the start, is second.
			Vector3 f = GameObject.Find("FinishBox").transform.position, ahead = new Vector3(f.x - Math.Sign(f.x), 0, f.z);
			Game.Run(FormattableString.Invariant($"opponent move {ahead.x} 0 {ahead.z}"), "wait 2", "trigger FinishBox other exit", "frames 2");
			Assert.InRange(Vector3.Distance(GameObject.Find("other").transform.position, ahead), 0f, 0.1f);
			Assert.Equal("2ND (1)", Game.Find<InGameUIControl>("MobilePadcraftControls").UiPanel.Find("myRankObject").GetComponent<UnityEngine.UI.Image>().sprite.name);

			RunThrough();
			string result = Game.Screen();
			Assert.Contains("popup open: " + Title(1), result);
			Assert.Equal(6000, Data.getGoldES2());
			Assert.Equal(1, Data.getMultiGameWinES2());
			Assert.Contains("RPC 1 OnFisnishedMaze 1", PhotonCloud.Sent);
		}

		// How a started race ends, by stake: the opponent finishing first (lose), the opponent leaving (win),
		// quitting by hand (warned, then counted as a loss).
		[Theory]
		[InlineData(0, "opponent rpc OnFisnishedMaze 2", 2, -1)]
		[InlineData(2, "opponent leave", 1, 1)]
		[InlineData(1, "quit", 0, -1)]
		public void RaceEndsWithTheStake(int stake, string end, int title, int sign)
		{
			int fee = new[] { 1000, 5000, 10000 }[stake];
			ToMapList(3, stake, stake == 2 ? 12000 : 0);
			Assert.Contains("centerTxt_2: " + fee + " Gold", Game.Screen());
			Game.Run("click centerBtn_0", "frames 5");
			Assert.Equal(fee, PhotonNetwork.room.customProperties[RoomProperty.EntryFee]);
			ToRace();
			Assert.Equal(ViewState.MultiGame, StateManager.instance.ViewState);
			int gold = Data.getGoldES2() + sign * fee;
			if (end == "quit")
			{
				string warned = Game.Run("key Escape", "screen");
				Assert.Contains(LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE, 7].Replace("\n", " / "), warned);
				Game.Run("click btnPopup1", "wait 2");
			}
			else Game.Run(end, "wait 1");
			string screen = Game.Screen();
			if (title > 0) Assert.Contains("popup open: " + Title(title), screen);
			else Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.Equal(gold, Data.getGoldES2());
			Assert.Equal(title == 1 ? 1 : 0, Data.getMultiGameWinES2());
		}

		[Fact]
		public void EscapeWhileMatchingGoesBackToTheMapList()
		{
			ToMapList(3);
			Game.Run("click centerBtn_0", "frames 5");
			Assert.True(PhotonNetwork.inRoom);
			string back = Game.Run("key Escape", "frames 2", "screen");
			Assert.False(PhotonNetwork.connected);
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.Contains("centerTxt_2: 1000 Gold", back);
			Assert.DoesNotContain("gui: Cancel", back);
			Assert.Equal(5000, Data.getGoldES2());
		}

		[Fact]
		public void FriendMatchAsksAgainThenWaitsInTheNamedRoom()
		{
			ToMapList(4);
			string ask = Game.Run("click centerBtn_0", "screen");
			Assert.Contains("popup open: ", ask);
			string again = Game.Run("type inputField pals", "click btnPopup1", "frames 5", "screen");
			Assert.Contains("txtDescription: " + LocalizedString.ROOMNAME_DESCRIPTION[LocalizedString.LANGUAGE, 1], again);
			Assert.False(PhotonNetwork.inRoom);

			Game.Run("type inputField pals", "click btnPopup1", "frames 5");
			Assert.Equal("pals", PhotonNetwork.room.name);
			Assert.True(PhotonNetwork.isMasterClient);
			string found = Game.Run("opponent join Amy", "wait 12", "screen");
			Assert.Contains("opName: Amy", found);
			Assert.Contains("RPC 1 JoinReadyOk 1", PhotonCloud.Sent);
		}

		[Fact]
		public void CancelOfTheRetypedRoomNameEndsTheMatch()
		{
			ToMapList(4);
			Game.Run("click centerBtn_0", "type inputField pals", "click btnPopup1", "frames 5");
			Assert.True(PhotonNetwork.connected);
			string back = Game.Run("click btnPopup0", "frames 2", "screen");
			Assert.False(PhotonNetwork.connected);
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.Contains("centerTxt_2: 1000 Gold", back);
		}

		// The maze as built: a wall or an open cell, row by row.
		static string Walls(Hashtable p)
		{
			BlockMap map = GameData.instance.GetMap();
			return string.Concat(from y in Enumerable.Range(0, (int)p[RoomProperty.MazeY]) from x in Enumerable.Range(0, (int)p[RoomProperty.MazeX])
				let b = BlockUtilities.GetBlockAt(map, x, y) select b != null && b.GetType() != typeof(Block) ? '#' : '.');
		}

		// The master's room, as the game made it, is made again by the opponent; this player joins it as guest.
		[Fact]
		public void GuestRebuildsTheMastersMazeWithEndsSwapped()
		{
			ToMapList(3);
			Game.Run("click centerBtn_0", "frames 5", "opponent join Bob", "frames 2");
			Hashtable props = new Hashtable();
			foreach (var p in PhotonNetwork.room.customProperties) props[p.Key] = p.Value;
			string walls = Walls(props);
			Vector3 start = GameObject.Find("StartBox").transform.position, finish = GameObject.Find("FinishBox").transform.position;
			Vector3[] coins = Game.Find<Main>("GameMain").EarnObjectControls.Select(e => e.transform.position).ToArray();

			ToMapList(3);
			PhotonCloud.CreateRoom("theirs", props, new[] { RoomProperty.MapIndex }, true, new Hashtable { { "skinIndex", 0 },
				{ "myProfileName", "Cid" }, { "myTexture", new byte[0] }, { "myCountryCode", "xx" } });
			Game.Run("click centerBtn_0", "frames 5");
			Assert.Equal("theirs", PhotonNetwork.room.name);
			Assert.False(PhotonNetwork.isMasterClient);
			Assert.Equal(walls, Walls(props));
			Assert.Equal(finish, GameObject.Find("StartBox").transform.position);
			Assert.Equal(start, GameObject.Find("FinishBox").transform.position);
			Assert.Equal(coins, Game.Find<Main>("GameMain").EarnObjectControls.Select(e => e.transform.position));

			Assert.Contains("opName: Cid", Game.Run("wait 12", "screen"));
			Game.Run("opponent rpc JoinReadyOk 1", "wait 1");
			Assert.Contains("RPC 1 OnReadyOk", PhotonCloud.Sent);

			// The master's dinosaur here follows what the master sends of it: standing on its last target, idle,
			// turned east.
			GameObject dino = PhotonCloud.Instantiate("Prefabs/Dinosaur", new Vector3(3, 0, 3), Quaternion.identity, new object[] { "Dinosaur", 0, 1 }, true);
			Game.Run("frames 1");
			Transform t = dino.transform;
			PhotonCloud.Serialize(dino.GetComponent<PhotonView>().viewID, t.position, Quaternion.Euler(0, 90, 0), t.localScale, 0, 1f, 2f, 1f, t.position, false);
			Game.Run("wait 5");
			Assert.True(dino.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
			Assert.InRange(Vector3.Distance(t.rotation * new Vector3(0, 0, 1), new Vector3(1, 0, 0)), 0f, 0.01f);   // facing east
		}
	}
}
