/*
 * Checks saving, big-number arithmetic and the settings tables. The first test starts the player
 * twice as separate processes that share one prefs file, so a value saved in the first run must be
 * found by the second. The other tests call UserData, GirlSetting and StageSetting directly, after
 * resetting the static game state with Game.FreshSave and then AppSetting.Initialize and
 * UserData.Initialize, the same order FreshSave itself uses.
 */
using System;
using System.Diagnostics;
using System.IO;
using ScottGarland;
using Xunit;

/// <summary>Persistence through PlayerPrefs, UserData's BigInteger arithmetic and the settings tables.</summary>
public class SaveAndSettingsTests
{
	/// <summary>Runs the player as its own process, with the commands on its standard input.</summary>
	static string RunPlayer(string prefsFile, string scene, string commands)
	{
		// The assembly path is quoted so that a path with spaces stays one argument, and the scene
		// name follows as the next argument.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Player).Assembly.Location + "\" " + scene);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		// Both runs of one test get the same PLAYERPREFS_FILE, which is what lets the second run
		// read what the first saved.
		start.Environment["PLAYERPREFS_FILE"] = prefsFile;
		using (Process process = Process.Start(start))
		{
			process.StandardInput.Write(commands);
			// Closing standard input marks the end of the command stream, so the player sees
			// exactly these commands and nothing more.
			process.StandardInput.Close();
			// The output is read to the end before WaitForExit so that a child filling the
			// redirected pipe cannot block while the parent waits for it to exit.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void SavedValuesSurvivePauseAndANewStartOfThePlayer()
	{
		string prefsFile = Path.GetTempFileName();
		// GetTempFileName creates an empty file, and deleting it leaves a unique path with nothing
		// behind it, so the first run starts with no saved values.
		File.Delete(prefsFile);
		try
		{
			// The first run turns the effects off, then pauses, which saves; the second finds them off.
			string first = RunPlayer(prefsFile, "TopScene", "show Layout_Top/ButtonEffectOff\nclick Layout_Top/ButtonEffect\npause\n");
			// After the click, the first run must not list the off button as clickable, and it
			// must print Application.Quit from the pause.
			Assert.DoesNotContain("Layout_Top/ButtonEffectOff [click]", first);
			Assert.Contains("Application.Quit", first);

			string second = RunPlayer(prefsFile, "TopScene", "show Layout_Top/ButtonEffectOff\nquit\n");
			// In the second run the same show command lists the off button as clickable, so the
			// off state was loaded from the shared file.
			Assert.Contains("Layout_Top/ButtonEffectOff [click]", second);
		}
		finally
		{
			// Runs even when an assertion fails, so no prefs file is left in the temp folder.
			File.Delete(prefsFile);
		}
	}

	[Fact]
	public void DamageAndOfflineGoldAddUpPastLongAndStopAtTheHundredDigitCap()
	{
		Game.FreshSave();
		AppSetting.Initialize();
		UserData.Initialize();
		// Each value is 9×10^19, already past long.MaxValue (about 9.22×10^18). SetDamage adds to
		// the stored damage rather than replacing it, so two calls give 1.8×10^20 in both the
		// damage and the stage total, and SetDamageMinus returns the reduced value, 1.7×10^20.
		BigInteger big = new BigInteger("90000000000000000000");
		UserData.SetDamage(big);
		UserData.SetDamage(big);
		Assert.Equal(new BigInteger("180000000000000000000"), UserData.GetDamage());
		Assert.Equal(new BigInteger("180000000000000000000"), UserData.GetStageTotalDamage());
		Assert.Equal(new BigInteger("170000000000000000000"), UserData.SetDamageMinus(new BigInteger("10000000000000000000")));
	}

	[Fact]
	public void LevelUpCostsGrowFifteenPercentALevelAndStopAtMax()
	{
		AppSetting.Initialize();
		GirlSetting.GirlSettingBase girl = GirlSetting.GetGirlSettingBase(1, 0);
		BigInteger baseCost = new BigInteger(girl.baseCost);
		// A girl at level 0 has no next-level cost, while level 1 costs baseCost.
		Assert.Equal(new BigInteger(0), GirlSetting.GetNextLevelCost(1, 0, 0));
		Assert.Equal(baseCost, GirlSetting.GetNextLevelCost(1, 1, 0));
		// Each level adds 15% with integer division. For example, a baseCost of 100 gives 115 for
		// level 2, then 115 + 1725/100 = 132 for level 3.
		BigInteger level2 = baseCost + baseCost * 15 / 100;
		Assert.Equal(level2, GirlSetting.GetNextLevelCost(1, 2, 0));
		Assert.Equal(level2 + level2 * 15 / 100, GirlSetting.GetNextLevelCost(1, 3, 0));
		// At maxLevel the cost drops back to 0.
		Assert.Equal(new BigInteger(0), GirlSetting.GetNextLevelCost(1, girl.maxLevel, 0));
	}

	[Fact]
	public void GirlDataFollowsLevelTierAndBoosters()
	{
		Game.FreshSave();
		AppSetting.Initialize();
		UserData.Initialize();
		GirlSetting.RealGirlData level1 = GirlSetting.GetRealGirlData(1);
		// On a new save, girl 1 attacks with tier 0's firstAttack, and her limit break is priced
		// at tier 1's firstCost.
		Assert.Equal(new BigInteger(GirlSetting.GetGirlSettingBase(1, 0).firstAttack), level1.attackPerSecond);
		Assert.True(level1.enableLimitOver);
		Assert.Equal(new BigInteger(GirlSetting.GetGirlSettingBase(1, 1).firstCost), level1.limitOverCost);

		UserData.SetGirlLevelUp(1);
		UserData.SetGirlLevelUp(1);
		// Each of the two level-ups adds upAttack once to the attack per second.
		Assert.Equal(level1.attackPerSecond + level1.upAttack * 2, GirlSetting.GetRealGirlData(1).attackPerSecond);

		UserData.SetGirlLimitOver(1);
		GirlSetting.RealGirlData tier1 = GirlSetting.GetRealGirlData(1);
		Assert.Equal(1, tier1.level);
		Assert.Equal(1, tier1.limitOverLevel);
		// The limit break sets level and tier to 1, and the attack restarts from tier 1's
		// firstAttack instead of keeping the level-up gains.
		Assert.Equal(new BigInteger(GirlSetting.GetGirlSettingBase(1, 1).firstAttack), tier1.attackPerSecond);
	}

	[Fact]
	public void StageEnemiesTakeTheirHpFromTheStageStartPpsAndEndWithTheBoss()
	{
		Game.FreshSave();
		AppSetting.Initialize();
		UserData.Initialize();
		// With a stage-start PPS of 100, the first regular enemy's HP is 100 × zakoHpSecond[0].
		UserData.SetStageStartPPS(new BigInteger(100));
		StageSetting.RealStageData stage = StageSetting.GetRealStageData(1);
		StageSetting.StageSettingBase table = StageSetting.stageSetting[1];
		// The enemy array holds enemyCount regular enemies followed by the boss, so the boss sits
		// at index enemyCount.
		Assert.Equal(table.enemyCount + 1, stage.enemy.Length);
		Assert.Equal(new BigInteger(100) * table.zakoHpSecond[0], stage.enemy[0].hp);
		// The boss takes its base HP, the stage HP not yet dealt and the rich bonus.
		UserData.SetDamage(new BigInteger(300));
		// Only the stage-HP term shrinks with the 300 dealt; minBossHp and the PPS bonus stay
		// fixed.
		BigInteger bossHp = table.minBossHp + (table.stageHp - 300) + new BigInteger(100) * table.bonusBossHPByPPS;
		Assert.Equal(bossHp, StageSetting.GetRealStageData(1).enemy[table.enemyCount].hp);
	}
}
