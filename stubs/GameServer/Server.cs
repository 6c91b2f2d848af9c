// Stand-in for the game server (PVP and raid boss), in process: players and their state live in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
	public static partial class Server
	{
		/// <summary>現在時刻（Unix 秒）。テストは差し替えてよい</summary>
		public static Func<long> clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		class Account
		{
			public int id;
			public string name;
			// PVP
			public BigInteger attack;
			public string party;
			public int stamina = PvpStaminaMax;
			public long staminaTime;
			public long battlePoint;
			public int maxRank = -1;
			public Dictionary<int, long> pvpPoint = new Dictionary<int, long>();
			public HashSet<int> premium = new HashSet<int>();
			public int[] battle;	// START_PVP の相手 ID と部屋
			public int roomMatchCount;
			// レイド
			public int raidStamina = RaidStaminaMax;
			public long raidStaminaTime;
			public Dictionary<int, int> bossLevel = new Dictionary<int, int>();
			public int reinforceDeflateCount;
			public Dictionary<int, long> raidPoint = new Dictionary<int, long>();
			public BigInteger record;
			// 課金キャラの報酬（ID → 種類）。受け取ったら消す
			public Dictionary<string, string> payCharaPrizes = new Dictionary<string, string>();
		}

		static readonly object gate = new object();
		static readonly Dictionary<string, Account> byKey = new Dictionary<string, Account>();
		static readonly List<Account> accounts = new List<Account>();
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static void Reset()
		{
			lock (gate) {
				byKey.Clear();
				accounts.Clear();
				bosses.Clear();
				prizes.Clear();
				pvpStart = -1;
			}
		}

		/// <summary>
		/// key は端末（UUID_appId）、querySet の 3 コードが API を決める。paramList は ';' 区切りで、
		/// 最後の引数は残り全部。知らない API や未ログインの端末は例外（APIHelper が onError に渡す）。
		/// </summary>
		public static string Call(string key, APIHelper.EncQuerySet querySet, string paramList)
		{
			if (querySet == null) {
				throw new ArgumentNullException("querySet");
			}
			string code = string.Join(",", querySet.codes);
			lock (gate) {
				long now = clock();
				PvpBegin(now);
				if (code == "1B01,4C01,9D01") {
					string login = Login(key, paramList, now);
					PvpKeep();
					return login;
				}
				Account a;
				if (!byKey.TryGetValue(key, out a)) {
					throw new InvalidOperationException("not logged in: " + key);
				}
				string reply = Pvp(a, code, paramList, now) ?? Raid(a, code, paramList, now);
				if (reply == null) {
					throw new NotSupportedException("unknown query set: " + querySet.url + " " + code);
				}
				PvpKeep();
				return reply;
			}
		}

		// MAIN_SERVER_LOGIN (userName): 端末ごとに ID を振り、名前を更新する
		static string Login(string key, string userName, long now)
		{
			Account a;
			if (!byKey.TryGetValue(key, out a)) {
				a = new Account { id = accounts.Count + 1, staminaTime = now, raidStaminaTime = now };
				byKey[key] = a;
				accounts.Add(a);
			}
			a.name = userName;
			return Json(Obj("result", "ok", "playerId", a.id));
		}

		static string[] Args(string paramList, int count)
		{
			string[] args = paramList.Split(';', count);
			if (args.Length != count) {
				throw new ArgumentException("expected " + count + " parameters: " + paramList);
			}
			return args;
		}

		static string Json(object value)
		{
			return JsonSerializer.Serialize(value, jsonOptions);
		}

		static Dictionary<string, object> Obj(params object[] pairs)
		{
			Dictionary<string, object> o = new Dictionary<string, object>();
			for (int i = 0; i < pairs.Length; i += 2) {
				o[(string)pairs[i]] = pairs[i + 1];
			}
			return o;
		}

		/// <summary>max を上限に interval 秒ごと 1 回復。満タンの間は time を now に保つ</summary>
		static void Heal(ref int stamina, ref long time, int max, long interval, long now)
		{
			if (stamina < max) {
				long n = (now - time) / interval;
				stamina = (int)Math.Min(max, stamina + n);
				time += n * interval;
			}
			if (stamina >= max) {
				time = now;
			}
		}

		static long Point(Dictionary<int, long> points, int campaign)
		{
			long point;
			points.TryGetValue(campaign, out point);
			return point;
		}

		/// <summary>キャンペーンの得点順（同点は ID 順）。得点 0 は載らない</summary>
		static List<Account> Ranking(Func<Account, Dictionary<int, long>> points, int campaign)
		{
			return accounts.Where(x => Point(points(x), campaign) > 0)
				.OrderByDescending(x => Point(points(x), campaign)).ThenBy(x => x.id).ToList();
		}

		/// <summary>今期の自分の順位と得点。載っていなければ status "false"</summary>
		static string CurrentRank(Account a, Func<Account, Dictionary<int, long>> points, int campaign)
		{
			int rank = Ranking(points, campaign).IndexOf(a) + 1;
			if (rank == 0) {
				return Json(Obj("status", "false"));
			}
			return Json(Obj("status", "true", "rank", "" + rank, "point", "" + Point(points(a), campaign)));
		}

		static List<object> RankingRows(List<Account> ranking, Func<Account, Dictionary<int, long>> points, int campaign)
		{
			return ranking.Take(300).Select(x => (object)Obj("playerId", "" + x.id, "name", x.name, "point", "" + Point(points(x), campaign))).ToList();
		}
	}
}
