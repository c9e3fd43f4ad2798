// The start, the title's screens, the back key, the language, the review prompt and the small scene
// components played through the Host's commands, and their error paths.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
	/// <summary>
	/// Each test begins with its own Start or Game.Start, and a test that needs state to last
	/// across starts passes the save string returned by the first start into the next one.
	/// </summary>
	public class TitleTests
	{
		/// <summary>
		/// Looked up by name on every access, so after a later Start the property reaches whatever
		/// TitleSceneCanvas exists at that moment.
		/// </summary>
		static TitleScene Title { get { return Game.Find<TitleScene>("TitleSceneCanvas"); } }
		static MainScene Main { get { return Game.Find<MainScene>("MainSceneCanvas"); } }

		// A start as a new process would have it: nobody signed in unless user is given, the title
		// showing; the server notice (shown on a first start) is closed.
		internal static string Start(string save = null, string user = null)
		{
			// The save Game.Start used is handed back to the caller, so a test can start again
			// later on the same save.
			save = Game.Start(save, user);
			// Two frames let the title's startup run before the popup check below.
			Game.Run("frames 2");
			// Closing only when a popup is open keeps later starts, which show no notice, from
			// clicking a button the Host reports as not shown.
			if (Popup.isPopupOpen) Game.Run("click btnPopup1");
			return save;
		}

		// From the title to the main screen with a first hero from the roulette and a nickname.
		static void ToMainWithHero()
		{
			// The wait of 8 lies between the roulette's two centerBtn_0 clicks; the typed nickname
			// is then confirmed through two popups.
			Game.Run("click playBtn", "click centerBtn_0", "wait 8", "click centerBtn_0",
				"type inputField Hunter", "click btnPopup1", "click btnPopup1");
			// "title" is the main screen's mode that the other tests start their rightBtn_4
			// navigation from.
			Assert.Equal("title", Main.currentMode);
		}

		/// <summary>
		/// Listening on port 0 lets the system choose a free loopback port, which is read and then
		/// released; the tests point clients at it so that their connections fail.
		/// </summary>
		static int ClosedPort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Fact]
		public void FirstStartSavesDefaultsAndShowsTheDemoTitle()
		{
			Start();
			DataSet d = Data;
			EasySaveManager e = Save;
			// The defaults are 60 gems, 5000 gold, sound 1, quality 2 and single map 0.
			Assert.Equal(new[] { 60, 5000, 1, 2, 0 }, new[] { d.getGemES2(), d.getGoldES2(), d.getSoundES2(), d.getQualityES2(), d.getSingleMapES2() });
			Assert.Equal("0", d.getNameChangedES2());
			// All 30 heroes, 4 pets at level "0" and 14 single maps (closed, with maxTime "0") are
			// unowned or unplayed at first.
			Assert.Equal(30, e.getMyCharacterDictionary(e.MY_CHARACTERS_INFOMATION).Values.Count(h => !h.isPurchase));
			Assert.Equal(4, e.getMyPetDictionary(e.MY_PETS_INFOMATION).Values.Count(p => !p.isPurchase && p.level == "0"));
			Assert.Equal(14, e.getMySingleMapDictionary(e.MY_SINGLE_MAP_INFOMATION).Values.Count(m => !m.isOpen && m.maxTime == "0"));

			// The demo maze with a tower ten units beyond each side, a weather (one of SetWeather's
			// six), the camera flying, the music on.
			Assert.True(GameObject.Find("DemoMap").activeSelf);
			Assert.InRange(GameData.instance.GetMazeX(), 15, 19);
			// For a maze width of 17, side = 18 / 2 + 10 = 19, so pyramid0 stands at (19, 0, 0)
			// and palmtree3 at (-19, 0, -7).
			float side = (GameData.instance.GetMazeX() + 1) / 2f + 10;
			Assert.Equal(new Vector3(side, 0, 0), GameObject.Find("pyramid0").transform.position);
			Assert.Equal(new Vector3(-side, 0, -7), GameObject.Find("palmtree3").transform.position);
			// One character per weather object, 1 where it is active, so "010" means only the
			// second is shown.
			string weather = string.Concat(Game.Find<Main>("GameMain").WeatherObjects.Select(w => w.activeSelf ? 1 : 0));
			Assert.Contains(weather, new[] { "000", "100", "010", "011", "101", "001" });
			Transform camera = GameObject.Find("CameraObject").transform;
			Vector3 at = camera.position;
			// Ten frames are enough for the flying camera to leave its position.
			Game.Run("frames 10");
			Assert.NotEqual(at, camera.position);
			AudioSource music = Game.Find<AudioSource>("Game_Scene_AudioSource");
			Assert.True(music.isPlaying && music.loop && !music.mute);
		}

		[Fact]
		public void SoundAndQualitySettingsAreKeptAcrossStarts()
		{
			string save = Start();
			// soundBtn_0 mutes the UI audio at once; the quality choice is checked after the
			// restart.
			Game.Run("click settingBtn", "click soundBtn_0", "click qualityBtn_2");
			Assert.True(Game.Find<AudioSource>("UI_Audio").mute);

			// The restart on the same save must apply the stored mute to the scene music before
			// any click.
			Start(save);
			Assert.True(Game.Find<AudioSource>("Game_Scene_AudioSource").mute);
			Game.Run("click settingBtn");
			// The "red_on" sprite marks the chosen button: sound 0 and quality 2 are kept across
			// the start.
			Assert.Equal(new[] { "red_on", "red_off", "red_off", "red_on" },
				new[] { Title.soundBtn_0, Title.qualityBtn_0, Title.qualityBtn_1, Title.qualityBtn_2 }.Select(b => b.image.sprite.name));
			Game.Run("click soundBtn_1", "click qualityBtn_0");
			Assert.False(Game.Find<AudioSource>("Game_Scene_AudioSource").mute);
			// soundBtn_1 stores sound 1, unmuted, and qualityBtn_0 stores quality 0.
			Assert.Equal(new[] { 1, 0 }, new[] { Data.getSoundES2(), Data.getQualityES2() });
			Assert.Equal("red_on", Title.qualityBtn_0.image.sprite.name);
		}

		[Fact]
		public void InfoPanelAndAchievementListWithProgress()
		{
			Start();
			string info = Game.Run("click infoBtn", "screen");
			Assert.Contains("titleTxt: Information", info);
			Assert.Contains("v1.7.9", info);
			Game.Run("click closeBtn");
			Assert.False(Title.PopupPanel.gameObject.activeSelf);

			// With 12 kills set before the list opens, the 10-kill row reads 12/10 and SUCCESS,
			// and the next row reads 12/20 with its success text hidden.
			Data.setZombieKillES2(12);
			Game.Run("click achieveBtn");
			Transform rows = Title.AchievePanel.GetComponent<PopupList>().contentPanel;
			Assert.Equal(36, rows.GetComponentsInChildren<PopupListItem>().Length);
			PopupListItem done = rows.FindChild("achievementListItem12").GetComponent<PopupListItem>();
			PopupListItem next = rows.FindChild("achievementListItem13").GetComponent<PopupListItem>();
			Assert.Equal(new[] { "13", "Kill 10 Zombies !", "500", "12/10", "SUCCESS !!" },
				new[] { done.mainText_1.text, done.mainText_2.text, done.subText_0.text, done.subText_1.text, done.mainText_0.text });
			Assert.Equal("12/20", next.subText_1.text);
			Assert.False(next.mainText_0.gameObject.activeSelf);
		}

		[Fact]
		public void NicknameFirstChangeFreeThenThirtyGems()
		{
			Start();
			// Confirming with the field left empty only asks for the nickname again.
			Game.Run("click settingBtn", "click nameBtn", "click btnPopup1");
			Assert.Equal("Please retype your nickname.", Popup.txtDescription.text);
			Game.Run("type inputField Neo", "click btnPopup1");
			Assert.Equal("Neo\n\nis your nickname", Popup.txtDescription.text);
			Assert.Equal(new[] { "Neo", "Neo", "1" }, new[] { Title.nameTxt.text, Data.getNameES2(), Data.getNameChangedES2() });
			// The first change is free, so the gems stay at 60.
			Assert.Equal(60, Data.getGemES2());

			// The next change asks for 30 gems: declined, nothing is paid; confirmed, 30 are paid.
			Game.Run("click btnPopup1", "click nameBtn");
			Assert.Contains("Need to use 30 Gems", Popup.txtDescription.text);
			// btnPopup0 declines the 30-gem cost; the second attempt is confirmed and pays it,
			// leaving 30.
			Game.Run("click btnPopup0", "click nameBtn", "click btnPopup1");
			Assert.Equal(30, Data.getGemES2());
			Game.Run("type inputField Trinity", "click btnPopup1", "click btnPopup1");
			Assert.Equal(new[] { "Trinity", "1" }, new[] { Data.getNameES2(), Data.getNameChangedES2() });

			// The third change pays the last 30 gems, so the nameBtn click after it is refused
			// while the name stays as set.
			Game.Run("click nameBtn", "click btnPopup1", "type inputField Morpheus",
				"click btnPopup1", "click btnPopup1", "click nameBtn");
			Assert.Contains("Not enough Gem", Popup.txtDescription.text);
			Assert.Equal(0, Data.getGemES2());
			Assert.Equal("Morpheus", Data.getNameES2());
		}

		[Fact]
		public void ServerNoticeShownOncePerVersionAndAgainFromItsButton()
		{
			// Game.Start is used here instead of Start so that the notice popup stays open and can
			// be read.
			string save = Game.Start();
			Game.Run("frames 2");
			string notice = Popup.txtDescription.text;
			Assert.Equal("Notice", Popup.txtTitle.text);
			Assert.StartsWith("Welcome", notice);

			// A second start on the same save shows no notice, but noticeBtn_0 still shows the
			// same text.
			Start(save);
			Assert.False(Popup.isPopupOpen);
			Game.Run("click noticeBtn_0");
			Assert.Equal(notice, Popup.txtDescription.text);
			Game.Run("click btnPopup1");

			// Before any notice was shown: one tagged with the installed version hides the button;
			// one of another version shows once.
			Data.setNoticeES2(0);
			// The arguments are the notice text and its version tag.
			Title.parseNoticeCheck("News", "1.7.9");
			Assert.False(Popup.isPopupOpen || Title.noticeBtn_0.gameObject.activeSelf);
			Title.parseNoticeCheck("News", "1.8.0");
			Assert.Equal("News", Popup.txtDescription.text);
			Game.Run("click btnPopup1");
			// After one notice has been shown, a notice of another version only brings back the
			// button.
			Title.parseNoticeCheck("Later news", "1.9.0");
			Assert.False(Popup.isPopupOpen);
			Assert.True(Title.noticeBtn_0.gameObject.activeSelf);
			// The tag "all" with empty text hides the button.
			Title.parseNoticeCheck("", "all");
			Assert.False(Title.noticeBtn_0.gameObject.activeSelf);
		}

		[Fact]
		public void GiftCodeCreditedUsedIncorrectOrNetworkError()
		{
			Start();
			Game.Run("click giftBtn");
			Func<string, string> redeem = code =>
			{
				Game.Run("type inputField " + code, "click btnPopup1");
				return Popup.txtDescription.text;
			};
			// GEMGIFT adds 50 gems to the 60 there were, which makes 110; the gold stays at 5000.
			Assert.Equal("Successfully processed.\n\n Gold : 0\n\n Gem : 50", redeem("GEMGIFT"));
			Assert.Equal(new[] { 5000, 110 }, new[] { Data.getGoldES2(), Data.getGemES2() });
			// The main screen's gem text changes as soon as the code is redeemed.
			Assert.Equal("110", Main.rightTxt_3.text);
			Assert.Equal("Already used code.", redeem("GEMGIFT"));
			Assert.Equal("Incorrect code.", redeem("NOPE"));
			// OLDGIFT is reported as used although this save never redeemed it.
			Assert.Equal("Already used code.", redeem("OLDGIFT"));
			// The coupon URL now points at a port nobody listens on, so the request fails and
			// nothing is credited.
			Game.Find<CouponClass>("CouponObject").url = "http://127.0.0.1:" + ClosedPort() + "/";
			Assert.Equal("Network Error !", redeem("WELCOME"));
			Assert.Equal(new[] { 5000, 110 }, new[] { Data.getGoldES2(), Data.getGemES2() });
		}

		[Fact]
		public void RankingsReportedAndShown()
		{
			Start(null, "Hunter");
			Data.setZombieKillES2(10);
			Data.setDinosaurKillES2(5);
			// Game.Console captures what the click writes, and that is where the leaderboard
			// report appears.
			Assert.Contains("Leaderboard LEADERBOARD_ID_GOLD_RANKING: Hunter 20", Game.Console(() => Game.Run("click rankingBtn")));

			ToMainWithHero();
			Data.setMultiGameWinES2(1, 0);
			Game.Run("click rightBtn_4", "click btnPopup3");
			Assert.Contains("Leaderboard LEADERBOARD_ID_BRONZE: Hunter 1", Game.Console(() => Game.Run("click leftBtn_4")));

			// Single map 6 x 6: the five best times on Parse, one of them just sent.
			string nick = "T1_" + Guid.NewGuid().ToString("N").Substring(0, 6);
			ParseObject rank = new ParseObject("SingleRank");
			rank["mapIndex"] = 0; rank["nick"] = nick; rank["countryCode"] = "kr"; rank["clearTime"] = 0.25f;
			// The row is saved before the query so that map 0's list holds at least one entry.
			rank.SaveAsync().Wait();
			ParseObject[] top = new ParseQuery<ParseObject>("SingleRank").WhereEqualTo("mapIndex", 0).OrderBy("clearTime").Limit(5).FindAsync().Result.ToArray();
			// A row is rank, country, nick and time joined by two spaces; ranks with no entry show
			// the rank followed by six spaces and 0, padding the list to five.
			string[] best = Enumerable.Range(0, 5).Select(i => i < top.Length ? (i + 1) + "  " + top[i].Get<string>("countryCode") + "  "
				+ top[i].Get<string>("nick") + "  " + top[i].Get<float>("clearTime") : (i + 1) + "      0").ToArray();
						// The path goes back from the main screen to the single map list, then
						// leftBtn_4 opens the ranking.
						Game.Run("click leftBtn_0", "click rightBtn_4", "click btnPopup2", "click leftBtn_4");
			// Three frames give the ranking query time to answer before its text is read.
			Game.Run("frames 3");
			Assert.Equal("Rank  Country  Name  Time Record\n\n" + string.Join("\n\n", best), Popup.txtDescription.text);
		}

		[Fact]
		public void RankingWithTheParseServerDownGivesNetworkError()
		{
			// The server URL is restored in finally so that later tests reach the working server.
			string url = ParseClient.ServerURL;
			ParseClient.ServerURL = "http://127.0.0.1:" + ClosedPort() + "/parse/";
			try
			{
				Start();
				// With the server unreachable, neither the notice popup nor its button appears.
				Assert.False(Popup.isPopupOpen || Title.noticeBtn_0.gameObject.activeSelf);
				ToMainWithHero();
				Game.Run("click rightBtn_4", "click btnPopup2", "click leftBtn_4");
				Game.Run("frames 3");
				Assert.StartsWith("Network Error !", Popup.txtDescription.text);
			}
			finally { ParseClient.ServerURL = url; }
		}

		[Fact]
		public void GuestNameFromTheDeviceOrTheSignedInName()
		{
			Start();
			// A guest's name is Guest_ followed by the first seven characters of the device
			// identifier.
			string guest = "Guest_" + SystemInfo.deviceUniqueIdentifier.Substring(0, 7);
			Assert.Equal(new[] { guest, guest, "0" }, new[] { Data.getNameES2(), PlayerData.instance.MyProfileName, Data.getSocialLoginedES2() });
			string save = Start(null, "Alice");
			// A start with a signed-in user stores that name and sets the social-login flag to
			// "1".
			Assert.Equal(new[] { "Alice", "Alice", "1" }, new[] { Data.getNameES2(), PlayerData.instance.MyProfileName, Data.getSocialLoginedES2() });
			// A later start that can't sign in keeps that name.
			Start(save);
			Assert.Equal(new[] { "Alice", "Alice" }, new[] { Data.getNameES2(), PlayerData.instance.MyProfileName });
		}

		[Fact]
		public void BackKeyStepsBackOnEveryScreen()
		{
			Start();
			// Escape closes the settings and shows the title panel again.
			Game.Run("click settingBtn", "key Escape");
			Assert.True(Title.TitlePanel.gameObject.activeSelf && !Title.SetPanel.gameObject.activeSelf);
			Game.Run("key Escape");
			Assert.Equal("Do you want to quit the game?", Popup.txtDescription.text);
			Game.Run("key Escape");
			Assert.False(Popup.isPopupOpen);
			// Clicking the popup button after the popup closed gets the Host's error, which shows
			// the popup is really gone.
			Assert.Contains("no button btnPopup1 is shown", Game.Run("click btnPopup1"));

			ToMainWithHero();
			// Escape on the single map list returns the main screen to its "title" mode.
			Game.Run("click rightBtn_4", "click btnPopup2", "key Escape");
			Assert.Equal("title", Main.currentMode);
			Game.Run("click rightBtn_4", "click btnPopup2", "click centerBtn_0", "wait 1", "key Escape");
			Assert.Equal("Do you want to quit the game?", Popup.txtDescription.text);
			Game.Run("key Escape");
			Assert.False(Popup.isPopupOpen);
			// Escape opens the question, btnPopup1 leaves the game, and after the wait Escape on
			// the map list steps back to "title".
			Game.Run("key Escape", "click btnPopup1", "wait 2", "key Escape");
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.Equal("title", Main.currentMode);

			// btnPopup3 leads to matching; the Escape after it returns to the main screen and
			// drops the network connection.
			Game.Run("click rightBtn_4", "click btnPopup3", "click centerBtn_0");
			Assert.Equal(ViewState.Matching, StateManager.instance.ViewState);
			Game.Run("key Escape");
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.False(PhotonNetwork.connected);
			// Two more Escapes go from the main screen back to the title.
			Game.Run("key Escape", "key Escape");
			Assert.Equal(ViewState.Title, StateManager.instance.ViewState);
			Assert.True(Title.TitlePanel.gameObject.activeSelf);
		}

		// The exit popup's YES ends the process itself, so it is played on the Host as a child process.
		[Fact]
		public void ExitPopupQuitsFromTheTitle()
		{
			// The Host runs as a child dotnet process with redirected streams, so the YES that
			// ends it cannot end the test run.
			ProcessStartInfo host = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
				{ RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			// A fresh temporary data folder gives the child process a first start.
			host.Environment["GAME_DATA"] = Directory.CreateTempSubdirectory("maze-test").FullName;
			host.Environment["PARSE_SERVER_URL"] = "http://127.0.0.1:" + ClosedPort() + "/parse/";   // no notice popup
			using (Process p = Process.Start(host))
			{
				// Standard error is drained and discarded so that the child never blocks on a full
				// pipe.
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				p.StandardInput.WriteLine("key Escape");
				p.StandardInput.WriteLine("screen");
				p.StandardInput.Flush();
				try
				{
					// Output lines are read one at a time, each with up to 20 s to arrive, until
					// the quit question appears, the output ends, or a read times out.
					Task<string> popup = Task.Run(() => p.StandardOutput.ReadLine());
					while (popup.Wait(20000) && popup.Result != null && !popup.Result.Contains("Do you want to quit the game?"))
						popup = Task.Run(() => p.StandardOutput.ReadLine());
					// This fails if a read timed out or the output ended before the question
					// appeared.
					Assert.True(popup.IsCompleted && popup.Result != null);
					Assert.False(p.HasExited);
					p.StandardInput.WriteLine("click btnPopup1");
					p.StandardInput.Flush();
					// After YES the process must exit on its own within 20 s; otherwise finally
					// kills it.
					Assert.True(p.WaitForExit(20000));
				}
				finally { if (!p.HasExited) p.Kill(); }
			}
		}

		[Theory]
		[InlineData("ko-KR", 1, "게임 설정")]
		[InlineData("ja-JP", 2, "Game Setting")]
		[InlineData("zh-CN", 3, "Game Setting")]
		[InlineData("fr-FR", 0, "Game Setting")]
		public void LanguageFromTheSystemLanguage(string culture, int language, string settingTitle)
		{
			// The UI culture is swapped for the start and restored in finally, because the game
			// reads the system language from it.
			CultureInfo was = CultureInfo.CurrentUICulture;
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			try
			{
				Start();
				Game.Run("click settingBtn");
				Assert.Equal(language, LocalizedString.LANGUAGE);
				Assert.Equal(settingTitle, Title.titleTxt.text);
			}
			finally { CultureInfo.CurrentUICulture = was; }
		}

		[Fact]
		public void ReviewPromptAfterTheSixthMapPaysGoldOnce()
		{
			Start();
			ToMainWithHero();
			// The loop's last call leaves the single map progress at 4.
			for (int map = 0; map < 5; map++) Data.setSingleMapES2(map);
			Save.saveMyStuffBoolArray(Save.MY_ACHIVEMENT_EARN_GOLD_INFOMATION, Enumerable.Repeat(true, 10).ToArray());
			// One round: start a map, wait, Escape, confirm leaving, then wait to return to the
			// map list.
			string[] playAndQuit = { "click centerBtn_0", "wait 1", "key Escape", "click btnPopup1", "wait 2" };
			Game.Run("click rightBtn_4", "click btnPopup2");
			Game.Run(playAndQuit);
			Assert.Equal("Review and Rating", Popup.txtTitle.text);
			// Declining sets the rating to 1.
			Game.Run("click btnPopup0");
			Assert.Equal(1, Data.getRatingES2());

			// Asked later: again only when the games played come to 6 modulo 7.
			Game.Run(playAndQuit);
			Assert.False(Popup.isPopupOpen);
			Data.setTotalGameES2(6);
			Game.Run(playAndQuit);
			Assert.Equal("Review and Rating", Popup.txtTitle.text);
			int gold = Data.getGoldES2();
			// Accepting opens the store page, pays 30000 gold and sets the rating to 2.
			Assert.Contains("OpenURL http://store.example/android", Game.Console(() => Game.Run("click btnPopup1")));
			Assert.Equal(new[] { gold + 30000, 2 }, new[] { Data.getGoldES2(), Data.getRatingES2() });
			Assert.Equal((gold + 30000).ToString(), Main.rightTxt_2.text);
		}

		// The small scene components, placed with the Host's add as a scene author does in
		// the editor.
		[Fact]
		public void SmallSceneBehaviours()
		{
			// Game.Start without Start, because these components need no title and no popup
			// handling.
			Game.Start();
			// "add" names a new object, a component and optional field values; "lightToDim lamp"
			// links FadeLight to the lamp object added before it.
			Game.Run("add turn RotateObject", "add slide TranslateObject", "add lamp Light intensity 4", "add fade FadeLight lightToDim lamp",
				"add quit QuitOnEscapeOrBack", "add time ServerTime", "add log1 SupportLogger LogTrafficStats false", "add log2 SupportLogger", "frames 30");
			string shown = Game.Run("show turn", "show slide", "show lamp");
			Assert.Contains("turn: position (0.0, 0.0, 0.0), rotation (0.0, 7.1, 0.0)", shown);   // 50 / 7 degrees a second
			Assert.Contains("slide: position (-4.9, 0.0, 0.0)", shown);   // ping-pong over -7..7 at 2 a second
			Assert.Contains("intensity 3.86", shown);   // dims from 4 to 0 over 30 s from its start
			// Two SupportLogger components were added, yet only one SupportLogging exists, on
			// PunSupportLogger, and it has LogTrafficStats false as log1 set.
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SupportLogging)));
			Assert.False(GameObject.Find("PunSupportLogger").GetComponent<SupportLogging>().LogTrafficStats);
			string screen = Game.Screen();
			// The screen dump shows ServerTime's GUI labels.
			Assert.Contains("gui: Time Offset: ", screen);
			Assert.Contains("gui: fetch", screen);

			// A shake of 0.5 moves the object off its origin within one frame, and after a second
			// it is back at the origin.
			Game.Run("add shake CameraShake shake 0.5", "frames 1");
			Assert.InRange(Vector3.Distance(GameObject.Find("shake").transform.localPosition, Vector3.zero), 0.001f, 0.7f);
			Assert.Contains("shake: position (0.0, 0.0, 0.0)", Game.Run("wait 1", "show shake"));

			// QuitOnEscapeOrBack answers Escape by setting Engine.QuitRequested, which the test
			// reads.
			Game.Run("key Escape");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void ConnectionStatusShownWhileMatching()
		{
			Start();
			ToMainWithHero();
			Game.Run("click rightBtn_4", "click btnPopup3", "click centerBtn_0", "frames 2");
			// While matching, the GUI box shows a connection status label together with a Cancel
			// button.
			Assert.Contains(Engine.GUILabels, l => l.StartsWith("Status: ") || l.StartsWith("Wating"));
			Assert.Contains("Cancel", Engine.GUILabels);
			// Cancel returns to the main screen and removes the box's button.
			Game.Run("click Cancel", "frames 2");
			Assert.Equal(ViewState.Main, StateManager.instance.ViewState);
			Assert.DoesNotContain("Cancel", Engine.GUILabels);
			// A full server refuses the connect: the box says so.
			PhotonCloud.Refuse = true;
			// With PhotonCloud.Refuse set, the next matching attempt is refused and the box shows
			// "Server is full".
			Game.Run("click centerBtn_0", "frames 3");
			Assert.Contains("Server is full", Engine.GUILabels);
		}
	}
}
