/*
 * Drives TopScene in process through Player: Load enters a scene, Click, Press and Release act on
 * objects by path, and Wait advances simulated time. Each test then checks both the object tree
 * (Game.Active, Label) and the saved state in UserData and Counter. Most tests begin with Start,
 * which resets the save with FreshSave, clears per-run flags with Relaunch, marks the opening as
 * seen, and only then runs the test's prepare step. Seeded values therefore exist before Load, so
 * the scene reads them on entry. Most tests end by asserting that Player.errors stayed empty.
 */
using System;
using System.Reflection;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;
using ScottGarland;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>TopScene, the scene the game starts in: the battle screen (Top), the girls' list (PowerUp), Material.</summary>
public class TopSceneTests
{
	/// <summary>
	/// Path prefixes for the Top and PowerUp layouts, the bottom button bar and the header counter.
	/// </summary>
	const string Top = "Layout_Top/";
	const string Up = "Layout_PowerUp/";
	const string Bar = "Sub_BottomButtons/BottomButton/";
	const string Header = "Sub_HeaderCounter/HeaderCounter/";

	/// <summary>A new device whose opening was seen; prepare sets up the save; then the start command.</summary>
	static void Start(Action prepare = null)
	{
		// The order matters: FreshSave wipes the save and Relaunch clears per-run flags before
		// prepare seeds values, and Load comes last so the scene reads them.
		Game.FreshSave();
		Relaunch();
		UserData.SetOpeningViewed();
		if (prepare != null) prepare();
		Player.Load("TopScene");
	}

	/// <summary>The app starts again: what lasts one run only is forgotten (offline gold is paid once a run).</summary>
	static void Relaunch()
	{
		// The field is private, so reflection resets it. Without the reset, offline gold already
		// paid in one test would count as paid for the next test in the same process.
		typeof(UserData).GetField("applicationDownPointGot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		UserData.welcomeGot = false;
		UserData.welcomeGold = 0;
		TopScene.TopScript.adventurePopUpDisplayed = false;
		// Clears a scenery name that an earlier ChangeSceneWithBlackOut may have left set; the
		// Material test does the same after its own change.
		LS.SceneControl.targetSceneryName = string.Empty;
	}

	/// <summary>
	/// Read fresh at each use, because level-ups and recruits change the party's PPS during a test.
	/// </summary>
	static BigInteger Pps { get { return BattleMemberController.GetTotalPPS(); } }

	static string Gold(BigInteger gold)
	{
		return Counter.BigIntNumberFormat(gold, 0);
	}

	/// <summary>At the boss of stage 1, whose saved HP outlasts any offline damage (so no enemy treasure is added).</summary>
	static void AtTheBoss()
	{
		// Stage 1 has eight regular enemies, so a clear count of 8 makes the next enemy the boss.
		// A saved max HP of ten million outlasts any offline damage the tests add.
		UserData.userStatusInt["clearEnemy"] = 8;
		PlayerPrefs.SetString("enemyMaxHp", "10000000");
	}

	/// <summary>Taps the enemy until it falls (the bomb pool frees between taps).</summary>
	static void TapUntilTheEnemyFalls()
	{
		// The loop stops after at most 20 taps, so a tough enemy ends it instead of hanging the
		// test. The 0.4 s waits let bombs fade, since a fourth bomb at one moment is dropped.
		for (int i = 0; i < 20 && EnemyController.GetLeftHp() > 0; i++)
		{
			Player.Click(Top + "BackGround");
			Player.Wait(0.4f);
		}
	}

	/// <summary>Holds the row's base for the seconds given (first repeat after 0.2 s, the next after 0.8 s, then every 0.1 s).</summary>
	static void HoldRow(int girlId, float seconds)
	{
		string row = Up + "Scroll/girl_" + girlId + "/PowerUp_ListBase";
		Player.Press(row);
		// A hold of 0 s still counts as a tap, which is how the recruit and limit-break popups are
		// opened. Per the timing above, 1.1 s reaches the repeats at 0.2, 1.0 and 1.1 s.
		Player.Wait(seconds);
		Player.Release(row);
		// Gives whatever the release triggers time to finish before the test checks.
		Player.Wait(0.3f);
	}

	// ---- the start and the jobs ----

	[Fact]
	public void FirstStartGoesThroughTheDownloadAndPlaysTheOpeningLineByLine()
	{
		Game.FreshSave();
		Relaunch();
		// The asset bundle is not downloaded on a new device; loading the scene downloads it and
		// registers three layouts and two sub-layouts.
		Assert.False(L2.Asset.IsDownLoaded("moneyPigFarmAsset01"));
		Player.Load("TopScene");
		Assert.True(L2.Asset.IsDownLoaded("moneyPigFarmAsset01"));
		Assert.Equal(new[] { "Top", "PowerUp", "Material" }, LS.Control.scripts.Keys);
		Assert.True(LS.Control.subLayouts.ContainsKey("BottomButtons") && LS.Control.subLayouts.ContainsKey("HeaderCounter"));
		Player.Wait(0.2f);
		Assert.True(Active(Top + "Event/Talk"));
		Assert.Contains("ここは豚さん達が札束と暮らす夢の国です", Label(Top + "Event/Talk/textGirl"));

		Player.Click(Top + "Event/Title/alpha_gray");
		Assert.Contains("豚さん達は札束が大好きです", Label(Top + "Event/Talk/textGirl"));
		Assert.Equal("Event_Charlotte_Warai", Player.Resolve(Top + "Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName);
		for (int line = 3; line <= 6; line++)
		{
			Player.Click(Top + "Event/Title/alpha_gray");
		}
		Assert.False(UserData.IsOpeningViewed());
		Player.Click(Top + "Event/Title/alpha_gray");
		Assert.False(Active(Top + "Event"));
		Assert.True(UserData.IsOpeningViewed());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TapDealsThePartysPowerToTheEnemyAndEarnsItAsGold()
	{
		// An enemy that outlives the tap and the first hit, so no treasure is added to the gold.
		Start(() => PlayerPrefs.SetString("enemyMaxHp", "1000"));
		BigInteger pps = Pps;
		BigInteger gold = Counter.GetTotalPoint();
		Assert.True(Player.Click(Top + "BackGround"));
		// A tap adds exactly the party PPS to the gold and deals the same amount to the enemy.
		Assert.Equal(gold + pps, Counter.GetTotalPoint());
		Assert.Equal(pps, EnemyController.GetMaxHp() - EnemyController.GetLeftHp());
		Assert.Equal(Gold(pps), Label(Top + "DamageEffect/Damage/Damage1"));

		// The girls hit too; the header shows the new gold, which is in the save at once.
		Player.Wait(1.2f);
		// Within 1.2 s the girls land one auto hit worth another PPS, credited to girl 1's damage
		// total. The gold is saved as a decimal string.
		Assert.Equal(gold + pps + pps, Counter.GetTotalPoint());
		Assert.Equal(pps, UserData.GetGirlTotalDamage(1));
		Assert.Equal(Gold(Counter.GetTotalPoint()), Label(Header + "Total"));
		Assert.Equal((gold + pps + pps).ToString(), UserData.LoadTotalGold());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void BossAtZeroHpClearsTheStageAndTheClearEffectBringsTheNextStage()
	{
		// At the boss of stage 1 with more damage stored than its HP: entry leaves it five taps.
		Start(() => {
			UserData.userStatusInt["clearEnemy"] = 8;
			// A million stored damage is more than the boss's HP, yet entry leaves the boss with
			// exactly five taps of HP.
			UserData.SetDamage(new BigInteger("1000000"));
		});
		Assert.Equal(Pps * 5, EnemyController.GetLeftHp());
		BigInteger gold = Counter.GetTotalPoint();
		TapUntilTheEnemyFalls();
		Assert.True(Active(Top + "ClearEffect"));
		Assert.Equal("treasureBox3", Player.Resolve(Top + "ClearEffect/treasureBox1").GetComponent<UISprite>().spriteName);
		Assert.True(Counter.GetTotalPoint() >= gold + 60000);

		// The boxes open first; till then the tap does nothing.
		Player.Click(Top + "ClearEffect/alpha_gray");
		Assert.True(Active(Top + "ClearEffect"));
		Player.Wait(3f);
		Assert.Equal("[333333]獲得ゴールド:6万", Label(Top + "ClearEffect/Gold"));
		Assert.Equal("Drop_Gold", Player.Resolve(Top + "ClearEffect/Drop1").GetComponent<UISprite>().spriteName);
		Player.Click(Top + "ClearEffect/alpha_gray");
		Assert.False(Active(Top + "ClearEffect"));
		Assert.Equal("バトル：ステージ2", Label(Top + "enemyData/StageCount"));
		Assert.Equal(2, UserData.GetPlayingStageId());
		Assert.Equal(1, UserData.GetClearStageId());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WelcomePopupShowsTheGoldEarnedWhileAwayClosesAndLeadsToTheShop()
	{
		// Three hours away: the party fought for its auto-attack time (1800 s on a new save).
		Start(() => {
			AtTheBoss();
			// Three hours away, but a new save's auto-attack time is 1800 s, so the offline gold
			// is Pps × 1800, not Pps × 10800.
			UserData.userStatusInt["lastSaveTime"] = Utils.GetUnixTime() - 3 * 3600;
		});
		BigInteger offline = Pps * 1800;
		Assert.True(Active(Top + "Welcome"));
		Assert.Equal(Counter.BigIntNumberFormat(offline, 1), Label(Top + "Welcome/Gold"));
		Assert.Equal("ご不在の時も0.5時間戦い続けます", Label(Top + "Welcome/text"));
		Assert.True(Counter.GetTotalPoint() >= offline);
		Player.Click(Top + "Welcome/PopUp_Peke");
		Assert.False(Active(Top + "Welcome"));

		// Moving the last save an hour further back and calling Relaunch resets the once-per-run
		// payment, so the welcome popup shows again and its button leads to ShopScene.
		UserData.userStatusInt["lastSaveTime"] -= 3600;
		Relaunch();
		Player.Load("TopScene");
		Assert.True(Player.Click(Top + "Welcome/WelcomeButton"));
		Assert.Equal("ShopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Shop"));
	}

	[Fact]
	public void ShareBoostSendsTheStoreLinkAndItsTreasurePaysAnHourOfThePartysGold()
	{
		Start();
		Player.Click("Sub_HeaderCounter/kakusan_boost");
		Assert.True(Active(Top + "Kakusan/Kakusan_Button"));
		// The share button's platform call is printed to standard output, so Game.Printed captures
		// it.
		string printed = Game.Printed(() => Player.Click(Top + "Kakusan/Kakusan_Button"));
		Assert.Contains("sendPlaneTextIntent", printed);
		Assert.Contains("https://play.google.com/store/apps/details?id=", printed);
		Assert.False(Active(Top + "Kakusan"));
		Assert.True(Active(Top + "KakusanTreasure/TreasureBox"));

		BigInteger gold = Counter.GetTotalPoint();
		Player.Click(Top + "KakusanTreasure/TreasureBox");
		// The treasure pays an hour of the party's gold, Pps × 3600, and saves it at once. The
		// header label only catches up a frame later.
		Assert.Equal(gold + Pps * 3600, Counter.GetTotalPoint());
		Assert.Equal((gold + Pps * 3600).ToString(), UserData.LoadTotalGold());
		Assert.False(UserData.IsKakusanBoostTreasure());
		Player.Wait(Player.FrameSeconds);
		Assert.Equal(Gold(gold + Pps * 3600), Label(Header + "Total"));
		Player.Wait(1f);
		// The box hides about a second after it is opened.
		Assert.False(Active(Top + "KakusanTreasure/TreasureBox"));

		// Once a day: the window now only tells so.
		Player.Click("Sub_HeaderCounter/kakusan_boost");
		Assert.True(Active(Top + "Kakusan/Kakusan_text"));
		Assert.False(Active(Top + "Kakusan/Kakusan_Button"));
		Player.Click(Top + "Kakusan/PopUp_Peke");
		Assert.False(Active(Top + "Kakusan"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void EffectAndSoundSwitchesTurnOffAndOnAgain()
	{
		Start();
		// The effect buttons swap visibility, while SoundSwitch toggles its two children on the
		// same object.
		Player.Click(Top + "ButtonEffect");
		Assert.True(Active(Top + "ButtonEffectOff"));
		Assert.False(Active(Top + "ButtonEffect"));
		Assert.False(UserData.IsTopEffectEnable());
		// Without effects a tap still hits but shows no bomb and no number.
		BigInteger gold = Counter.GetTotalPoint();
		Player.Click(Top + "BackGround");
		Assert.Equal(gold + Pps, Counter.GetTotalPoint());
		Assert.False(Active(Top + "DamageEffect/Bomb/Bomb1"));
		Assert.False(Active(Top + "DamageEffect/Damage/Damage1"));
		Player.Click(Top + "ButtonEffectOff");
		Assert.True(Active(Top + "ButtonEffect"));
		Assert.True(UserData.IsTopEffectEnable());

		Player.Click(Top + "SoundSwitch");
		Assert.True(Active(Top + "SoundSwitch/ButtonSoundOff"));
		Assert.False(Active(Top + "SoundSwitch/ButtonSound"));
		Player.Click(Top + "SoundSwitch");
		Assert.True(Active(Top + "SoundSwitch/ButtonSound"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TopPopupsCloseAndTheFarmLevelPopupGoesToTheFarmShop()
	{
		// Two 兆 of gold (a new unit) and a finished expedition.
		Start(() => {
			// Two trillion gold crosses into a new display unit, and an expedition with time -1
			// counts as finished.
			UserData.SaveTotalGold("2000000000000");
			UserData.SetNewAdventure(new AdventureSetting.AdventureSettingBase() { id = 1, time = -1 });
		});
		Assert.Contains("「兆（ちょう）」", Label(Top + "PopUpKetaOver/text"));
		Player.Click(Top + "PopUpKetaOver/PopUp_ButtonClose");
		Assert.False(Active(Top + "PopUpKetaOver"));
		// The popups show one at a time: the expedition popup appears a frame after the unit popup
		// closes.
		Player.Wait(Player.FrameSeconds);
		Assert.True(Active(Top + "AdventureEnd"));
		Player.Click(Top + "AdventureEnd/PopUp_Peke");
		Assert.False(Active(Top + "AdventureEnd"));

		// Stage 4's first enemy falls: the next farm level opens (once).
		Start(() => UserData.userStatusInt["playingStage"] = 4);
		TapUntilTheEnemyFalls();
		Player.Wait(1f);
		Assert.True(Active(Top + "PopUpOpenFarmLevel"));
		Assert.True(UserData.IsLookedOpenFarmLevelUpPopUp(2));
		Player.Click(Top + "PopUpOpenFarmLevel/PopUp_Peke");
		Assert.False(Active(Top + "PopUpOpenFarmLevel"));
		// Start wipes the save again, so the seen flag is gone and the popup returns; this time
		// its button is used.
		Start(() => UserData.userStatusInt["playingStage"] = 4);
		TapUntilTheEnemyFalls();
		Player.Wait(1f);
		Player.Click(Top + "PopUpOpenFarmLevel/PopUp_OpenFarmLevel_Button");
		Assert.Equal("FarmScene", Application.loadedLevelName);
		Assert.True(Active("Layout_FarmShop"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void HoldingAGirlsRowBuysLevelsWithGold()
	{
		// With 1000 gold, a 1.1 s hold buys at least two levels. PPS passes 20 and the gold ends
		// under 1000.
		Start(() => UserData.SaveTotalGold("1000"));
		Player.Click(Bar + "Bottom_Button2");
		Assert.True(Active(Up + "Scroll/girl_1"));
		HoldRow(1, 1.1f);
		int level = UserData.GetGirlLevel(1);
		Assert.True(level >= 3);
		GirlSetting.RealGirlData girl = GirlSetting.GetRealGirlData(1);
		Assert.Equal("" + level, Label(Up + "Scroll/girl_1/NowLevel"));
		Assert.Equal(Counter.BigIntNumberFormat(girl.nextLevelCost, 1), Label(Up + "Scroll/girl_1/Cost"));
		Assert.Equal(Gold(Pps) + "/秒", Label(Header + "PPS"));
		Assert.True(Pps > 20);
		Assert.True(Counter.GetTotalPoint() < 1000);

		// The hold has ended: no more levels.
		Player.Wait(1f);
		// The second spent after release buys nothing, so repeats stop on release.
		Assert.Equal(level, UserData.GetGirlLevel(1));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RecruitingAGirlPaysHerPriceAndPutsHerInTheParty()
	{
		Start(() => UserData.SaveTotalGold("5000"));
		Player.Click(Bar + "Bottom_Button2");
		// Before recruitment the row shows a hidden name; a 0 s hold opens the buy popup at a
		// price of 1000.
		Assert.Equal("[000000]？？？？", Label(Up + "Scroll/girl_2/Name"));
		HoldRow(2, 0f);
		Assert.True(Active(Up + "PopUp_Buy"));
		Assert.Equal("1000", Label(Up + "PopUp_Buy/Cost"));
		BigInteger gold = Counter.GetTotalPoint();
		Player.Click(Up + "PopUp_Buy/PopUp_Buy");
		Assert.False(Active(Up + "PopUp_Buy"));
		Assert.Equal(gold - 1000, Counter.GetTotalPoint());
		Assert.Equal(1, UserData.GetGirlLevel(2));
		// Girl 2 joins at level 1, so the party grows to two.
		Assert.Equal(2, BattleMemberController.Count);
		Assert.Contains("まなみ", Label(Up + "Scroll/girl_2/Name"));
		Assert.Equal("manami03_a", Player.Resolve(Up + "Scroll/girl_2/CharacterImage").GetComponent<UISprite>().spriteName);
		Assert.Equal(Gold(Pps) + "/秒", Label(Header + "PPS"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void LimitBreakAtMaxLevelStartsTheGirlAgainAtLevelOne()
	{
		// Girl 1 at level 100 shows MAX, and a tap opens the limit-break popup. Gold of cost + 5
		// leaves less than the cost after paying.
		Start(() => UserData.SetGirlLevelAt(1, 100));
		BigInteger cost = GirlSetting.GetRealGirlData(1).limitOverCost;
		UserData.SaveTotalGold((cost + 5).ToString());
		Player.Click(Bar + "Bottom_Button2");
		Assert.Equal("MAX", Label(Up + "Scroll/girl_1/NowLevel"));
		HoldRow(1, 0f);
		Assert.True(Active(Up + "PopUp_LimitOver/PopUp_LimitOver"));
		Assert.Equal(Counter.BigIntNumberFormat(cost, 1), Label(Up + "PopUp_LimitOver/Cost"));
		Player.Click(Up + "PopUp_LimitOver/PopUp_LimitOver");
		Assert.False(Active(Up + "PopUp_LimitOver"));
		Assert.Equal(1, UserData.GetGirlLimitOverLevel(1));
		Assert.Equal(1, UserData.GetGirlLevel(1));
		// The name label gains the new tier number, and the level restarts at 1.
		Assert.Equal("[000000]深津京香 [f33c81]2", Label(Up + "Scroll/girl_1/Name"));
		Assert.Equal("1", Label(Up + "Scroll/girl_1/NowLevel"));
		Assert.True(Counter.GetTotalPoint() < cost);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ContinuousPowerUpBuysUntilTheGoldRunsOutOrItIsStopped()
	{
		Start(() => UserData.SaveTotalGold("100000"));
		Player.Click(Bar + "Bottom_Button2");
		Player.Click(Up + "Scroll/girl_1/PowerUp_ContinuationBuy");
		Assert.True(Active(Up + "PopUp_ContinuationBuy/PopUp_ContinuationBuy"));
		// Three frames of continuous buying take girl 1 past level 31 on 100000 gold. The buying
		// stops only when the next level is unaffordable, and the counter and the save agree.
		Player.Click(Up + "PopUp_ContinuationBuy/PopUp_ContinuationBuy");
		Player.Wait(Player.FrameSeconds * 3);
		int level = UserData.GetGirlLevel(1);
		Assert.True(level > 31);
		Assert.Equal("" + level, Label(Up + "PopUp_ContinuationBuy/UppingLV"));
		Assert.Equal("" + level, Label(Up + "Scroll/girl_1/NowLevel"));
		Assert.False(Counter.IsBuyable(GirlSetting.GetRealGirlData(1).nextLevelCost));
		Assert.Equal(Counter.GetTotalPoint().ToString(), UserData.LoadTotalGold());
		Player.Click(Up + "PopUp_ContinuationBuy/PopUp_Peke");
		Assert.False(Active(Up + "PopUp_ContinuationBuy"));

		// With gold for ever, the run goes on (31 levels a frame) until the close button stops it.
		UserData.SaveTotalGold("1" + new string('0', 40));
		Player.Click(Up + "Scroll/girl_1/PowerUp_ContinuationBuy");
		Player.Click(Up + "PopUp_ContinuationBuy/PopUp_ContinuationBuy");
		Player.Wait(Player.FrameSeconds);
		string reached = Label(Up + "PopUp_ContinuationBuy/UppingLV");
		Player.Click(Up + "PopUp_ContinuationBuy/alpha_gray");
		Assert.False(Active(Up + "PopUp_ContinuationBuy"));
		Player.Wait(0.5f);
		// Half a second after stopping, the level still equals the last one shown, so nothing was
		// bought after the stop.
		Assert.Equal(reached, "" + UserData.GetGirlLevel(1));
		Assert.Equal(reached, Label(Up + "Scroll/girl_1/NowLevel"));
		Assert.Empty(Player.errors);

		// Its banner leads to the raid shop (the banner is one of three, drawn each time).
		for (int i = 0; i < 30 && !Active(Up + "PopUp_ContinuationBuy/Top_BannerBig2"); i++)
		{
			Player.Click(Up + "Scroll/girl_1/PowerUp_ContinuationBuy");
		}
		Player.Click(Up + "PopUp_ContinuationBuy/Top_BannerBig2");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.NotNull(Player.Resolve("MainScript").GetComponent<RaidBossScene.MainScript>());
	}

	[Fact]
	public void PowerUpsOtherButtonsToggleTheEffectPrintTheUrlsAndOpenTheLibraryRanking()
	{
		Start();
		Player.Click(Bar + "Bottom_Button2");
		Player.Click(Up + "Scroll/PowerUp_Effect");
		Assert.True(Active(Up + "Scroll/PowerUp_Effect_off"));
		Assert.False(UserData.IsPowerUpEffectEnable());
		Player.Click(Up + "Scroll/PowerUp_Effect_off");
		Assert.True(Active(Up + "Scroll/PowerUp_Effect"));
		Assert.True(UserData.IsPowerUpEffectEnable());

		Assert.Contains("Application.OpenURL: http://banner.example/", Game.Printed(() => Player.Click(Up + "Scroll/Banner/Texture")));
		// The error-report link carries the device UUID and the app id as query parameters.
		Assert.Contains("uuid=" + LS.Globals.UUID + "&app_id=" + LS.Globals.dornetroAppId, Game.Printed(() => Player.Click(Up + "Scroll/errorReport")));

		Player.Click(Up + "Scroll/PowerUp_Kakunin");
		Assert.Equal("LibraryScene", Application.loadedLevelName);
		Assert.Equal("ranking", LibraryScene.LibraryScript.viewIngPage);
		Assert.True(Active("Layout_Library"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void MaterialIsRegisteredAndShownWhenChosen()
	{
		Start();
		// This opens the Material scenery through a scene change rather than a button, then clears
		// the target name for later tests.
		LS.SceneControl.ChangeSceneWithBlackOut("TopScene", "Material");
		Player.Wait(0.5f);
		LS.SceneControl.targetSceneryName = string.Empty;
		Assert.True(Active("Layout_Material"));
		Assert.False(Active("Layout_Top"));
		Assert.False(Active("Layout_PowerUp"));
		Assert.Empty(Player.errors);
	}

	// ---- the rules they rest on ----

	[Fact]
	public void TapDamageIsThePartysPpsTimesTheDoubleTapEffectAndAFourthBombInOneMomentIsDropped()
	{
		Start(() => {
			PlayerPrefs.SetString("enemyMaxHp", "100000");
			// Two double-tap upgrades make the tap effect 4, so one tap is worth Pps × 4.
			UserData.UpDoubleTapLevel();
			UserData.UpDoubleTapLevel();
		});
		Assert.Equal(4, UserData.GetDoubleTapEffect());
		BigInteger gold = Counter.GetTotalPoint();
		Player.Click(Top + "BackGround");
		Assert.Equal(gold + Pps * 4, Counter.GetTotalPoint());
		Assert.Equal(Gold(Pps) + "\n×\n4", Label(Top + "DamageEffect/Damage/Damage1"));

		// Three bombs: taps faster than they fade are not counted.
		Player.Click(Top + "BackGround");
		Player.Click(Top + "BackGround");
		Player.Click(Top + "BackGround");
		// The four taps so far total 12 × Pps, not 16: the first three bombs count, and the fourth
		// at the same moment is dropped.
		Assert.Equal(gold + Pps * 12, Counter.GetTotalPoint());
		Player.Wait(0.4f);
		BigInteger before = Counter.GetTotalPoint();
		Player.Click(Top + "BackGround");
		Assert.Equal(before + Pps * 4, Counter.GetTotalPoint());
		// All damage dealt so far matches the stored damage.
		Assert.Equal(UserData.GetDamage(), EnemyController.GetMaxHp() - EnemyController.GetLeftHp());
	}

	[Fact]
	public void StoredDamageClearsEnemiesOnEntryButNeverTheLastOne()
	{
		// Stage 1 on a new save: enemies of 20, 25, 30, 40, 25, 30, 40, 60 HP, then the boss.
		Start(() => UserData.SetDamage(50));
		Assert.Equal(2, UserData.GetClearEnemyCount());
		// 50 stored damage clears 20 and 25 (45 in all), and the remaining 5 hits the 30-HP enemy,
		// leaving 25 HP with six regular enemies to go.
		Assert.Equal(new BigInteger(30 - 5), EnemyController.GetLeftHp());
		Assert.Equal("6", Label(Top + "enemyData/LeftCount"));

		// However much is stored, the last enemy before the boss keeps five taps of HP.
		Start(() => UserData.SetDamage(100000));
		// 100000 stored damage clears seven enemies, and the eighth keeps Pps × 5 HP.
		Assert.Equal(7, UserData.GetClearEnemyCount());
		Assert.Equal(Pps * 5, EnemyController.GetLeftHp());
		Assert.True(Active(Top + "enemyData/LeftCount"));
	}

	[Fact]
	public void SecondLapsLastStageClearPlaysTheEndingAndStartsTheThirdLap()
	{
		Start(() => {
			// One clear puts the game on lap 2. Stage 31 is that lap's last stage, and 10^70
			// stored damage leaves its boss with only five taps.
			UserData.SetGameClearCountUp();
			UserData.userStatusInt["playingStage"] = 31;
			UserData.SetDamage(new BigInteger("1" + new string('0', 70)));
		});
		Assert.Equal("バトル：2週目ステージ31", Label(Top + "enemyData/StageCount"));
		TapUntilTheEnemyFalls();
		Player.Wait(3f);
		Player.Click(Top + "ClearEffect/alpha_gray");
		Assert.True(Active(Top + "Event"));
		Player.Wait(0.5f);
		Assert.False(Active(Top + "Event"));
		// After the ending event the clear count becomes 2 and play restarts on lap 3 at stage 1.
		Assert.Equal(2, UserData.GetGameClearCount());
		Assert.Equal("バトル：3週目ステージ1", Label(Top + "enemyData/StageCount"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void LevelUpRecruitAndLimitBreakAreRefusedWithTooLittleGold()
	{
		Start();
		Player.Click(Bar + "Bottom_Button2");
		// A new save has no gold, so the hold buys nothing and the recruit popup never opens.
		HoldRow(1, 1.1f);
		Assert.Equal(1, UserData.GetGirlLevel(1));
		HoldRow(2, 0f);
		Assert.False(Active(Up + "PopUp_Buy"));
		Assert.Equal(0, UserData.GetGirlLevel(2));

		Start(() => UserData.SetGirlLevelAt(1, 100));
		Player.Click(Bar + "Bottom_Button2");
		HoldRow(1, 0f);
		Assert.True(Active(Up + "PopUp_LimitOver/PopUp_LimitOver_g"));
		// At level 100 without gold, the popup shows the greyed button, and clicking the normal
		// one reports no click.
		Assert.False(Player.Click(Up + "PopUp_LimitOver/PopUp_LimitOver"));
		Assert.Equal(0, UserData.GetGirlLimitOverLevel(1));
		Assert.Equal(100, UserData.GetGirlLevel(1));
	}

	[Fact]
	public void LevelCostsRiseWithTheLevelAndEachBuyPaysExactlyTheRowsCost()
	{
		Start(() => UserData.SaveTotalGold("100000"));
		Player.Click(Bar + "Bottom_Button2");
		BigInteger cost = GirlSetting.GetRealGirlData(1).nextLevelCost;
		BigInteger gold = Counter.GetTotalPoint();
		BigInteger earned = UserData.GetGirlTotalDamage(1);
		// A 0.3 s press buys exactly one level, since it is released before the second repeat at
		// 1.0 s.
		Player.Press(Up + "Scroll/girl_1/PowerUp_ListBase");
		Player.Wait(0.3f);
		Player.Release(Up + "Scroll/girl_1/PowerUp_ListBase");
		Assert.Equal(2, UserData.GetGirlLevel(1));
		earned = UserData.GetGirlTotalDamage(1) - earned;
		// Auto hits add gold while the button is held, so the expected gold is the start plus girl
		// 1's damage over that time minus exactly the cost of one level.
		Assert.Equal(gold + earned - cost, Counter.GetTotalPoint());
		Assert.True(GirlSetting.GetRealGirlData(1).nextLevelCost > cost);
	}

	[Fact]
	public void OfflineGoldIsPpsTimesTheTimeAwayUpToTheAutoAttackTimeOncePerLaunch()
	{
		Start(() => {
			AtTheBoss();
			UserData.userStatusInt["lastSaveTime"] = Utils.GetUnixTime() - 1000;
		});
		// (the clock may tick one second on the way)
		Assert.True(Counter.GetTotalPoint() == Pps * 1000 || Counter.GetTotalPoint() == Pps * 1001);
		Assert.Equal(new BigInteger(10000000) - Counter.GetTotalPoint(), EnemyController.GetLeftHp());

		// Once a launch: entering again pays nothing more.
		BigInteger gold = Counter.GetTotalPoint();
		// Loading again without Relaunch pays nothing and shows no welcome.
		Player.Load("TopScene");
		Assert.Equal(gold, Counter.GetTotalPoint());
		Assert.False(Active(Top + "Welcome"));

		// Capped at the auto-attack time; a save that never saved a time pays nothing.
		Start(() => {
			AtTheBoss();
			// Raising the auto-attack time by 1800 to 3600 s caps a 100000 s absence at Pps ×
			// 3600.
			UserData.UpAutoAttackTime(1800);
			UserData.userStatusInt["lastSaveTime"] = Utils.GetUnixTime() - 100000;
		});
		Assert.Equal(Pps * 3600, Counter.GetTotalPoint());
		Assert.Equal("ご不在の時も1時間戦い続けます", Label(Top + "Welcome/text"));
		// A fresh save whose last-save time was never set pays no offline gold.
		Start(AtTheBoss);
		Assert.Equal(new BigInteger(0), Counter.GetTotalPoint());
		Assert.False(Active(Top + "Welcome"));

		// A clock set back before the last save pays nothing and takes nothing.
		Start(() => {
			AtTheBoss();
			Counter.AddTotalPoint(new BigInteger(5000));
			// A last-save time in the future pays no gold, deals no damage to the boss, and keeps
			// the 5000 gold already held.
			UserData.userStatusInt["lastSaveTime"] = Utils.GetUnixTime() + 1000;
		});
		Assert.Equal(new BigInteger(5000), Counter.GetTotalPoint());
		Assert.Equal(new BigInteger(10000000), EnemyController.GetLeftHp());
	}
}
