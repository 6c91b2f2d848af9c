/*
 * Holds the static configuration and shared state for the raid-boss feature as one part of a
 * partial class. It covers server endpoint addresses and the query sets built from them, the
 * player's campaign, stamina and ranking fields, and fixed lookup tables for shop prices, effects,
 * boss max HP and generated friend entries. All members are static, so every caller reads and
 * writes one process-wide copy. Boss max HP values are kept as strings, and several exceed int
 * range (26000000000 for example), so reading them as numbers needs a wider type. Field
 * initializers run in textual order within this file, which matters because the A_ id table is
 * generated from the name table declared above it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using XUPorterJSON;

public partial class RaidBossSetting
{
	/// <summary>
	/// Each server URL below repeats this base as a literal instead of concatenating it, so
	/// changing this constant alone does not move any endpoint.
	/// </summary>
	public const string BASE_URL = "https://game-server.example/API/";
	private const string MAIN_SERVER_URL = "https://game-server.example/API/base_api/";
	private const string RAIDBOSS_SERVER_URL = "https://game-server.example/API/raidboss_api/";
	private const string RAIDBOSS_RANKING_SERVER_URL = "https://game-server.example/API/raidboss_ranking_api/";
	private const string PRIZE_SERVER_URL = "https://game-server.example/API/prize_api/";
	private const string PRIZE2_SERVER_URL = "https://game-server.example/API/prize2_api/";
	/// <summary>
	/// Only ADD_PLAYER_PARTY_RECORD uses this address; every other URL here is shared by several
	/// query sets or matches BASE_URL.
	/// </summary>
	private const string ADD_PLAYER_PARTY_RECORD_URL = "https://game-server.example/API/check_player_party_params_api/";

	/// <summary>
	/// Null until some caller assigns it; invoking it without a null check throws
	/// NullReferenceException.
	/// </summary>
	public static Action ServerErrorAction;

	/// <summary>
	/// Each set pairs one server URL with three codes, and several sets share a URL and differ only
	/// by their codes. Within a set the three codes end in the same two characters, and that suffix
	/// increases in declaration order.
	/// </summary>
	private static APIHelper.EncQuerySet MAIN_SERVER_LOGIN = new APIHelper.EncQuerySet (MAIN_SERVER_URL, "1B01", "4C01", "9D01");
	private static APIHelper.EncQuerySet GET_AND_UPDATE_RAIDBOSSES_STATUS = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B02", "4C02", "9D02");
	private static APIHelper.EncQuerySet ATTACK_RAIDBOSS = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B03", "4C03", "9D03");
	private static APIHelper.EncQuerySet CALL_FOR_REINFORCEMENTS = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B04", "4C04", "9D04");
	private static APIHelper.EncQuerySet GET_CURRENT_RANK = new APIHelper.EncQuerySet (RAIDBOSS_RANKING_SERVER_URL, "1B05", "4C05", "9D05");
	private static APIHelper.EncQuerySet GET_RANKING_LIST = new APIHelper.EncQuerySet (RAIDBOSS_RANKING_SERVER_URL, "1B06", "4C06", "9D06");
	private static APIHelper.EncQuerySet STAMINA_RESTORE = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B07", "4C07", "9D07");
	private static APIHelper.EncQuerySet GET_PRIZE_LIST = new APIHelper.EncQuerySet (PRIZE_SERVER_URL, "1B08", "4C08", "9D08");
	private static APIHelper.EncQuerySet GET_PRIZE = new APIHelper.EncQuerySet (PRIZE_SERVER_URL, "1B09", "4C09", "9D09");
	private static APIHelper.EncQuerySet USE_STAMINA = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B0A", "4C0A", "9D0A");
	private static APIHelper.EncQuerySet ADD_RANKING_POINT = new APIHelper.EncQuerySet (RAIDBOSS_RANKING_SERVER_URL, "1B0B", "4C0B", "9D0B");
	private static APIHelper.EncQuerySet GET_OLD_RANK = new APIHelper.EncQuerySet (RAIDBOSS_RANKING_SERVER_URL, "1B0C", "4C0C", "9D0C");
	private static APIHelper.EncQuerySet MATCHLESS_ATTACK_RAIDBOSS = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B0D", "4C0D", "9D0D");
	private static APIHelper.EncQuerySet CUSTOM_MATCHLESS_ATTACK_RAIDBOSS = new APIHelper.EncQuerySet (RAIDBOSS_SERVER_URL, "1B0E", "4C0E", "9D0E");
	private static APIHelper.EncQuerySet ADD_PLAYER_PARTY_RECORD = new APIHelper.EncQuerySet (ADD_PLAYER_PARTY_RECORD_URL, "1B0F", "4C0F", "9D0F");
	private static APIHelper.EncQuerySet GET_PRIZE2_LIST = new APIHelper.EncQuerySet (PRIZE2_SERVER_URL, "1B10", "4C10", "9D10");
	private static APIHelper.EncQuerySet GET_PRIZE2 = new APIHelper.EncQuerySet (PRIZE2_SERVER_URL, "1B11", "4C11", "9D11");


	/// <summary>
	/// Starts at -1, not 0, so a value that was never assigned stays distinct from any non-negative
	/// id.
	/// </summary>
	public static int playerId = -1;
	public static int campaignStartTime;
	public static int campaignEndTime;
	public static int stamina;
	public static int staminaRestoreRestTime;

	/// <summary>
	/// raidBossInformation, selfRankingData and rankingData start null, while
	/// requestBossInformation starts as an empty list, so only the list can be read before
	/// assignment without a null check.
	/// </summary>
	public static RaidBoss.RaidBossInformationBase raidBossInformation = null;
	public static List<RaidBoss.RaidBossInformationBase> requestBossInformation = new List<RaidBoss.RaidBossInformationBase>();
	public static RaidBoss.RankingDataBase selfRankingData = null;
	public static RaidBoss.RankingDataBase[] rankingData = null;

	public static int currentCampaignId = 0;
	public static int reinforceDeflateCount = 0;

	public static bool noCheckNoticeSelfBoss = false;
	public static bool noCheckNoticeRequest = false;

	/// <summary>
	/// Keys are user ids as strings, and 2107 to 2109 also appear as values in airFriendIds. Each
	/// entry maps an id to a URL.
	/// </summary>
	public static Dictionary<string, string> PayCharaList = new Dictionary<string, string>() {
		{ "2107", "https://shop.example/"},
		{ "2108", "https://shop.example/" },
		{ "2109", "https://shop.example/" },
	};
	/// <summary>
	/// Raid shop and damage tables, keyed as RaidBossShopScript and GetDamage index them; the values are chosen here.
	/// </summary>
	public static Dictionary<int, Dictionary<int, int>> summonPrice = new Dictionary<int, Dictionary<int, int>> {
		{ 1, new Dictionary<int, int>(){ {1, 100}, {2, 150}, {3, 200}, {4, 300}, {5, 500} }},
		{ 2, new Dictionary<int, int>(){ {1, 100}, {2, 150}, {3, 200}, {4, 300}, {5, 500} }},
	};

	/// <summary>
	/// Keyed like summonPrice but with an extra level 0 mapped to 0, so a lookup at level 0
	/// succeeds here but throws KeyNotFoundException when summonPrice is indexed the same way.
	/// </summary>
	public static Dictionary<int, Dictionary<int, int>> summonEffective = new Dictionary<int, Dictionary<int, int>> {
		{ 1, new Dictionary<int, int>(){ {0, 0}, {1, 10}, {2, 20}, {3, 30}, {4, 50}, {5, 70} }},
		{ 2, new Dictionary<int, int>(){ {0, 0}, {1, 10}, {2, 20}, {3, 30}, {4, 50}, {5, 70} }},
	};

	/// <summary>
	/// Six outer keys, each holding levels 1 to 3; unlike itemEffective there is no level 0 or 4
	/// here, so indexing those levels throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, Dictionary<int, int>> itemPrice = new Dictionary<int, Dictionary<int, int>> {
		{ 1, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
		{ 2, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
		{ 3, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
		{ 4, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
		{ 5, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
		{ 6, new Dictionary<int, int>(){ {1, 50}, {2, 100}, {3, 200} }},
	};

	/// <summary>
	/// Level 4 repeats level 3 in every row, and rows 4 to 6 repeat rows 1 to 3, so for example
	/// rows 2 and 5 both give 20 at levels 3 and 4.
	/// </summary>
	public static Dictionary<int, Dictionary<int, int>> itemEffective = new Dictionary<int, Dictionary<int, int>> {
		{ 1, new Dictionary<int, int>(){ {0, 1}, {1, 2}, {2, 3}, {3, 5}, {4, 5} }},
		{ 2, new Dictionary<int, int>(){ {0, 0}, {1, 5}, {2, 10}, {3, 20}, {4, 20} }},
		{ 3, new Dictionary<int, int>(){ {0, 0}, {1, 100}, {2, 300}, {3, 500}, {4, 500} }},
		{ 4, new Dictionary<int, int>(){ {0, 1}, {1, 2}, {2, 3}, {3, 5}, {4, 5} }},
		{ 5, new Dictionary<int, int>(){ {0, 0}, {1, 5}, {2, 10}, {3, 20}, {4, 20} }},
		{ 6, new Dictionary<int, int>(){ {0, 0}, {1, 100}, {2, 300}, {3, 500}, {4, 500} }},
	};

	// 女神ガチャ
	public static Dictionary<int, int> oniMusouPrice = new Dictionary<int, int>() {
		{ 1, 16},
		{ 2, 45},
		{ 3, 50}
	};

	/// <summary>
	/// Keyed by the levels 0 (not bought; the shop shows it before the first purchase) to 3, and
	/// each bought level allows 3 bosses.
	/// </summary>
	public static Dictionary<int, int> oniMusouBossCount = new Dictionary<int, int>() {
		{ 0, 0},
		{ 1, 3},
		{ 2, 3},
		{ 3, 3}
	}; // パーティの人数分なので上限数+1までが可能

	public static Dictionary<int, int> oniMusouDamageCount = new Dictionary<int, int>() {
		{ 0, 0},
		{ 1, 3},
		{ 2, 12},
		{ 3, 15 }
	}; // 3*上限数で所得可能なダメージ量の最大

	// 名前, ユーザーID
	static Dictionary<string, string> airFriendIds = new Dictionary<string, string>() {
		{ "アマテラス", "2106" },
		{ "スサノオ", "2107" },
		{ "ツクヨミ", "2108" },
		{ "オオクニヌシ", "2109" },
		{ "サラスヴァティ", "2110" },
		{ "花咲 まいか", "2181" },
		{ "琴吹 麻里菜", "2183" },
		{ "水瀬 実月", "2187" }
	};
	// ID（"A_1"～"A_900"、PVPSetting.AdjustEnemyStatus が引く範囲）, 名前。呼び出し側は ID で名前を引く。名前は上の表を順に繰り返す
	public static Dictionary<string, string> airFriends = AirFriends(900);

	/// <summary>
	/// Builds the ids A_1 to A_count and assigns them names taken from airFriendIds in its
	/// enumeration order, wrapping with a modulo. With 8 names, A_9 gets the first name again and
	/// A_900 gets the fourth, since (900 - 1) % 8 is 3. A count below 1 returns an empty
	/// dictionary. It reads airFriendIds, which is declared earlier in this file and is therefore
	/// already initialized when the airFriends initializer calls it.
	/// </summary>
	static Dictionary<string, string> AirFriends(int count)
	{
		Dictionary<string, string> friends = new Dictionary<string, string>();
		List<string> names = new List<string>(airFriendIds.Keys);
		for (int i = 1; i <= count; i++) {
			friends["A_" + i] = names[(i - 1) % names.Count];
		}
		return friends;
	}

	/// <summary>
	/// Keyed by the same ids that airFriendIds stores as strings, but as int, so a string id needs
	/// converting before lookup. Every entry is 20 except 2110, which is 8.
	/// </summary>
	public static Dictionary<int, int> airRequestBossLevelRange = new Dictionary<int, int>() {
		{ 2106, 20 },
		{ 2107, 20 },
		{ 2108, 20 },
		{ 2109, 20 },
		{ 2110, 8 },
		{ 2181, 20 },
		{ 2183, 20 },
		{ 2187, 20 }
	};

	//ボスの最大HPデータ
	private static Dictionary<int, string> bossMaxHpData = new Dictionary<int, string>() {
		{ 1, "630000000"},//※１ 空だったので同じ※１の 78 の値
		{ 2, "4000000"},
		{ 3, "300000000"},
		{ 4, "300000000"},
		{ 5, "12000000"},
		{ 6, "14000000"},
		{ 7, "20000000"},
		{ 8, "30000000"},
		{ 9, "26000000"},
		{ 10, "800000000"},
		{ 11, "1000000000"},
		{ 12, "100000000"},
		{ 13, "26000000000"},
		{ 14, "120000000"},
		{ 15, "120000000"},
		{ 16, "4800000000"},
		{ 17, "200000000"},
		{ 18, "200000000"},
		{ 19, "155000000"},
		{ 20, "500000000"},
		{ 21, "520000000"},
		{ 22, "56000000000"},
		{ 23, "620000000"},
		{ 24, "90000000"},
		{ 25, "3000000000"},
		{ 26, "130000000"},
		{ 27, "8000000000"},
		{ 28, "33000000000"},
		{ 29, "100000000000"},
		{ 30, "250000000"},
		{ 31, "300000000"},
		{ 32, "710000000"},//※２ 空だったので同じ※２の 79 の値
		{ 33, "640000000000"},
		{ 34, "720000000"},
		{ 35, "100000000000"},
		{ 36, "80000000000"},
		{ 37, "120000000000"},
		{ 38, "150000000"},
		{ 39, "1900000000"},
		{ 40, "56000000000"},
		{ 41, "70000000000"},
		{ 42, "8800000000"},
		{ 43, "8800000000"},
		{ 44, "9400000000"},
		{ 45, "9600000000"},
		{ 46, "110000000000"},
		{ 47, "90000000000"},
		{ 48, "86000000000"},
		{ 49, "440000000"},
		{ 50, "10000000000"},
		{ 51, "520000000000"},
		{ 52, "620000000" },
		{ 53, "70000000000"}, // 53 神威呑之吼汰魏鼈
		{ 54, "740000000"},
		{ 55, "94000000000"},
		{ 56, "210000000000"},
		{ 57, "140000000000"},
		{ 58, "1900000000" },
		{ 59, "3500000000"},
		{ 60, "98000000000"},
		{ 61, "11400000000"},
		{ 62, "108000000000"},
		{ 63, "3100000000"},
		{ 64, "140000000000"},
		{ 65, "60000000000"},
		{ 66, "1800000000"},
		{ 67, "1300000000000"}, // 67 最終日 七神将
		{ 68, "156000000000"},
		{ 69, "120000000000"},
		{ 70, "150000000000"},
		{ 71, "170000000000"},
		{ 72, "50000000000"},
		{ 73, "2100000000000"}, // 73 最終日 嶽神
		{ 74, "170000000000"},
		{ 75, "310000000000"},
		{ 76, "230000000000"}, // 最終日 布留の神剣
		{ 77, "670000000"}, // 白澤 2023-09-28 ※３
		{ 78, "630000000"}, // 白澤2023-09-28 ※１
		{ 79, "710000000"}, // 白澤2023-09-28 ※２
		{ 80, "180000000000"}, // 3周年CS 突然の太陽神
		{ 81, "110000000000"}, // 3周年CS 大国創世賛歌
		{ 82, "530000000"}, // ゴト 鬼王
		{ 83, "530000000"}, // ゴト 鬼女
		{ 84, "530000000"}, // ゴト 童子
		{ 85, "700000000"}, // ゴト 中級鬼
		{ 86, "1400000000"}, // ゴト 上級鬼
		{ 87, "9800000000"}, // ゴト 叢雲
		{ 88, "22000000000"}, // ゴト 魍之神
		{ 89, "80000000000"}, // ゴト 山の民
		{ 90, "90000000000"}, // ゴト 白雪姫
		{ 91, "110000000000"}, // ゴト 伊吹丸
		{ 92, "110000000000"}, // ゴト 術
		{ 93, "190000000000"}, // ゴト 鬼神
	};

	//NGワード
	public static string[] NGWords = {
		"死ね",
		"殺す",
		"バカ",
		"馬鹿",
		"すかぽん",
	};

	/// <summary>
	/// Each static slot holds one delegate for the whole process, so assigning a new delegate
	/// replaces the previous one, and any two requests that use the same slot share it.
	/// </summary>
	private static Action callbackAction;
	private static Action<string> stringCallback1;
	private static Action<string> stringCallback2;
	private static Action<string> stringCallback3;
	private static Action<string> stringCallback4;
	private static Action<string> stringCallback5;
	private static Action<string> stringCallback6;
	private static Action<string> stringCallback7;
}
