using System.Collections.Generic;
using ScottGarland;
using Xunit;

/// <summary>The party (BattleMemberController) and the gold counter (Counter): the rules the Top and Girls jobs rest on.</summary>
public class OwnClassesTests
{
	/// <summary>
	/// A new save: girl 1 at level 1, no gold; the party and the gold are read again from it. Counter
	/// keeps unsaved gold in memory and reads the save again when it differs from what it last saved,
	/// so it saves first.
	/// </summary>
	static void NewSave()
	{
		Counter.ForceSave();
		UnityEngine.PlayerPrefs.DeleteAll();
		AppSetting.Initialize();
		UserData.Initialize();
		BattleMemberController.ReloadAllGirlData();
	}

	static BigInteger Pps(int girlId)
	{
		return GirlSetting.GetRealGirlData(girlId).attackPerSecond;
	}

	[Fact]
	public void PartyIsTheOwnedGirlsInIdOrderAndItsPpsFollowsTheirLevels()
	{
		NewSave();
		UserData.BuyNewGirl(3);
		BattleMemberController.ReloadAllGirlData();
		Assert.Equal(2, BattleMemberController.Count);
		Assert.Equal(1, BattleMemberController.GetBattleMemberRealGirlData(1).id);
		Assert.Equal(3, BattleMemberController.GetBattleMemberRealGirlData(2).id);
		Assert.Null(BattleMemberController.GetBattleMemberRealGirlData(3));
		Assert.Equal(Pps(1) + Pps(3), BattleMemberController.GetTotalPPS());

		// A level-up counts once the girl is reloaded, as PowerUpScript does after each purchase.
		BigInteger before = Pps(1);
		UserData.SetGirlLevelUp(1);
		Assert.True(Pps(1) > before);
		BattleMemberController.ReloadGirlData(1);
		Assert.Equal(Pps(1) + Pps(3), BattleMemberController.GetTotalPPS());
	}

	[Fact]
	public void ExGirlsAttackWithAllNormalGirlsAttackTimesTheirMagnification()
	{
		NewSave();
		UserData.BuyNewGirl(2);
		UserData.BuyNewGirl(21);
		UserData.BuyNewGirl(25);
		UserData.SetGirlLimitOver(25);
		BattleMemberController.ReloadAllGirlData();
		BigInteger normal = Pps(1) + Pps(2);
		int magnification21 = GirlSetting.GetRealGirlData(21).exAttackMagnification;
		int magnification25 = GirlSetting.GetRealGirlData(25).exAttackMagnification;
		Assert.Equal(normal * magnification21, BattleMemberController.GetBattleMemberRealGirlData(3).attackPerSecond);
		Assert.Equal(normal * (1 + magnification21 + magnification25), BattleMemberController.GetTotalPPS());

		// A normal girl's level-up also raises the EX girls.
		UserData.SetGirlLevelUp(2);
		BattleMemberController.ReloadGirlData(2);
		normal = Pps(1) + Pps(2);
		Assert.Equal(normal * (1 + magnification21 + magnification25), BattleMemberController.GetTotalPPS());
	}

	[Fact]
	public void PvpMembersAreTheEightStrongestGirls()
	{
		NewSave();
		for (int girlId = 2; girlId <= 10; girlId++)
		{
			UserData.BuyNewGirl(girlId);
		}
		BattleMemberController.ReloadAllGirlData();
		List<int> byAttack = new List<int>();
		for (int girlId = 1; girlId <= 10; girlId++)
		{
			byAttack.Add(girlId);
		}
		byAttack.Sort((a, b) => Pps(a) > Pps(b) ? -1 : Pps(a) < Pps(b) ? 1 : 0);

		GirlSetting.RealGirlData[] best8 = BattleMemberController.GetBest8Member();
		Assert.Equal(8, best8.Length);
		BigInteger sum = 0;
		for (int i = 0; i < 8; i++)
		{
			Assert.Equal(byAttack[i], best8[i].id);
			sum += best8[i].attackPerSecond;
		}
		Assert.False(BattleMemberController.IsPVPMember(byAttack[8]));
		Assert.True(BattleMemberController.IsPVPMember(byAttack[7]));
		Assert.Equal(sum, BattleMemberController.GetBest8MemberAttack());
		Assert.Equal(byAttack[1], BattleMemberController.GetPersonalPVPMemberData(2).id);
	}

	[Fact]
	public void CounterSpendsOnlyWhatItHasAndSavesWhenAsked()
	{
		NewSave();
		Counter.AddTotalPoint(100);
		Assert.True(Counter.IsBuyable(100));
		Assert.False(Counter.IsBuyable(101));

		Counter.UseTotalPoint(150, true);
		Assert.Equal(new BigInteger(100), Counter.GetTotalPoint());

		Counter.UseTotalPoint(60, true);
		Assert.Equal(new BigInteger(40), Counter.GetTotalPoint());
		Assert.Equal("40", UserData.LoadTotalGold());

		// The continuous power-up spends without saving and saves once at the end.
		Counter.UseTotalPoint(15, false);
		Assert.Equal("40", UserData.LoadTotalGold());
		Counter.ForceSave();
		Assert.Equal("25", UserData.LoadTotalGold());

		// A new save starts from what UserData holds.
		NewSave();
		Assert.Equal(new BigInteger(0), Counter.GetTotalPoint());
	}

	[Fact]
	public void NumbersAreWrittenInJapaneseUnitsOfFourDigits()
	{
		Assert.Equal("0", Counter.BigIntNumberFormat(0, 0));
		Assert.Equal("0", Counter.BigIntNumberFormat("0", 1));
		Assert.Equal("1234", Counter.BigIntNumberFormat(1234, 0));
		Assert.Equal("1万2345", Counter.BigIntNumberFormat(12345, 0));
		Assert.Equal("1億5", Counter.BigIntNumberFormat(100000005, 0));
		Assert.Equal("1234億5678万9012", Counter.BigIntNumberFormat(new BigInteger("123456789012"), 0));
		// Mode 1 keeps the two top units.
		Assert.Equal("1234億5678万", Counter.BigIntNumberFormat(new BigInteger("123456789012"), 1));
		Assert.Equal("1億", Counter.BigIntNumberFormat(100000005, 1));
		Assert.Equal("3兆", Counter.BigIntNumberFormat(new BigInteger("3000000000000"), 0));
		Assert.Equal("1無量大数", Counter.BigIntNumberFormat(new BigInteger("1" + new string('0', 68)), 0));
		Assert.Equal("10000無量大数", Counter.BigIntNumberFormat(new BigInteger("1" + new string('0', 72)), 1));
	}

	[Fact]
	public void KetaOverTellsEachNewUnitOnce()
	{
		NewSave();
		Assert.Equal(0, Counter.IsketaOver());
		Counter.AddTotalPoint(new BigInteger("999999999999"));
		Assert.Equal(0, Counter.IsketaOver());
		Counter.AddTotalPoint(1);
		Assert.Equal(1, Counter.IsketaOver());
		Assert.Equal(0, Counter.IsketaOver());

		// Past 𥝱 and 溝 at once: the higher one is told, and neither again.
		Counter.AddTotalPoint(new BigInteger("1" + new string('0', 32)));
		Assert.Equal(3, Counter.IsketaOver());
		Assert.Equal(0, Counter.IsketaOver());
		Counter.AddTotalPoint(new BigInteger("1" + new string('0', 68)));
		Assert.Equal(5, Counter.IsketaOver());
	}
}
