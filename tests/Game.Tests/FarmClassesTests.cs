/*
 * Tests the farm's own behaviours on a fresh save: coin flights that freeze the shown gold total
 * until they land, wild bills, walker taps with combos and the rock, the shop's buy cover, and the
 * hint screen. Each test enters through LoadFarm. It wipes PlayerPrefs and reinitialises UserData,
 * then lets the test seed saved values before the scene loads. GetGoldAnimation.stopCounterFlag
 * and counterValue are static, so their values outlive a test. The tests see the flag cleared in
 * two ways: by letting coins land in WaitWhileCounting, or by reloading the scene.
 */
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using ScottGarland;
using UnityEngine;
using Xunit;
using static Game;

// 牧場の独自クラス（GetGoldAnimation, CoinAnimation2, WildBills, WalkHuman, Ooiwa, IsBuyableCheck, FarmHintScript）の決まり
public class FarmClassesTests
{
	const string Total = "Layout_Farm/Front/Total";
	const string Tomato = "Layout_Farm/Field/Sizer/BackOfRoad/Tomatos/Tomato_1/ClickTarget";
	const string Bills = "Layout_Farm/Field/Sizer/wildBills/wildBills_";
	const string Human = "Layout_Farm/Field/Sizer/Human/human_";

	// 新しいセーブで牧場に入る（オープニングは見た後）
	static void LoadFarm(string screen = "", Action prepare = null)
	{
		PlayerPrefs.DeleteAll();
		UserData.Initialize();
		UserData.SetOpeningViewed();
		// prepare runs after the wipe, so the values it saves survive into the scene instead of
		// being deleted.
		if (prepare != null) prepare();
		// The screen name is set only around the load and cleared afterwards, so later loads in
		// the same test do not reuse it.
		LS.SceneControl.targetSceneryName = screen;
		Player.Load("FarmScene");
		LS.SceneControl.targetSceneryName = string.Empty;
		Player.Wait(Player.FrameSeconds);
	}

	static BigInteger Pps { get { return BattleMemberController.GetTotalPPS(); } }

	static int FlyingCoins()
	{
		int count = 0;
		// Only direct children of Layout_Farm/Coin are walked, and a coin counts only while
		// active, so landed or unused coins add nothing.
		foreach (Transform coin in Player.Resolve("Layout_Farm/Coin").transform)
		{
			if (coin.gameObject.activeSelf) count++;
		}
		return count;
	}

	// 旗が下りるまで1フレームずつ進める（最長5秒）
	static void WaitWhileCounting(Action eachFrame = null)
	{
		// Stops as soon as the flag drops. If the flag is still set after 150 frames, it returns
		// anyway and leaves the caller's Assert.False to fail. eachFrame runs after each frame's
		// wait, so it sees the state that frame produced.
		for (int i = 0; i < 150 && GetGoldAnimation.stopCounterFlag; i++)
		{
			Player.Wait(Player.FrameSeconds);
			if (eachFrame != null) eachFrame();
		}
	}

	// --- 収穫コインと所持ゴールド表示 ---

	[Fact]
	public void HarvestFreezesTheShownTotalUntilTheCoinsLandThenShowsTheNewTotalAndClearsTheFlag()
	{
		LoadFarm();
		string shown = Label(Total);
		BigInteger before = Counter.GetTotalPoint();
		Assert.True(Player.Click(Tomato));
		Assert.True(Counter.GetTotalPoint() > before);
		Assert.True(GetGoldAnimation.stopCounterFlag);
		// トマト4つが同じグループで、1つにコイン7枚
		Assert.Equal(28, FlyingCoins());
		// Half a second in, coins are still flying, and the label must still show the total from
		// before the harvest.
		Player.Wait(0.5f);
		Assert.Equal(shown, Label(Total));

		WaitWhileCounting();
		Assert.False(GetGoldAnimation.stopCounterFlag);
		Assert.Equal(0, FlyingCoins());
		// Once the flag clears, the label shows the real total in the counter's own number format.
		Assert.Equal(Counter.BigIntNumberFormat(Counter.GetTotalPoint(), 0), Label(Total));
	}

	[Fact]
	public void EachLandingCoinAddsItsEvenShareToTheShownTotal()
	{
		LoadFarm();
		BigInteger start = Counter.GetTotalPoint();
		// The flag and the shown value are set by hand, so CoinUp starts from the same state a
		// harvest leaves, with the display at the old total.
		GetGoldAnimation.stopCounterFlag = true;
		GetGoldAnimation.counterValue = start;
		Counter.AddTotalPoint(700);
		// 700 split over 7 coins is 100 each, so landings step the label through start, start+100,
		// ... up to start+700, the eight values built below.
		CoinAnimation2.CoinUp(new Vector3(0f, 0f, 0f), new BigInteger(700), 7);
		Assert.Equal(7, FlyingCoins());

		List<string> steps = new List<string>();
		for (int k = 0; k <= 7; k++) steps.Add(Counter.BigIntNumberFormat(start + 100 * k, 0));
		WaitWhileCounting(() =>
		{
			// Checked only while the flag is up and at least one coin has landed; a label between
			// two steps, or beyond start+700, fails here.
			if (GetGoldAnimation.stopCounterFlag && FlyingCoins() < 7) Assert.Contains(Label(Total), steps);
		});
		Assert.False(GetGoldAnimation.stopCounterFlag);
		Assert.Equal(Counter.BigIntNumberFormat(Counter.GetTotalPoint(), 0), Label(Total));
	}

	[Fact]
	public void ComingBackToTheFarmReleasesACounterLeftFrozenByCoinsThatNeverLanded()
	{
		LoadFarm();
		Assert.True(Player.Click(Tomato));
		Assert.True(GetGoldAnimation.stopCounterFlag);
		// Reloading while all 28 coins are still in the air must clear the flag.
		Player.Load("FarmScene");
		Assert.False(GetGoldAnimation.stopCounterFlag);
	}

	// --- 野良の札束 ---

	[Fact]
	public void WildBillPays300SecondsOfPPSPerSizeAndGrowsBackAfterTheTimeForItsNewSize()
	{
		// Regrow seconds indexed by bill size. Index 0 only pads the array so that regrow[size]
		// matches sizes 1 to 3.
		int[] regrow = { 0, 3600, 7200, 14400 };
		LoadFarm();
		// 生えるまではタップしても何も入らない（初回の札束9は4時間後に生える）
		BigInteger before = Counter.GetTotalPoint();
		Assert.True(Player.Click(Bills + 9));
		Assert.Equal(before, Counter.GetTotalPoint());
		// The unripe tap also leaves the size unchanged at 3.
		Assert.Equal(3, UserData.GetWildBillsSize(9));

		// 初回の札束5は大きさ3で、もう生えている。次の大きさは毎回くじなので何度か摘む
		int size = 3;
		for (int i = 0; i < 20; i++)
		{
			int now = Utils.GetUnixTime_JP();
			// Setting the time to now makes bill 5 grown at the current size before each click.
			UserData.SetWildBillsData(5, size, now);
			before = Counter.GetTotalPoint();
			Assert.True(Player.Click(Bills + 5));
			// Pay is 300 seconds of PPS per size step, e.g. size 3 pays 900 × PPS.
			BigInteger paid = before + Pps * (300 * size);
			Assert.Equal(paid, Counter.GetTotalPoint());
			size = UserData.GetWildBillsSize(5);
			// The new time is now plus the regrow time for the newly drawn size. The 0 to 1 range
			// allows a second to tick between reading now and the click.
			Assert.InRange(UserData.GetWildBillsTime(5) - now - regrow[size], 0, 1);
			// 摘んだ後は、また生えるまで何も入らない
			Assert.True(Player.Click(Bills + 5));
			Assert.Equal(paid, Counter.GetTotalPoint());
		}
	}

	// --- 通行人とコンボ、大岩 ---

	[Fact]
	public void EachTapOnAWalkerPaysASecondOfPPSAndQuickTapsMakeAComboWithABonusEvery10()
	{
		LoadFarm();
		BigInteger before = Counter.GetTotalPoint();
		// A single tap pays one second of PPS and shows no combo label yet.
		Assert.True(Player.Click(Human + 1));
		Assert.Equal(before + Pps, Counter.GetTotalPoint());
		Assert.Equal("", Label("Layout_Farm/Front/Combo"));

		// i % 3 + 1 cycles through walkers 3, 1, 2, so switching walkers keeps the combo going.
		// Eight more taps make a combo of 9, paying 9 × PPS in all.
		for (int i = 2; i <= 9; i++) Assert.True(Player.Click(Human + (i % 3 + 1)));
		Assert.Equal("9", Label("Layout_Farm/Front/Combo"));
		Assert.Equal(before + Pps * 9, Counter.GetTotalPoint());
		Assert.Equal("", Label("Layout_Farm/Front/ComboBonus"));
		// 10コンボ目はそのタップの10倍のボーナス
		Assert.True(Player.Click(Human + 2));
		// The tenth tap paid its own 1 × PPS plus a 10 × PPS bonus, so the total is 9 + 1 + 10 =
		// 20.
		Assert.Equal(before + Pps * 20, Counter.GetTotalPoint());
		Assert.NotEqual("", Label("Layout_Farm/Front/ComboBonus"));
		// Ten taps leave a rock count of 9, because the first tap of a combo is not counted.
		Assert.Equal(9, UserData.GetOoiwaComboCount());

		// 1秒あくとコンボは切れ、表示も消える
		Player.Wait(1.5f);
		Assert.Equal("", Label("Layout_Farm/Front/Combo"));
		Assert.Equal("", Label("Layout_Farm/Front/ComboBonus"));
		// After the break this tap starts a new chain. No label shows, and the rock count stays at
		// 9 instead of continuing.
		Assert.True(Player.Click(Human + 1));
		Assert.Equal("", Label("Layout_Farm/Front/Combo"));
		Assert.Equal(9, UserData.GetOoiwaComboCount());
	}

	[Fact]
	public void ABoughtCelebrityWalkerPaysMorePerTapAndAnUnboughtOneIsNotThere()
	{
		// Only the first celebrity walker is bought, so the click on Ex2 returns false.
		LoadFarm("", () => UserData.SetExHumanLevel(1));
		Assert.False(Player.Click(Human + "Ex2"));
		BigInteger before = Counter.GetTotalPoint();
		Assert.True(Player.Click(Human + "Ex1"));
		// A celebrity tap pays 5 × PPS, against 1 × PPS for an ordinary walker.
		Assert.Equal(before + Pps * 5, Counter.GetTotalPoint());
	}

	[Fact]
	public void TheRockOpensTheOilFieldOnceComboTapsReachComboNeed()
	{
		LoadFarm();
		// 1タップ目はコンボではないので、comboNeed 回目までで comboNeed-1
		for (int i = 1; i <= Ooiwa.comboNeed; i++) Assert.True(Player.Click(Human + 1));
		Assert.Equal(0, UserData.GetFactoryLevel("OilField_1"));
		// This one tap past comboNeed taps brings the combo count to comboNeed and opens
		// OilField_1 at level 1.
		Assert.True(Player.Click(Human + 1));
		Assert.Equal(1, UserData.GetFactoryLevel("OilField_1"));
	}

	// --- ショップの購入ボタン ---

	[Fact]
	public void BuyButtonCoverGoesOffExactlyWhenTheGoldReachesThePrice()
	{
		LoadFarm("FarmShop");
		GameObject cover = Player.Resolve("Layout_FarmShop/Scroll/Factories/List/list_1/Gold/alpha_gray");
		IsBuyableCheck check = cover.GetComponent<IsBuyableCheck>();
		// A price well above the current gold must keep the cover on.
		check.price = Counter.GetTotalPoint() + Pps * 1000 + 1;
		// The cover is read only after a frame has passed since the price changed.
		Player.Wait(Player.FrameSeconds);
		Assert.True(cover.GetComponent<UISprite>().enabled);
		// A price equal to the gold, not below it, is enough to take the cover off.
		check.price = Counter.GetTotalPoint();
		Player.Wait(Player.FrameSeconds);
		Assert.False(cover.GetComponent<UISprite>().enabled);
	}

	// --- ヒント画面 ---

	[Fact]
	public void FarmHintShowsTheOtherHelpTabsOnlyWithANameAndGoesBackToTheFarm()
	{
		LoadFarm("FarmHint");
		// On a fresh save with no user name, the PVP and RaidBoss tabs stay hidden.
		Assert.False(Player.Resolve("Layout_FarmHint/Scroll/Tab/HowTo_TabPVP").activeSelf);
		Assert.False(Player.Resolve("Layout_FarmHint/Scroll/Tab/HowTo_TabRaidBoss").activeSelf);
		Assert.True(Player.Click("Layout_FarmHint/Scroll/Header/HowTo_HeaderButtonFarm"));
		Assert.True(Player.Resolve("Layout_Farm").activeSelf);
		Assert.False(Player.Resolve("Layout_FarmHint").activeSelf);

		// LoadFarm wipes the save again, so only the saved user name differs from the first load.
		LoadFarm("FarmHint", () => UserData.saveUserName("tester"));
		Assert.True(Player.Resolve("Layout_FarmHint/Scroll/Tab/HowTo_TabPVP").activeSelf);
		Assert.True(Player.Resolve("Layout_FarmHint/Scroll/Tab/HowTo_TabRaidBoss").activeSelf);
	}
}
