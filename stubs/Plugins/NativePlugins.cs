// Stand-ins for the native plug-ins (dornetroUnityPlugin2, webclapUnityPlugin2, Binding, ChkPendingMode): there is
// no device, so each prints what it was asked; screen sizes are the engine stand-in's.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class dornetroUnityPlugin2
{
	public static void setStageSizeFitBaseSize(GameObject stage)
	{
	}

	public static void shoAdcropsListingAd()
	{
		Console.WriteLine("dornetroUnityPlugin2.shoAdcropsListingAd");
	}

	public static void sendPlaneTextIntent(string text)
	{
		Console.WriteLine("dornetroUnityPlugin2.sendPlaneTextIntent: " + text);
	}
}

public static class webclapUnityPlugin2
{
	public const float BASE_WIDTH = 640f;
	public const float BASE_HEIGHT = 960f;

	public static void setStageSizeFitBaseSize(GameObject stage)
	{
	}

	public static float getScreenWidth()
	{
		return Screen.width;
	}

	public static float getScreenHeight()
	{
		return Screen.height;
	}
}

public static class Binding
{
	public static void ChkAppListView()
	{
		Console.WriteLine("Binding.ChkAppListView");
	}
}

public static class ChkPendingMode
{
	/// <summary>審査モード: answers the environment variable CHK_PENDING_MODE ("true" or "1"); false when unset.</summary>
	public static bool isPendingMode()
	{
		string value = Environment.GetEnvironmentVariable("CHK_PENDING_MODE");
		return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
	}
}

/// <summary>
/// Stand-in for the local push service: nothing reaches a device. A notification is kept by its
/// identifier; a new one prints one line, one that replaces a pending one of the same identifier is quiet.
/// </summary>
public class FelloPush : MonoBehaviour
{
	static readonly HashSet<string> pending = new HashSet<string>();

	public void ScheduleLocalNotification(string message, DateTime fireDate, string identifier)
	{
		if (pending.Add(identifier)) Console.WriteLine("FelloPush.ScheduleLocalNotification: " + identifier + " at " + fireDate.ToString("u"));
	}
}
