using System;
using System.IO;
using Xunit;

// The game keeps its state in statics, as a Unity game does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: a fresh save, and what the game printed.</summary>
public static class Game
{
	/// <summary>
	/// Forgets every saved value, so the next scene starts as on a new device (a new UUID, so the
	/// server stand-ins see a new player), with the first-run values UserData writes.
	/// </summary>
	public static void FreshSave()
	{
		// The counter re-reads the gold once the save differs from what it last wrote.
		Counter.ForceSave();
		UnityEngine.PlayerPrefs.DeleteAll();
		RaidBossSetting.playerId = -1;
		AppSetting.Initialize();
		UserData.Initialize();
		BattleMemberController.ReloadAllGirlData();
		UnityEngine.Random.InitState(1);
		Player.errors.Clear();
	}

	/// <summary>Runs the action and returns what it printed to standard output.</summary>
	public static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}
}
