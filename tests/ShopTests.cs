// The hero, pet and gold/gem shops, the ad rewards and the map list played through the Host's commands, and
// the rules they rest on: roulette cost, pet upgrade costs and cap, collection tiers, the map list, the store refusing.
using System;
using System.Collections.Generic;
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
	public class ShopTests
	{
		static MainScene Main { get { return Game.Find<MainScene>("MainSceneCanvas"); } }
		static string Name(int hero) { return CharacterSkinSets.CHARACTER_INFO_NAME[hero, 0].Replace('_', ' '); }

		// A first start on the title, nobody signed in, the server notice (and the ad rewards read
		// with it) arrived and closed.
		static void Start()
		{
			Game.Start();
			Game.Run("frames 2", "click btnPopup1");
		}

		// A start whose save owns these heroes, the first one in use, then the main screen's title
		// (its nickname prompt closed).
		static void StartOwning(params int[] heroes)
		{
			Start();
			Own(heroes);
			Save.saveMyStuffIndex(Save.MY_CHARACTER_INDEX, heroes[0]);
			Game.Run("click playBtn", "key Escape");
			Assert.False(Popup.isPopupOpen);
		}

		static void Own(IEnumerable<int> heroes)
		{
			EasySaveManager e = Save;
			Dictionary<string, CharacterInfoClass> d = e.getMyCharacterDictionary(e.MY_CHARACTERS_INFOMATION);
			foreach (int i in heroes) d[CharacterSkinSets.CHARACTER_INFO_NAME[i, 0]].isPurchase = true;
			e.saveMyCharacterDictionary(e.MY_CHARACTERS_INFOMATION, d);
		}

		static void OwnPet(int pet)
		{
			EasySaveManager e = Save;
			Dictionary<string, PetInfoClass> d = e.getMyPetDictionary(e.MY_PETS_INFOMATION);
			d[Data.PET_INFO_NAME[pet, 0]].isPurchase = true;
			e.saveMyPetDictionary(e.MY_PETS_INFOMATION, d);
		}

		static bool[] Pets() { return Enumerable.Range(0, 4).Select(Data.getPetIsPurchaseES2).ToArray(); }

		// A finger held, dragged across a carousel by dx pixels, slowing at its end; then time to settle.
		static void Drag(int dx)
		{
			int x = 2000;
			Game.Run($"mouse down {x} 400", "frames 10", $"mouse move {x + dx + 10} 400", $"mouse move {x + dx + 5} 400",
				$"mouse move {x + dx} 400", $"mouse up {x + dx} 400", "wait 3");
		}

		// The first hero comes from the roulette for 30 gems; a second hero unlocks the
		// Shield pet through the collection achievement.
		[Fact]
		public void FirstHeroByRouletteAndSecondUnlocksThePet()
		{
			Start();
			Game.Run("click playBtn");
			Assert.Equal("roulette", Main.currentMode);
			Assert.False(Main.leftBtn_0.gameObject.activeSelf);
			Game.Run("key Escape", "click centerBtn_0");
			Assert.Equal("roulettePlay", Main.currentMode);
			Game.Run("wait 8");
			Assert.Equal("rouletteStop", Main.currentMode);
			Assert.Equal(30, Data.getGemES2());
			Assert.Equal(1, Data.getCollectedCharacter());
			int hero = Enumerable.Range(0, 30).Single(i => Save.getMyCharacterDictionary(Save.MY_CHARACTERS_INFOMATION)[CharacterSkinSets.CHARACTER_INFO_NAME[i, 0]].isPurchase);
			Game.Run("click centerBtn_0", "key Escape");
			Assert.Equal("title", Main.currentMode);
			Assert.Equal(hero, Save.getMyStuffIndex(Save.MY_CHARACTER_INDEX));
			Assert.Contains("centerTxt_3: " + Name(hero), Game.Screen());
			Assert.Equal(new[] { false, false, false, false }, Pets());

			Game.Run("click leftBtn_1", "click centerBtn_0", "click btnPopup1");
			for (int i = 0; i < 300 && Main.currentMode != "rouletteStop"; i++) Engine.Frame();
			Assert.Contains("txtRewardDescription: " + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 0] + 2, Game.Screen());
			Game.Run("wait 3", "click centerBtn_0");
			Assert.Equal(0, Data.getGemES2());
			Assert.Equal(2, Data.getCollectedCharacter());
			Assert.Equal(new[] { true, false, false, false }, Pets());
			Assert.True(Main.skillImg[0].gameObject.activeSelf);
			Assert.False(Main.skillDimImg[0].gameObject.activeSelf);
		}

		// The list holds the 30 heroes; an owned one is equipped, an unowned one shows the
		// store's price (or the saved one) and goes to the store, which answers unpaid.
		[Fact]
		public void HeroListEquipsOwnedHeroAndAsksTheStoreForOthers()
		{
			OpenIAB.Prices["mazeheroes.character.x_hero"] = "$1.49";
			try
			{
				StartOwning(0, 29);
				Game.Run("click centerBtn_0", "frames 10");
				Assert.Equal("listCharacter", Main.currentMode);
				Transform blank = Main.childObj.GetComponent<ListCharacter>().contentPanel.FindChild("blank");
				Assert.True(blank.FindChild("p29") != null && blank.FindChild("p30") == null);
				Assert.Contains("rightTxt_0: 2/30", Game.Screen());
				Drag(-6000);
				Assert.Contains("centerTxt_3: Wonder Girl", Game.Screen());
				Assert.True(Main.centerImg_1.gameObject.activeSelf);
				Assert.False(Main.centerTxt_0.gameObject.activeSelf);
				Game.Run("click centerBtn_0", "key Escape");
				Assert.Equal("title", Main.currentMode);
				Assert.Equal(29, Save.getMyStuffIndex(Save.MY_CHARACTER_INDEX));

				Game.Run("click centerBtn_0", "frames 10");
				Drag(200);
				string screen = Game.Screen();
				Assert.Contains("centerTxt_3: X-Hero", screen);
				Assert.Contains("centerTxt_0: $1.49", screen);
				string billing = Game.Console(() => Game.Run("click centerBtn_0"));
				Assert.Contains("purchase of mazeheroes.character.x_hero not paid", billing);
				Assert.Equal("listCharacter", Main.currentMode);
				Assert.Equal(2, Data.getCollectedCharacter());
				Assert.Equal(29, Save.getMyStuffIndex(Save.MY_CHARACTER_INDEX));
				Assert.Equal(60, Data.getGemES2());
				Drag(200);
				Assert.Contains("centerTxt_0: $0.99", Game.Screen());
			}
			finally { OpenIAB.Prices.Clear(); }
		}

		// A second spin asks first (No spends nothing), needs 30 gems, and is refused once
		// every hero is owned.
		[Fact]
		public void SpinAgainAsksFirstAndNeedsGemsAndAnUnownedHero()
		{
			StartOwning(0);
			Game.Run("click leftBtn_1", "click centerBtn_0");
			string screen = Game.Screen();
			Assert.Contains("txtDescription: " + LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE, 5].Replace("\n", " / "), screen);
			Assert.Contains("button btnPopup0", screen);
			Game.Run("click btnPopup0", "wait 6");
			Assert.Equal("roulette", Main.currentMode);
			Assert.Equal(60, Data.getGemES2());
			Assert.Equal(1, Data.getCollectedCharacter());

			Data.setGemES2(29);
			Game.Run("click centerBtn_0");
			Assert.Equal(LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE, 0], Popup.txtDescription.text);
			Game.Run("click btnPopup1", "wait 6");
			Assert.Equal("roulette", Main.currentMode);

			Own(Enumerable.Range(0, 30));
			Data.setGemES2(100);
			Game.Run("click centerBtn_0");
			Assert.Equal(LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE, 4], Popup.txtDescription.text);
			Game.Run("click btnPopup1", "wait 6");
			Assert.Equal("roulette", Main.currentMode);
			Assert.Equal(100, Data.getGemES2());
		}

		// Roulette cost: exactly 30 gems spin, charged once, and the spin lands on the one hero
		// not yet owned.
		[Fact]
		public void RouletteChargesThirtyOnceAndPicksAnUnownedHero()
		{
			StartOwning(Enumerable.Range(0, 30).Where(i => i != 17).ToArray());
			Data.setGemES2(30);
			Game.Run("click leftBtn_1", "click centerBtn_0", "click btnPopup1", "wait 10");
			Assert.Equal(0, Data.getGemES2());
			Assert.Equal("rouletteStop", Main.currentMode);
			Game.Run("click centerBtn_0");
			Assert.Equal(17, Save.getMyStuffIndex(Save.MY_CHARACTER_INDEX));
			Assert.Equal(30, Data.getCollectedCharacter());
			Assert.Equal(0, Data.getGemES2());
		}

		// A locked pet explains how to unlock it; an owned pet's skill time is upgraded
		// with gold, shown on the popup and the title.
		[Fact]
		public void PetSkillShopUpgradesWithGoldAndExplainsLockedPets()
		{
			StartOwning(0);
			OwnPet(0);
			string unlock = "Unlock 5 heroes !";
			Game.Run("click rightBtn_1");
			Assert.Equal(unlock, Popup.txtDescription.text);
			Game.Run("click btnPopup1", "click rightBtn_0");
			string screen = Game.Screen();
			Assert.Contains("skill popup open", screen);
			Assert.Contains("txtSkillDescription0: 5sec", screen);
			Assert.Contains("txtSkillTime0: + 2", screen);
			Assert.Contains("txtSkillRequire0: 5000", screen);
			Assert.Contains("txtSkillUnlock1: " + unlock, screen);
			S_Popup s = Game.Find<S_Popup>("S_PopupObject");
			Assert.True(s.btnSkillUpgrade[0].enabled);
			Assert.False(s.btnSkillUpgrade[1].enabled);

			Game.Run("click btnSkillUpgrade0");
			screen = Game.Screen();
			Assert.Equal(0, Data.getGoldES2());
			Assert.Equal(1, Data.getPetLevelES2(0));
			Assert.Contains("txtSkillDescription0: 7sec", screen);
			Assert.Contains("txtSkillRequire0: 10000", screen);
			Assert.Contains("rightTxt_2: 0", screen);
			Assert.False(s.btnSkillUpgrade[0].enabled);
			Assert.True(Main.skillUpgradeImg_0[0].gameObject.activeSelf);
			Game.Run("key Escape");
			Assert.False(s.isPopupOpen);
		}

		// Pet upgrade costs per level, affordable at exactly the cost, and the cap at level 5
		// whatever the gold.
		[Fact]
		public void PetUpgradeCostsRiseToTheLevelCap()
		{
			StartOwning(0);
			OwnPet(2);
			Save.saveMyStuffBoolArray(Save.MY_ACHIVEMENT_EARN_GOLD_INFOMATION, Enumerable.Repeat(true, 10).ToArray());
			Save.saveMyStuffIndex(Save.MY_GOLD, 380000);
			S_Popup s = Game.Find<S_Popup>("S_PopupObject");
			Game.Run("click rightBtn_2");
			int gold = 380000;
			foreach (int cost in new[] { 10000, 20000, 50000, 100000, 200000 })
			{
				Assert.Equal(cost.ToString(), s.txtSkillRequire[2].text);
				Assert.True(s.btnSkillUpgrade[2].enabled);
				Game.Run("click btnSkillUpgrade2");
				Assert.Equal(gold -= cost, Data.getGoldES2());
			}
			Assert.Equal(5, Data.getPetLevelES2(2));
			Assert.Equal("15sec", s.txtSkillDescription[2].text);
			Assert.Equal("", s.txtSkillRequire[2].text);
			Assert.All(Main.skillUpgradeImg_2, i => Assert.True(i.gameObject.activeSelf));
			Save.saveMyStuffIndex(Save.MY_GOLD, 1000000);
			Game.Run("click btnSkillClose", "click rightBtn_2");
			Assert.False(s.btnSkillUpgrade[2].enabled);
		}

		// The store refusing: the shop lists the 8 packs; the store answers each unpaid
		// and nothing is credited.
		[Fact]
		public void GoldAndGemShopIsRefusedUnpaid()
		{
			StartOwning(0);
			Game.Run("click goldPlusBtn");
			string screen = Game.Screen();
			Assert.Contains("button btnPopup5: 10000 Gold  $0.99", screen);
			Assert.Contains("button btnPopup12: 500 Gem  $9.99", screen);
			string billing = Game.Console(() => Game.Run(Enumerable.Range(5, 8).Select(i => "click btnPopup" + i).ToArray()));
			for (int i = 0; i < 8; i++) Assert.Contains("purchase of " + Data.INAPP_PRODUCT_SKU[i, 1] + " not paid", billing);
			Assert.Equal(5000, Data.getGoldES2());
			Assert.Equal(60, Data.getGemES2());
			Assert.True(Popup.isPopupOpen);
			Game.Run("click btnPopup0", "click gemPlusBtn");
			Assert.Contains("button btnPopup9: 30 Gem  $0.99", Game.Screen());
		}

		// The store confirming (the billing stand-in's test hook): packs are credited, a
		// bought hero is unlocked with its collection achievement.
		[Fact]
		public void ConfirmedPurchasesCreditPacksAndUnlockHeroes()
		{
			StartOwning(0);
			Game.Run("click gemPlusBtn");
			OpenIAB.ConfirmNextPurchase();
			Game.Run("click btnPopup10");
			Assert.Equal(140, Data.getGemES2());
			Assert.Contains("txtRewardValue: 80", Game.Screen());
			OpenIAB.ConfirmNextPurchase();
			Game.Run("click btnPopup5");
			// 10000 gold bought, and 2000 more for holding 10000 gold (achievement).
			Assert.Equal(17000, Data.getGoldES2());
			Game.Run("click btnPopup11");
			Assert.Equal(140, Data.getGemES2());

			Game.Run("click btnPopup0", "click centerBtn_0", "frames 10");
			Drag(-200);
			Assert.Contains("centerTxt_3: American Boxer", Game.Screen());
			OpenIAB.ConfirmNextPurchase();
			Game.Run("click centerBtn_0");
			Assert.Equal(2, Data.getCollectedCharacter());
			Assert.Equal(1, Save.getMyStuffIndex(Save.MY_CHARACTER_INDEX));
			Assert.Contains("rightTxt_0: 2/30", Game.Screen());
			Assert.Equal(new[] { true, false, false, false }, Pets());
		}

		// The ad buttons show while an ad is ready; a finished ad pays the amounts of the
		// server's config (parse/seed/config.json: 500 gold, 2 gems).
		[Fact]
		public void AdRewardsPayTheServersAmounts()
		{
			StartOwning(0);
			Assert.True(Main.leftBtn_2.gameObject.activeSelf);
			Assert.True(Main.leftBtn_3.gameObject.activeSelf);
			Game.Run("click leftBtn_2", "frames 2");
			Assert.Equal(5500, Data.getGoldES2());
			string screen = Game.Screen();
			Assert.Contains("rightTxt_2: 5500", screen);
			Assert.Contains("txtRewardValue: 500", screen);
			Game.Run("click leftBtn_3", "frames 2");
			Assert.Equal(62, Data.getGemES2());
			Assert.Contains("rightTxt_3: 62", Game.Screen());
		}

		// The play-mode popup opens the map list with an interstitial ad; single maps open
		// up to the saved index, multi maps by the gold they stake: a locked map's button is refused.
		[Fact]
		public void PlayModeOpensMapListsLockedByProgressAndGold()
		{
			StartOwning(0);
			Save.saveMyStuffIndex(Save.MY_SINGLE_MAP_INDEX, 1);
			Game.Run("click rightBtn_4");
			string screen = Game.Screen();
			Assert.Contains("button btnPopup2: Single", screen);
			Assert.Contains("button btnPopup3: VS World", screen);
			Assert.Contains("button btnPopup4: VS Friend", screen);
			string ads = Game.Console(() => Game.Run("click btnPopup2", "wait 1"));
			Assert.Contains("AdMob: interstitial", ads);
			Assert.Equal("listMap", Main.currentMode);
			Assert.Contains("centerTxt_2: 8 x 8", Game.Screen());
			Assert.True(Main.centerBtn_0.enabled);
			Drag(900);
			Assert.Contains("centerTxt_2: 6 x 6", Game.Screen());
			Assert.True(Main.centerBtn_0.enabled);
			Drag(-1800);
			Assert.Contains("centerTxt_2: 10 x 10", Game.Screen());
			Assert.Contains("the button is disabled", Game.Run("click centerBtn_0"));
			Assert.Equal("listMap", Main.currentMode);
			Assert.True(Main.centerImg_2.gameObject.activeSelf);

			Game.Run("key Escape", "click rightBtn_4", "click btnPopup3", "wait 1");
			Assert.Contains("centerTxt_2: 1000 Gold", Game.Screen());
			Assert.True(Main.centerBtn_0.enabled);
			Drag(-1800);
			Assert.Contains("centerTxt_2: 10000 Gold", Game.Screen());
			Assert.Contains("the button is disabled", Game.Run("click centerBtn_0"));
			Assert.Equal("listMap", Main.currentMode);
		}

		// Collection tiers, one per check: 2, 5, 10 and 20 heroes unlock the four pets in turn,
		// 25 and 30 pay 500000 and 1000000 gold.
		[Fact]
		public void CollectionTiersUnlockPetsOneAtATimeThenPayGold()
		{
			Start();
			DataSet d = Data;
			Save.saveMyStuffBoolArray(Save.MY_ACHIVEMENT_EARN_GOLD_INFOMATION, Enumerable.Repeat(true, 10).ToArray());
			Own(Enumerable.Range(0, 4));
			d.checkAchievementCollectCharacter();
			d.checkAchievementCollectCharacter();
			Assert.Equal(new[] { true, false, false, false }, Pets());
			Own(Enumerable.Range(0, 30));
			for (int pet = 1; pet < 4; pet++)
			{
				d.checkAchievementCollectCharacter();
				Assert.Equal(Enumerable.Range(0, 4).Select(p => p <= pet), Pets());
				Assert.Equal(0, d.getPetLevelES2(pet));
			}
			Assert.Equal(5000, d.getGoldES2());
			d.checkAchievementCollectCharacter();
			Assert.Equal(505000, d.getGoldES2());
			d.checkAchievementCollectCharacter();
			d.checkAchievementCollectCharacter();
			Assert.Equal(1505000, d.getGoldES2());
		}

		// Map unlocking: a first clear opens the next map, a replay changes nothing, the random map
		// never counts; the cleared-maps achievement follows the count.
		[Fact]
		public void ClearingMapsUnlocksTheNextInOrder()
		{
			Start();
			DataSet d = Data;
			d.setSingleMapES2(0);
			d.setSingleMapES2(0);
			Assert.Equal(new[] { 1, 5500 }, new[] { d.getSingleMapES2(), d.getGoldES2() });
			d.setSingleMapES2(13);
			Assert.Equal(1, d.getSingleMapES2());
			Assert.False(Save.getMySingleMapDictionary(Save.MY_SINGLE_MAP_INFOMATION)["?x"].isOpen);
			d.setSingleMapES2(1);
			d.setSingleMapES2(2);
			Assert.Equal(new[] { 3, 6500 }, new[] { d.getSingleMapES2(), d.getGoldES2() });
		}

		// ListMap: the slot is the nearest to the carousel's position; single maps past the saved
		// index are locked, multi maps are locked while their stake is more than the gold held.
		[Fact]
		public void MapListSlotIndexAndLock()
		{
			StartOwning(0);
			Save.saveMyStuffIndex(Save.MY_SINGLE_MAP_INDEX, 3);
			Game.Run("click rightBtn_4", "click btnPopup2", "wait 1");
			Action<float, int, bool> at = (x, slot, open) =>
			{
				ListMap list = Main.childObj.GetComponent<ListMap>();
				list.contentPanel.FindChild("blank").localPosition = new Vector3(x, 0, 0);
				Game.Run("frames 2");
				Assert.Equal(slot, list.itemIndex);
				Assert.Equal(open, Main.centerBtn_0.enabled);
				Assert.Equal(!open, Main.centerImg_2.gameObject.activeSelf);
			};
			at(-20f, 2, true);
			at(-31.6f, 4, false);
			at(-31.4f, 3, true);
			at(-117f, 13, false);

			Game.Run("key Escape", "click rightBtn_4", "click btnPopup3", "wait 1");
			at(-9f, 1, true);
			Save.saveMyStuffIndex(Save.MY_GOLD, 4999);
			at(-9f, 1, false);
			Save.saveMyStuffIndex(Save.MY_GOLD, 10000);
			at(-18f, 2, true);
		}
	}
}
