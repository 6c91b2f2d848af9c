/*
 * Drives LibraryScene and ShopScene through simulated clicks on hierarchy paths, then checks
 * labels, sprites, active flags and saved values. Each test starts from Open, which wipes the save
 * and loads the scene twice, because on a new device the first load always lands on TopScene.
 * Static fields set before Open, such as the library's page, choose what the scene shows first.
 * Shop purchases go through Buy, which clicks an item's buy button and then its confirmation.
 * Tests that change shared static data restore it in finally blocks, and every test ends by
 * asserting that Player.errors is empty.
 */
using System;
using com.dornetro.unityLibraries;
using ScottGarland;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>LibraryScene (collection pages, boss story replay) and ShopScene (diamond shop, diamond packs, info, shop tabs).</summary>
public class LibraryAndShopTests
{
	/// <summary>
	/// Path prefixes that tests join with child names to build the paths that Player.Click, Active,
	/// Label and Sprite resolve.
	/// </summary>
	const string Lib = "Layout_Library/";
	const string Shop = "Layout_Shop/";
	const string Stone = "Layout_StoneBuy/";

	/// <summary>
	/// A new save, then the scene. On a new device the scene first jumps to TopScene (no asset bundle yet),
	/// which marks the download; the second load opens the scene itself.
	/// </summary>
	static void Open(string scene, string screen = "", Action prepare = null)
	{
		Game.FreshSave();
		UserData.SetOpeningViewed();
		// An empty target screen for the first load, which the next assertion requires to end on
		// TopScene.
		LS.SceneControl.targetSceneryName = "";
		Player.Load(scene);
		Assert.Equal("TopScene", Application.loadedLevelName);
		// prepare runs between the two loads: the new save already exists, but the scene under
		// test has not yet read it, so the save changes it makes are what that scene shows.
		if (prepare != null) prepare();
		// screen applies only to the second load; for example "StoneBuy" makes ShopScene open on
		// its diamond-pack layout instead of the diamond shop.
		LS.SceneControl.targetSceneryName = screen;
		// TopScene's own faults belong to its tests
		Player.errors.Clear();
		Player.Load(scene);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>Opens the item's confirmation and confirms it.</summary>
	static void Buy(string item)
	{
		// Both clicks must hit. The confirmation opens whatever the balance is, and the balance is
		// checked only on PopUp_Get, so the too-few-diamonds test can still use Buy and then find
		// PopUp_Tarinai.
		Assert.True(Player.Click(Shop + "Scroll/" + item + "/BuyButton"));
		Assert.True(Player.Click(Shop + "PopUp_Kakunin/PopUp_Get"));
	}

	// ---- Library ----

	[Fact]
	public void PowerUpConfirmOpensTheLibraryRankingOfTheOwnedGirls()
	{
		// Buying girl 2 in prepare, next to the new save's own girl, leaves exactly two owned
		// girls, which is why the ranking below has rows 1 and 2 and no third.
		Open("TopScene", "", () => UserData.BuyNewGirl(2));
		// Bottom_Button2 switches TopScene to its power-up layout in place. The confirm button
		// there is what loads LibraryScene on its ranking page.
		Player.Click("Sub_BottomButtons/BottomButton/Bottom_Button2");
		Assert.True(Player.Click("Layout_PowerUp/Scroll/PowerUp_Kakunin"));

		Assert.Equal("LibraryScene", Application.loadedLevelName);
		// The ranking panel and its left-column marker must both be on, so the scene opened the
		// ranking rather than its default page.
		Assert.True(Active(Lib + "Ranking") && Active(Lib + "LeftColumn/Ranking_n"));
		Assert.Equal("1", Label(Lib + "Ranking/ItemList/List_1/Rank"));
		Assert.Equal("深津京香", Label(Lib + "Ranking/ItemList/List_1/Name"));
		Assert.Equal("まなみ", Label(Lib + "Ranking/ItemList/List_2/Name"));
		Assert.Equal("manami03_a", Sprite(Lib + "Ranking/ItemList/List_2/CharacterImage"));
		Assert.Null(Player.Resolve(Lib + "Ranking/ItemList/List_3"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void PagesShowTheClearedStagesBossesMonstersAndTheDailyGold()
	{
		// viewIngPage is static and is read when LibraryScene loads, so it is set before Open;
		// "map" opens the map page first.
		LibraryScene.LibraryScript.viewIngPage = "map";
		Open("LibraryScene", "", () => {
			// Three stage clears make stage 4 the current map stage with clear marks through 3,
			// and reveal boss rows 1 to 3 while row 4 stays a question mark.
			for (int i = 0; i < 3; i++) UserData.SetStageClear();
			// Two enemy clears in the current stage: afterwards the monster list shows 4_2 and
			// keeps 4_3 hidden behind its placeholder.
			UserData.UpClearEnemyCount();
			UserData.UpClearEnemyCount();
			// 12345 gold earned today gives the running total and today's row "1万2345". ForceSave
			// writes it to the save before the scene reads it, because Counter holds unsaved gold
			// in memory.
			Counter.AddTotalPoint(new BigInteger(12345));
			Counter.ForceSave();
		});

		Assert.Equal("Map_Now4", Sprite(Lib + "Map/Now"));
		Assert.True(Active(Lib + "Map/Map_Clear3"));
		Assert.False(Active(Lib + "Map/Map_Clear4"));

		Assert.True(Player.Click(Lib + "LeftColumn/Boss"));
		Assert.False(Active(Lib + "Map"));
		Assert.Equal("ステージ3", Label(Lib + "Boss/ItemList/List_3/Name"));
		Assert.Equal("d_3", Sprite(Lib + "Boss/ItemList/List_3/bossImage"));
		Assert.Equal("？？？", Label(Lib + "Boss/ItemList/List_4/Name"));
		Assert.True(Active(Lib + "Boss/ItemList/List_4/Boss_ListHatena"));

		Assert.True(Player.Click(Lib + "LeftColumn/Monster"));
		Assert.True(Active(Lib + "Monster/ItemList/List_3_10/Image"));
		Assert.True(Active(Lib + "Monster/ItemList/List_4_2/Image"));
		Assert.True(Active(Lib + "Monster/ItemList/List_4_3/Monster_Hateri"));
		Assert.False(Active(Lib + "Monster/ItemList/List_4_3/Image"));

		Assert.True(Player.Click(Lib + "LeftColumn/Log"));
		// The total keeps the label's colour prefix and uses four-digit Japanese units: 12345
		// becomes 1万2345.
		Assert.Equal("[4c2401]累計G：1万2345", Label(Lib + "Log/Count"));
		Assert.Equal("本日", Label(Lib + "Log/ItemList/List_0/Date"));
		Assert.Equal("1万2345", Label(Lib + "Log/ItemList/List_0/Count"));
		Assert.Equal("0", Label(Lib + "Log/ItemList/List_1/Count"));
		// Today, the only day with gold, fills its meter to a scale of 1, and a day with 0 gold
		// scales to 0.
		Assert.Equal(1f, Player.Resolve(Lib + "Log/ItemList/List_0/Meter").transform.localScale.x);
		Assert.Equal(0f, Player.Resolve(Lib + "Log/ItemList/List_1/Meter").transform.localScale.x);

		// Going back to the map hides the log, so only one page is shown at a time.
		Assert.True(Player.Click(Lib + "LeftColumn/Map"));
		Assert.True(Active(Lib + "Map") && !Active(Lib + "Log"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AClearedBossRowReplaysItsStoryTitleAndAHiddenOneCannot()
	{
		// "boss" opens the boss list first.
		LibraryScene.LibraryScript.viewIngPage = "boss";
		Open("LibraryScene", "", () => {
			for (int i = 0; i < 3; i++) UserData.SetStageClear();
		});
		// The story overlay stays closed until a boss row's event button is clicked.
		Assert.False(Active(Lib + "Event"));
		// After three clears row 4 is still hidden, and its event button does not take the click,
		// so a hidden boss's story cannot be replayed.
		Assert.False(Player.Click(Lib + "Boss/ItemList/List_4/Boss_ListEvent"));

		Assert.True(Player.Click(Lib + "Boss/ItemList/List_3/Boss_ListEvent"));
		Assert.True(Active(Lib + "Event/Title/Event_Title"));
		Assert.Equal("第3のボス", Label(Lib + "Event/Title/Event_Title/title1"));
		Assert.Equal("パン屋の悩み", Label(Lib + "Event/Title/Event_Title/title2"));
		// 再生中は別のボスを始めない
		Assert.True(Player.Click(Lib + "Boss/ItemList/List_2/Boss_ListEvent"));
		Assert.Equal("第3のボス", Label(Lib + "Event/Title/Event_Title/title1"));

		// このボスの会話は空なので、タイトルの後で閉じる
		Player.Wait(6f);
		Assert.False(Active(Lib + "Event"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void StoryLinesAdvanceOnTheOverlayOnlyAfterTheTitleAndTheEventClosesAfterTheLast()
	{
		// eventSetting is shared static data; the current talk array is kept here and put back in
		// finally, so later tests see it unchanged.
		string[] talk = EventSetting.eventSetting[1].talk;
		// 初回コミットのボス会話は空なので、このテストが2行を与える
		EventSetting.eventSetting[1].talk = new string[] {
			"charlotte, Warai  , ,normal, [000000]一行目",
			"enemy    ,        , ,big   , [000000]二行目"
		};
		// Each talk line is split on commas. The first field picks the speaker (charlotte uses the
		// girl text box, enemy the enemy box and image), and the second the face (Warai gives
		// Event_Charlotte_Warai). The fourth sets the size (big gives font size 60), and the text
		// keeps its leading space, as the asserts below show.
		try
		{
			LibraryScene.LibraryScript.viewIngPage = "boss";
			// One stage clear unlocks row 1, the boss whose talk was replaced above.
			Open("LibraryScene", "", () => UserData.SetStageClear());
			Player.Click(Lib + "Boss/ItemList/List_1/Boss_ListEvent");
			// A click during the title does nothing: the talk panel stays hidden until the title
			// has run.
			Player.Click(Lib + "Event/Title/alpha_gray");
			Assert.False(Active(Lib + "Event/Talk"));

			// Six seconds lets the title finish, and the first line appears in the girl's box with
			// the enemy's box off.
			Player.Wait(6f);
			Assert.True(Active(Lib + "Event/Talk/textGirl") && !Active(Lib + "Event/Talk/textEnemy"));
			Assert.Equal(" [000000]一行目", Label(Lib + "Event/Talk/textGirl"));
			Assert.Equal("Event_Charlotte_Warai", Sprite(Lib + "Event/Talk/CharlotteBase/CharlotteFace"));

			// Each click on the overlay moves to the next line. The click after the last line
			// closes the whole event.
			Assert.True(Player.Click(Lib + "Event/Title/alpha_gray"));
			Assert.True(Active(Lib + "Event/Talk/textEnemy") && Active(Lib + "Event/Talk/enemy"));
			Assert.Equal(" [000000]二行目", Label(Lib + "Event/Talk/textEnemy"));
			Assert.Equal(60, Player.Resolve(Lib + "Event/Talk/textEnemy").GetComponent<UILabel>().fontSize);

			Assert.True(Player.Click(Lib + "Event/Title/alpha_gray"));
			Assert.False(Active(Lib + "Event"));
			Assert.Empty(Player.errors);
		}
		finally
		{
			EventSetting.eventSetting[1].talk = talk;
		}
	}

	// ---- Diamond shop: one job a test ----

	[Fact]
	public void ExCharacterIsBoughtThenLimitBrokenWithDiamonds()
	{
		Open("ShopScene");
		// 1500 pays for the 500-diamond purchase and the 1000-diamond limit break after it,
		// leaving exactly 0, as the header shows at the end.
		Diamonds(1500);
		Assert.True(Active(Shop + "Scroll/ExChara1/exChara_notbuy"));
		Assert.Equal("500", Label(Shop + "Scroll/ExChara1/BuyButton/Label"));

		Assert.True(Player.Click(Shop + "Scroll/ExChara1/BuyButton"));
		Assert.Equal("500ダイヤで購入", Label(Shop + "PopUp_Kakunin/Price"));
		Assert.True(Player.Click(Shop + "PopUp_Kakunin/PopUp_Get"));
		// The purchase sets girl 21 to level 1 both in memory and in PlayerPrefs. The button then
		// shows 1000, the price of the next step.
		Assert.Equal(1, GirlSetting.GetRealGirlData(21).level);
		Assert.Equal(1, PlayerPrefs.GetInt("int/girlLevel/21", 0));
		Assert.False(Active(Shop + "PopUp_Kakunin"));
		Assert.False(Active(Shop + "Scroll/ExChara1/exChara_notbuy"));
		Assert.Equal("[000000]現在：1000ダイヤ", Label(Shop + "Scroll/HeaderItems/NowStone"));
		Assert.Equal("1000", Label(Shop + "Scroll/ExChara1/BuyButton/Label"));

		// A second buy of the same row breaks the limit instead of buying again: limitOverLevel
		// becomes 1 and the name gains a red 2.
		Buy("ExChara1");
		Assert.Equal(1, GirlSetting.GetRealGirlData(21).limitOverLevel);
		Assert.Equal("[000000]【姫】まなみ [ff0000]2", Label(Shop + "Scroll/ExChara1/Name"));
		Assert.Equal("[000000]現在：0ダイヤ", Label(Shop + "Scroll/HeaderItems/NowStone"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ClockAddsHalfAnHourOfOfflineBattle()
	{
		Open("ShopScene");
		// The clock costs all 400 diamonds given here, as the 0 balance shows. It adds 1800 s to
		// the new save's 1800 s of auto attack (the value the too-few-diamonds test checks),
		// giving 3600 s, which is shown as one hour.
		Diamonds(400);
		Buy("SpecialItem1Clock");
		Assert.Equal(3600, UserData.GetAutoAttackTime());
		Assert.Equal(3600, PlayerPrefs.GetInt("int/userStatusInt/autoAttackTime", 0));
		Assert.Equal("2", Label(Shop + "Scroll/SpecialItem1Clock/LV"));
		Assert.Equal("現在：1時間", Label(Shop + "Scroll/SpecialItem1Clock/Effect"));
		Assert.Equal("[000000]現在：0ダイヤ", Label(Shop + "Scroll/HeaderItems/NowStone"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void DoubleTapGoesUpALevelAndTheNextCostsMore()
	{
		Open("ShopScene");
		// 200 diamonds buy one double-tap level, from 1 to 2, and the price label then rises to
		// 300 for level 3.
		Diamonds(200);
		Buy("SpecialItem2DoubleTap");
		Assert.Equal(2, UserData.GetDoubleTapLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("int/userStatusInt/doubleTapLevel", 0));
		Assert.Equal("2", Label(Shop + "Scroll/SpecialItem2DoubleTap/LV"));
		Assert.Equal("300", Label(Shop + "Scroll/SpecialItem2DoubleTap/BuyButton/Label"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void GoldItemsPayOneAndFiveHoursOfThePartyPps()
	{
		Open("ShopScene");
		// pps is the party's gold per second. Gold1 pays 3600 s of it and Gold5 18000 s, so after
		// both the total is before + pps × 21600.
		BigInteger pps = BattleMemberController.GetTotalPPS();
		BigInteger before = Counter.GetTotalPoint();
		// The effect label is the 18000-second payout formatted in mode 1, which keeps only the
		// two top units.
		Assert.Equal("[000000]+" + Counter.BigIntNumberFormat(pps * (BigInteger)18000, 1) + "[000000]G", Label(Shop + "Scroll/SpecialItem4Gold5/Effect"));
		Diamonds(600);
		Buy("SpecialItem3Gold1");
		Assert.Equal(before + pps * (BigInteger)3600, Counter.GetTotalPoint());
		Buy("SpecialItem4Gold5");
		Assert.Equal(before + pps * (BigInteger)21600, Counter.GetTotalPoint());
		Counter.ForceSave();
		Assert.Equal((before + pps * (BigInteger)21600).ToString(), UserData.LoadTotalGold());
		// A balance of 0 shows that the two gold items together cost exactly the 600 diamonds
		// given.
		Assert.Equal(0, GentlemanStone.stoneCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AdRemovalIsMarkedBoughtAndTheShopStopsShowingAds()
	{
		Open("ShopScene");
		Diamonds(200);
		Buy("SpecialItem5OffAd");
		Assert.True(UserData.GetOffAdFlag());
		Assert.False(Active(Shop + "Scroll/SpecialItem5OffAd/BuyButton"));
		Assert.Equal("購入済みです", Label(Shop + "Scroll/SpecialItem5OffAd/Effect"));

		// A reload of ShopScene with output captured shows that the top icon ad is no longer
		// requested once the ad-removal flag is set.
		LS.SceneControl.targetSceneryName = "";
		string printed = Game.Printed(() => Player.Load("ShopScene"));
		Assert.DoesNotContain("IMobileIconAd_top", printed);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void DiamondPacksGoToTheStoreWhichAnswersUnpaidUnlessTheTestMakesItPay()
	{
		// "StoneBuy" opens the diamond-pack layout directly.
		Open("ShopScene", "StoneBuy");
		Diamonds(0);
		// IAP purchases fail by default in tests: the store logs the product as unpaid, and no
		// diamonds are added.
		string printed = Game.Printed(() => Player.Click(Stone + "Scroll/StoneBuy_Buy300"));
		Assert.Contains("stone_300 (unpaid)", printed);
		Assert.Equal(0, GentlemanStone.stoneCount);
		Assert.Equal("[4c2401]現在：0ダイヤ", Label(Stone + "Scroll/Text"));
		Player.Click(Stone + "Scroll/StoneBuy_Buy5400");
		Player.Click(Stone + "Scroll/StoneBuy_Buy10000");
		// Unpaid large packs grant neither bonus character flag and open neither bonus popup.
		Assert.False(UserData.RaidBossBonus["BathMinami"] || UserData.RaidBossBonus["BathCharlotte"]);
		Assert.False(Active(Stone + "PopUp_chara5400") || Active(Stone + "PopUp_chara10000"));

		// A static switch that makes store purchases succeed. It is reset in finally so later
		// tests get unpaid purchases again, even if the click throws.
		IAP.testPurchasesSucceed = true;
		try
		{
			Assert.True(Player.Click(Stone + "Scroll/StoneBuy_Buy300"));
		}
		finally
		{
			IAP.testPurchasesSucceed = false;
		}
		Assert.Equal(300, GentlemanStone.stoneCount);
		Assert.Equal("[4c2401]現在：300ダイヤ", Label(Stone + "Scroll/Text"));
		// After a paid purchase, onPauseFinishMode is set; the offer-wall test checks that it
		// stays false there.
		Assert.True(GameObject.Find("MainScript").GetComponent<ShopScene.MainScript>().onPauseFinishMode);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void OfferWallButtonsReachTheAdStandIn()
	{
		Open("ShopScene");
		Diamonds(0);
		// The offer wall is reached from three places: the header's free-diamonds button, the
		// confirmation and the not-enough popup.
		Assert.Contains("ShowSelect: OfferWall_metaps", Game.Printed(() => Player.Click(Shop + "Scroll/HeaderItems/FreeStone")));
		// With 0 diamonds this confirmation's get button leads to PopUp_Tarinai, which is how the
		// third offer-wall button is reached below.
		Player.Click(Shop + "Scroll/SpecialItem3Gold1/BuyButton");
		Assert.Contains("ShowSelect: OfferWall_metaps", Game.Printed(() => Player.Click(Shop + "PopUp_Kakunin/PopUp_FreeStone")));
		Player.Click(Shop + "PopUp_Kakunin/PopUp_Get");
		Assert.Contains("ShowSelect: OfferWall_metaps", Game.Printed(() => Player.Click(Shop + "PopUp_Tarinai/PopUp_FreeStone")));
		// 戻ってきたときにアプリを閉じない
		Assert.False(GameObject.Find("MainScript").GetComponent<ShopScene.MainScript>().onPauseFinishMode);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void InfoLegalTextCampaignAndLinks()
	{
		Open("ShopScene");
		Assert.Contains("OpenURL: http://moe.example/", Game.Printed(() => Player.Click(Shop + "Scroll/Banner/Texture")));
		// The error-report link carries the device UUID and the app id as query parameters.
		Assert.Contains("error_report/index.html?uuid=" + LS.Globals.UUID + "&app_id=1", Game.Printed(() => Player.Click(Shop + "Scroll/errorReport")));

		// BuyStone switches to the pack layout inside ShopScene instead of loading another scene.
		Assert.True(Player.Click(Shop + "Scroll/HeaderItems/BuyStone"));
		Assert.True(Active("Layout_StoneBuy") && !Active("Layout_Shop"));
		Assert.Contains("OpenURL: http://points.example/info/?app_id=1&uuid=" + LS.Globals.UUID, Game.Printed(() => Player.Click(Stone + "Scroll/StoneBuy_Info")));
		// The legal-text popup opens over the pack layout and closes with its cross.
		Assert.True(Player.Click(Stone + "Scroll/StoneBuy_Tokutei"));
		Assert.True(Active(Stone + "Tokutei"));
		Assert.True(Player.Click(Stone + "Tokutei/PopUp_Peke"));
		Assert.False(Active(Stone + "Tokutei"));

		// The campaign banner swaps layouts. Both the back button and the diamond button return to
		// the pack layout.
		Assert.True(Player.Click(Stone + "Scroll/campaignBanner"));
		Assert.True(Active("Layout_Campaign") && !Active("Layout_StoneBuy"));
		Assert.True(Player.Click("Layout_Campaign/Scroll/Campaign_ButtonBack"));
		Assert.True(Active("Layout_StoneBuy") && !Active("Layout_Campaign"));
		Player.Click(Stone + "Scroll/campaignBanner");
		Assert.True(Player.Click("Layout_Campaign/Scroll/Campaign_ButtonDia"));
		Assert.True(Active("Layout_StoneBuy"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ShopTabsSwitchShopsAndRaidAndPvpTabsWaitForANickname()
	{
		Open("ShopScene");
		// Without a nickname the raid-boss and PVP shop tabs are hidden.
		Assert.False(Active(Shop + "Scroll/Shop_TabRaidBossShop"));
		Assert.False(Active(Shop + "Scroll/Shop_TabPVPShop"));
		// The farm tab loads FarmScene on its shop layout, and that layout's shop tab image
		// returns to ShopScene.
		Assert.True(Player.Click(Shop + "Scroll/Shop_TabFarmShop"));
		Assert.Equal("FarmScene", Application.loadedLevelName);
		Assert.True(Active("Layout_FarmShop"));
		Assert.True(Player.Click("Layout_FarmShop/Scroll/Header/ShopTabImage"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Shop"));
		Assert.True(Player.Click("Sub_BottomButtons/BottomButton/Bottom_Button1"));
		Assert.Equal("TopScene", Application.loadedLevelName);

		// Saving a nickname and reloading is enough to reveal the raid-boss and PVP tabs.
		UserData.saveUserName("Tester");
		LS.SceneControl.targetSceneryName = "";
		Player.Load("ShopScene");
		Assert.True(Active(Shop + "Scroll/Shop_TabRaidBossShop"));
		Assert.True(Player.Click(Shop + "Scroll/Shop_TabPVPShop"));
		Assert.Equal("PVPScene", Application.loadedLevelName);
		// PVPScene's battle tab leads back to the diamond shop in ShopScene.
		Assert.True(Player.Click("Layout_Shop/Scroll/Tab/Shop_TabBattle"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Active(Shop + "Scroll/ExChara1"));
		Assert.Empty(Player.errors);
	}

	// ---- the rules the shop rests on ----

	[Fact]
	public void TooFewDiamondsRefuseEveryItemWithoutSpendingOrGranting()
	{
		Open("ShopScene");
		// 99 is below every price in the loop, so each buy ends in PopUp_Tarinai, which must be
		// closed before the next item.
		Diamonds(99);
		BigInteger gold = Counter.GetTotalPoint();
		foreach (string item in new string[] { "ExChara1", "SpecialItem1Clock", "SpecialItem2DoubleTap", "SpecialItem3Gold1", "SpecialItem5OffAd" })
		{
			Buy(item);
			Assert.True(Active(Shop + "PopUp_Tarinai"));
			Assert.False(Active(Shop + "PopUp_Kakunin"));
			Assert.True(Player.Click(Shop + "PopUp_Tarinai/PopUp_Peke"));
		}
		// Nothing was granted or spent: these are the new save's values (girl 21 not owned, 1800
		// s, level 1, no ad flag), and the balance is still 99.
		Assert.Equal(0, GirlSetting.GetRealGirlData(21).level);
		Assert.Equal(1800, UserData.GetAutoAttackTime());
		Assert.Equal(1, UserData.GetDoubleTapLevel());
		Assert.Equal(gold, Counter.GetTotalPoint());
		Assert.False(UserData.GetOffAdFlag());
		Assert.Equal(99, GentlemanStone.stoneCount);

		// 「ダイヤ購入」へ
		Buy("SpecialItem1Clock");
		// The not-enough popup's buy-diamonds button switches to the pack layout.
		Assert.True(Player.Click(Shop + "PopUp_Tarinai/PopUp_BuyStone"));
		Assert.True(Active("Layout_StoneBuy"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void APointServerRefusalShowsTheErrorAndGrantsNothing()
	{
		Open("ShopScene");
		Diamonds(400);
		// The confirmation opens while the balance still covers the clock.
		Assert.True(Player.Click(Shop + "Scroll/SpecialItem1Clock/BuyButton"));
		// 画面が残高を読んだ後で、サーバー側の残高が減っていた
		GentlemanStone.UseStone(400, "test", () => {}, () => {});
		// The point server refuses the spend because its balance is now 0. The error popup
		// replaces the confirmation, and auto attack time stays at 1800 s.
		Assert.True(Player.Click(Shop + "PopUp_Kakunin/PopUp_Get"));
		Assert.True(Active(Shop + "PopUp_Error"));
		Assert.False(Active(Shop + "PopUp_Kakunin"));
		Assert.Equal(1800, UserData.GetAutoAttackTime());
		Assert.True(Player.Click(Shop + "PopUp_Error/PopUp_Peke"));
		Assert.False(Active(Shop + "PopUp_Error"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void LargePacksGiveTheirBonusCharacterOnlyWithTheFirstPurchase()
	{
		Open("ShopScene", "StoneBuy");
		Diamonds(0);
		IAP.testPurchasesSucceed = true;
		try
		{
			// The first 5400 pack opens its bonus popup, sets the BathMinami flag and renames girl
			// 18 to the bonus character.
			Player.Click(Stone + "Scroll/StoneBuy_Buy5400");
			Assert.True(Active(Stone + "PopUp_chara5400"));
			Assert.True(UserData.RaidBossBonus["BathMinami"]);
			Assert.Equal("【札束風呂】榎本みなみ", GirlSetting.GetRealGirlData(18).name);
			Player.Click(Stone + "PopUp_chara5400/PopUp_Peke");

			// A second 5400 pack adds diamonds but no popup: 2 × 5400 = 10800.
			Player.Click(Stone + "Scroll/StoneBuy_Buy5400");
			Assert.False(Active(Stone + "PopUp_chara5400"));
			Assert.Equal(10800, GentlemanStone.stoneCount);

			Player.Click(Stone + "Scroll/StoneBuy_Buy10000");
			Assert.True(Active(Stone + "PopUp_chara10000"));
			Assert.Equal("【札束風呂】魔法少女シャルロット", GirlSetting.GetRealGirlData(10).name);
			// 10800 + 10000 = 20800 after the 10000 pack, which also shows its bonus popup on its
			// first purchase.
			Assert.Equal("[4c2401]現在：20800ダイヤ", Label(Stone + "Scroll/Text"));
		}
		finally
		{
			IAP.testPurchasesSucceed = false;
		}
		Assert.Empty(Player.errors);
	}
}
