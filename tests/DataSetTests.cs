// DataSet's achievement rules (the collection tiers that unlock pets are with the hero tests).
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
	public class DataSetTests
	{
		static string[] Flags(string key) { return Save.getMyStuffBoolArray(key).Take(6).Select(f => f ? "x" : "-").ToArray(); }

		// Reaching three tiers at once grants only the lowest; each later check grants the next.
		[Theory]
		[InlineData("single", 500, 1000)]
		[InlineData("multi", 1000, 2000)]
		[InlineData("zombie", 500, 1000)]
		[InlineData("dinosaur", 500, 1000)]
		public void AchievementGrantsOneTierPerCall(string kind, int first, int second)
		{
			TitleTests.Start();
			DataSet d = Data;
			EasySaveManager e = Save;
			A_Popup reward = Game.Find<A_Popup>("A_PopupObject");
			Action check;
			string key;
			switch (kind)
			{
				case "single": d.setSingleMapES2(5); check = d.checkAchievementClearSingleGame; key = e.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION; break;
				case "multi": d.setMultiGameWinES2(15, 0); check = d.checkAchievementWinMultiGame; key = e.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION; break;
				case "zombie": d.setZombieKillES2(30); check = d.checkAchievementKillZombie; key = e.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION; break;
				default: d.setDinosaurKillES2(30); check = d.checkAchievementKillDinosaur; key = e.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION; break;
			}
			Assert.Equal(new[] { "x", "-", "-", "-", "-", "-" }, Flags(key));
			Assert.Equal(5000 + first, d.getGoldES2());
			Assert.Equal(first.ToString(), reward.infoPopupData[reward.cnt, 1]);
			check();
			Assert.Equal(new[] { "x", "x", "-", "-", "-", "-" }, Flags(key));
			Assert.Equal(5000 + first + second, d.getGoldES2());
			check();
			check();
			Assert.Equal(new[] { "x", "x", "x", "-", "-", "-" }, Flags(key));
		}

		// Gold of 48000 grants the 10000 and 30000 tiers together (popups with running totals);
		// their 5000 reaches 53000, which grants the 50000 tier in the nested check.
		[Fact]
		public void GoldAchievementGrantsLowerTiersAndTheNestedOne()
		{
			TitleTests.Start();
			DataSet d = Data;
			A_Popup reward = Game.Find<A_Popup>("A_PopupObject");
			d.setGoldES2(48000);
			Assert.Equal(58000, d.getGoldES2());
			Assert.Equal(new[] { "x", "x", "x", "-", "-", "-" }, Flags(Save.MY_ACHIVEMENT_EARN_GOLD_INFOMATION));
			Assert.Equal(3, reward.cnt);
			Assert.Equal(new[] { "Earn 10000 gold !", "2000", "Earn 30000 gold !", "5000", "Earn 50000 gold !", "5000" },
				Enumerable.Range(1, 3).SelectMany(i => new[] { reward.infoPopupData[i, 0], reward.infoPopupData[i, 1] }));
		}
	}
}
