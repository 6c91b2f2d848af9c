/*
 * Checks the Contents button of the app-list script. Normally it calls the plugin's app-list view
 * and stores a ChkAppListView preference; with CHK_PENDING_MODE set, nothing is drawn or called.
 */
using System;
using Xunit;

/// <summary>The "Contents" app-list button (src/ChkAppListViewScript.cs).</summary>
public class AppListTests
{
	[Fact]
	public void ContentsButtonCallsTheAppListViewOfThePlugin()
	{
		Game.FreshSave();
		// Environment variables are process-wide, so this clears any value another test left
		// behind.
		Environment.SetEnvironmentVariable("CHK_PENDING_MODE", null);
		Player.Load("ChkAppListViewScript");
		string printed = Game.Printed(() => Player.Button("Contents"));
		Assert.Contains("Binding.ChkAppListView", printed);
		Assert.Equal("value", UnityEngine.PlayerPrefs.GetString("ChkAppListView", ""));
	}

	[Fact]
	public void InPendingModeNoButtonIsDrawn()
	{
		Game.FreshSave();
		Environment.SetEnvironmentVariable("CHK_PENDING_MODE", "1");
		try
		{
			Player.Load("ChkAppListViewScript");
			string printed = Game.Printed(() => Player.Button("Contents"));
			Assert.DoesNotContain("Binding.ChkAppListView", printed);
			Assert.DoesNotContain("GUI.Button", Player.Show());
		}
		finally
		{
			Environment.SetEnvironmentVariable("CHK_PENDING_MODE", null);
		}
	}
}
