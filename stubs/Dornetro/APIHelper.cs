// Stand-in for the maker's encrypted API helper (not in the repo). Nothing is encrypted and no
// network is used: each call is handed to the in-process game-server stand-in (stubs/GameServer),
// whose reply comes back at the end of the frame.
using System;

public static class APIHelper
{
	public class EncQuerySet
	{
		public string url;
		public string[] codes;

		public EncQuerySet(string url, string code1, string code2, string code3)
		{
			this.url = url;
			codes = new string[] { code1, code2, code3 };
		}
	}

	/// <summary>Joins the parameters with ';', the list the server splits again.</summary>
	public static string GetSemiColonList(params object[] values)
	{
		return string.Join(";", values);
	}

	/// <summary>
	/// Hands the call to the server stand-in at once; its reply goes to onSuccess, and an unknown query
	/// set (null included) or a refused request to onError, when the calling frame's code has returned
	/// (as a network reply arrives later), or at once where the player is not running the game.
	/// </summary>
	public static void CallEncryptionAPI(string key, EncQuerySet querySet, string paramList, Action<string> onSuccess, Action<string> onError)
	{
		Action answer;
		try {
			string reply = GameServer.Server.Call(key, querySet, paramList);
			answer = () => onSuccess(reply);
		} catch (Exception e) {
			answer = () => onError(e.Message);
		}
		if (UnityEngine.SceneGraph.playing > 0) {
			UnityEngine.SceneGraph.arrivals.Enqueue(answer);
		} else {
			answer();
		}
	}
}
