// Stand-in for the game server's raid-boss APIs: bosses, attacks, help requests, prizes, stamina, rankings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.Json;

namespace GameServer
{
	public static partial class Server
	{
		const int RaidStaminaMax = 3;
		const long RaidStaminaHealSec = 1800;
		const long BossLifeSec = 2 * 60 * 60;
		// 1 週ごと、日本時間月曜 4:00 に切り替わる。2015-01-05 04:00 JST 開始が第 1 回
		const long RaidEpoch = 1420398000;
		const long RaidPeriod = 7 * 86400;

		class Boss
		{
			public int id;
			public int campaignId;
			public int level;
			public Account detector;
			public BigInteger maxHp;
			public BigInteger hp;
			public long insertTime;
			public bool escaped;
			public bool requested;
			public List<KeyValuePair<string, BigInteger>> histories = new List<KeyValuePair<string, BigInteger>>();
			public List<Account> reinforcements = new List<Account>();
			public List<(string id, long? time)> airFriends = new List<(string id, long? time)>();
			public List<(string id, long time, BigInteger damage)> airAttacks = new List<(string id, long time, BigInteger damage)>();
		}

		class Prize
		{
			public int id;
			public Account owner;
			public Boss boss;
			public int quantity;
			public bool taken;
		}

		static readonly List<Boss> bosses = new List<Boss>();
		static readonly List<Prize> prizes = new List<Prize>();

		static int RaidCampaign(long now)
		{
			return 1 + (int)Math.Max(0, (now - RaidEpoch) / RaidPeriod);
		}

		static long RaidStart(int campaign)
		{
			return RaidEpoch + (campaign - 1) * RaidPeriod;
		}

		static Dictionary<string, object> WeeklyData(int campaign)
		{
			return Obj("campaignId", campaign, "currentCampaignStartSec", RaidStart(campaign), "currentCampaignLastDateSec", RaidStart(campaign) + RaidPeriod);
		}

		/// <summary>null = レイドの API ではない</summary>
		static string Raid(Account a, string code, string paramList, long now)
		{
			int campaign = RaidCampaign(now);
			string[] p;
			Boss b;
			Tick(now);
			Heal(ref a.raidStamina, ref a.raidStaminaTime, RaidStaminaMax, RaidStaminaHealSec, now);
			switch (code) {
				case "1B02,4C02,9D02": // GET_AND_UPDATE_RAIDBOSSES_STATUS (playerId): 自分のボスがいなくて、倒したボスの報酬も受け取り済みなら出現させる
					if (OwnBoss(a) == null && !prizes.Any(x => x.owner == a && x.boss.detector == a && !x.taken)) {
						NewBoss(a, now);
					}
					return Json(Obj(
						"currentCampaignId", campaign,
						"player", Obj("latestStamina", "" + a.raidStamina,
							"nextStaminaHealSec", a.raidStamina >= RaidStaminaMax ? 0 : a.raidStaminaTime + RaidStaminaHealSec - now,
							"reinforceDeflateCount", "" + a.reinforceDeflateCount),
						"campaignData", Obj("currentCampaignStartSec", RaidStart(campaign), "currentCampaignLastDateSec", RaidStart(campaign) + RaidPeriod),
						"bossDatas", bosses.Where(x => Alive(x) && (x.detector == a || x.reinforcements.Contains(a))).Select(x => (object)Obj(
							"id", "" + x.id,
							"detectorPlayerId", "" + x.detector.id,
							"detectorPlayerName", x.detector.name,
							"level", "" + x.level,
							"maxHitpointBignum", x.maxHp.ToString(),
							"currentHitpointBignum", x.hp.ToString(),
							"insertUnixtime", "" + x.insertTime,
							"campaignId", "" + x.campaignId,
							"attackHistoriesJSON", Json(Histories(x)),
							"reinforcementIDs", Reinforcements(x))).ToList()));
				case "1B03,4C03,9D03": // ATTACK_RAIDBOSS (playerId, raidbossId, damage): 倒したら撃破者の報酬 ID を返す
					p = Args(paramList, 3);
					b = bosses.FirstOrDefault(x => x.id == int.Parse(p[1]));
					if (b == null || !Alive(b)) {
						return Json(Obj("currentHitpointBignum", "0"));
					}
					// 他人のボスへの初回攻撃は行動力を使わない
					if (b.detector == a || b.histories.Any(h => h.Key == "" + a.id)) {
						UseRaidStamina(a, 1);
					}
					if (b.detector != a && !b.reinforcements.Contains(a)) {
						b.reinforcements.Add(a);
					}
					Prize prize = Damage(b, "" + a.id, BigInteger.Parse(p[2]), a);
					if (prize == null) {
						return Json(Obj("currentHitpointBignum", b.hp.ToString()));
					}
					return Json(Obj("currentHitpointBignum", "0", "prizeId", prize.id));
				case "1B0D,4C0D,9D0D": // MATCHLESS_ATTACK_RAIDBOSS (playerId, raidbossId, damage)
					p = Args(paramList, 3);
					return Musou(a, int.Parse(p[1]), BigInteger.Parse(p[2]), 100, now);
				case "1B0E,4C0E,9D0E": // CUSTOM_MATCHLESS_ATTACK_RAIDBOSS (playerId, raidbossId, damage, bossCount)
					p = Args(paramList, 4);
					return Musou(a, int.Parse(p[1]), BigInteger.Parse(p[2]), int.Parse(p[3]), now);
				case "1B04,4C04,9D04": // CALL_FOR_REINFORCEMENTS (playerId, raidbossId, json)
					p = Args(paramList, 3);
					b = OwnBoss(a);
					if (b == null || b.id != int.Parse(p[1])) {
						return Json(Obj("reinforcementCount", "0"));
					}
					// 送られたエアフレンドを名簿に載せ、攻撃は予定時刻に入れる（初回の要請だけ）
					if (!b.requested) {
						b.requested = true;
						using (JsonDocument doc = JsonDocument.Parse(p[2])) {
							foreach (JsonElement e in doc.RootElement.EnumerateArray()) {
								JsonElement time, damage;
								if (e.TryGetProperty("unixtime", out time) && e.TryGetProperty("damage", out damage)) {
									b.airFriends.Add((e.GetProperty("id").GetString(), time.GetInt64()));
									b.airAttacks.Add((e.GetProperty("id").GetString(), time.GetInt64(), BigInteger.Parse(damage.GetString())));
								} else {
									b.airFriends.Add((e.GetProperty("id").GetString(), null));
								}
							}
						}
					}
					foreach (Account x in accounts.Where(x => x != a && !b.reinforcements.Contains(x))
						.OrderBy(x => BigInteger.Abs(x.record - a.record)).ThenBy(x => x.id).Take(10 - b.reinforcements.Count).ToList()) {
						b.reinforcements.Add(x);
					}
					return Json(Obj("reinforcementCount", "" + (b.reinforcements.Count + b.airFriends.Count)));
				case "1B08,4C08,9D08": // GET_PRIZE_LIST (playerId)
					List<object> rows = prizes.Where(x => x.owner == a && !x.taken).Select(x => (object)Obj(
						"id", "" + x.id,
						"quantity", "" + x.quantity,
						"additionalJSON", Json(Obj(
							"detectorPlayerId", "" + x.boss.detector.id,
							"detectorPlayerName", x.boss.detector.name,
							"level", "" + x.boss.level,
							"campaignId", "" + x.boss.campaignId,
							"attackHistories", Histories(x.boss),
							"reinforcements", Reinforcements(x.boss))))).ToList();
					return Json(Obj("total", rows.Count, "rows", rows));
				case "1B09,4C09,9D09": // GET_PRIZE (playerId, prizeId): 受け取った分をボスのキャンペーンの得点に
					p = Args(paramList, 2);
					Prize got = prizes.FirstOrDefault(x => x.id == int.Parse(p[1]) && x.owner == a && !x.taken);
					if (got == null) {
						return "false";
					}
					got.taken = true;
					a.raidPoint[got.boss.campaignId] = Point(a.raidPoint, got.boss.campaignId) + got.quantity;
					return "true";
				case "1B07,4C07,9D07": // STAMINA_RESTORE (playerId)
					a.raidStamina = RaidStaminaMax;
					a.raidStaminaTime = now;
					return "true";
				case "1B0A,4C0A,9D0A": // USE_STAMINA (playerId)
					UseRaidStamina(a, 1);
					return Json(Obj("latestStamina", "" + a.raidStamina));
				case "1B06,4C06,9D06": // GET_RANKING_LIST (rankingIndex)
					int listed = campaign - int.Parse(paramList);
					return Json(Obj("rows", RankingRows(Ranking(x => x.raidPoint, listed), x => x.raidPoint, listed)));
				case "1B05,4C05,9D05": // GET_CURRENT_RANK (playerId)
					return CurrentRank(a, x => x.raidPoint, campaign);
				case "1B0C,4C0C,9D0C": // GET_OLD_RANK (rankingIndex, playerId)
					p = Args(paramList, 2);
					int index = int.Parse(p[0]);
					if (index < 1) {
						return Json(Obj("status", 41));
					}
					int old = Ranking(x => x.raidPoint, campaign - index).IndexOf(a) + 1;
					if (old == 0) {
						return Json(Obj("status", 0, "weeklyData", WeeklyData(campaign - index)));
					}
					return Json(Obj("status", 1, "rank", old, "point", "" + Point(a.raidPoint, campaign - index), "weeklyData", WeeklyData(campaign - index)));
				case "1B0B,4C0B,9D0B": // ADD_RANKING_POINT (playerId, point, campaignId)
					p = Args(paramList, 3);
					int pointCampaign = int.Parse(p[2]);
					a.raidPoint[pointCampaign] = Point(a.raidPoint, pointCampaign) + long.Parse(p[1]);
					return Json(Obj("point", "" + a.raidPoint[pointCampaign]));
				case "1B0F,4C0F,9D0F": // ADD_PLAYER_PARTY_RECORD (playerId, attack, {"charas":[...]}): 救援者選びに使う
					p = Args(paramList, 3);
					a.record = BigInteger.Parse(p[1]);
					return "true";
				case "1B10,4C10,9D10": // GET_PRIZE2_LIST (playerId): まだ受け取っていない課金キャラの報酬
					return Json(Obj("rows", a.payCharaPrizes.Select(x => (object)Obj("id", x.Key, "type", x.Value)).ToList()));
				case "1B11,4C11,9D11": // GET_PRIZE2 (playerId, prizeId): 受け取り済みにする
					p = Args(paramList, 2);
					return a.payCharaPrizes.Remove(p[1]) ? "true" : "false";
			}
			return null;
		}

		/// <summary>
		/// 課金キャラの報酬はゲームの外の購入から来るので、コマンドラインからは置けない。テストだけが呼ぶ
		/// </summary>
		public static void AddPayCharaPrize(int playerId, string prizeId, string type)
		{
			lock (gate) {
				accounts.First(x => x.id == playerId).payCharaPrizes[prizeId] = type;
			}
		}

		static bool Alive(Boss b)
		{
			return b.hp > 0 && !b.escaped;
		}

		static Boss OwnBoss(Account a)
		{
			return bosses.FirstOrDefault(x => x.detector == a && Alive(x));
		}

		/// <summary>自分のボスを今のキャンペーンでの到達レベルで出す</summary>
		static Boss NewBoss(Account a, long now)
		{
			int campaign = RaidCampaign(now);
			int level;
			if (!a.bossLevel.TryGetValue(campaign, out level)) {
				level = 1;
			}
			// ID は出現時刻から（端末は ID ごとに「見た」印を保存するので、サーバーを起動し直しても重ならない）
			int id = bosses.Count == 0 ? (int)(now % 1000000000) : bosses[bosses.Count - 1].id + 1;
			Boss b = new Boss { id = id, campaignId = campaign, level = level, detector = a, maxHp = MaxHp(level), insertTime = now };
			b.hp = b.maxHp;
			bosses.Add(b);
			return b;
		}

		/// <summary>クライアントの表（RaidBossSetting.GetBossMaxHpData）と同じ最大 HP。救援要請と無双はクライアントがこの表で計算する</summary>
		static BigInteger MaxHp(int level)
		{
			return BigInteger.Parse(RaidBossSetting.GetBossMaxHpData(level), CultureInfo.InvariantCulture);
		}

		/// <summary>予定時刻の来たエアフレンドの攻撃を入れ、2 時間を過ぎたボスを逃がす</summary>
		static void Tick(long now)
		{
			foreach (Boss b in bosses.Where(Alive).ToList()) {
				long end = b.insertTime + BossLifeSec;
				foreach (var air in b.airAttacks.Where(x => x.time <= Math.Min(now, end)).OrderBy(x => x.time).ToList()) {
					b.airAttacks.Remove(air);
					if (Alive(b)) {
						Damage(b, air.id, air.damage, null);
					}
				}
				if (Alive(b) && now >= end) {
					b.escaped = true;
				}
			}
		}

		/// <summary>攻撃を記録して HP を減らす。倒したら報酬を配り、撃破者（いれば）の報酬を返す</summary>
		static Prize Damage(Boss b, string attackerId, BigInteger damage, Account killer)
		{
			b.histories.Add(new KeyValuePair<string, BigInteger>(attackerId, damage));
			b.hp -= damage;
			if (b.hp > 0) {
				return null;
			}
			b.hp = 0;
			return Defeat(b, killer, false);
		}

		/// <summary>
		/// 撃破: 発見者と、攻撃した本物の救援者に報酬（ガチャポイント 200+レベル-1、救援者は半分）。
		/// 無双ではクライアントが発見者のポイントを自分で足すので発見者には出さない。
		/// </summary>
		static Prize Defeat(Boss b, Account killer, bool musou)
		{
			int point = 200 + b.level - 1;
			Prize killerPrize = null;
			foreach (Account x in accounts.Where(x => x == b.detector || b.histories.Any(h => h.Key == "" + x.id)).ToList()) {
				if (x != b.detector) {
					x.reinforceDeflateCount++;
				} else if (musou) {
					continue;
				}
				Prize prize = new Prize { id = prizes.Count + 1, owner = x, boss = b, quantity = x == b.detector ? point : point / 2 };
				prizes.Add(prize);
				if (x == killer) {
					killerPrize = prize;
				}
			}
			int reached;
			b.detector.bossLevel.TryGetValue(b.campaignId, out reached);
			b.detector.bossLevel[b.campaignId] = Math.Max(reached, b.level + 1);
			return killerPrize;
		}

		/// <summary>
		/// 無双: 同じダメージで自分のボスを続けて倒す（次は 1 つ上のレベルの最大 HP）。倒せなかったボスには
		/// そのダメージを入れる。倒した数と、そのガチャポイントの合計（ランキング得点にも加算）を返す。
		/// </summary>
		static string Musou(Account a, int bossId, BigInteger damage, int maxCount, long now)
		{
			Boss b = OwnBoss(a);
			if (b == null || b.id != bossId) {
				return Json(Obj("deflateCount", "0", "totalPoint", "0"));
			}
			UseRaidStamina(a, RaidStaminaMax);
			int count = 0;
			int total = 0;
			BigInteger hp = b.hp;
			while (count < maxCount && damage >= hp) {
				total += 200 + b.level + count - 1;
				count++;
				hp = MaxHp(b.level + count);
			}
			Boss rest = b;
			if (count > 0) {
				b.histories.Add(new KeyValuePair<string, BigInteger>("" + a.id, b.hp));
				b.hp = 0;
				Defeat(b, a, true);
				a.bossLevel[b.campaignId] = b.level + count;
				rest = count < maxCount ? NewBoss(a, now) : null;
			}
			if (rest != null && damage < rest.hp) {
				Damage(rest, "" + a.id, damage, a);
			}
			int campaign = RaidCampaign(now);
			a.raidPoint[campaign] = Point(a.raidPoint, campaign) + total;
			return Json(Obj("deflateCount", "" + count, "totalPoint", "" + total));
		}

		/// <summary>Raid() が先に回復させているので、満タンからでも回復の起点は今</summary>
		static void UseRaidStamina(Account a, int amount)
		{
			a.raidStamina = Math.Max(0, a.raidStamina - amount);
		}

		static List<object> Histories(Boss b)
		{
			return b.histories.Select(h => (object)Obj("id", h.Key, "damage", h.Value.ToString())).ToList();
		}

		/// <summary>本物の救援者と、要請で呼んだエアフレンド（クライアントが ID で名前を引く。攻撃する者は予定時刻つき）</summary>
		static List<object> Reinforcements(Boss b)
		{
			List<object> list = b.reinforcements.Select(x => (object)Obj("id", "" + x.id, "name", x.name)).ToList();
			foreach (var air in b.airFriends) {
				list.Add(air.time == null ? Obj("id", air.id, "name", "") : Obj("id", air.id, "name", "", "unixtime", air.time.Value));
			}
			return list;
		}
	}
}
