/*
 * Plays the raid screens end to end as a player would and checks three things: the shown labels,
 * the saved user data and what the in-process game server holds. Each test starts with NewPlayer,
 * which resets the server, the save and RaidBoss's login statics. Enter then opens a scene, clicks
 * and types go to UI paths, and Ask, Json, Status and OwnBoss read the server's side directly with
 * a device key and an operation code. Other players are simulated by calling the server with their
 * name as the device key. GameServer.Server.clock is shared static state, so each test that moves
 * time restores the saved clock in finally.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ScottGarland;
using UnityEngine;
using Xunit;
using static com.dornetro.unityLibraries.LS;
using static Game;

/// <summary>The raid: RaidBossScene and RaidBossBattleScene driven by the player against the game-server stand-in.</summary>
public class RaidSceneTests
{
	/// <summary>
	/// UI path prefixes joined with child names. Boss leads to the panel of this device's own boss
	/// inside the raid top's scroll view.
	/// </summary>
	const string Top = "Layout_Top/";
	const string Boss = "Layout_Top/Scroll/SelfBoss/BossIs/";
	/// <summary>Monday 5 January 2015, 4:00 in Japan: the first weekly campaign starts.</summary>
	static readonly long FirstCampaignStart = new DateTimeOffset(2015, 1, 5, 4, 0, 0, TimeSpan.FromHours(9)).ToUnixTimeSeconds();

	// ---- setting the scene ----

	/// <summary>A new device with a nickname (none with null), no fake help requests, and a server that knows nobody.</summary>
	static void NewPlayer(string name = "Tester")
	{
		// The server is reset before the save is wiped, so the next login registers this device as
		// new rather than finding a player from an earlier test.
		GameServer.Server.Reset();
		Game.FreshSave();
		// Without this, RaidBoss's statics from a previous test could make the next scene skip its
		// login or paid-character check.
		Restart();
		UserData.SetOpeningViewed();
		// A null name is saved as an empty string, and that empty name is what brings up the
		// nickname popup in the first test.
		UserData.saveUserName(name ?? string.Empty);
		// Pushes the next locally made help request beyond any clock the tests use. The request
		// list then holds only server rows, or the ones a test saves itself with
		// SaveNewAirRequest.
		UserData.SetRaidBossStatusInt("nextAirRequestTime", int.MaxValue);
	}

	/// <summary>A new start of the app: the once-a-minute login and the daily paid-character check begin again.</summary>
	static void Restart()
	{
		// Writes private statics through reflection, so the field names must match RaidBoss
		// exactly; a wrong name makes GetField return null and SetValue throw
		// NullReferenceException.
		typeof(RaidBoss).GetField("ServerCheckTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		// With an empty date the daily check is not seen as done. This lets the TopScene tests run
		// it again after calling Restart.
		typeof(RaidBoss).GetField("PayCharaCheckedDate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
	}

	/// <summary>Opens a scene (screen) as the player does; a new device first fetches the asset bundle through TopScene.</summary>
	static void Enter(string scene = "RaidBossScene", string screen = "")
	{
		// The scenery name picks a sub-screen inside the scene, for example the ranking in the
		// rankings test.
		SceneControl.targetSceneryName = screen;
		Player.Load(scene);
		// A new device is first sent to TopScene to fetch the bundle, so the load is tried a
		// second time with the same screen name set again.
		if (Application.loadedLevelName != scene)
		{
			SceneControl.targetSceneryName = screen;
			Player.Load(scene);
		}
		// Cleared so that scenes opened later by clicks show their default screen instead of the
		// one asked for here.
		SceneControl.targetSceneryName = string.Empty;
		// Lets the opened scene run one frame before the caller asserts on it.
		Player.Wait(Player.FrameSeconds);
	}

	/// <summary>
	/// Read again on each use, so after Boost the expected damage follows the stronger party. A
	/// normal strike is checked as Pps * 1000; for example, 20 a second gives 20,000.
	/// </summary>
	static BigInteger Pps { get { return BattleMemberController.GetTotalPPS(); } }

	/// <summary>The party made stronger as the gacha does (all members' attack up by percent).</summary>
	static void Boost(BigInteger percent)
	{
		// Booster slot 0 raises every member by percent. With a base of 20 a second,
		// Boost(4499900) gives 20 * (100 + 4499900) / 100 = 900,000 a second.
		UserData.AddBoosterEffective(0, percent);
		// Without the reload, GetTotalPPS would still report the party from before the boost.
		BattleMemberController.ReloadAllGirlData();
	}

	// ---- the stand-in as another device sees it (the protocol of server.md) ----

	static string Key { get { return Globals.UUID + "_" + Globals.dornetroAppId; } }

	/// <summary>
	/// Calls the server in process with a device key, an encrypted query set built from the
	/// two-character operation code with three prefixes, and the arguments joined as a semicolon
	/// list. It returns the raw reply text. Below, code 01 returns a playerId and code 02 returns
	/// the raid status.
	/// </summary>
	static string Ask(string key, string code, params object[] args)
	{
		return GameServer.Server.Call(key, new APIHelper.EncQuerySet("test", "1B" + code, "4C" + code, "9D" + code), APIHelper.GetSemiColonList(args));
	}

	static Dictionary<string, object> Json(string text)
	{
		// The cast expects a JSON object; a reply that is an array or a bare value throws
		// InvalidCastException.
		return (Dictionary<string, object>)MiniJSON.Json.Deserialize(text);
	}

	/// <summary>The raid status the server holds for this device.</summary>
	static Dictionary<string, object> Status(string key = null)
	{
		// Sends this device's playerId even when another device's key is given, as OwnBoss does
		// for rivals.
		return Json(Ask(key ?? Key, "02", RaidBossSetting.playerId));
	}

	static List<object> Bosses(Dictionary<string, object> status)
	{
		// Boss entries come back as JSON objects, and their numbers are held as strings such as
		// currentHitpointBignum.
		return (List<object>)status["bossDatas"];
	}

	/// <summary>The boss the server holds as this device's own, or as the own of another player (whose device key is their name).</summary>
	static Dictionary<string, object> OwnBoss(string rival = null)
	{
		// Goes through the bosses the given key's status lists and picks the one whose detector
		// name matches. Callers index the result directly, so a missing boss shows up as
		// NullReferenceException.
		foreach (Dictionary<string, object> boss in Bosses(Status(rival ?? Key)))
		{
			if ((string)boss["detectorPlayerName"] == (rival ?? UserData.getUserName())) return boss;
		}
		// Null when no listed boss carries the name, for example when the status request did not
		// create one.
		return null;
	}

	static string Stamina()
	{
		// Stamina is a string in the reply, which is why tests compare it with "3", "2" or "0".
		return (string)((Dictionary<string, object>)Status()["player"])["latestStamina"];
	}

	/// <summary>Another player on another device: logs in and finds a boss; its id.</summary>
	static int Rival(string name)
	{
		// MiniJSON gives integers as long, hence the double cast. The name serves both as the
		// rival's device key and as its player name.
		int id = (int)(long)Json(Ask(name, "01", name))["playerId"];
		// The status request after login is what gives the rival its own boss, which RivalBossId
		// then finds by name.
		Ask(name, "02", id);
		return id;
	}

	static string RivalBossId(string name)
	{
		// The boss id is a string in the server's reply and is passed back unchanged to operations
		// 03 and 04.
		return (string)OwnBoss(name)["id"];
	}

	// ---- the jobs ----


	[Fact]
	public void NicknameIsAskedFromTheStartRefusedEmptyOrOverLongThenSavedAndShown()
	{
		// The empty name makes the raid top ask for a nickname.
		NewPlayer(null);
		// Clearing the downloaded flag makes the first raid load go through TopScene for the
		// bundle, as the next assertion checks.
		PlayerPrefs.DeleteKey("L2_Asset_Downloaded_moneyPigFarmAsset01");
		Player.Load("RaidBossScene");
		Assert.Equal("TopScene", Application.loadedLevelName);	// the bundle is fetched first
		Enter();
		Assert.True(Active(Top + "PopUp_NameInput/Text1"));

		// OK with an empty field opens no confirmation.
		Player.Click(Top + "PopUp_NameInput/PopUp_ButtonOK");
		Assert.False(Active(Top + "PopUp_NameInputKakunin"));
		// A thirteen-character name is refused with Text3 shown and no confirmation.
		Player.Type(Top + "PopUp_NameInput/Input/Label", "ThirteenChars");
		Player.Click(Top + "PopUp_NameInput/PopUp_ButtonOK");
		Assert.True(Active(Top + "PopUp_NameInput/Text3"));
		Assert.False(Active(Top + "PopUp_NameInputKakunin"));

		// The confirmation shows the name without its space, so the space is dropped before
		// saving.
		Player.Type(Top + "PopUp_NameInput/Input/Label", "Te ster");
		Player.Click(Top + "PopUp_NameInput/PopUp_ButtonOK");
		Assert.Equal("ニックネーム\nTester", Label(Top + "PopUp_NameInputKakunin/Text3"));
		Player.Click(Top + "PopUp_NameInputKakunin/PopUp_ButtonOK");
		// Gives the save and the login after confirming time to finish before the checks.
		Player.Wait(0.1f);

		Assert.Equal("Tester", UserData.getUserName());
		Assert.False(Active(Top + "PopUp_NameInput"));
		Assert.Equal("Tester", Label(Boss + "OwnerName"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheTopLogsInFindsTheOwnBossAndSendsThePartyRecord()
	{
		NewPlayer();
		Enter();
		// A playerId of -1 means no login took place.
		Assert.NotEqual(-1, RaidBossSetting.playerId);
		Assert.Equal("LV1出現中", Label(Boss + "BossLevel"));
		Assert.Equal("6億3000万", Label(Boss + "BossHp"));
		Assert.Equal("あと1時間59分", Label(Boss + "RestTime"));
		Assert.True(Active(Top + "Scroll/Stamina/Top_StaminaStar3"));
		Assert.StartsWith("出現期間：", Label(Top + "Scroll/Header/Time"));
		Assert.False(Active(Top + "Scroll/RequestList"));
		Dictionary<string, object> boss = OwnBoss();
		// The server keeps hit points as a decimal string so that values beyond long fit.
		Assert.Equal("630000000", boss["currentHitpointBignum"]);
		Assert.Equal("Tester", boss["detectorPlayerName"]);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AttackingTheOwnBossPlaysTheBattleAndTakesThePartysDamageAndOneStamina()
	{
		NewPlayer();
		Enter();
		Player.Click(Boss + "Top_BossDataButtonBattle");
		Assert.Equal("※戦うと行動力が1つ減ります", Label(Top + "PopUp_AttackKakunin/Text2"));
		Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		Assert.Equal("RaidBossBattleScene", Application.loadedLevelName);
		// Three seconds in, the battle timer is still running, so the lose screen is not up yet.
		Player.Wait(3);
		Assert.False(Active("Layout_RaidBossBattle/Lose"));	// the party's 8 seconds are running
		// A further 8 seconds carries the battle past its timer to the lose screen.
		Player.Wait(8);
		Assert.Equal("0", Label("Layout_RaidBossBattle/EnemyData/RestTime"));
		Assert.True(Active("Layout_RaidBossBattle/Lose/Button_Back"));	// 20/s x 1000 does not kill 630,000,000

		Player.Click("Layout_RaidBossBattle/Lose/Button_Back");
		Player.Wait(0.1f);
		// Expected hit points after one strike; at 20 a second this is 630,000,000 - 20,000 =
		// 629,980,000, checked both as a label and on the server.
		BigInteger left = new BigInteger("630000000") - Pps * 1000;
		Assert.Equal(Counter.BigIntNumberFormat(left, 1), Label(Boss + "BossHp"));
		Assert.Equal(left.ToString(), OwnBoss()["currentHitpointBignum"]);
		Assert.False(Active(Top + "Scroll/Stamina/Top_StaminaStar3"));
		// The strike spent one of three stamina.
		Assert.Equal("2", Stamina());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void HelpingAFriendIsFreeTheFirstTimeAndItsDamageIsRecordedOnTheirBoss()
	{
		NewPlayer();
		Enter();
		int rival = Rival("Rival");
		// Operation 04 with the rival's boss and an empty list picks this device as a helper.
		Ask("Rival", "04", rival, RivalBossId("Rival"), "[]");	// the server picks this player as a helper
		// Entering again reloads the top so the rival's request row appears as list_0.
		Enter();
		const string Row = "Layout_Top/Scroll/RequestList/List/list_0/";
		Assert.Equal("Rival", Label(Row + "OwnerName"));
		Assert.Equal("LV1出現中", Label(Row + "BossLevel"));
		Assert.True(Active(Row + "Top_HelpListFukidashi"));

		Player.Click(Row + "Top_HelpListButtonAttack");
		Assert.Equal("※初回攻撃は行動力の消費はありません", Label(Top + "PopUp_AttackKakunin/Text2"));
		Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		Assert.Equal("RaidBossBattleScene", Application.loadedLevelName);
		Player.Wait(11);
		Player.Click("Layout_RaidBossBattle/Lose/Button_Back");
		Player.Wait(0.1f);

		BigInteger left = new BigInteger("630000000") - Pps * 1000;
		Assert.Equal(Counter.BigIntNumberFormat(left, 1), Label(Row + "BossHp"));
		Assert.Equal("1", Label(Row + "AttackCount"));
		Assert.False(Active(Row + "Top_HelpListFukidashi"));
		// Stamina is still 3 because that first strike was free.
		Assert.Equal("3", Stamina());
		// The strike is recorded on the rival's boss with the same damage the hit-point label
		// lost.
		Assert.Contains("\"damage\":\"" + Pps * 1000 + "\"", (string)OwnBoss("Rival")["attackHistoriesJSON"]);

		Player.Click(Row + "Top_HelpListButtonAttack");
		// A second strike on the same row shows the same cost text as an own-boss strike.
		Assert.Equal("※戦うと行動力が1つ減ります", Label(Top + "PopUp_AttackKakunin/Text2"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void CallingForReinforcementsListsTheAirFriendsWhoseAttacksLandAtTheirTimes()
	{
		NewPlayer();
		Enter();
		Player.Click(Boss + "Top_BossDataButtonRequest");
		// Calling for help shows the result popup and swaps the request button for its pressed
		// form.
		Assert.True(Active(Top + "PopUp_RequestResult"));
		Assert.True(Active(Boss + "Top_BossDataButtonRequest_h"));
		Assert.False(Active(Boss + "Top_BossDataButtonRequest"));

		Player.Click(Top + "PopUp_RequestResult/Popup_ButtonLookRequest");
		// The history lists helpers up to list_10; none has attacked yet.
		Assert.True(Active("Layout_History/Scroll/Helper/List/list_10"));
		Assert.Equal("0回", Label("Layout_History/Scroll/Helper/List/list_1/AttackCount"));

		// two hours on, every air friend who was to attack has attacked
		Func<long> clock = GameServer.Server.clock;
		long now = clock();
		// 7199 seconds is one second short of two hours, which keeps the boss within the time the
		// top showed when it appeared.
		GameServer.Server.clock = () => now + 7199;
		try
		{
			Dictionary<string, object> boss = OwnBoss();
			// Air friends' attacks show up in the history under ids starting with A_.
			Assert.Contains("\"id\":\"A_", (string)boss["attackHistoriesJSON"]);
			Assert.True(new BigInteger((string)boss["currentHitpointBignum"]) < new BigInteger("630000000"));
			Enter();
			Player.Click(Boss + "Top_BossDataButtonHistory");
			Assert.Equal("1回", Label("Layout_History/Scroll/Helper/List/list_1/AttackCount"));
			// The history's hit-point label matches the server's value after those attacks.
			Assert.Equal(Counter.BigIntNumberFormat(new BigInteger((string)boss["currentHitpointBignum"]), 1), Label("Layout_History/Scroll/BossData/BossHp"));
		}
		finally
		{
			GameServer.Server.clock = clock;
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void MusouAndOniMusouKillBossAfterBossForThreeStaminaAndShowTheirResults()
	{
		NewPlayer();
		// Makes each strike 900,000,000, as traced at Boost.
		Boost(4499900);	// 900,000 a second: 900,000,000 a strike
		// Its three hours stay in one weekly campaign (the next begins on Monday at 4:00).
		Func<long> clock = GameServer.Server.clock;
		long week = 7 * 86400;
		long now = clock();
		// Elapsed time since the first campaign modulo a week gives the time into the current
		// week; next is the start of the following week.
		long next = now + week - (now - FirstCampaignStart) % week;
		// The test spans three hours (now, +1.5 h, +3 h). If fewer than four hours are left in the
		// week, it moves to one minute after the next start; for example, with two hours left, now
		// becomes next + 60.
		if (next - now < 4 * 3600) now = next + 60;
		GameServer.Server.clock = () => now;
		try
		{
			Enter();
			Player.Click(Boss + "Top_BossDataButtonMusou");
			Player.Click(Top + "PopUp_MusouKakunin/Popup_ButtonMusou");
			// Musou spends all three stamina in one go.
			Assert.True(Active("Layout_MusouResult/win"));
			// levels 1-10 (630M, 4M, 300M, ... 800M) fall, level 11 (1,000M) stands: 200+...+209 points
			Assert.Equal("10匹のレイドボスを倒しました！", Label("Layout_MusouResult/win/Normal/text1"));
			// A level n boss pays 199 + n points, so levels 1 to 10 give 200 + 201 + ... + 209 =
			// 2045.
			Assert.Equal("獲得ポイント：2045P", Label("Layout_MusouResult/win/Normal/GetPoint"));
			Assert.Equal(2045, UserData.GetRaidBossStatusInt("gachaPoint"));
			Dictionary<string, object> boss = OwnBoss();
			Assert.Equal("11", boss["level"]);
			// Level 11 has 1,000M; one 900M strike leaves 100M.
			Assert.Equal("100000000", boss["currentHitpointBignum"]);
			Assert.Equal("0", Stamina());

			// Buying Oni Musou makes its button usable after the result closes.
			UserData.BuyRaidBossOniMusou();
			Player.Click("Layout_MusouResult/win/Button_Close");
			Player.Wait(0.1f);
			Assert.Equal("LV11出現中", Label(Boss + "BossLevel"));
			Player.Click(Boss + "Top_BossDataButtonOniMusou");
			Assert.Equal("[ff0000]3回攻撃[000000]で、[ff0000]最大3匹[000000]のレイドボスをなぎ倒します", Label(Top + "PopUp_OniMusouKakunin/Text3"));
			Player.Click(Top + "PopUp_OniMusouKakunin/Top_BossDataButtonOniMusou");
			// With stamina at 0, Oni Musou is refused.
			Assert.True(Active(Top + "PopUp_StaminaTarinai"));	// it needs 3 stamina

			// Three half-hours heal three stamina.
			GameServer.Server.clock = () => now + 3 * 1800;
			Enter();
			Assert.True(Active(Top + "Scroll/Stamina/Top_StaminaStar3"));
			Player.Click(Boss + "Top_BossDataButtonOniMusou");
			Player.Click(Top + "PopUp_OniMusouKakunin/Top_BossDataButtonOniMusou");
			// level 11 (100M left), 12 (100M) and 13 (26,000M: three strikes are not enough)
			Assert.Equal("2匹のレイドボスを倒しました！", Label("Layout_MusouResult/win/Normal/text1"));
			// Levels 11 and 12 pay 210 + 211 = 421.
			Assert.Equal("獲得ポイント：421P", Label("Layout_MusouResult/win/Normal/GetPoint"));
			Assert.Equal(2045 + 421, UserData.GetRaidBossStatusInt("gachaPoint"));
			Assert.Equal("13", OwnBoss()["level"]);

			// Musou (for a player without Oni Musou) kills the boss that others wore down to 500M, then two more.
			UserData.SetRaidBossStatusInt("oniMusouLevel", 0);
			int rival = Rival("Rival");
			Dictionary<string, object> worn = OwnBoss();
			// Operation 03 reports damage equal to the current hit points minus 500M, leaving
			// 500M.
			Ask("Rival", "03", rival, worn["id"], new BigInteger((string)worn["currentHitpointBignum"]) - new BigInteger("500000000"));
			GameServer.Server.clock = () => now + 6 * 1800;
			Enter();
			Player.Click(Boss + "Top_BossDataButtonMusou");
			Player.Click(Top + "PopUp_MusouKakunin/Popup_ButtonMusou");
			Assert.Equal("3匹のレイドボスを倒しました！", Label("Layout_MusouResult/win/Normal/text1"));
			// Levels 13, 14 and 15 fall and pay 212 + 213 + 214 = 639.
			Assert.Equal(2045 + 421 + 639, UserData.GetRaidBossStatusInt("gachaPoint"));
		}
		finally
		{
			GameServer.Server.clock = clock;
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void PrizesAreTakenFromARequestRowAfterABattleWinAndAllAtOnce()
	{
		NewPlayer();
		Enter();
		int rival = Rival("Rival");
		int third = Rival("Third");
		Ask("Rival", "04", rival, RivalBossId("Rival"), "[]");
		Ask("Third", "04", third, RivalBossId("Third"), "[]");
		// this player helps both; then their owners kill them: half of 200 points each
		for (int i = 0; i < 2; i++)
		{
			Enter();
			Player.Click("Layout_Top/Scroll/RequestList/List/list_" + i + "/Top_HelpListButtonAttack");
			Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		}
		// The damage is far above level 1's 630M, so each owner kills their boss.
		Ask("Rival", "03", rival, RivalBossId("Rival"), "999999999999");
		Ask("Third", "03", third, RivalBossId("Third"), "999999999999");
		Enter();
		const string Row = "Layout_Top/Scroll/RequestList/List/list_0/";
		Assert.Equal("LV1撃破", Label(Row + "BossLevel"));
		Player.Click(Row + "Top_HelpListButtonGetPrize");
		Assert.True(Active("Layout_PrizeGet"));
		// A helper gets half of level 1's 200 points; only list_0's prize has been taken so far.
		Assert.Equal(100, UserData.GetRaidBossStatusInt("gachaPoint"));

		// own boss: the battle is won and its prize (200 points for level 1) taken from the win screen
		Boost(4499900);
		Enter();
		Player.Click(Boss + "Top_BossDataButtonBattle");
		Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		Player.Wait(11);
		Player.Click("Layout_RaidBossBattle/Win/dummy");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.True(Active("Layout_PrizeGet"));
		// Level 1's 200 points come from the win screen, bringing the total to 300.
		Assert.Equal(300, UserData.GetRaidBossStatusInt("gachaPoint"));

		Enter();
		Assert.Equal("LV2出現中", Label(Boss + "BossLevel"));
		// Takes the one remaining helper prize of 100, for 400.
		Player.Click("Layout_Top/Scroll/RequestList/Top_HelpListButtonPrizeAllGet");
		Assert.True(Active("Layout_PrizeGet"));
		Assert.Equal(400, UserData.GetRaidBossStatusInt("gachaPoint"));
		// Operation 08 lists no prize rows left for this device.
		Assert.Empty((List<object>)Json(Ask(Key, "08", RaidBossSetting.playerId))["rows"]);
		Enter();
		Assert.False(Active("Layout_Top/Scroll/RequestList"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void StaminaIsRefilledForOneHundredDiamondsAndRefusedWithFewer()
	{
		NewPlayer();
		Enter();
		Player.Click(Boss + "Top_BossDataButtonMusou");
		// Musou against a level 1 boss loses at base strength but still spends all three stamina.
		Player.Click(Top + "PopUp_MusouKakunin/Popup_ButtonMusou");	// 3 stamina gone
		Player.Click("Layout_MusouResult/lose/Button_Back");
		Player.Wait(0.1f);
		Assert.False(Active(Top + "Scroll/Stamina/Top_StaminaStar1"));

		// 99 diamonds is one short of the refill price.
		Diamonds(99);
		Player.Click(Top + "Scroll/Stamina/Top_StaminaCharge");
		Player.Click(Top + "PopUp_StaminaBuy/PopUp_Get");
		Assert.True(Active("PopUp_Tarinai"));
		Assert.Equal("0", Stamina());

		// One more diamond makes 100.
		GentlemanStone.UpStone(1, () => {}, () => {}, "test");
		Player.Click("PopUp_Tarinai/PopUp_Peke");
		Player.Click(Top + "Scroll/Stamina/Top_StaminaCharge");
		Player.Click(Top + "PopUp_StaminaBuy/PopUp_Get");
		// The refill took all 100 diamonds.
		Assert.Equal(0, GentlemanStone.stoneCount);
		Assert.True(Active(Top + "Scroll/Stamina/Top_StaminaStar3"));
		Assert.Equal("3", Stamina());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RankingsListThePointsPageBackAndGiveLastWeeksPrizeOnce()
	{
		NewPlayer();
		int me = (int)(long)Json(Ask(Key, "01", "Tester"))["playerId"];
		int campaign = (int)(long)Status()["currentCampaignId"];
		// Rivals 1 to 3 score 100, 200 and 300 this week and 1000, 2000 and 3000 last week.
		for (int i = 1; i <= 3; i++)
		{
			int rival = Rival("Rival" + i);
			Ask("Rival" + i, "0B", rival, 100 * i, campaign);
			Ask("Rival" + i, "0B", rival, 1000 * i, campaign - 1);
		}
		// 250 places this device second this week, behind 300. 1500 places it third last week,
		// behind 3000 and 2000.
		Ask(Key, "0B", me, 250, campaign);
		Ask(Key, "0B", me, 1500, campaign - 1);
		Enter();
		Assert.True(Active(Top + "Scroll/Stamina/Top_GetRankingPrize"));	// last week's rank 3

		Player.Click(Top + "Scroll/Button/Top_ButtonRanking");
		Player.Wait(0.1f);
		const string List = "Layout_Ranking/Scroll/Ranking/List/";
		Assert.Equal("Rival3", Label(List + "list_1/Name"));
		Assert.Equal("300", Label(List + "list_1/Point"));
		Assert.Equal("2.", Label(List + "list_2/Rank"));
		Assert.Equal("Tester", Label(List + "list_2/Name"));
		Assert.Equal("2.", Label("Layout_Ranking/Scroll/Ranking/SelfRank/Rank"));
		Assert.False(Active("Layout_Ranking/Scroll/Data/Ranking_AfterRanking"));
		Assert.False(Active("Layout_Ranking/Scroll/Ranking/Ranking_ButtonGetPrize"));	// not for the running week

		// Switches the list to last week.
		Player.Click("Layout_Ranking/Scroll/Data/Ranking_BeforRanking");
		Player.Wait(0.1f);
		Assert.Equal("3.", Label("Layout_Ranking/Scroll/Ranking/SelfRank/Rank"));
		Assert.Equal("1500", Label("Layout_Ranking/Scroll/Ranking/SelfRank/Point"));
		Assert.True(Active("Layout_Ranking/Scroll/Data/Ranking_AfterRanking"));
		Player.Click("Layout_Ranking/Scroll/Ranking/Ranking_ButtonGetPrize");
		Assert.True(Active("Layout_RankingPrizeGet"));
		// The prize is recorded per campaign id, which is what stops a second claim.
		Assert.True(UserData.GetRaidBossStatusBool("rankingPrizeGet_" + (campaign - 1)));
		// Which bonus character is granted depends on last week's boss type.
		Assert.Equal(RaidBossSetting.GetBossTypeByCampaignId(campaign - 1) == "Dragon", UserData.RaidBossBonus["Lauren"]);
		Assert.Equal(RaidBossSetting.GetBossTypeByCampaignId(campaign - 1) == "Slime", UserData.RaidBossBonus["Avery"]);

		// Opens the ranking screen directly and checks that the claimed prize is not offered
		// again.
		Enter("RaidBossScene", "RaidBossRanking");
		Player.Click("Layout_Ranking/Scroll/Data/Ranking_BeforRanking");
		Assert.False(Active("Layout_Ranking/Scroll/Ranking/Ranking_ButtonGetPrize"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheRaidShopSellsSummonsItemsAndOniMusouForDiamondsAndRefusesWhenShort()
	{
		NewPlayer();
		Enter();
		Player.Click(Top + "Scroll/Button/Top_ButtonRaidBossShop");
		Diamonds(200);
		const string Shop = "Layout_Shop/Scroll/";
		Assert.Equal("100", Label(Shop + "Summon/Summon1/Price"));

		Player.Click(Shop + "Summon/Summon1/BuyButton");
		Assert.Equal("100ダイヤで購入", Label("Layout_Shop/PopUp_kakunin/Price"));
		Player.Click("Layout_Shop/PopUp_kakunin/PopUp_Get");
		Assert.Equal(1, UserData.GetRaidBossStatusInt("common1Level"));
		// A purchase raises common1Level to 1, and the next purchase costs 150.
		Assert.Equal("150", Label(Shop + "Summon/Summon1/Price"));
		Assert.Equal("10⇒20%", Label(Shop + "Summon/Summon1/Effective"));
		Player.Click(Shop + "Item/Item3/BuyButton");
		Player.Click("Layout_Shop/PopUp_kakunin/PopUp_Get");
		Player.Click(Shop + "OniMusou/BuyButton");
		Player.Click("Layout_Shop/PopUp_kakunin/PopUp_Get");
		Assert.Equal(1, UserData.GetRaidBossStatusInt("item3Level"));
		Assert.Equal(1, UserData.GetRaidBossStatusInt("oniMusouLevel"));
		Assert.Equal("3匹 ⇒ 3匹\n3回攻撃 ⇒ 12回攻撃", Label(Shop + "OniMusou/Effective"));
		// 200 - 100 leaves 100, and item 3 plus Oni Musou took 66 of it.
		Assert.Equal(34, GentlemanStone.stoneCount);

		// 150 is above the 34 left, so nothing changes.
		Player.Click(Shop + "Summon/Summon1/BuyButton");
		Player.Click("Layout_Shop/PopUp_kakunin/PopUp_Get");
		Assert.True(Active("PopUp_Tarinai"));
		Assert.Equal(1, UserData.GetRaidBossStatusInt("common1Level"));
		Assert.Equal(34, GentlemanStone.stoneCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void GachaDrawsRaiseTheAttackByTheLevelsBaseAndPointsBuyCharacters()
	{
		NewPlayer();
		UserData.AddRaidBossGachaPoint(20150);
		Enter();
		Player.Click(Top + "Scroll/Button/Top_ButtonGacha");
		const string Gacha = "Layout_Gacha/Scroll/";
		// 20150 points at 100 a draw allow 201 draws.
		Assert.Equal("201回連続", Label(Gacha + "Gacha_Banner10/count"));
		Assert.Equal("あと8回ガチャを引くとLVアップ！", Label(Gacha + "Info"));

		Player.Click(Gacha + "Gacha_Button1");
		Assert.True(Active("Layout_GachaResult"));
		Assert.Equal("通常キャラ全員 2%UP", Label("Layout_GachaResult/Scroll/List/list_1/Data"));
		Assert.Equal(2, UserData.GetBoosterEffective(0));
		// One draw costs 100 points.
		Assert.Equal(20050, UserData.GetRaidBossStatusInt("gachaPoint"));

		Player.Click("Layout_GachaResult/Button/PopUp_ButtonOK");
		Player.Click(Top + "Scroll/Button/Top_ButtonGacha");
		Player.Click(Gacha + "Characters/List1/Gacha_ListButtonGet");
		Assert.Equal("ダークアリスまなみ", Label("Layout_Gacha/PopUp_Kakunin/Text1"));
		Player.Click("Layout_Gacha/PopUp_Kakunin/Gacha_Popup_ButtonGet");
		Assert.True(UserData.RaidBossBonus["DarkManami"]);
		// The character cost 20000 points, leaving 50, which is too few for a draw.
		Assert.Equal(50, UserData.GetRaidBossStatusInt("gachaPoint"));
		Assert.True(Active(Gacha + "Characters/List1/Gacha_ListButtonGot"));
		Player.Click(Gacha + "Gacha_Button1");
		Assert.True(Active("Layout_Gacha/PopUp_Tarinai"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void InfoPagesShowTheHistoryHowToPrizeTableAndErrorReport()
	{
		NewPlayer();
		Enter();
		Player.Click(Boss + "Top_BossDataButtonHistory");
		Assert.Equal("Tester", Label("Layout_History/Scroll/BossData/OwnerName"));
		Assert.Equal("LV1出現中", Label("Layout_History/Scroll/BossData/BossLevel"));
		Player.Click("Layout_History/Scroll/Header/History_HeaderBackToTop");

		Player.Click(Top + "Scroll/Header/Top_HeaderButtonHelp");
		Assert.True(Active("Layout_HowTo"));
		// This tab leaves the raid for PVPScene, so the raid is entered again afterwards.
		Player.Click("Layout_HowTo/Scroll/Tab/HowTo_TabPVP");
		Assert.Equal("PVPScene", Application.loadedLevelName);
		Enter();

		Player.Click(Top + "Scroll/Header/Top_HeaderButtonRanking");
		Assert.StartsWith("出現期間：", Label("Layout_Prize/Scroll/CampainTime"));
		Assert.Equal("BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(RaidBossSetting.currentCampaignId), Player.Resolve("Layout_Prize/Scroll/BossIcon").GetComponent<UISprite>().spriteName);
		Player.Click("Layout_Prize/Scroll/Header/History_HeaderBackToTop");

		// Printed captures what the click writes out; the report link carries this device's UUID.
		Assert.Contains("error_report/index.html?uuid=" + Globals.UUID, Game.Printed(() => Player.Click(Top + "Scroll/errorReport")));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TopSceneShowsTheRaidBadgesAndLastWeeksRankingPrizeOnceTheServerAnswers()
	{
		NewPlayer();
		int me = (int)(long)Json(Ask(Key, "01", "Tester"))["playerId"];
		int campaign = (int)(long)Status()["currentCampaignId"];
		int rival = Rival("Rival");
		Ask("Rival", "04", rival, RivalBossId("Rival"), "[]");	// asks this player for help
		// As the only scorer last week, this device ranks first.
		Ask(Key, "0B", me, 300, campaign - 1);

		Enter("TopScene");
		const string Bar = "Sub_BottomButtons/BottomButton/";
		Assert.True(Active(Bar + "Bottom_RaidBossIs"));
		Assert.True(Active(Bar + "Bottom_RaidBossRequest"));
		Assert.Equal("currentCampaignId " + campaign, Label("Layout_Top/debug/Debug_campaign"));
		Assert.True(Active("Layout_Top/RankingPrize"));
		Assert.Equal("あなたの順位1位", Label("Layout_Top/RankingPrize/Text"));

		// The prize button sends the player to the raid scene, where the prize is taken.
		Player.Click("Layout_Top/RankingPrize/PopUp_RankingPrizeButton");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.True(Active("Layout_RankingPrizeGet"));
		Assert.True(UserData.GetRaidBossStatusBool("rankingPrizeGet_" + (campaign - 1)));

		// seen on the raid top, the badges go; the prize is not offered again
		Enter();
		Restart();
		Enter("TopScene");
		Assert.Equal("currentCampaignId " + campaign, Label("Layout_Top/debug/Debug_campaign"));
		Assert.False(Active(Bar + "Bottom_RaidBossIs"));
		Assert.False(Active(Bar + "Bottom_RaidBossRequest"));
		Assert.False(Active("Layout_Top/RankingPrize"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void PaidCharacterPrizesAreGrantedOnEnteringTopSceneAndReportedReceived()
	{
		NewPlayer();
		int me = (int)(long)Json(Ask(Key, "01", "Tester"))["playerId"];
		GameServer.Server.AddPayCharaPrize(me, "7", "100");
		// Prize 7 grants a bonus; prize 8 grants nothing.
		GameServer.Server.AddPayCharaPrize(me, "8", "104");	// a type the client knows but grants nothing for

		Enter("TopScene");
		Assert.True(UserData.RaidBossBonus["BathKyoka"]);
		List<object> rows = (List<object>)Json(Ask(Key, "10", me))["rows"];
		// Only prize 8 is still listed, so 7 was reported received and 8 was not.
		Assert.Equal("8", ((Dictionary<string, object>)Assert.Single(rows))["id"]);
		Assert.Equal("false", Ask(Key, "11", me, "7"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheRaidIsReachedFromTheTopScenesBarAndTheShopsTabs()
	{
		NewPlayer();
		UserData.SetLookedTutorial(3);
		Enter("TopScene");
		Player.Click("Sub_BottomButtons/BottomButton/Bottom_Button3");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.Equal("LV1出現中", Label(Boss + "BossLevel"));

		Enter("ShopScene");
		Player.Click("Layout_Shop/Scroll/Shop_TabRaidBossShop");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Shop/Scroll/Summon"));
		Player.Click("Layout_Shop/Scroll/Header/History_HeaderBackToTop");
		Assert.Equal("LV1出現中", Label(Boss + "BossLevel"));
		Assert.Empty(Player.errors);
	}

	// ---- the rules ----

	[Fact]
	public void DamageIsTheSummonsShareOfTheHpThenTheBombsShareOfTheRestThenThePartysStrikes()
	{
		NewPlayer();
		// Five purchases of each summon; together they take 80 % of the hit points in the dragon
		// case.
		for (int i = 0; i < 5; i++)
		{
			UserData.BuyRaidBossSummon(1);
			UserData.BuyRaidBossSummon(2);
		}
		UserData.BuyRaidBossItem(1);
		UserData.BuyRaidBossItem(1);
		for (int i = 0; i < 3; i++)
		{
			UserData.BuyRaidBossItem(2);
		}
		UserData.BuyRaidBossItem(3);
		UserData.BuyRaidBossItem(4);
		// A fresh effect setting so that girlsDamage reflects only the next GetDamage call.
		RaidBossBattleScene.RaidBossBattleScript.effectSetting = new RaidBossBattleScene.RaidBossBattleScript.EffectSetting();
		BigInteger hp = new BigInteger("1000000");

		RaidBossSetting.currentCampaignId = 2;	// even: dragon. Both summons: 70+10 % of the HP; item 2: 20 % of the rest;
		// item 1 at level 2: PPS x 1000 x 3; item 3 at level 1: PPS x 100; item 4 bought: PPS x 100
		Assert.Equal(hp * 80 / 100 + hp * 20 / 100 * 20 / 100 + Pps * 3000 + Pps * 100 + Pps * 100, RaidBossSetting.GetDamage(hp));
		Assert.Equal(Pps * 3000, RaidBossBattleScene.RaidBossBattleScript.effectSetting.girlsDamage);

		RaidBossSetting.currentCampaignId = 3;	// odd: slime. Item 4 at level 1 multiplies the party by 2; items 1-3 bought: PPS x 100 each
		// 800,000 + Pps * 2000 + Pps * 300; item 2 adds no share of the rest in this case.
		Assert.Equal(hp * 80 / 100 + Pps * 2000 + Pps * 300, RaidBossSetting.GetDamage(hp));
	}

	[Fact]
	public void StaminaHealsOneEveryHalfHourAndTheTopCountsDownToTheNext()
	{
		NewPlayer();
		Enter();
		Player.Click(Boss + "Top_BossDataButtonMusou");
		// Stamina goes from 3 to 0.
		Player.Click(Top + "PopUp_MusouKakunin/Popup_ButtonMusou");
		Func<long> clock = GameServer.Server.clock;
		long now = clock();
		try
		{
			// Half an hour heals exactly one stamina.
			GameServer.Server.clock = () => now + 1800;
			Enter();
			Assert.True(Active(Top + "Scroll/Stamina/Top_StaminaStar1"));
			Assert.False(Active(Top + "Scroll/Stamina/Top_StaminaStar2"));
			// The next heal is 30 minutes away.
			Assert.Equal("30:0", Label(Top + "Scroll/Stamina/Time"));
		}
		finally
		{
			GameServer.Server.clock = clock;
		}
	}

	[Fact]
	public void CampaignsAreWeeksFromMonday5January2015AndAlternateSlimeAndDragon()
	{
		NewPlayer();
		Func<long> clock = GameServer.Server.clock;
		try
		{
			GameServer.Server.clock = () => FirstCampaignStart;
			Enter();
			// The campaign's first second is campaign 1, slime.
			Assert.Equal(1, RaidBossSetting.currentCampaignId);
			Assert.Equal("出現期間：1月5日～1月12日4:00まで", Label(Top + "Scroll/Header/Time"));
			Assert.Equal("BossIconSlime", Player.Resolve(Boss + "BossIcon").GetComponent<UISprite>().spriteName);
			// Exactly one week later is campaign 2, dragon.
			GameServer.Server.clock = () => FirstCampaignStart + 7 * 86400;
			Enter();
			Assert.Equal(2, RaidBossSetting.currentCampaignId);
			Assert.Equal("BossIconDragon", Player.Resolve(Boss + "BossIcon").GetComponent<UISprite>().spriteName);
		}
		finally
		{
			GameServer.Server.clock = clock;
		}
	}

	[Fact]
	public void AFakeRequestIsFoughtLocallyUsingStaminaFromTheSecondStrikeAndPaysHalfToTheRanking()
	{
		NewPlayer();
		Enter();
		RaidBoss.RaidBossInformationBase fake = new RaidBoss.RaidBossInformationBase();
		// A negative id marks this as a locally held request.
		fake.id = -5;
		fake.campaignId = RaidBossSetting.currentCampaignId;
		fake.ownerUUID = "A_1";
		fake.bossLevel = 2;
		fake.finishTime = Utils.GetUnixTime_JP() + 3600;
		fake.ownerTotalDamage = new BigInteger("1000000");
		// Ten helpers, with this device first at index 0, so its strikes are recorded in
		// helper[0].
		fake.helper = new RaidBoss.HelperBase[10];
		for (int i = 0; i < 10; i++)
		{
			fake.helper[i] = new RaidBoss.HelperBase();
			fake.helper[i].UUID = i == 0 ? Globals.UUID : "A_" + (i + 1);
			fake.helper[i].totalDamage = new BigInteger("0");
		}
		UserData.SaveNewAirRequest(fake);
		Enter();
		const string Row = "Layout_Top/Scroll/RequestList/List/list_0/";
		Assert.Equal("アマテラス", Label(Row + "OwnerName"));
		// Level 2 has 4,000,000 hit points; the owner's 1,000,000 leaves 3,000,000.
		Assert.Equal("300万", Label(Row + "BossHp"));

		for (int strike = 1; strike <= 2; strike++)
		{
			Player.Click(Row + "Top_HelpListButtonAttack");
			Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
			Player.Wait(11);
			Player.Click("Layout_RaidBossBattle/Lose/Button_Back");
			Player.Wait(0.1f);
			// The first strike is free; the second costs one stamina.
			Assert.Equal(strike == 1 ? "3" : "2", Stamina());
		}
		Assert.Equal(Counter.BigIntNumberFormat(new BigInteger("3000000") - Pps * 2000, 1), Label(Row + "BossHp"));

		Boost(4499900);
		Player.Click(Row + "Top_HelpListButtonAttack");
		Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		Player.Wait(11);
		Player.Click("Layout_RaidBossBattle/Win/dummy");
		Assert.True(Active("Layout_PrizeGet"));
		// Integer half of 201 gives 100.
		Assert.Equal(100, UserData.GetRaidBossStatusInt("gachaPoint"));	// half of level 2's 201
		Assert.Empty(UserData.GetRequestAirFriend());
		// Operation 05 shows the same 100 reported to the ranking.
		Assert.Equal("100", Json(Ask(Key, "05", RaidBossSetting.playerId))["point"]);

		// A strike that takes the last 50M pays even though the player's earlier strikes did more.
		fake.id = -6;
		fake.bossLevel = 11;
		fake.ownerTotalDamage = new BigInteger("0");
		// Level 11 has 1,000M; the 950M already recorded leaves 50M for this strike.
		fake.helper[0].totalDamage = new BigInteger("950000000");
		UserData.SaveNewAirRequest(fake);
		Enter();
		Assert.Equal("5000万", Label(Row + "BossHp"));
		Player.Click(Row + "Top_HelpListButtonAttack");
		Player.Click(Top + "PopUp_AttackKakunin/Popup_ButtonAttack");
		Player.Wait(11);
		Player.Click("Layout_RaidBossBattle/Win/dummy");
		Assert.True(Active("Layout_PrizeGet"));
		// The killed request is removed from the local list.
		Assert.Empty(UserData.GetRequestAirFriend());
	}

	[Fact]
	public void GachaLevelsRiseWithTheDrawsMadeAndSetEachDrawsBase()
	{
		NewPlayer();
		Assert.Equal(1, RaidBossGachaSetting.GachaLevel());
		UserData.AddRaidBossGachaUseCount(0, 7);
		Assert.Equal(1, RaidBossGachaSetting.GachaLevel());
		// After 7 draws at level 1, one more raises the level.
		Assert.Equal(1, RaidBossGachaSetting.GetNextGachaLevelCount());
		UserData.AddRaidBossGachaUseCount(0, 1);
		Assert.Equal(2, RaidBossGachaSetting.GachaLevel());
		// At level 2, 10 more draws lead to the next level.
		Assert.Equal(10, RaidBossGachaSetting.GetNextGachaLevelCount());
		UserData.AddRaidBossGachaPoint(300);
		RaidBossScene.RaidBossGachaScript.LotGacha(3);
		// Three draws at 100 points spend all 300.
		Assert.Equal(0, UserData.GetRaidBossStatusInt("gachaPoint"));
		Assert.Equal(new BigInteger(3 * 5), UserData.GetBoosterEffective(0));	// level 2's base is 5, three small draws
	}

	[Fact]
	public void NgWordsAreMaskedWhereNamesAreShownNotRefused()
	{
		Assert.Equal("***太郎", RaidBossSetting.CheckNGWord("バカ太郎"));
		Assert.Equal("******", RaidBossSetting.CheckNGWord("死ね殺す"));
		NewPlayer("すかぽん");
		Enter();
		// The name is saved unmasked; only the shown label is masked.
		Assert.Equal("すかぽん", UserData.getUserName());
		Assert.Equal("***", Label(Boss + "OwnerName"));
		// The server also receives the unmasked name.
		Assert.Equal("すかぽん", OwnBoss()["detectorPlayerName"]);
	}

	[Fact]
	public void AServerThatFailsThreeTimesRunningOpensTheErrorPopupWhoseButtonsLeaveOrRetry()
	{
		NewPlayer();
		Enter();
		// After the reset the server no longer answers this device's requests with data.
		GameServer.Server.Reset();	// the server no longer knows this device
		DateTime start = DateTime.UtcNow;
		Enter();
		// Three failed tries with two half-second waits between them take at least 0.9 seconds.
		Assert.True((DateTime.UtcNow - start).TotalSeconds >= 0.9);	// two waits of half a second
		Assert.True(Active("PopUp_ServerError"));
		Assert.False(Active(Boss + "BossHp"));
		// OK leaves the raid for TopScene.
		Player.Click("PopUp_ServerError/PopUp_ButtonOK");
		Assert.Equal("TopScene", Application.loadedLevelName);
	}

}
