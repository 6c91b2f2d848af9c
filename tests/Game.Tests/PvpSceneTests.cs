/*
 * Plays PVPScene against Server, whose clock the fixture shifts, and reads the server's JSON state
 * back to check what each client action reported. The constructor moves the clock into the middle
 * of a two-week period and resets the server. Later adds seconds to the same shift, which the
 * clock reads on every call, so server time moves without waiting. Several devices can share one
 * server within a test: NewDevice wipes the local save and saves a nickname, and Launch loads the
 * scene so the client logs in. EnterMatching, Fight and BackToMatching chain the clicks of a
 * match, and Dispose puts back the real clock and a reset server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GameServer;
using ScottGarland;
using UnityEngine;
using Xunit;
using static com.dornetro.unityLibraries.LS;
using static Game;

/// <summary>
/// PVPScene from the start: each job through the player's clicks against the game-server stand-in,
/// then the rules they rest on. The PVP facade's own rules (rewards, stamina price, prize tiers) are in
/// NavigationAndPvpTests.
/// </summary>
public class PvpSceneTests : IDisposable
{
	/// <summary>
	/// Two weeks in seconds: 14 × 86400 = 1209600.
	/// </summary>
	const long Period = 14 * 86400;
	const string Top = "Layout_Top/RightColumn/";
	const string Matching = "Layout_Matching/";
	const string Front = "Layout_Battle/Front/";
	const string Shop = "Layout_Shop/Scroll/";

	/// <summary>
	/// The clock in place before the test, kept so Dispose can put it back.
	/// </summary>
	readonly Func<long> realClock = Server.clock;
	/// <summary>
	/// Seconds added to the real clock on every server clock read; set here and moved by Later.
	/// </summary>
	long shift;

	/// <summary>
	/// A new server. Its clock runs ahead of the device's, into the middle of a two-week period: the arena
	/// never closes for the last hour of a period during a test, and the stamina time the client works out
	/// from the server's seconds and its own is never negative (it is capped to a full period).
	/// </summary>
	public PvpSceneTests()
	{
		// The offset into the current period, counted from the constant. The outer "+ Period) %
		// Period" keeps it in 0..Period−1 even if the difference is negative, because C#'s % keeps
		// the sign of the dividend.
		long phase = ((realClock() - 1420401600) % Period + Period) % Period;
		// Lands the server half a period past a boundary. For example, phase 300000 gives shift =
		// 1209600 − 300000 + 604800 = 1514400, and 300000 + 1514400 = 1814400 = one period plus
		// 604800.
		shift = Period - phase + Period / 2;
		// The lambda reads shift on each call, so Later takes effect at once, without replacing
		// the clock.
		Server.clock = () => realClock() + shift;
		Server.Reset();
		// rankingIndex is static; starting at 0 puts the ranking screen on the current campaign.
		PVPScene.PVPRanking.rankingIndex = 0;
	}

	/// <summary>Leaves a new server on the real clock, and the next load on its first screen.</summary>
	public void Dispose()
	{
		Server.clock = realClock;
		Server.Reset();
		// An empty target makes the next test's first load open the scene's first screen.
		SceneControl.targetSceneryName = string.Empty;
	}

	/// <summary>Time passes on the server.</summary>
	void Later(long seconds)
	{
		shift += seconds;
	}

	/// <summary>
	/// A new device whose player has the nickname. strong: girl 2 at level 100 and the helper 九条かえで in
	/// slot 9, as if played and bought before.
	/// </summary>
	static void NewDevice(string name, bool strong = false)
	{
		// The local save is wiped, but the server keeps players registered by earlier devices in
		// the same test.
		Game.FreshSave();
		UserData.saveUserName(name);
		if (strong)
		{
			// Girl 2 at level 100 plus helper 2001 in slot 9; the reload makes the party and its
			// attack pick up the new levels.
			UserData.SetGirlLevelAt(2, 100);
			UserData.SetHeplCharacterLevel(2001, 1);
			UserData.SetPartyMember(9, 2001);
			BattleMemberController.ReloadAllGirlData();
		}
	}

	/// <summary>The app starts in the arena: its top.</summary>
	static void Launch()
	{
		SceneControl.targetSceneryName = string.Empty;
		Player.Load("PVPScene");
	}

	/// <summary>The arena's top (closing the first visit's tutorial), then the matching screen.</summary>
	static void EnterMatching()
	{
		Launch();
		// The tutorial appears on a save's first arena visit, as the opening test asserts, so it
		// is closed only when shown.
		if (Active("Layout_Top/PopUp_Tutorial1"))
		{
			Player.Click("Layout_Top/PopUp_Tutorial1/PopUp_Peke");
		}
		Assert.True(Player.Click(Top + "Top_ButtonInto"));
	}

	/// <summary>Matches with the button, confirms and lets the battle run by itself; true on a win.</summary>
	static bool Fight(string matchButton)
	{
		Assert.True(Player.Click(matchButton));
		// Rematch buttons sit under the battle's front layer and open the confirmation there;
		// matching-screen buttons use the matching layout's confirmation.
		string popup = matchButton.StartsWith(Front) ? Front + "PopUp_AttackKakunin/" : Matching + "PopUp_AttackKakunin/";
		Assert.True(Player.Click(popup + "Popup_ButtonTry"));
		// 35 seconds of simulated time is enough for the battle to end by itself; either the win
		// or the lose screen must then be active.
		Player.Wait(35);
		Assert.True(Active(Front + "Win") || Active(Front + "Lose"));
		return Active(Front + "Win");
	}

	/// <summary>From the result back to the matching screen.</summary>
	static void BackToMatching()
	{
		// A win shows two overlays, the result and then the prize, and each takes a click; a loss
		// has a single back button.
		if (Active(Front + "Win"))
		{
			Player.Click(Front + "Win/alpha_gray");
			Player.Click(Front + "Prize/alpha_gray");
		}
		else
		{
			Player.Click(Front + "Lose/BattleResult_ButtonBack");
		}
		Assert.True(Active("Layout_Matching"));
	}

	/// <summary>This device's player as the server stand-in holds it.</summary>
	static JsonElement Me()
	{
		// The JsonDocument is disposed when the using block ends, so the matching player element
		// is cloned to outlive it. The player is found by key UUID_appId.
		using (JsonDocument state = JsonDocument.Parse(Server.PvpState()))
		{
			return state.RootElement.GetProperty("players").EnumerateArray()
				.First(p => p.GetProperty("key").GetString() == Globals.UUID + "_" + Globals.dornetroAppId).Clone();
		}
	}

	/// <summary>The party the server holds for this player, read as an opponent's client reads it.</summary>
	static PVPSetting.RealHelpCharacterData[] ServerParty()
	{
		// The server stores the party as one encoded string; it is decoded with the same method an
		// opponent's client uses.
		return PVPSetting.StringToPlayerParty(Me().GetProperty("party").GetString());
	}

	static long Points(JsonElement player, int campaign)
	{
		JsonElement point;
		// pvpPoint is an object keyed by campaign id as a string; a campaign with no entry counts
		// as 0 points.
		return player.GetProperty("pvpPoint").TryGetProperty("" + campaign, out point) ? point.GetInt64() : 0;
	}

	/// <summary>A strong player wins an auto match in campaign 6; then the server moves on to campaign 7.</summary>
	void FirstInTheLastCampaign()
	{
		NewDevice("Alice", true);
		EnterMatching();
		Assert.True(Fight(Matching + "Scroll/Auto/Matching_ButtonAuto"));
		BackToMatching();
		// One full period later the server is in campaign 7, and the new launch shows the client
		// the end of campaign 6 and its rank there.
		Later(Period);
		Launch();
	}

	// ---- the jobs ----

	[Fact]
	public void OpeningLogsInAndShowsStaminaBattlePointsAndThePeriodTheServerGives()
	{
		NewDevice("Alice");
		Launch();
		Assert.Empty(Player.errors);

		// The launch has registered the player: the server holds its name and id, and attack "20"
		// for a new save's party.
		JsonElement me = Me();
		Assert.Equal("Alice", me.GetProperty("name").GetString());
		Assert.Equal(PVPSetting.playerId, me.GetProperty("id").GetInt32());
		Assert.Equal("20", me.GetProperty("attack").GetString());
		// Campaign 6 is the server's campaign at the middle of the shifted period.
		Assert.Equal(6, PVPSetting.currentCampaignId);
		// Adding the server's seconds to 09:00 UTC of the epoch day gives wall-clock time nine
		// hours ahead of UTC. The label is built from that time as start and end dates fourteen
		// days apart.
		DateTime start = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc).AddSeconds(PVPSetting.currentCampaignStartSec);
		DateTime end = start.AddDays(14);
		Assert.Equal(start.Month + "/" + start.Day + "～" + end.Month + "/" + end.Day + "\n5:00まで", Label("Layout_Top/LeftColumn/TimeText"));
		Assert.Equal("DevilCharlotte_Stand", Sprite("Layout_Top/LeftColumn/Character"));
		Assert.Equal("Alice", Label(Top + "Name"));
		Assert.Equal("[ff0000]0 [000000]Pt", Label(Top + "BattlePoint"));
		Assert.Equal("戦績: 0勝0敗", Label(Top + "History"));
		// A new save has all three stamina swords.
		Assert.True(Active(Top + "StaminaSword_3"));
		Assert.True(Active(Top + "Top_ButtonInto"));
		Assert.True(Active("Layout_Top/PopUp_Tutorial1"));
		Assert.False(Active("Layout_Top/BlackOut"));
		Assert.False(Active("PopUp_ServerError"));
		Assert.False(Active("PopUp_NeedUpdate"));
	}

	[Fact]
	public void TheDailyLoginBonusPaysGoldForTheRankOnceADay()
	{
		NewDevice("Alice", true);
		EnterMatching();
		Assert.True(Fight(Matching + "Scroll/Auto/Matching_ButtonAuto"));
		BackToMatching();
		Player.Click(Matching + "Scroll/Header/Matching_HeaderButtonTop");
		Assert.True(Active("Layout_Top/PopUp_Tutorial2"));	// 100 Pt: the shop tutorial comes first

		BigInteger gold = Counter.GetTotalPoint();
		// The next launch after the win gives the daily bonus: rank 1 pays 11000 seconds of the
		// party's gold per second, and today's date is recorded.
		Launch();
		Assert.True(Active("Layout_Top/PopUp_LoginBonus"));
		Assert.Equal("11000秒分のゴールド", Label("Layout_Top/PopUp_LoginBonus/GetSecond"));	// rank 1
		Assert.Equal(gold + BattleMemberController.GetTotalPPS() * 11000, Counter.GetTotalPoint());
		// The day key is the date in the same nine-hours-ahead time, formatted as yyyyMMdd.
		string today = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc).AddSeconds(PVPSetting.serverUnixTime).ToString("yyyyMMdd");
		Assert.True(UserData.IsLoginBonusGot(today));

		Player.Click("Layout_Top/PopUp_LoginBonus/Popup_ButtonClose");
		// A second launch on the same server day finds the key and shows no bonus.
		Launch();
		Assert.False(Active("Layout_Top/PopUp_LoginBonus"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AutoMatchFindsAPlayerAnotherDeviceRegisteredAndTheBattleRunsByItself()
	{
		// The first device only launches, which registers a weak player for the second device's
		// auto match to find.
		NewDevice("Bob");
		Launch();
		NewDevice("Alice", true);
		EnterMatching();

		Player.Click(Matching + "Scroll/Auto/Matching_ButtonAuto");
		// The confirmation names the opponent the server picked and the 100 battle points a win
		// pays.
		Assert.Equal("Bob", Label(Matching + "PopUp_AttackKakunin/Text2"));
		Assert.Equal("勝利バトルPt 100", Label(Matching + "PopUp_AttackKakunin/Text1"));
		Player.Click(Matching + "PopUp_AttackKakunin/Popup_ButtonTry");
		Assert.Equal("Alice", Label("Layout_Battle/Names/PlayerName"));
		Assert.Equal("Bob", Label("Layout_Battle/Names/EnemyName"));
		Assert.True(Active("Layout_Battle/SSChara/RightChara1"));	// Bob's one girl
		Assert.False(Active("Layout_Battle/SSChara/RightChara2"));
		Assert.True(Active("Layout_Battle/SSChara/LeftChara9"));	// Alice's helper
		// Confirming spends a stamina on the server, 3 → 2, before the battle is fought.
		Assert.Equal(2, Me().GetProperty("stamina").GetInt32());

		Player.Wait(35);
		Assert.True(Active(Front + "Win"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AChosenRoomIsFoughtAndWithNoStaminaThePopupComesInstead()
	{
		NewDevice("Alice");
		EnterMatching();
		// room 1 is recommended for this attack: its air user, adjusted most times under an air friend's name
		List<string> names = new List<string>();
		// Four tries, because the opponent's name can be the room's air user or a friend's name.
		// The second assertion below needs at least one friend name among the four.
		for (int i = 0; i < 4; i++)
		{
			Player.Click(Matching + "Scroll/Select/Button1");
			names.Add(Label(Matching + "PopUp_AttackKakunin/Text2"));
			Player.Click(Matching + "PopUp_AttackKakunin/Popup_ButtonCancel2");
		}
		Assert.All(names, name => Assert.True(name == PVPSetting.GetAirUserName(1) || RaidBossSetting.airFriends.ContainsValue(name), name));
		Assert.Contains(names, name => RaidBossSetting.airFriends.ContainsValue(name));

		// Three losses in room 10 spend all three stamina, and each one records room 10 as the
		// last room.
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Fight(Matching + "Scroll/Select/Button10"));	// far too strong
			Assert.Equal(10, PVPSetting.roomId);
			BackToMatching();
		}
		Assert.Equal(10, UserData.GetBeforRoomId());
		// The last-room button shows room 10's 2000 points.
		Assert.Equal("[ff0000]2000", Label(Matching + "Scroll/Select/Befor/Label"));
		Assert.False(Active(Matching + "Scroll/Info/Sword_1"));
		Assert.Equal(0, Me().GetProperty("stamina").GetInt32());

		// With no stamina, the last-room button opens the no-stamina popup instead of the
		// confirmation.
		Player.Click(Matching + "Scroll/Select/Befor");
		Assert.True(Active(Matching + "PopUp_StaminaTarinai"));
		Assert.False(Active(Matching + "PopUp_AttackKakunin"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AWinPaysBattlePointsAndGoldAndBothResultsAreReportedToTheServer()
	{
		NewDevice("Alice", true);
		EnterMatching();
		BigInteger gold = Counter.GetTotalPoint();
		// An auto win pays 100 points and 360 seconds of the party's gold per second, and adds 1
		// to the auto-match count.
		Assert.True(Fight(Matching + "Scroll/Auto/Matching_ButtonAuto"));
		Player.Click(Front + "Win/alpha_gray");
		Assert.Equal("獲得バトルPt：100 Pt", Label(Front + "Prize/BP"));
		Assert.Equal("[000000]獲得ゴールド " + Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * 360) + " G", Label(Front + "Prize/Gold"));
		Assert.Equal(gold + BattleMemberController.GetTotalPPS() * 360, Counter.GetTotalPoint());
		Assert.Equal(new BigInteger(100), UserData.GetBattlePoint());
		Assert.Equal(1, UserData.GetWinCount());
		Assert.Equal(1, UserData.GetAutoMachingCount());
		JsonElement me = Me();
		Assert.Equal(100, me.GetProperty("battlePoint").GetInt64());
		Assert.Equal(100, Points(me, 6));
		// The server has the win: 100 battle points both overall and for campaign 6, and best rank
		// 1.
		Assert.Equal(1, me.GetProperty("maxRank").GetInt32());

		Player.Click(Front + "Prize/alpha_gray");
		Assert.Equal("[ff0000]100 [000000]Pt", Label(Matching + "Scroll/Info/BattlePoint"));
		// The loss is reported too: the server's points stay 100, and stamina goes 2 → 1.
		Assert.False(Fight(Matching + "Scroll/Select/Button10"));
		Player.Click(Front + "Lose/BattleResult_ButtonBack");
		Assert.True(Active("Layout_Matching"));
		Assert.Equal(1, UserData.GetLoseCount());
		me = Me();
		Assert.Equal(100, me.GetProperty("battlePoint").GetInt64());
		Assert.Equal(1, me.GetProperty("stamina").GetInt32());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheRematchButtonsMatchTheNeighbouringRoomsAgain()
	{
		NewDevice("Alice");
		EnterMatching();
		// After a loss in room 2 the rematch buttons offer rooms 1, 2 and 3 at 100, 200 and 300
		// points. There is no auto button after a chosen room.
		Assert.False(Fight(Matching + "Scroll/Select/Button2"));
		Assert.Equal("[ff0000]100", Label(Front + "AgainButtons/AgainLeft/Label"));
		Assert.Equal("[ff0000]200", Label(Front + "AgainButtons/AgainCenter/Label"));
		Assert.Equal("[ff0000]300", Label(Front + "AgainButtons/AgainRight/Label"));
		Assert.False(Active(Front + "AgainButtons/AgainAuto"));

		// The left rematch re-fights room 1, and room 1 then becomes the last room. Room 1 has no
		// room to its left, so the left button is hidden.
		Player.Click(Front + "AgainButtons/AgainLeft");
		Assert.Equal("勝利バトルPt 100", Label(Front + "PopUp_AttackKakunin/Text1"));
		Player.Click(Front + "PopUp_AttackKakunin/Popup_ButtonTry");
		Assert.Equal(1, PVPSetting.roomId);
		Assert.Equal(1, UserData.GetBeforRoomId());
		Assert.False(Active(Front + "AgainButtons/AgainLeft"));	// room 1 has none to its left
		Assert.Equal(1, Me().GetProperty("stamina").GetInt32());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void APremiumBattleWonAgainstTheLastBossCapturesItAndTellsTheServer()
	{
		FirstInTheLastCampaign();
		// The last campaign's prize is claimed first; until then the top shows the prize button
		// instead of the premium battle and entry.
		Player.Click(Top + "Top_ButtonPrizeGet");
		Player.Click("Layout_Top/PopUp_RankingBonus/Popup_ButtonClose2");
		Assert.True(Active(Top + "Top_ButtonPremiumBattle"));

		Player.Click(Top + "Top_ButtonPremiumBattle");
		Assert.Equal("【悪魔】シャルロット", Label("Layout_Top/PopUp_PremiumKakunin/Name"));
		Player.Click("Layout_Top/PopUp_PremiumKakunin/Popup_ButtonTry");
		Assert.Equal("【悪魔】シャルロット", Label("Layout_Battle/Names/EnemyName"));
		// The premium result for campaign 6 is 2 once the battle has started, and 1 after the win
		// below.
		Assert.Equal(2, UserData.GetPremiumBattleResult(6));
		// No party of the game outlasts the boss (HP 10^100, attack 10^99): here it comes in worn down.
		PVPCharacter boss = Player.Resolve("Layout_Battle/SSChara/RightChara1").GetComponent<PVPCharacter>();
		// The boss keeps HP 1, and both its attack fields are zeroed, so the party wins within the
		// wait.
		boss.hp = new BigInteger(1);
		boss.charaData.attack = new BigInteger(0);
		boss.attack = new BigInteger(0);
		Player.Wait(35);

		Assert.True(Active(Front + "Win"));
		Player.Click(Front + "Win/alpha_gray");
		Assert.Equal("[ff85f2]【悪魔】シャルロット [fff000]GET!", Label(Front + "CharaGet/Name"));
		// A premium win shows the character-get overlay and no rematch buttons.
		Assert.False(Active(Front + "AgainButtons"));
		Assert.Equal(1, UserData.GetHeplCharacterLevel(3001));
		Assert.Equal(1, UserData.GetPremiumBattleResult(6));
		Assert.Equal(new BigInteger(100), UserData.GetBattlePoint());	// the campaign-6 win's only
		Assert.Equal(0, UserData.GetWinCount() + UserData.GetLoseCount());	// campaign 7's record
		// The server's premium list now begins with campaign 6.
		Assert.Equal(6, Me().GetProperty("premium")[0].GetInt32());
		Player.Click(Front + "CharaGet/Popup_ButtonClose2");
		Assert.True(Active(Top + "Top_ButtonInto"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheRankingPrizeOfTheLastCampaignIsClaimedOnce()
	{
		FirstInTheLastCampaign();
		Assert.Equal(7, PVPSetting.currentCampaignId);
		// The only win in campaign 6 left the player first there.
		Assert.Equal(1, PVPSetting.selfBeforRank);
		Assert.True(Active(Top + "Top_ButtonPrizeGet"));
		Assert.False(Active(Top + "Top_ButtonInto"));

		Player.Click(Top + "Top_ButtonPrizeGet");
		Assert.True(Active("Layout_Top/PopUp_RankingBonus"));
		Assert.Equal("[ff85f2]魔法少女サラ [fff000]GET!", Label("Layout_Top/PopUp_RankingBonus/Name"));
		// Rank 1 gives helper 4001, and campaign 6 is recorded as claimed.
		Assert.Equal(1, UserData.GetHeplCharacterLevel(4001));
		Assert.Equal(1, UserData.GetRankingBonusGot(6));

		Player.Click("Layout_Top/PopUp_RankingBonus/Popup_ButtonClose2");
		// After claiming, the prize button is gone, so it cannot be claimed twice.
		Assert.False(Active(Top + "Top_ButtonPrizeGet"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void NoStaminaIsRefilledWithAHundredDiamondsFromTheMatchingScreen()
	{
		NewDevice("Alice");
		EnterMatching();
		// 100 diamonds are exactly one refill, leaving 0 afterwards.
		Diamonds(100);
		for (int i = 0; i < 3; i++)
		{
			Fight(Matching + "Scroll/Select/Button10");
			BackToMatching();
		}
		Player.Click(Matching + "Scroll/Select/Befor");
		// The no-stamina popup's repair button opens the scene-level purchase popup with the
		// current balance.
		Player.Click(Matching + "PopUp_StaminaTarinai/Popup_ButtonStaminaRepair");
		Assert.True(Active("PopUp_StaminaBuy"));
		Assert.Equal("[000000]現在：100ダイヤ", Label("PopUp_StaminaBuy/NowStone"));

		Player.Click("PopUp_StaminaBuy/PopUp_Get");
		Assert.False(Active("PopUp_StaminaBuy"));
		Assert.True(Active(Matching + "Scroll/Info/Sword_3"));
		Assert.Equal(0, GentlemanStone.stoneCount);
		// The refill restores all three stamina on the server as well as on screen, and the last
		// room can be confirmed again.
		Assert.Equal(3, Me().GetProperty("stamina").GetInt32());
		Player.Click(Matching + "Scroll/Select/Befor");
		Assert.True(Active(Matching + "PopUp_AttackKakunin"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RankingsListWhatTheServerHoldsAndPageBackAPeriod()
	{
		NewDevice("Alice");
		Launch();	// the server's first campaign, 6
		Later(3 * Period);	// campaign 9
		// In campaign 9 a strong new player wins one auto match for 100 points.
		NewDevice("Bob", true);
		EnterMatching();
		Assert.True(Fight(Matching + "Scroll/Auto/Matching_ButtonAuto"));
		// A third player with helper 2001 wins twice against air users, for 200 points.
		NewDevice("Carol");
		UserData.SetHeplCharacterLevel(2001, 1);
		UserData.SetPartyMember(9, 2001);
		EnterMatching();
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Fight(Matching + "Scroll/Auto/Matching_ButtonAuto"));	// Bob is stronger: air users
			BackToMatching();
		}
		// In campaign 10 a new player sees an empty current ranking, no rank of its own and no
		// next button.
		Later(Period);	// campaign 10
		NewDevice("Dave");
		Launch();
		Player.Click(Top + "Top_ButtonRanking");
		Assert.Equal("ランク外", Label("Layout_Ranking/Scroll/Info/SelfRank"));
		Assert.False(Active("Layout_Ranking/Scroll/Ranking/List/list_1"));
		Assert.False(Active("Layout_Ranking/Scroll/Info/Ranking_ButtonNext"));

		// The back button pages to campaign 9: the higher score first, ranks numbered from 1, and
		// the next button shown.
		Player.Click("Layout_Ranking/Scroll/Info/Ranking_ButtonBefor");
		Assert.Equal("【天使】サクラ", Label("Layout_Ranking/Scroll/Info/Name"));	// campaign 9's boss
		Assert.Equal("Carol", Label("Layout_Ranking/Scroll/Ranking/List/list_1/Name"));
		Assert.Equal("200", Label("Layout_Ranking/Scroll/Ranking/List/list_1/Point"));
		Assert.Equal("Bob", Label("Layout_Ranking/Scroll/Ranking/List/list_2/Name"));
		Assert.Equal("2", Label("Layout_Ranking/Scroll/Ranking/List/list_2/Rank"));
		Assert.True(Active("Layout_Ranking/Scroll/Info/Ranking_ButtonNext"));

		// Paging forward returns to index 0, the current campaign, which is still empty.
		Player.Click("Layout_Ranking/Scroll/Info/Ranking_ButtonNext");
		Assert.Equal(0, PVPScene.PVPRanking.rankingIndex);
		Assert.False(Active("Layout_Ranking/Scroll/Ranking/List/list_1"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheInfoPagesShowThePrizesThePremiumBossAndLeadToTheOtherHelpScreens()
	{
		NewDevice("Alice");
		Launch();
		Player.Click("Layout_Top/Header/Top_HeaderButtonHelp");
		Assert.True(Active("Layout_HowTo"));
		Player.Click("Layout_HowTo/Scroll/HowTo9/HowTo_ButtonPrizeList");
		// Prize-list rows are named by rank bound: row 30 shows the character prize and row 6000
		// the 20000-second gold prize.
		Assert.Equal("魔法少女サラ", Label("Layout_PrizeList/Scroll/List/30/Name"));
		Assert.Equal("20000秒分のゴールド", Label("Layout_PrizeList/Scroll/List/6000/Text"));
		Player.Click("Layout_PrizeList/Scroll/Header/Dummy");
		Assert.Equal("PremiumInfo_DevilCharlotte", Sprite("Layout_PremiumInfo/Scroll/Now/Image"));
		Player.Click("Layout_PremiumInfo/Scroll/PremiumInfo_ButtonBack");
		Assert.True(Active("Layout_Top"));

		Player.Click("Layout_Top/Header/Top_HeaderButtonHelp");
		// The how-to tabs load the raid-boss and farm scenes; the farm one opens on its hint
		// layout.
		Player.Click("Layout_HowTo/Scroll/Tab/HowTo_TabRaidBoss");
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Launch();
		Player.Click("Layout_Top/Header/Top_HeaderButtonHelp");
		Player.Click("Layout_HowTo/Scroll/Tab/HowTo_TabFarm");
		Assert.Equal("FarmScene", Application.loadedLevelName);
		Assert.True(Active("Layout_FarmHint"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void HelperCharactersArePutInSlotsNineToElevenAndSentWithTheParty()
	{
		NewDevice("Alice", true);
		// A second helper, 2002, owned but not in the party.
		UserData.SetHeplCharacterLevel(2002, 1);
		Launch();
		Player.Click(Top + "Top_ButtonMemberEdit");
		Assert.Equal("九条かえで", Label("Layout_MemberEdit/LeftColumn/Name_1"));
		// The left column's first name is slot 9, which holds helper 2001; the second, slot 10, is
		// empty.
		Assert.Equal("-", Label("Layout_MemberEdit/LeftColumn/Name_2"));

		Player.Click("Layout_MemberEdit/LeftColumn/Base_2");
		// The helper list puts the stronger helper first and marks the helper already in a slot as
		// selected.
		Assert.Equal("小町ゆきな", Label("Layout_MemberEdit/RightColumn/Scroll/List/list_1/Name"));	// the stronger first
		Assert.True(Active("Layout_MemberEdit/RightColumn/Scroll/List/list_2/Selected"));	// 九条かえで is in slot 9
		Player.Click("Layout_MemberEdit/RightColumn/Scroll/List/list_1/Base");
		Assert.Equal("小町ゆきな", Label("Layout_MemberEdit/LeftColumn/Name_2"));
		// Picking a helper for the second base fills party slot 10.
		Assert.Equal(2002, UserData.GetPartyMember(10));

		// Going back to the top sends the party to the server; its slots 9 and 10 hold the two
		// helpers.
		Player.Click("Layout_MemberEdit/Header/Matching_HeaderButtonTop");
		PVPSetting.RealHelpCharacterData[] party = ServerParty();
		Assert.Equal(2001, party[9].id);
		Assert.Equal(2002, party[10].id);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AMembersLookAndSkillMaterialAreChangedRemovedAndAutoEquipped()
	{
		NewDevice("Alice", true);
		UserData.SetSkillMaterialCount(1001, 1);
		Launch();
		Player.Click(Top + "Top_ButtonMemberList");
		const string Row = "Layout_MemberList/Scroll/List/List/list_1/";
		// Row 1 is the strongest member, girl 2 at level 100, shown with her default look.
		Assert.Equal("manami03_Stand", Sprite(Row + "Character"));	// girl 2, the strongest

		Player.Click(Row + "ButtonVisualChange");
		Assert.Equal("Kaede_Stand", Sprite("Layout_VisualEdit/Scroll/List/List/list_2/Character"));
		// The chosen look is saved for member 1 and shown on the row at once.
		Player.Click("Layout_VisualEdit/Scroll/List/List/list_2/Waku");
		Assert.Equal("Kaede", UserData.GetPVPMemberVisual(1));
		Assert.Equal("Kaede_Stand", Sprite(Row + "Character"));

		Player.Click(Row + "ButtonSkillChange");
		Player.Click("Layout_SkillEdit/Scroll/List/list_1/ListBase");
		// The one owned material 1001 is set on member 1; the row shows its sprite and skill text.
		Assert.Equal(1001, UserData.GetSetSkillMaterial(1));
		Assert.Equal("N14", Sprite(Row + "Material"));
		Assert.Equal("HP＆攻撃力35倍\n2体の敵に攻撃", Label(Row + "Skill"));
		Player.Click(Row + "ButtonSkillChange");
		// Remove clears the material (0) and hides its sprite.
		Player.Click("Layout_SkillEdit/Scroll/SkillEdit_ButtonRemove");
		Assert.Equal(0, UserData.GetSetSkillMaterial(1));
		Assert.False(Active(Row + "Material"));

		// Auto-set, once confirmed, puts material 1001 back on member 1.
		Player.Click("Layout_MemberList/Scroll/MemberEdit_ButtonAutoSet");
		Player.Click("Layout_MemberList/PopUp_OsusumeKakunin/Button_OK");
		Assert.True(Active("Layout_MemberList/PopUp_OsusumeDone"));
		Assert.Equal(1001, UserData.GetSetSkillMaterial(1));

		Player.Click("Layout_MemberList/Scroll/Header/Matching_HeaderButtonTop");
		PVPSetting.RealHelpCharacterData[] party = ServerParty();	// as the server hands it to opponents
		Assert.Equal("magican_negi", party[1].SSFileName);
		// The server's copy of slot 1 carries the new look's file and the skill numbers from the
		// material.
		Assert.Equal(new[] { 1400, 100, 0 }, party[1].skill);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AHelperIsBoughtWithBattlePointsAndJoinsTheParty()
	{
		NewDevice("Alice");
		// 150 points buy the 100-point helper and leave 50.
		UserData.SetBattlePoint(new BigInteger(150));
		Launch();
		Player.Click(Top + "Top_ButtonShop");
		Player.Click(Shop + "Helper/DiaItems/Tab/Shop_ItemTab_BP");
		Assert.Equal("所持バトルPt:150", Label(Shop + "Helper/BPItems/Tab/NowBP"));
		Assert.Equal("九条かえで", Label(Shop + "Helper/BPItems/List/list_1/Name"));
		Assert.Equal("100", Label(Shop + "Helper/BPItems/List/list_1/Price"));

		Player.Click(Shop + "Helper/BPItems/List/list_1/ButtonBuy");
		Assert.Equal("100", Label("Layout_Shop/PopUp_kakuninBP/Price"));
		Player.Click("Layout_Shop/PopUp_kakuninBP/PopUp_Get");
		Assert.Equal(new BigInteger(50), UserData.GetBattlePoint());
		Assert.Equal(1, UserData.GetHeplCharacterLevel(2001));
		// The bought helper goes into slot 9 at once, and its price label changes to "-".
		Assert.Equal(2001, UserData.GetPartyMember(9));
		Assert.Equal("-", Label(Shop + "Helper/BPItems/List/list_1/Price"));
		Assert.Equal("所持バトルPt:50", Label(Shop + "Helper/BPItems/Tab/NowBP"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheCampaignsLimitedCharacterAndAMaterialAreBoughtWithDiamonds()
	{
		NewDevice("Alice");
		Launch();
		Later(3 * Period);	// campaign 9 sells 【悪魔】まなみ
		Launch();
		// 4000 diamonds cover the 3500 limited character and the 500 material, leaving 0.
		Diamonds(4000);
		Player.Click(Top + "Top_ButtonShop");
		const string Limited = Shop + "Helper/DiaItems/List/list_7/";
		Assert.Equal("【悪魔】まなみ", Label(Limited + "Name"));
		Assert.StartsWith("期間限定販売キャラ(", Label(Limited + "Time"));

		Player.Click(Limited + "ButtonBuy");
		Assert.Equal("3500ダイヤで購入", Label("Layout_Shop/PopUp_kakuninDia/Price"));
		Player.Click("Layout_Shop/PopUp_kakuninDia/PopUp_Get");
		Assert.Equal(1, UserData.GetHeplCharacterLevel(5002));
		// Like a helper bought with points, the limited character goes into slot 9.
		Assert.Equal(5002, UserData.GetPartyMember(9));
		Assert.Equal(500, GentlemanStone.stoneCount);

		Player.Click(Shop + "Helper/Shop_CategorySkill");
		const string Material = Shop + "Skill/List/list_27/";	// 2001, 500 diamonds
		Assert.Equal("500", Label(Material + "ButtonBuy/Label"));
		Player.Click(Material + "ButtonBuy");
		Player.Click("Layout_Shop/PopUp_kakuninDia/PopUp_Get");
		Assert.Equal(1, UserData.GetSkillMaterialCount(2001));
		Assert.Equal(0, GentlemanStone.stoneCount);
		// Once bought, the material's buy button is hidden.
		Assert.False(Active(Material + "ButtonBuy"));

		// With 0 diamonds the next material opens the scene-level not-enough popup and grants
		// nothing.
		Player.Click(Shop + "Skill/List/list_28/ButtonBuy");
		Assert.True(Active("PopUp_Tarinai"));
		Assert.Equal(0, UserData.GetSkillMaterialCount(2002));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ACampaignTheClientHasNoDataForAsksForAnUpdate()
	{
		NewDevice("Alice");
		Launch();
		// One period back puts the server in campaign 5, which the client has no data for.
		Later(-Period);	// the server's clock before its first campaign: campaign 5
		Launch();
		Assert.Equal(5, PVPSetting.currentCampaignId);
		// The client asks for an update, hides the entry and does not black out the top.
		Assert.True(Active("PopUp_NeedUpdate"));
		Assert.False(Active("Layout_Top/BlackOut"));
		Assert.False(Active(Top + "Top_ButtonInto"));

		// The update button opens a store page whose link contains the app's Android package.
		string printed = Game.Printed(() => Player.Click("PopUp_NeedUpdate/Button_Update"));
		Assert.Contains("details?id=" + Globals.androidPackage, printed);
		// The popup's back button leaves the arena for FarmScene.
		Player.Click("PopUp_NeedUpdate/PopUp_Back");
		Assert.Equal("FarmScene", Application.loadedLevelName);
		Assert.Empty(Player.errors);
	}

	// ---- the rules ----

	[Fact]
	public void ThePartyStringKeepsEachSlotsCharacterAttackLookSkillsAndEmptySlots()
	{
		NewDevice("Alice", true);
		UserData.SetSkillMaterialCount(1001, 1);
		UserData.SetSkillMaterial(1, 1001);
		// SetPlayerStatus builds playerParty from the save; slot 1 then gets the material's skill
		// before it is encoded.
		PVPSetting.SetPlayerStatus();
		PVPSetting.RealHelpCharacterData[] party = PVPSetting.playerParty;
		party[1] = PVPSetting.SetMaterialSkill(1, party[1]);
		string text = PVPSetting.PlayerPartyToString(party);
		// The encoded party has 11 entries under "charas", for slots 1 to 11; index 0 is not sent
		// and decodes to null.
		Assert.Equal(11, JsonDocument.Parse(text).RootElement.GetProperty("charas").GetArrayLength());

		PVPSetting.RealHelpCharacterData[] back = PVPSetting.StringToPlayerParty(text);
		Assert.Null(back[0]);
		for (int i = 1; i <= 11; i++)
		{
			if (party[i] == null)
			{
				Assert.Null(back[i]);
				continue;
			}
			Assert.Equal(party[i].id, back[i].id);
			Assert.Equal(party[i].attack, back[i].attack);
			// After decoding, max HP is attack × 10.
			Assert.Equal(party[i].attack * 10, back[i].maxHp);
			Assert.Equal(party[i].SSFileName, back[i].SSFileName);
			Assert.Equal(party[i].auraImageName, back[i].auraImageName);
			Assert.Equal(party[i].attackEffectName, back[i].attackEffectName);
			// Skills are padded with zeros to three entries on the way back; for example {1400,
			// 100} would become {1400, 100, 0}.
			Assert.Equal(party[i].skill.Concat(new int[3]).Take(3), back[i].skill);
		}
		Assert.Equal(new[] { 1400, 100, 0 }, back[1].skill);
		Assert.Equal(2001, back[9].id);
		// The helper in slot 9 keeps level 1; empty slot 10 stays null.
		Assert.Equal(1, back[9].level);
		Assert.Null(back[10]);
	}

	[Fact]
	public void AutoMatchingAsksForAWinnableOpponentUntilTwoAutoWinsThenForTheNearest()
	{
		NewDevice("Strong", true);
		Launch();
		NewDevice("Alice");
		EnterMatching();
		Player.Click(Matching + "Scroll/Auto/Matching_ButtonAuto");
		// No registered player is winnable for a weak party, so the auto match offers an air user.
		Assert.NotEqual("Strong", Label(Matching + "PopUp_AttackKakunin/Text2"));	// nobody winnable: an air user

		// After two auto wins the auto match asks for the nearest player instead, here the strong
		// one.
		UserData.SetAutoMachingCountUp();
		UserData.SetAutoMachingCountUp();	// two auto wins
		Player.Click(Matching + "PopUp_AttackKakunin/Popup_ButtonCancel2");
		Player.Click(Matching + "Scroll/Auto/Matching_ButtonAuto");
		Assert.Equal("Strong", Label(Matching + "PopUp_AttackKakunin/Text2"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void StaminaComesBackOneEveryHalfHourAndCountsDownOnTheDevice()
	{
		NewDevice("Alice");
		EnterMatching();
		Fight(Matching + "Scroll/Select/Button10");
		BackToMatching();
		// One loss spends a stamina, and the timer starts at a full half hour, shown as
		// minutes:seconds without padding.
		Assert.Equal("30:0", Label(Matching + "Scroll/Info/StaminaLeftTime"));
		Player.Wait(90);
		// 90 seconds of device time count the timer down to 28 minutes while two swords stay lit.
		Assert.StartsWith("28:", Label(Matching + "Scroll/Info/StaminaLeftTime"));
		Assert.True(Active(Matching + "Scroll/Info/Sword_2"));
		Assert.False(Active(Matching + "Scroll/Info/Sword_3"));

		// 1790 s of server time is not yet the half hour; 10 s more completes it, brings the third
		// sword back and shows the timer at 0:0.
		Later(1790);
		Launch();
		Assert.False(Active(Top + "StaminaSword_3"));
		Later(10);
		Launch();
		Assert.True(Active(Top + "StaminaSword_3"));
		Assert.Equal("0:0", Label(Top + "StaminaLeftTime"));
	}

	[Fact]
	public void GoldPacksCostOneHundredAThousandAndTenThousandBattlePointsAndTooFewAreRefused()
	{
		NewDevice("Alice");
		// 1100 points buy the 1000-point pack, then fail on the 10000-point pack, then buy the
		// 100-point pack, ending at 0.
		UserData.SetBattlePoint(new BigInteger(1100));
		Launch();
		Player.Click(Top + "Top_ButtonShop");
		Player.Click(Shop + "Helper/DiaItems/Tab/Shop_ItemTab_BP");
		const string Gold = Shop + "Helper/BPItems/Gold/";
		Assert.Equal(new[] { "100", "1000", "10000" }, new[] { 1, 2, 3 }.Select(i => Label(Gold + "ListGold" + i + "/Price")));

		BigInteger gold = Counter.GetTotalPoint();
		Player.Click(Gold + "ListGold2/Shop_ButtonBuy");
		Assert.Equal("36000秒分のゴールド", Label("Layout_Shop/PopUp_kakuninBP/Name"));
		// The 1000-point pack pays 36000 seconds of the party's gold per second.
		Player.Click("Layout_Shop/PopUp_kakuninBP/PopUp_Get");
		Assert.Equal(new BigInteger(100), UserData.GetBattlePoint());
		Assert.Equal(gold + BattleMemberController.GetTotalPPS() * 36000, Counter.GetTotalPoint());

		Player.Click(Gold + "ListGold3/Shop_ButtonBuy");
		// Too few points open the points-shortage popup instead of the confirmation.
		Assert.True(Active("Layout_Shop/PopUp_BPTarinai"));
		Assert.False(Active("Layout_Shop/PopUp_kakuninBP"));
		Player.Click("Layout_Shop/PopUp_BPTarinai/PopUp_ButtonClose");
		Player.Click(Gold + "ListGold1/Shop_ButtonBuy");
		Player.Click("Layout_Shop/PopUp_kakuninBP/PopUp_Get");
		Assert.Equal(new BigInteger(0), UserData.GetBattlePoint());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void AServerThatNoLongerKnowsThePlayerEndsInTheErrorPopupAfterThreeTries()
	{
		NewDevice("Alice", true);
		EnterMatching();
		Player.Click(Matching + "Scroll/Auto/Matching_ButtonAuto");
		Player.Click(Matching + "PopUp_AttackKakunin/Popup_ButtonTry");
		Server.Reset();	// the server lost its players; the device keeps its id

		// the won battle cannot be reported: nothing is paid, and the second error popup offers to report again
		Player.Wait(35);
		// The win cannot be reported, so the win screen is not shown and no battle points are
		// paid; a retry fails again.
		Assert.True(Active("PopUp_ServerError2"));
		Assert.False(Active(Front + "Win"));
		Assert.Equal(new BigInteger(0), UserData.GetBattlePoint());
		Player.Click("PopUp_ServerError2/Button_Retry");
		Assert.True(Active("PopUp_ServerError2"));

		DateTime started = DateTime.UtcNow;
		Launch();
		Assert.True((DateTime.UtcNow - started).TotalSeconds >= 1.5);	// three tries, half a second apart
		Assert.True(Active("PopUp_ServerError"));
		// The launch gives up with the error popup over a blacked-out top, and OK leaves for
		// FarmScene.
		Assert.True(Active("Layout_Top/BlackOut"));
		Player.Click("PopUp_ServerError/PopUp_ButtonOK");
		Assert.Equal("FarmScene", Application.loadedLevelName);
	}
}
