/*
 * Drives the farm scene through its screens on a fresh save, checking gold, diamonds and saved
 * UserData after each tap. Most tests start with Enter, which resets the save, marks the opening
 * seen, zeroes the away gold and lets the test seed values before loading, optionally on the
 * FarmShop or FarmHint screen. Payouts are compared as multiples of the total PPS, so they read as
 * seconds of income. BuyWithDiamonds runs the shared refuse-then-buy path for the diamond items.
 * Every test ends by asserting that Player.errors is empty.
 */
using System;
using System.Linq;
using com.dornetro.unityLibraries;
using ScottGarland;
using UnityEngine;
using Xunit;
using static Game;

// 牧場シーン（FarmScene）の仕事: 収穫、プレゼント箱、札束と通行人、移動と表示、ショップ（ゴールド・ダイヤ）、購入のやり直し
public class FarmSceneTests
{
	const string Farm = "Layout_Farm/";
	const string Shop = "Layout_FarmShop/";
	const string Tomato = Farm + "Field/Sizer/BackOfRoad/Tomatos/Tomato_";
	const string SoftCream = Farm + "Field/Sizer/BackOfRoad/SoftCream/";
	const string Sunflower = Farm + "Field/Sizer/BackOfRoad/Sunflowers/SunFlower_1/";
	const string DiaGet = Shop + "PopUp_DiaKakunin/PopUp_Get";

	// 新しい端末でオープニングを見た後、screen（空なら Farm）から牧場に入る。prepare は入る前の保存値
	static void Enter(string screen = "", Action prepare = null)
	{
		Game.FreshSave();
		UserData.SetOpeningViewed();
		// 不在中のゴールドはなし
		UserData.welcomeGold = 0;
		// prepare runs after the reset, so what it saves reaches the scene.
		if (prepare != null) prepare();
		// The screen name is set only around the load and cleared afterwards, so later loads in
		// the same test do not reuse it.
		LS.SceneControl.targetSceneryName = screen;
		Player.Load("FarmScene");
		LS.SceneControl.targetSceneryName = string.Empty;
		Player.Wait(Player.FrameSeconds);
	}

	static BigInteger Pps { get { return BattleMemberController.GetTotalPPS(); } }
	static BigInteger Gold { get { return Counter.GetTotalPoint(); } }

	// 所持ゴールドをちょうど gold にする（テスト自身の設定）
	static void SetGold(BigInteger gold)
	{
		// Adds the difference, e.g. 1,200 gold with a target of 500,000 adds 498,800.
		Counter.AddTotalPoint(gold - Gold);
	}

	// ダイヤの品: price-1 では「足りない」が出て何も起きず、price ちょうどなら買えて残高が 0 になる
	static void BuyWithDiamonds(string button, int price, Func<int> owned)
	{
		// One diamond short of the price, read back through stoneCount, must be refused.
		Diamonds(price - 1);
		Assert.True(Player.Click(button));
		Assert.True(Player.Click(DiaGet));
		// The refusal swaps the confirm popup for the not-enough popup.
		Assert.True(Active(Shop + "PopUp_Tarinai"));
		Assert.False(Active(Shop + "PopUp_DiaKakunin"));
		// owned reads the save, so each caller maps its own count to 0 before the purchase and 1
		// after it.
		Assert.Equal(0, owned());
		Assert.Equal(price - 1, GentlemanStone.stoneCount);
		// The not-enough popup is closed before the second attempt.
		Assert.True(Player.Click(Shop + "PopUp_Tarinai/PopUp_Peke"));

		// With exactly the price, the purchase goes through and spends the balance to 0, and the
		// shop header shows the new balance.
		Diamonds(price);
		Assert.True(Player.Click(button));
		Assert.True(Player.Click(DiaGet));
		Assert.Equal(1, owned());
		Assert.Equal(0, GentlemanStone.stoneCount);
		Assert.Equal("[000000]現在：0ダイヤ", Label(Shop + "Scroll/Header/NowStone"));
		Assert.False(Active(Shop + "PopUp_DiaKakunin"));
		Assert.False(Active(Shop + "PopUp_Error"));
	}

	// ---- 仕事ごと ----

	[Fact]
	public void StartAndTheDiamondShopTabRegisterFarmFarmShopAndFarmHint()
	{
		// FreshSave without Enter, so the opening has not been seen yet.
		Game.FreshSave();
		PlayerPrefs.SetInt("L2_Asset_Downloaded_moneyPigFarmAsset01", 1);
		Player.Load("FarmScene");
		// Keys are sorted, so the check does not depend on registration order.
		Assert.Equal(new[] { "Farm", "FarmHint", "FarmShop" }, LS.Control.scripts.Keys.OrderBy(k => k));
		Assert.True(Active("Layout_Farm"));
		// 初回はオープニング（6行）から。1行目は題の後に出る
		Assert.True(Active(Farm + "Front/Event"));
		Player.Wait(0.2f);
		// One click per opening line. After the sixth, the event closes and the opening is saved
		// as viewed.
		for (int i = 0; i < 6; i++) Assert.True(Player.Click(Farm + "Front/Event/Title/alpha_gray"));
		Assert.False(Active(Farm + "Front/Event"));
		Assert.True(UserData.IsOpeningViewed());

		Assert.True(Player.Click(Farm + "Front/ButtonShop"));
		// The shop tab leaves for ShopScene, and the farm-shop tab there loads FarmScene straight
		// onto the FarmShop screen.
		Assert.True(Player.Click(Shop + "Scroll/Header/ShopTabImage"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Player.Click("Layout_Shop/Scroll/Shop_TabFarmShop"));
		Assert.Equal("FarmScene", Application.loadedLevelName);
		// After the round trip, the same three screen scripts are registered and no more.
		Assert.Equal(new[] { "Farm", "FarmHint", "FarmShop" }, LS.Control.scripts.Keys.OrderBy(k => k));
		Assert.True(Active("Layout_FarmShop"));
		Assert.False(Active("Layout_Farm"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RipeTomatoesPayOnATapTheCounterStepsUpAndTheyRipenAgainOverTime()
	{
		Enter();
		// A fresh farm starts with its tomatoes ripe.
		Assert.Equal("tomato_3", Sprite(Tomato + "1/plant"));
		BigInteger before = Gold;
		Assert.True(Player.Click(Tomato + "1/ClickTarget"));
		// 4つのトマトは同じグループ: 1つ 5秒分 × 1回
		Assert.Equal(before + Pps * 20, Gold);
		// The harvest restarts the group's grow clock at the current time, allowing one second of
		// drift.
		int harvested = UserData.GetGrowStartTime("Tomato_1");
		Assert.InRange(Utils.GetUnixTime_JP() - harvested, 0, 1);
		Assert.Equal(1, UserData.GetharvestCount());

		// 表示はコインが着くまで止まり、最後のコインで所持ゴールドに追いつく
		string shown = Label(Farm + "Front/Total");
		// Waits at most 90 frames for the coins to land.
		for (int i = 0; i < 90 && GetGoldAnimation.stopCounterFlag; i++) Player.Wait(Player.FrameSeconds);
		Assert.False(GetGoldAnimation.stopCounterFlag);
		Assert.True(GetGoldAnimation.counterValue >= before + Pps * 20);
		Assert.Equal(Counter.BigIntNumberFormat(GetGoldAnimation.counterValue, 0), Label(Farm + "Front/Total"));
		Assert.NotEqual(shown, Label(Farm + "Front/Total"));
		// After harvest the plant drops back to tomato_1 and the second click target hides.
		Assert.Equal("tomato_1", Sprite(Tomato + "1/plant"));
		Assert.False(Active(Tomato + "1/ClickTarget2"));

		// 育ちは壁時計で数える: 保存した開始時刻を1周期（15秒）戻すとまた実る
		for (int i = 1; i <= 4; i++) UserData.SetGrowStartTime("Tomato_" + i, harvested - 15);
		// Half a second lets the field pick up the rewound start times.
		Player.Wait(0.5f);
		Assert.Equal("tomato_3", Sprite(Tomato + "1/plant"));
		Assert.True(Active(Tomato + "1/ClickTarget2"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ANewFactorysPresentBoxOpensOnATapWithARipeCropInside()
	{
		// Buying a level of Sunflower_1 before entering gives a new factory, which shows a present
		// box and an empty plant.
		Enter("", () => UserData.SetFactoryLevelUp("Sunflower_1"));
		Assert.True(Active(Sunflower + "presentBox"));
		Assert.Equal("sunflower_0", Sprite(Sunflower + "plant"));

		Assert.True(Player.Click(Sunflower + "presentBox"));
		// The box is marked opened in the save at once, before its animation finishes.
		Assert.True(UserData.IsOpenedPresentBox("Sunflower_1"));
		// 1.5 seconds covers the opening animation: the flash shows, the box fades out and the
		// crop is ripe inside.
		Player.Wait(1.5f);
		Assert.True(Active(Sunflower + "flash_mini"));
		Assert.True(Player.Resolve(Sunflower + "presentBox").GetComponent<UISprite>().alpha <= 0f);
		Assert.Equal("sunflower_3", Sprite(Sunflower + "plant"));

		BigInteger before = Gold;
		Assert.True(Player.Click(Sunflower + "ClickTarget"));
		// A sunflower harvest pays 15 seconds of PPS.
		Assert.Equal(before + Pps * 15, Gold);
		// 次に入ったときは箱はない
		Player.Load("FarmScene");
		Assert.False(Active(Sunflower + "presentBox"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TappingARipeWildBillAndTheWalkersPaysGoldAndCountsTheComboForTheRock()
	{
		Enter();
		BigInteger before = Gold;
		// 初回の札束5は大きさ3で、もう生えている
		Assert.True(Player.Click(Farm + "Field/Sizer/wildBills/wildBills_5"));
		// Size 3 pays 300 × 3 = 900 seconds of PPS, and the bill's time moves into the future
		// while it regrows.
		Assert.Equal(before + Pps * 900, Gold);
		Assert.True(UserData.GetWildBillsTime(5) > Utils.GetUnixTime_JP());

		Assert.True(Player.Click(Farm + "Field/Sizer/Human/human_1"));
		Assert.True(Player.Click(Farm + "Field/Sizer/Human/human_2"));
		// The two walker taps add 1 × PPS each, 900 + 2 = 902. The rock count is 1 because the
		// first tap of the combo is not counted.
		Assert.Equal(before + Pps * 902, Gold);
		Assert.Equal("2", Label(Farm + "Front/Combo"));
		Assert.Equal(1, UserData.GetOoiwaComboCount());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void FarmButtonsLeadToTheShopAndTheHintAndBackAndSwitchLightModeAndTheTimer()
	{
		Enter();
		// 最初のチュートリアルはタップで閉じる
		Assert.Equal("Tutorial_1", Sprite(Farm + "Front/Tutorial"));
		Assert.True(Player.Click(Farm + "Front/Tutorial"));
		Assert.False(Active(Farm + "Front/Tutorial"));
		// The shop opens from the front button and from the shop building in the field. The farm
		// comes back both through ShopButtonToFarm and through the shop header button.
		Assert.True(Player.Click(Farm + "Front/ButtonShop"));
		Assert.True(Active("Layout_FarmShop"));
		Assert.True(Player.Click(Shop + "Front/ShopButtonToFarm"));
		Assert.True(Player.Click(Farm + "Field/Sizer/BackOfRoad/shop"));
		Assert.True(Player.Click(Shop + "Scroll/Header/ShopHeaderButton"));
		Assert.True(Player.Click(Farm + "Front/HintButton"));
		Assert.True(Active("Layout_FarmHint"));
		Assert.True(Player.Click("Layout_FarmHint/Scroll/Header/HowTo_HeaderButtonFarm"));
		Assert.True(Active("Layout_Farm"));
		Player.Wait(Player.FrameSeconds);

		// Light mode is saved, swaps the button sprite and shrinks the field to 0.64 scale; the
		// second tap turns it off again.
		Assert.True(Player.Click(Farm + "Front/ButtonEffect"));
		Assert.True(UserData.GetFarmLightMode());
		Assert.Equal("ButtonEffectOff", Sprite(Farm + "Front/ButtonEffect"));
		Assert.Equal(0.64f, Player.Resolve(Farm + "Field/Sizer").transform.localScale.x);
		Assert.True(Player.Click(Farm + "Front/ButtonEffect"));
		Assert.False(UserData.GetFarmLightMode());
		Assert.Equal("ButtonEffect", Sprite(Farm + "Front/ButtonEffect"));

		// 実っていない畑をタップすると残り時間が出て、背景のタップで消える
		Assert.True(Player.Click(Tomato + "1/ClickTarget"));
		// The first click harvested the ripe Tomato_1. Tomato_2 shares its group, so it is now
		// unripe, and this click shows its time left.
		Assert.True(Player.Click(Tomato + "2/ClickTarget"));
		Player.Wait(0.1f);
		Assert.True(Active(Tomato + "2/restTimeBase"));
		// A full 15-second cycle remains, read as 0:15, or 0:14 if a second ticks.
		Assert.Contains(Label(Tomato + "2/restTimeBase/RestTime"), new[] { "0:15", "0:14" });
		// Tapping the background dummy hides the time-left bubble again.
		Assert.True(Player.Click(Farm + "Field/Sizer/background/dummy"));
		Player.Wait(0.1f);
		Assert.False(Active(Tomato + "2/restTimeBase"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WelcomeAndCampaignPopupsCloseOrLeadToTheDiamondShop()
	{
		// Each Enter starts a fresh save, so this recreates the away state before every entry:
		// asset downloaded, welcome gold not yet taken, and 1,234 gold waiting.
		Action away = () =>
		{
			PlayerPrefs.SetInt("L2_Asset_Downloaded_moneyPigFarmAsset01", 1);
			UserData.welcomeGot = false;
			UserData.welcomeGold = 1234;
		};
		Enter("", away);
		Assert.True(Active(Farm + "Front/Welcome"));
		Assert.Equal("1234", Label(Farm + "Front/Welcome/Gold"));
		// The shop button stays hidden while the welcome popup is open.
		Assert.False(Active(Farm + "Front/ButtonShop"));
		Assert.True(Player.Click(Farm + "Front/Welcome/PopUp_Peke"));
		Assert.False(Active(Farm + "Front/Welcome"));
		Assert.True(Active(Farm + "Front/ButtonShop"));
		// キャンペーンはオープニングの後に一度だけ
		Assert.True(UserData.GetCampaignPopupLooked());
		Assert.True(Player.Click(Farm + "Front/Popup_Campaign/PopUp_Peke"));
		Assert.False(Active(Farm + "Front/Popup_Campaign"));
		// Once the campaign popup is closed, its button can no longer be clicked.
		Assert.False(Player.Click(Farm + "Front/Popup_Campaign/Popup_campaignButton"));

		// The mini banner leads to ShopScene on the diamond purchase screen.
		Assert.True(Player.Click(Farm + "Front/Farm_MiniBanner"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_StoneBuy"));

		// A second fresh entry shows the campaign popup again, and its button also opens diamond
		// purchase.
		Enter("", away);
		Assert.True(Player.Click(Farm + "Front/Popup_Campaign/Popup_campaignButton"));
		Assert.True(Active("Layout_StoneBuy"));
		// A third entry checks the welcome popup's own button, which opens the main shop screen
		// instead.
		Enter("", away);
		Assert.True(Player.Click(Farm + "Front/Welcome/WelcomeButton"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Shop"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AFactoryIsBoughtWithGoldOnceTheGoldReachesItsPriceAndThenStandsOnTheFarm()
	{
		Enter("FarmShop");
		string row = Shop + "Scroll/Factories/List/list_13/Gold/";
		Assert.Equal("ソフトクリームやさん LV1", Label(row + "Name"));
		Assert.Equal("50万", Label(row + "Price"));
		// 足りない間は灰色のカバーが掛かり、押しても確認は出ない
		Player.Wait(Player.FrameSeconds);
		// Fresh-save gold is below the 500,000 price, so the cover is on and Button_Buy opens no
		// confirm.
		Assert.True(Player.Resolve(row + "alpha_gray").GetComponent<UISprite>().enabled);
		Assert.True(Player.Click(row + "Button_Buy"));
		Assert.False(Active(Shop + "PopUp_FactoryBuyKakunin"));

		// Gold exactly at the price takes the cover off.
		SetGold(500000);
		Player.Wait(Player.FrameSeconds);
		Assert.False(Player.Resolve(row + "alpha_gray").GetComponent<UISprite>().enabled);
		Assert.Contains("alpha_gray disabled", Player.Show(row + "alpha_gray"));
		Assert.True(Player.Click(row + "Button_Buy"));
		Assert.Equal("50万", Label(Shop + "PopUp_FactoryBuyKakunin/price"));
		BigInteger before = Gold;
		Assert.True(Player.Click(Shop + "PopUp_FactoryBuyKakunin/Button_Buy"));
		// Confirming takes exactly the price, and the row then offers level 2 at 900,000.
		Assert.Equal(before - 500000, Gold);
		Assert.Equal(1, UserData.GetFactoryLevel("SoftCream"));
		Assert.Equal("ソフトクリームやさん LV2", Label(row + "Name"));
		Assert.Equal("90万", Label(row + "Price"));
		Assert.False(Active(Shop + "PopUp_FactoryBuyKakunin"));

		Assert.True(Player.Click(Shop + "Front/ShopButtonToFarm"));
		// The new stand appears on the farm with its present box.
		Assert.True(Active(SoftCream + "presentBox"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ADiamondFactoryIsRefusedWithTooFewDiamondsAndBoughtWithEnough()
	{
		Enter("FarmShop");
		string row = Shop + "Scroll/Factories/List/list_15/Dia/";
		Assert.Equal("こぶたロボット工場", Label(row + "Name"));
		// The pig robot factory costs 200 diamonds.
		BuyWithDiamonds(row + "ShopListDiaButton", 200, () => UserData.GetFactoryLevel("MetalPig"));
		// 1つきりなので一覧から消える
		Assert.Equal("カシミアセーター工場", Label(row + "Name"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheFarmLevelGoesUpForItsGoldPriceOnceTheBattleStageOpensIt()
	{
		Enter("FarmShop", () =>
		{
			// Three stage clears open farm level 2 for gold.
			for (int i = 0; i < 3; i++) UserData.SetStageClear();
		});
		Assert.Equal("200万", Label(Shop + "Scroll/FarmLevel/Price"));
		// Fresh-save gold is below 2,000,000, so the level-up button opens no confirm.
		Assert.True(Player.Click(Shop + "Scroll/FarmLevel/ShopLevelUpButton"));
		Assert.False(Active(Shop + "PopUp_FarmLvUpKakunin"));

		SetGold(2000000);
		Assert.True(Player.Click(Shop + "Scroll/FarmLevel/ShopLevelUpButton"));
		BigInteger before = Gold;
		Assert.True(Player.Click(Shop + "PopUp_FarmLvUpKakunin/Button_Buy"));
		Assert.Equal(before - 2000000, Gold);
		// The farm goes from level 1 to 2, and the done popup shows the watermelon as the new
		// item.
		Assert.Equal(2, UserData.GetFarmLevel());
		Assert.True(Active(Shop + "PopUp_FarmLvUpDone"));
		Assert.Equal("ShopListIcon_watermelon", Sprite(Shop + "PopUp_FarmLvUpDone/Factory1/ItemIcon"));
		Assert.Equal("牧場\nLV.2", Label(Shop + "Scroll/FarmLevel/NowLevel"));
		// 次のレベルはステージ5のクリアで開く
		Assert.Equal("[000000]開放条件:バトルステージ5クリア", Label(Shop + "Scroll/FarmLevel/Price"));
		Assert.True(Player.Click(Shop + "PopUp_FarmLvUpDone/Button_OK"));
		Assert.False(Active(Shop + "PopUp_FarmLvUpDone"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheFarmLevelIsRefusedWithTooFewDiamondsAndRaisedFor200BeforeItsStage()
	{
		Enter("FarmShop");
		// With no stage cleared, the gold route is locked behind stage 3, yet diamonds still raise
		// the level.
		Assert.Equal("[000000]開放条件:バトルステージ3クリア", Label(Shop + "Scroll/FarmLevel/Price"));
		// owned is the farm level minus 1, since a fresh farm is at level 1.
		BuyWithDiamonds(Shop + "Scroll/FarmLevel/ShopListDiaButton", 200, () => UserData.GetFarmLevel() - 1);
		Assert.True(Active(Shop + "PopUp_FarmLvUpDone"));
		Assert.Equal("牧場\nLV.2", Label(Shop + "Scroll/FarmLevel/NowLevel"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AHelperWalkerIsRefusedWithTooFewDiamondsAndWalksTheFarmOnceBought()
	{
		Enter("FarmShop");
		string row = Shop + "Scroll/Factories/List/list_18/";
		Assert.Equal("ShopListIcon_ExHuman4", Sprite(row + "ShopListIcon"));
		// The helper walker costs 150 diamonds.
		BuyWithDiamonds(row + "Dia/ShopListDiaButton", 150, () => UserData.GetExHumanLevel(4));
		Assert.Equal("ShopListIcon_ExHuman1", Sprite(row + "ShopListIcon"));

		Assert.True(Player.Click(Shop + "Front/ShopButtonToFarm"));
		Assert.True(Active(Farm + "Field/Sizer/Human/human_Ex4"));
		BigInteger before = Gold;
		Assert.True(Player.Click(Farm + "Field/Sizer/Human/human_Ex4"));
		// This walker pays 3 × PPS per tap.
		Assert.Equal(before + Pps * 3, Gold);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void EnteringTheFarmShopRetriesFailedPointUpsOnce()
	{
		Enter("", () =>
		{
			// A saved list of failed point-ups, 300 and 100, waits for the next shop entry.
			PlayerPrefs.SetString("GentlemanStone_PointUpError", "300,100");
			PlayerPrefs.SetInt("L2_Asset_Downloaded_moneyPigFarmAsset01", 1);
		});
		Diamonds(0);
		Assert.True(Player.Click(Farm + "Front/ButtonShop"));
		// Entering the shop adds both, 300 + 100 = 400, and clears the saved list.
		Assert.Equal(400, GentlemanStone.stoneCount);
		Assert.Equal("[000000]現在：400ダイヤ", Label(Shop + "Scroll/Header/NowStone"));
		Assert.Equal("", PlayerPrefs.GetString("GentlemanStone_PointUpError", ""));

		// 2度目は何も足さない
		Assert.True(Player.Click(Shop + "Front/ShopButtonToFarm"));
		Assert.True(Player.Click(Farm + "Front/ButtonShop"));
		// The list is empty now, so the balance stays at 400.
		Assert.Equal(400, GentlemanStone.stoneCount);
		// ダイヤのショップでも同じ口座の残高
		Assert.True(Player.Click(Shop + "Scroll/Header/BuyStone"));
		Assert.Equal("[4c2401]現在：400ダイヤ", Label("Layout_StoneBuy/Scroll/Text"));
		Assert.Empty(Player.errors);
	}

	// ---- 決まり ----

	[Fact]
	public void HarvestPaysWholeGrowCyclesKeepsThePartCycleAndStopsCountingAtTheStockCap()
	{
		// now is read once before entering, and the later rewinds are measured from it.
		int now = Utils.GetUnixTime_JP();
		Enter("", () =>
		{
			// Three level-ups and an opened box put a soft-cream stand on the field without its
			// present box.
			for (int i = 0; i < 3; i++) UserData.SetFactoryLevelUp("SoftCream");
			UserData.SetOpenedPresentBox("SoftCream");
			UserData.SetGrowStartTime("SoftCream", now - 65);
		});
		// 30秒の周期が2回: 在庫2つが見え、3つ目はまだ
		Player.Wait(0.5f);
		Assert.True(Active(SoftCream + "SoftCream_2"));
		Assert.False(Active(SoftCream + "SoftCream_3"));
		BigInteger before = Gold;
		Assert.True(Player.Click(SoftCream + "ClickTarget"));
		// 65 seconds is 2 × 30 + 5. Two cycles pay 7 × 2 = 14 seconds of PPS, and the 5 left over
		// stay on the clock.
		Assert.Equal(before + Pps * 7 * 2, Gold);
		// 余りの5秒は残る
		Assert.InRange(Utils.GetUnixTime_JP() - 5 - UserData.GetGrowStartTime("SoftCream"), 0, 1);

		// 実っていないタップは何も払わない
		Player.Wait(0.5f);
		before = Gold;
		// Half a second after harvest nothing is ripe, so the tap pays 0.
		Assert.True(Player.Click(SoftCream + "ClickTarget"));
		Assert.Equal(before, Gold);

		// 上限（3回分）を越えた時間は数えず、次は今から
		UserData.SetGrowStartTime("SoftCream", now - 1000);
		// The start was rewound 1,000 seconds, 33 whole cycles, but only the cap of 3 is paid, 7 ×
		// 3 = 21, and the clock restarts at now.
		Player.Wait(0.5f);
		before = Gold;
		Assert.True(Player.Click(SoftCream + "ClickTarget"));
		Assert.Equal(before + Pps * 7 * 3, Gold);
		Assert.InRange(Utils.GetUnixTime_JP() - UserData.GetGrowStartTime("SoftCream"), 0, 1);

		// 動物（ニワトリ2羽）はレベルの額を1回分
		UserData.SetFactoryLevelUp("Egg");
		UserData.SetFactoryLevelUp("Egg");
		UserData.SetOpenedPresentBox("Egg");
		// Reloading applies the Egg levels and opened box saved after entering.
		Player.Load("FarmScene");
		Player.Wait(0.5f);
		before = Gold;
		Assert.True(Player.Click(Farm + "Field/Sizer/FrontOfRoad_Left/Egg/ClickTarget"));
		// The chickens pay a flat 30 × PPS per tap.
		Assert.Equal(before + Pps * 30, Gold);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ShopPricesFollowTheLevelTablesAndItemsAppearWithTheFarmLevelAndLeaveAtTheTop()
	{
		Enter("FarmShop", () =>
		{
			// Two level-ups make the next purchase level 3, at 1,000,000.
			for (int i = 0; i < 2; i++) UserData.SetFactoryLevelUp("SoftCream");
		});
		string row = Shop + "Scroll/Factories/List/list_13/Gold/";
		Assert.Equal("ソフトクリームやさん LV3", Label(row + "Name"));
		Assert.Equal("100万", Label(row + "Price"));
		// 牧場レベル1に豚はいない
		Assert.DoesNotContain("豚", Player.Show(Shop + "Scroll/Factories/List"));

		Enter("FarmShop", () =>
		{
			for (int i = 0; i < 3; i++) UserData.SetFactoryLevelUp("SoftCream");
			// After three soft-cream level-ups and farm level 2, the stand leaves the list and pig
			// 1 appears at 20,000,000.
			UserData.SetFarmLevelUp();
		});
		Assert.NotEqual("ソフトクリームやさん LV4", Label(row + "Name"));
		Assert.DoesNotContain("ソフトクリーム", Player.Show(Shop + "Scroll/Factories/List"));
		Assert.Contains("label=\"豚 1匹目\"", Player.Show(Shop + "Scroll/Factories/List"));
		Assert.Contains("label=\"2000万\"", Player.Show(Shop + "Scroll/Factories/List"));

		// 一番上のレベルでは牧場レベルの買うボタンがない
		Enter("FarmShop", () =>
		{
			// The loop runs factoryLevelPrice.Length - 2 times from level 1, ending the farm at
			// level Length - 1.
			for (int i = 1; i < FarmSetting.factoryLevelPrice.Length - 1; i++) UserData.SetFarmLevelUp();
		});
		Assert.Equal("[000000]開放条件 -", Label(Shop + "Scroll/FarmLevel/Price"));
		Assert.False(Active(Shop + "Scroll/FarmLevel/ShopLevelUpButton"));
		Assert.False(Active(Shop + "Scroll/FarmLevel/ShopListDiaButton"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void GoldPurchasesCheckTheGoldAgainWhenConfirmedAndRefuseIfItFellShort()
	{
		Enter("FarmShop", () =>
		{
			// Stage 3 is cleared, so the farm level can be bought with gold.
			for (int i = 0; i < 3; i++) UserData.SetStageClear();
		});
		SetGold(2000000);
		// Both confirms are opened while 2,000,000 gold covers both prices.
		Assert.True(Player.Click(Shop + "Scroll/Factories/List/list_13/Gold/Button_Buy"));
		Assert.True(Player.Click(Shop + "Scroll/FarmLevel/ShopLevelUpButton"));
		// 確認が出ている間に使った
		Counter.UseTotalPoint(Gold - 499999, true);
		// Gold was spent down to 499,999 while both confirms were open, one below the 500,000
		// stand price. Each confirmation rechecks the gold and refuses.
		Assert.True(Player.Click(Shop + "PopUp_FactoryBuyKakunin/Button_Buy"));
		Assert.True(Player.Click(Shop + "PopUp_FarmLvUpKakunin/Button_Buy"));
		// Nothing was bought, and the stand's confirm stays open.
		Assert.Equal(0, UserData.GetFactoryLevel("SoftCream"));
		Assert.Equal(1, UserData.GetFarmLevel());
		Assert.Equal(new BigInteger(499999), Gold);
		Assert.True(Active(Shop + "PopUp_FactoryBuyKakunin"));
		Assert.False(Active(Shop + "PopUp_FarmLvUpDone"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ADiamondPurchaseThePointServerRefusesShowsTheErrorAndGrantsNothing()
	{
		Enter("FarmShop");
		Diamonds(200);
		// 手元の残高は200のまま、サーバーでは別に使われた
		GentlemanStone.UseStone(200, "test", () => { }, () => { });
		Assert.True(Player.Click(Shop + "Scroll/Factories/List/list_15/Dia/ShopListDiaButton"));
		// Despite the local balance of 200, the purchase opens the error popup, closes the confirm
		// and grants nothing.
		Assert.True(Player.Click(DiaGet));
		Assert.True(Active(Shop + "PopUp_Error"));
		Assert.False(Active(Shop + "PopUp_DiaKakunin"));
		Assert.Equal(0, UserData.GetFactoryLevel("MetalPig"));
		Assert.Empty(Player.errors);
	}
}
