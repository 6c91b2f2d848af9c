// Stand-in for the maker's encrypted API helper (not in the repo). Nothing is encrypted and no
// network is used: each call is handed to the in-process game-server stand-in (stubs/GameServer).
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
	/// Calls the server stand-in synchronously: its reply goes to onSuccess; an unknown query set
	/// (null included) or a refused request goes to onError.
	/// </summary>
	public static void CallEncryptionAPI(string key, EncQuerySet querySet, string paramList, Action<string> onSuccess, Action<string> onError)
	{
		string reply;
		try {
			reply = GameServer.Server.Call(key, querySet, paramList);
		} catch (Exception e) {
			onError(e.Message);
			return;
		}
		onSuccess(reply);
	}
}
