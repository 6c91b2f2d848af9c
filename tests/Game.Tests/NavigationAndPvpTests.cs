/*
 * Checks the bottom tab bar across scenes, then the PVP facade's rules, partly by calling PVP
 * methods directly instead of clicking. NewPlayer starts from a new save; with barOpened it also
 * marks tutorials 2 and 3 seen and saves a nickname, which unlocks the farm, raid and PVP buttons.
 * Look reads a bar button's normal sprite, whose _h suffix marks the current tab.
 */
using ScottGarland;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The tab bar (BottomButtons) and the PVP rules in PVP: rewards, stamina, ranking prize.</summary>
public class NavigationAndPvpTests
{
	const string Bar = "Sub_BottomButtons/BottomButton/";

	/// <summary>A new save on a new device (logged in again); barOpened: tutorials 2 and 3 seen and a nickname.</summary>
	static void NewPlayer(bool barOpened)
	{
		Game.FreshSave();
		// playerId is reset with the save, so the next scene registers the player again.
		RaidBossSetting.playerId = -1;
		UserData.Initialize();
		UserData.SetOpeningViewed();
		if (barOpened)
		{
			UserData.SetLookedTutorial(2);
			UserData.SetLookedTutorial(3);
			UserData.saveUserName("Tester");
		}
	}

	static string Look(int button)
	{
		// The normal sprite changes with the current tab: for example "Bottom_Button2_h" while
		// power-up is shown, and "Bottom_Button2" otherwise.
		return Player.Resolve(Bar + "Bottom_Button" + button).GetComponent<UIImageButton>().normalSprite;
	}

	// ---- the bar ----

	[Fact]
	public void NewPlayerSwitchesTopAndPowerUpInPlaceWhileRaidFarmAndPvpStayShut()
	{
		NewPlayer(false);
		Player.Load("TopScene");
		Assert.Equal("Bottom_Button1_h", Look(1));
		Assert.True(Active(Bar + "Bottom_Button3_hatena"));
		Assert.True(Active(Bar + "Bottom_Button5_hatena"));
		// Locked buttons, shown with question-mark overlays, do not take clicks.
		Assert.False(Player.Click(Bar + "Bottom_Button3"));
		Assert.False(Player.Click(Bar + "Bottom_Button5"));

		// Power-up is a layout of TopScene, so the button swaps layouts and the marks without
		// loading a scene.
		Assert.True(Player.Click(Bar + "Bottom_Button2"));
		Assert.True(Active("Layout_PowerUp"));
		Assert.False(Active("Layout_Top"));
		Assert.Equal("Bottom_Button2_h", Look(2));
		Assert.Equal("Bottom_Button1", Look(1));

		// PVP needs a nickname: nothing happens
		Player.Click(Bar + "Bottom_Button4");
		Assert.Equal("TopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_PowerUp"));

		Player.Click(Bar + "Bottom_Button1");
		Assert.True(Active("Layout_Top"));
		Assert.Equal("Bottom_Button1_h", Look(1));
	}

	[Fact]
	public void OpenedBarReachesFarmRaidPvpAndBackToPowerUpMarkingItsButton()
	{
		NewPlayer(true);
		Player.Load("TopScene");
		Assert.False(Active(Bar + "Bottom_Button3_hatena"));

		// Each unlocked button loads its own scene and marks itself there: farm, then raid boss,
		// then PVP.
		Assert.True(Player.Click(Bar + "Bottom_Button5"));
		Assert.Equal("FarmScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Farm"));
		Assert.Equal("Bottom_Button5_h", Look(5));

		Assert.True(Player.Click(Bar + "Bottom_Button3"));
		Assert.Equal("RaidBossScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Top"));
		Assert.Equal("Bottom_Button3_h", Look(3));

		Assert.True(Player.Click(Bar + "Bottom_Button4"));
		Assert.Equal("PVPScene", Application.loadedLevelName);
		Assert.True(Active("Layout_Top"));
		Assert.Equal("Bottom_Button4_h", Look(4));
		Assert.Equal("Bottom_Button3", Look(3));

		// From another scene the power-up button loads TopScene and opens it directly on the
		// power-up layout.
		Assert.True(Player.Click(Bar + "Bottom_Button2"));
		Assert.Equal("TopScene", Application.loadedLevelName);
		Assert.True(Active("Layout_PowerUp"));
		Assert.Equal("Bottom_Button2_h", Look(2));
	}

	// ---- PVP ----

	[Fact]
	public void ARoomWinPaysItsBattlePointsAndGoldAndTurnsTheCountedLossIntoAWin()
	{
		NewPlayer(true);
		Player.Load("PVPScene");
		// isPremiumBattle is static and could be left on by an earlier test, so it is cleared;
		// this way BattleWin pays a room win.
		PVPScene.PVPBattle.isPremiumBattle = false;

		PVPSetting.roomId = 3;
		UserData.SetLoseCountUp();	// as PVPMatching.NormalBattleStart does
		BigInteger gold = Counter.GetTotalPoint();
		// The win screen is hidden first, so finding it active afterwards shows that BattleWin
		// turned it on.
		Player.Resolve("Layout_Battle/Front/Win").SetActive(false);
		PVP.BattleWin();
		// Room 3 pays rooms[3] battle points and pps × roomGetGold[3] gold. The loss counted
		// before the fight becomes the win: wins 1, losses back to 0, and a chosen room leaves the
		// auto-match count at 0.
		Assert.Equal(new BigInteger(PVPSetting.rooms[3]), UserData.GetBattlePoint());
		Assert.Equal(gold + BattleMemberController.GetTotalPPS() * PVPSetting.roomGetGold[3], Counter.GetTotalPoint());
		Assert.Equal(1, UserData.GetWinCount());
		Assert.Equal(0, UserData.GetLoseCount());
		Assert.Equal(0, UserData.GetAutoMachingCount());
		Assert.True(Player.Resolve("Layout_Battle/Front/Win").activeSelf);
	}

	[Fact]
	public void StaminaRepairIsRefusedWithTooFewDiamonds()
	{
		NewPlayer(true);
		GentlemanStone.Initialize();
		GentlemanStone.LoadFromServer(() => { }, () => { });
		// The balance is loaded, spent down to 0 and raised to exactly 99, below the price of a
		// stamina repair.
		GentlemanStone.UseStone(GentlemanStone.stoneCount, "test", () => { }, () => { });
		GentlemanStone.UpStone(99, () => { }, () => { }, "test");
		Player.Load("PVPScene");
		// The popup is hidden first, so finding it active afterwards is caused by the repair
		// attempt.
		Player.Resolve("PopUp_Tarinai").SetActive(false);

		PVPScene.PVPTop.stamina = 0;
		Player.Click("Layout_Top/RightColumn/Top_StaminaRepairButton");
		Player.Click("PopUp_StaminaBuy/PopUp_Get");
		// The purchase popup is replaced by the not-enough popup; stamina stays 0 and the 99
		// diamonds stay unspent.
		Assert.True(Active("PopUp_Tarinai"));
		Assert.False(Active("PopUp_StaminaBuy"));
		Assert.Equal(0, PVPScene.PVPTop.stamina);
		Assert.Equal(99, GentlemanStone.stoneCount);
	}

	[Fact]
	public void RankingPrizeIsTheBestTierReachedOrGoldAndNothingWithoutARank()
	{
		NewPlayer(true);
		Player.Load("PVPScene");
		GameObject popup = Player.Resolve("Layout_Top/PopUp_RankingBonus");

		PVP.RankingPrizeGet(2, 50, popup);	// 31-100: character 4002
		Assert.Equal(1, UserData.GetHeplCharacterLevel(4002));
		Assert.Equal(0, UserData.GetHeplCharacterLevel(4001));
		Assert.Equal(1, UserData.GetRankingBonusGot(2));
		// The prize popup is turned on for a character prize.
		Assert.True(popup.activeSelf);

		BigInteger gold = Counter.GetTotalPoint();
		PVP.RankingPrizeGet(4, 5000, popup);	// 3001-6000: 20000 s of gold
		// Rank 5000 in campaign 4 pays 20000 seconds of the party's gold per second.
		Assert.Equal(gold + BattleMemberController.GetTotalPPS() * 20000, Counter.GetTotalPoint());
		PVP.RankingPrizeGet(3, 0, popup);
		// Rank 0 means no rank: nothing is paid, and campaign 3 is recorded as 0, not claimed.
		Assert.Equal(0, UserData.GetRankingBonusGot(3));
	}
}
