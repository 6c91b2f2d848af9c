using System;
using System.IO;
using UnityEngine;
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

	/// <summary>The object at path and all above it are active.</summary>
	public static bool Active(string path)
	{
		GameObject go = Player.Resolve(path);
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			if (!t.gameObject.activeSelf)
			{
				return false;
			}
		}
		return go != null;
	}

	public static string Label(string path)
	{
		return Player.Resolve(path).GetComponent<UILabel>().text;
	}

	public static string Sprite(string path)
	{
		return Player.Resolve(path).GetComponent<UISprite>().spriteName;
	}

	/// <summary>
	/// The test's own setting of the point-server stand-in, once a scene has initialised GentlemanStone: the
	/// balance becomes exactly n, and the scene's labels show it. GentlemanStone keeps the device id it first saw for the whole process, so
	/// what earlier tests left is spent first.
	/// </summary>
	public static void Diamonds(int n)
	{
		GentlemanStone.LoadFromServer(() => { }, () => { });
		GentlemanStone.UseStone(GentlemanStone.stoneCount, "test", () => { }, () => { });
		if (n > 0) GentlemanStone.UpStone(n, () => { }, () => { }, "test");
		GentlemanStone.SetGentlemanStoneImages();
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
