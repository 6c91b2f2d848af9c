// Stand-in for the game server's PVP API (pvp_api): statuses, matching, battles, stamina, rankings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.Json;

namespace GameServer
{
	public static partial class Server
	{
		const int PvpStaminaMax = 3;
		const long PvpStaminaHealSec = 1800;
		const int AutoMatchBattlePoint = 100;
		// 2 週ごと、日本時間月曜 5:00 に切り替わる（2015-01-05 05:00 JST は切り替わりの一つ）
		const long PvpBoundary = 1420401600;
		const long PvpPeriod = 14 * 86400;
		// 部屋 1..10: 勝利バトルPt (b)、おすすめ攻撃力の桁数 (o)、獲得ゴールド倍率 (g)
		static readonly int[] roomB = { 100, 200, 300, 400, 500, 600, 700, 800, 1000, 2000 };
		static readonly int[] roomO = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 9999 };
		static readonly int[] roomG = { 360, 720, 864, 1080, 1440, 1800, 2160, 2880, 3600, 5400 };

		/// <summary>サーバー開始時の開催期の開始（Unix 秒）。その期が第 6 回。-1 = まだ始まっていない</summary>
		static long pvpStart = -1;
		static bool pvpLoaded;
		// GAMESERVER_FILE があれば、PVP の状態（開始とプレイヤー）をそこに保って次の実行へ引き継ぐ
		static readonly string pvpFile = Environment.GetEnvironmentVariable("GAMESERVER_FILE");
		static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		class PvpFile
		{
			public long start;
			public List<PvpPlayer> players = new List<PvpPlayer>();
		}

		class PvpPlayer
		{
			public string key;
			public int id;
			public string name;
			public string attack;
			public string party;
			public int stamina;
			public long staminaTime;
			public long battlePoint;
			public int maxRank;
			public Dictionary<int, long> pvpPoint;
			public List<int> premium;
		}

		/// <summary>開始前なら now の期から始める。ファイルは最初の 1 回だけ読む</summary>
		static void PvpBegin(long now)
		{
			if (pvpStart != -1) {
				return;
			}
			pvpStart = PvpBoundary + FloorDiv(now - PvpBoundary, PvpPeriod) * PvpPeriod;
			bool load = !pvpLoaded && !string.IsNullOrEmpty(pvpFile) && File.Exists(pvpFile);
			pvpLoaded = true;
			if (!load) {
				return;
			}
			PvpFile state = JsonSerializer.Deserialize<PvpFile>(File.ReadAllText(pvpFile), fileOptions);
			pvpStart = state.start;
			foreach (PvpPlayer p in state.players.OrderBy(x => x.id)) {
				Account a = new Account { id = p.id, name = p.name, attack = BigInteger.Parse(p.attack), party = p.party,
					stamina = p.stamina, staminaTime = p.staminaTime, battlePoint = p.battlePoint, maxRank = p.maxRank,
					pvpPoint = p.pvpPoint, premium = new HashSet<int>(p.premium), raidStaminaTime = now };
				byKey[p.key] = a;
				accounts.Add(a);
			}
		}

		/// <summary>PVP の状態（開始とプレイヤー）の JSON。GAMESERVER_FILE に保つものと同じ</summary>
		public static string PvpState()
		{
			lock (gate) {
				PvpFile state = new PvpFile { start = pvpStart };
				foreach (KeyValuePair<string, Account> e in byKey.OrderBy(x => x.Value.id)) {
					Account a = e.Value;
					state.players.Add(new PvpPlayer { key = e.Key, id = a.id, name = a.name, attack = a.attack.ToString(), party = a.party,
						stamina = a.stamina, staminaTime = a.staminaTime, battlePoint = a.battlePoint, maxRank = a.maxRank,
						pvpPoint = a.pvpPoint, premium = a.premium.OrderBy(x => x).ToList() });
				}
				return JsonSerializer.Serialize(state, fileOptions);
			}
		}

		static void PvpKeep()
		{
			if (!string.IsNullOrEmpty(pvpFile)) {
				File.WriteAllText(pvpFile, PvpState());
			}
		}

		static long FloorDiv(long a, long b)
		{
			return a >= 0 ? a / b : -((-a + b - 1) / b);
		}

		/// <summary>開始の期が 6、以後 2 週ごとに 1 ずつ。開始前の時刻ならそれより小さい</summary>
		static int PvpCampaign(long now)
		{
			return 6 + (int)FloorDiv(now - pvpStart, PvpPeriod);
		}

		/// <summary>null = PVP の API ではない</summary>
		static string Pvp(Account a, string code, string paramList, long now)
		{
			int campaign = PvpCampaign(now);
			string[] p;
			switch (code) {
				case "9FCC,49B8,99A8": // GET_PVP_STATUSES_AND_UPDATE (-1, playerId, attack, party)
					p = Args(paramList, 4);
					a.attack = BigInteger.Parse(p[2]);
					try {
						JsonDocument.Parse(p[3]).Dispose();
						a.party = p[3];
					} catch (JsonException) {
						a.party = null;	// 壊れたパーティは対戦相手に渡さない
					}
					Heal(ref a.stamina, ref a.staminaTime, PvpStaminaMax, PvpStaminaHealSec, now);
					Dictionary<string, object> rooms = new Dictionary<string, object>();
					for (int i = 0; i < roomB.Length; i++) {
						rooms["" + (i + 1)] = Obj("b", roomB[i], "o", roomO[i], "g", roomG[i]);
					}
					long start = pvpStart + (campaign - 6) * PvpPeriod;
					return Json(Obj(
						"currentCampaignId", campaign,
						"currentUnixtime", now,
						"playerData", Obj("playerId", "" + a.id, "latestStamina", "" + a.stamina, "latestStaminaUpdateUnixtime", a.staminaTime,
							"maxRank", "" + a.maxRank, "battlePoint", "" + a.battlePoint),
						"settings", Obj("staminaHealIntervalSec", "" + PvpStaminaHealSec),
						"campaignData", Obj("currentCampaignStartSec", start, "nextCampaignStartSec", start + PvpPeriod),
						"roomDefs", rooms));
				case "43C5,43E9,9653": // GET_AUTOMATCHING_RESULT (playerId): 攻撃力がいちばん近い相手
					return MatchReply(Opponents(a).OrderBy(o => BigInteger.Abs(o.attack - a.attack)).ThenBy(o => o.id).FirstOrDefault());
				case "7052,4FC5,94DA": // GET_WINNABLE_AUTOMATCHING_RESULT (playerId): 攻撃力が自分以下でいちばん強い相手
					return MatchReply(Opponents(a).Where(o => o.attack <= a.attack).OrderByDescending(o => o.attack).ThenBy(o => o.id).FirstOrDefault());
				case "57E3,4395,B34C": // GET_ROOM_MATCHING_RESULT (playerId, room): おすすめ部屋が同じ相手を順に
					p = Args(paramList, 2);
					int room = int.Parse(p[1]);
					List<Account> inRoom = Opponents(a).Where(o => RoomOf(o.attack) == room).OrderBy(o => o.id).ToList();
					if (inRoom.Count == 0) {
						return Json(Obj("status", 10));
					}
					Account match = inRoom[a.roomMatchCount++ % inRoom.Count];
					return Json(Obj("status", 1, "matchingPlayerData", Obj("playerId", "" + match.id, "name", match.name, "partyData", match.party)));
				case "4179,4C9A,A592": // START_PVP (playerId, targetPlayerId, roomId): スタミナを 1 使う
					p = Args(paramList, 3);
					Heal(ref a.stamina, ref a.staminaTime, PvpStaminaMax, PvpStaminaHealSec, now);
					a.stamina = Math.Max(0, a.stamina - 1);
					a.battle = new int[] { int.Parse(p[1]), int.Parse(p[2]) };
					return Json(Obj("latestStamina", "" + a.stamina, "latestStaminaUpdateUnixtime", a.staminaTime));
				case "965A,4577,85A2": // FINISH_PVP (playerId, battleResult): 1 = 勝ち。勝てば始めた部屋の b を加算
					p = Args(paramList, 2);
					bool win = p[1] == "1";
					if (win && a.battle != null) {
						int roomId = a.battle[1];
						int bp = roomId >= 1 && roomId <= roomB.Length ? roomB[roomId - 1] : AutoMatchBattlePoint;
						a.battlePoint += bp;
						a.pvpPoint[campaign] = Point(a.pvpPoint, campaign) + bp;
						int rank = Ranking(x => x.pvpPoint, campaign).IndexOf(a) + 1;
						if (a.maxRank == -1 || rank < a.maxRank) {
							a.maxRank = rank;
						}
					}
					a.battle = null;
					return Json(Obj("status", win ? 1 : 2));
				case "2DCE,4DFD,B91B": // STAMINA_RESTORE (playerId)
					a.stamina = PvpStaminaMax;
					a.staminaTime = now;
					return Json(Obj("latestStamina", "" + a.stamina));
				case "ECA0,4740,8087": // SET_PREMIRE_DEFLATED (playerId, targetCampaignId)
					p = Args(paramList, 2);
					a.premium.Add(int.Parse(p[1]));
					return Json(Obj("status", 1));
				case "A9B3,4340,AF4F": // PVP_GET_RANKING_LIST (rankingIndex, campaignId)
					p = Args(paramList, 2);
					int target = int.Parse(p[1]);
					return Json(Obj(
						"rows", RankingRows(Ranking(x => x.pvpPoint, target), x => x.pvpPoint, target),
						"premireWinner", accounts.Where(x => x.premium.Contains(target)).Select(x => (object)Obj("playerId", "" + x.id)).ToList()));
				case "6762,4ED7,A73B": // PVP_GET_CURRENT_RANK (playerId)
					return CurrentRank(a, x => x.pvpPoint, campaign);
				case "042C,4085,B00E": // PVP_GET_OLD_RANK (rankingIndex, playerId)
					p = Args(paramList, 2);
					int index = int.Parse(p[0]);
					if (index < 1) {
						return Json(Obj("status", 41));
					}
					int old = Ranking(x => x.pvpPoint, campaign - index).IndexOf(a) + 1;
					if (old == 0) {
						return Json(Obj("status", 0));
					}
					return Json(Obj("status", 1, "rank", old, "point", "" + Point(a.pvpPoint, campaign - index)));
			}
			return null;
		}

		static IEnumerable<Account> Opponents(Account a)
		{
			return accounts.Where(o => o != a && o.party != null);
		}

		static string MatchReply(Account o)
		{
			if (o == null) {
				return Json(Obj("isSearchSucceeded", "false"));
			}
			return Json(Obj("isSearchSucceeded", "true", "playerId", "" + o.id, "name", o.name, "partyData", o.party));
		}

		/// <summary>おすすめ部屋: 攻撃力の桁数が o 以下になる最初の部屋（クライアントと同じ決め方）</summary>
		static int RoomOf(BigInteger attack)
		{
			int digits = attack.ToString().Length;
			for (int i = 0; i < roomO.Length; i++) {
				if (digits <= roomO[i]) {
					return i + 1;
				}
			}
			return roomO.Length;
		}
	}
}
