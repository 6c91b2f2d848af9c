/*
 * Holds the PvP mode's shared state and fixed data tables, and talks to the PvP server through
 * encrypted API calls. Each API_ method first checks for a user name and a valid playerId. It then
 * sends a semicolon-joined payload through APIHelper.CallEncryptionAPI and parses the MiniJSON
 * reply into the static fields. Finally it runs the caller's success action, or calls itself again
 * until maxRetry attempts are used up and then invokes ServerErrorAction. A party is a 12-slot
 * array that uses slots 1 to 11; PlayerPartyToString turns it into a JSON string for the server
 * and StringToPlayerParty reads it back. SetPlayerStatus fills playerParty before
 * API_LoadBasicData uploads it, and a matching call sets the target fields and roomId that
 * API_BattleStart later sends.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using ScottGarland;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// Every member of the outer class is static or const, so all state here is shared across the
/// program. The nested classes are plain field holders with no behaviour of their own.
/// </summary>
public class PVPSetting
{
	const string BASE_URL = "https://game-api.example/API/";
	const string MAIN_SERVER_URL = "https://game-api.example/API/base_api/";
	const string PVP_URL = "https://game-api.example/API/pvp_api/";
	/// <summary>
	/// This is the final failure path. It runs when an API_ method runs out of retries, when
	/// playerId is -1, and when StringToPlayerParty cannot parse a party string. The default body
	/// does nothing, so those failures stay silent unless another part of the program assigns a
	/// handler.
	/// </summary>
	public static System.Action ServerErrorAction = () => { };
	
	/// <summary>
	/// Each query set pairs PVP_URL with three identifiers and selects one server endpoint. Each
	/// set is passed to APIHelper.CallEncryptionAPI by exactly one API_ method below.
	/// </summary>
	static APIHelper.EncQuerySet GET_PVP_STATUSES_AND_UPDATE = new APIHelper.EncQuerySet (PVP_URL, "9FCC", "49B8", "99A8");
	static APIHelper.EncQuerySet GET_AUTOMATCHING_RESULT = new APIHelper.EncQuerySet (PVP_URL, "43C5", "43E9", "9653");
	static APIHelper.EncQuerySet GET_ROOM_MATCHING_RESULT = new APIHelper.EncQuerySet (PVP_URL, "57E3", "4395", "B34C");
	static APIHelper.EncQuerySet START_PVP = new APIHelper.EncQuerySet (PVP_URL, "4179", "4C9A", "A592");
	static APIHelper.EncQuerySet FINISH_PVP = new APIHelper.EncQuerySet (PVP_URL, "965A", "4577", "85A2");
	static APIHelper.EncQuerySet STAMINA_RESTORE = new APIHelper.EncQuerySet (PVP_URL, "2DCE", "4DFD", "B91B");
	static APIHelper.EncQuerySet SET_PREMIRE_DEFLATED = new APIHelper.EncQuerySet (PVP_URL, "ECA0", "4740", "8087");
	static APIHelper.EncQuerySet PVP_GET_RANKING_LIST = new APIHelper.EncQuerySet (PVP_URL, "A9B3", "4340", "AF4F");
	static APIHelper.EncQuerySet PVP_GET_CURRENT_RANK = new APIHelper.EncQuerySet (PVP_URL, "6762", "4ED7", "A73B");
	static APIHelper.EncQuerySet PVP_GET_OLD_RANK = new APIHelper.EncQuerySet (PVP_URL, "042C", "4085", "B00E");
	/// <summary>
	/// API_AutoMatching uses this set instead of GET_AUTOMATCHING_RESULT while the stored
	/// auto-matching count is below 2.
	/// </summary>
	static APIHelper.EncQuerySet GET_WINNABLE_AUTOMATCHING_RESULT = new APIHelper.EncQuerySet (PVP_URL, "7052", "4FC5", "94DA");

	/// <summary>
	/// One row of the ranking list built by API_RankingListGet. rank is the 1-based position in the
	/// server's rows, point is parsed from a string, and subjugationFlag marks players who also
	/// appear in the reply's premireWinner list.
	/// </summary>
	public class RankingDataBase
	{
		public string playerId;
		public string name;
		public int rank;
		public int point;
		public bool subjugationFlag;
	}
	
	/// <summary>
	/// Skill ids are spaced by 100 and are the values stored in every skill array. GetSkillName
	/// switches on them, and AdjustEnemyStatus clears the five stat-boost ids. The skillStatus
	/// entry at the same index holds the skill's strength, which GetSkillName shows as a count,
	/// seconds, a percentage or a tier depending on the id.
	/// </summary>
	public class Skill
	{
		public const int None = 0;
		public const int ChainAttack = 100;
		public const int Drain = 200;
		public const int Reflection = 300;
		public const int HpUP = 400;
		public const int AttackUP = 500;
		public const int AllHpUP = 600;
		public const int AllAttackUP = 700;
		public const int HelperAttackUp = 800;
		public const int AttackerKiller = 900;
		public const int WeakKiller = 1000;
		public const int HelperKiller = 1100;
		public const int Unrivaled = 1200;
		public const int Revival = 1300;
		public const int HpAttackUP = 1400;
		public const int RandomizeNoDamage = 1500;
		public const int RandomizeOnePunch = 1600;
		public const int PercentDamage = 1700;
	}
	
	/// <summary>
	/// One prize tier. In the rankingPrize table, the character tiers put a helper id (4001 to
	/// 4005) in prizeId.
	/// </summary>
	public class RankingPrizeSettingBase
	{
		public int borderRank;
		public string type;
		public int prizeId;	
	}

	/// <summary>
	/// Runtime record for one party member, helper, boss or generated opponent. hp, maxHp and
	/// attack are BigInteger so they can hold values far beyond long. The NextLevel fields and the
	/// skillName arrays are filled only by GetRealHelpCharacterData; the other builders in this
	/// class leave them null.
	/// </summary>
	public class RealHelpCharacterData
	{
		public int id;
		public string name;
		public BigInteger hp;
		public BigInteger maxHp;
		public BigInteger attack;
		public float hpMagnification;
		public float attackMagnification;
		public float hpMagnificationNextLevel;
		public float attackMagnificationNextLevel;
		public float actionCycle;
		public int level;
		public int maxLevel;
		public ScoutType scoutType;
		public BigInteger scoutPrice;
		public int[] skill;
		public int[] skillStatus;
		public int[] skillNextLevel;
		public int[] skillStatusNextLevel;
		public string[] skillName;
		public string[] skillNameNextLevel;
		public string attackEffectName;
		public string imageFileName;
		public string SSFileName;
		public string auraImageName;
	}
		
	/// <summary>
	/// Per-level table for a helper. scoutPrice, hpMagnification, attackMagnification, skill and
	/// skillStatus are indexed by level, so each needs maxLevel + 1 entries. Index 0 is a zero
	/// placeholder whose skill array is a single 0 (Skill.None). In every entry, sort equals the id
	/// times 100.
	/// </summary>
	public class HelpCharacterSettingBase
	{
		public string name;
		public int maxLevel;
		public ScoutType scoutType;
		public BigInteger[] scoutPrice;
		public float[] hpMagnification;
		public float[] attackMagnification;
		public int[][] skill;
		public int[][] skillStatus;
		public float actionCycle;
		public string attackEffectName;
		public string imageFileName;
		public string SSFileName;
		public int sort;
	}
	
	/// <summary>
	/// Fixed stats for a boss or a generated opponent. characterId must be a key of
	/// helpCharacterSetting, because GetBossData and GetAirUserJson take the name and visuals from
	/// there.
	/// </summary>
	public class BossDataBase
	{
		public int characterId;
		public BigInteger maxHp;
		public BigInteger attack;
		public int[] skill;
		public int[] skillStatus;
		public float actionCycle;
	}	
	
	/// <summary>
	/// Built by GetBossData by combining one bossSetting entry with the name and image fields of
	/// its helper character. ConvertFromRealBossData turns it into a RealHelpCharacterData.
	/// </summary>
	public class RealBossData
	{
		public int characterId;
		public string name;
		public string attackEffectName;
		public string imageFileName;
		public string SSFileName;
		public BigInteger maxHp;
		public BigInteger attack;
		public int[] skill;
		public int[] skillStatus;
		public float actionCycle;	
	}
	
	/// <summary>
	/// Every entry in SkillMaterialSetting begins with skill 1400 (HpAttackUP). That skill's status
	/// is the multiplier GetSkillName shows, and it is the key SetMaterialAutimatic ranks materials
	/// by.
	/// </summary>
	public class SkillMaterialSettingBase
	{
		public int[] skill;
		public int[] skillStatus;
		public ScoutType scoutType;
		public BigInteger scoutPrice;
		public string iconImageFileName;
		public int sort;
	}
	
	/// <summary>
	/// Same fields as SkillMaterialSettingBase plus its dictionary key as id. The arrays and
	/// scoutPrice are the table's own objects, because C# assigns references, not copies.
	/// </summary>
	public class RealSkillMaterialData
	{
		public int id;
		public int[] skill;
		public int[] skillStatus;
		public ScoutType scoutType;
		public BigInteger scoutPrice;
		public string iconImageFileName;
		public int sort;
	}		
	
	/// <summary>
	/// BattlePoint has value 0, so any table entry that sets no scoutType gets it. Helper ids 2001
	/// to 2014 and material ids 1001 to 1026 are such entries.
	/// </summary>
	public enum ScoutType
	{
		BattlePoint = 0,
		Dia = 1,
		Battle = 2,
		RankingPrize = 3,
		LimitedSale = 4,
	}
	
	/// <summary>
	/// Server clock taken from the last API_LoadBasicData reply; it stays 0 until that call
	/// succeeds.
	/// </summary>
	public static int serverUnixTime = 0;
	/// <summary>
	/// Holds 3 until API_LoadBasicData replaces it with the server's latestStamina.
	/// </summary>
	public static int stamina = 3;
	/// <summary>
	/// Seconds left on the stamina timer, computed once per API_LoadBasicData. It is not counted
	/// down here, and it comes out negative when the last server update is older than one interval.
	/// </summary>
	public static int staminaRestoreRestTime = 0;
	/// <summary>
	/// Timer interval in seconds, replaced by settings.staminaHealIntervalSec from the server
	/// reply.
	/// </summary>
	public static int staminaRestoreTimeBase = 180;
	/// <summary>
	/// Reads through to RaidBossSetting.playerId, and the setter discards its value, so the id can
	/// only change there. A value of -1 makes every API_ method call ServerErrorAction instead of
	/// sending a request.
	/// </summary>
	public static int playerId
	{
		get{ return RaidBossSetting.playerId; }
		set{}
	}
	/// <summary>
	/// Set by SetPlayerStatus and sent as a decimal string by API_LoadBasicData.
	/// </summary>
	public static BigInteger playerTotalAttack = new BigInteger("0");
	/// <summary>
	/// Slot 0 is never used. Slots 1 to 8 hold the player's best members and slots 9 to 11 the
	/// helpers, as placed by SetPlayerStatus. The size 12 matches PlayerPartyToString, which reads
	/// indexes 1 through 11.
	/// </summary>
	public static RealHelpCharacterData[] playerParty = new RealHelpCharacterData[12];
	/// <summary>
	/// Parsed from playerData.battlePoint as a BigInteger by API_LoadBasicData.
	/// </summary>
	public static BigInteger selfBattlePoint = new BigInteger("0");
	
	/// <summary>
	/// Stays -1 until loaded. API_RankingListGet subtracts rankingIndex from it, and
	/// API_SelfOldRank looks up the premium result for currentCampaignId - 1, so both rely on
	/// API_LoadBasicData having run.
	/// </summary>
	public static int currentCampaignId = -1;
	/// <summary>
	/// Both campaign times come from the reply's campaignData object and keep -1 until it is
	/// loaded.
	/// </summary>
	public static int currentCampaignStartSec = -1;
	public static int nextCampaignStartSec = -1;
	
	/// <summary>
	/// -1 after auto-matching, or the chosen room number after room matching. API_BattleStart sends
	/// it.
	/// </summary>
	public static int roomId = -1;
	/// <summary>
	/// -1 when the opponent is a generated fallback from airUserSetting rather than a real player.
	/// The name and party JSON below are set together with it by every matching call.
	/// </summary>
	public static int targetPlayerId = -1;
	public static string targetPlayerName = string.Empty;
	/// <summary>
	/// The opponent's party in PlayerPartyToString format. AdjustEnemyStatus may parse it, rescale
	/// it and write it back.
	/// </summary>
	public static string targetPlayerCharacterJson = string.Empty;
	
	/// <summary>
	/// Replaced as a whole by API_RankingListGet, and only after every row has parsed.
	/// </summary>
	public static RankingDataBase[] rankingList = new RankingDataBase[0];
	/// <summary>
	/// Parsed from playerData.maxRank; -1 until loaded.
	/// </summary>
	public static int maxRank = -1;
	
	/// <summary>
	/// 0 means no rank. Both API_SelfCurrentRank and API_SelfOldRank write here, so whichever call
	/// succeeds last decides the value.
	/// </summary>
	public static int selfRank = 0;
	public static int selfRankPoint = 0;
	public static bool subjugationFlag = false;
	/// <summary>
	/// Copied from selfRank at the end of each successful API_SelfOldRank, including the cases
	/// where selfRank was set to 0.
	/// </summary>
	public static int selfBeforRank = 0;
	
	/// <summary>
	/// The index is the room number, and index 0 is a zero placeholder. API_LoadBasicData rebuilds
	/// all three arrays from the server's roomDefs and keeps that placeholder. Because they are
	/// built together, the three arrays stay the same length and aligned by index.
	/// </summary>
	public static int[] rooms = new int[]{0, 100, 200, 300, 400, 500, 600, 700, 800, 1000, 2000};
	public static int[] roomOsusumeKeta = new int[]{0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 9999};
	public static int[] roomGetGold = new int[]{0, 360, 720, 864, 1080, 1440, 1800, 2160, 2880, 3600, 5400};
	
	
	/// <summary>
	/// Keyed by helper id. Ids below 1000 are not in this table, and StringToPlayerParty treats
	/// them as regular girls; unknown ids of 1000 or more are replaced by 2002. The 1000, 3000,
	/// 4000 and 5000 groups set scoutType to Dia, Battle, RankingPrize and LimitedSale, while the
	/// 2000 group is left at BattlePoint.
	/// </summary>
	static Dictionary<int, HelpCharacterSettingBase> helpCharacterSetting = new Dictionary<int, HelpCharacterSettingBase>() {
		{1001, 
			new HelpCharacterSettingBase(){
				name = "城石まひろ",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("500")},
				hpMagnification = new float[]{0f,285000f},
				attackMagnification = new float[]{0f,31579f},
				skill = new int[][] {new int[1], new int[]{700,100,200}},
				skillStatus = new int[][] {new int[1],new int[]{100,2,10}},
				actionCycle = 3f,
				attackEffectName = "Mahiro",
				imageFileName = "Mahiro",
				SSFileName = "help2",
				sort = 100100
			}
		},
		{1002, 
			new HelpCharacterSettingBase(){
				name = "メイ",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1000")},
				hpMagnification = new float[]{0f,2730000f},
				attackMagnification = new float[]{0f, 247619f},
				skill = new int[][] {new int[1], new int[]{600,300,100}},
				skillStatus = new int[][] {new int[1],new int[]{200,25,3}},
				actionCycle = 4f,
				attackEffectName = "Mei",
				imageFileName = "Mei",
				SSFileName = "help3",
				sort = 100200
			}
		},
		{1003, 
			new HelpCharacterSettingBase(){
				name = "柏原悠里",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1000")},
				hpMagnification = new float[]{0f,2600000f},
				attackMagnification = new float[]{0f,260000f},
				skill = new int[][] {new int[1], new int[]{700,1100,800}},
				skillStatus = new int[][] {new int[1], new int[]{100,0,50}},
				actionCycle = 5f,
				attackEffectName = "Yuuri",
				imageFileName = "Yuuri",
				SSFileName = "help1",
				sort = 100300
			}
		},
		{1004, 
			new HelpCharacterSettingBase(){
				name = "レイナ",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3000")},
				hpMagnification = new float[]{0f,7650000f},
				attackMagnification = new float[]{0f,944444f},
				skill = new int[][] {new int[1],new int[]{500,300,100}},
				skillStatus = new int[][] {new int[1],new int[]{350,35,5}},
				actionCycle = 3f,
				attackEffectName = "Reina",
				imageFileName = "Reina",
				SSFileName = "help5",
				sort = 100400
			}
		},
		{1005, 
			new HelpCharacterSettingBase(){
				name = "ハンナ",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3000")},
				hpMagnification = new float[]{0f,8925000f},
				attackMagnification = new float[]{0f,809524f},
				skill = new int[][] {new int[1],new int[]{400,200,100}},
				skillStatus = new int[][] {new int[1],new int[]{350,35,5}},
				actionCycle = 4f,
				attackEffectName = "Hanna",
				imageFileName = "Hanna",
				SSFileName = "help6",
				sort = 100500
			}
		},
		{1006, 
			new HelpCharacterSettingBase(){
				name = "ライラ",
				maxLevel = 1,
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3000")},
				hpMagnification = new float[]{0f,8500000f},
				attackMagnification = new float[]{0f,850000f},
				skill = new int[][] {new int[1],new int[]{700,1100,800}},
				skillStatus = new int[][] {new int[1],new int[]{300,0,100}},
				actionCycle = 5f,
				attackEffectName = "Raila",
				imageFileName = "Raila",
				SSFileName = "help4",
				sort = 100600
			}
		},	
		{2001, 
			new HelpCharacterSettingBase(){
				name = "九条かえで",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("100")},
				hpMagnification = new float[]{0f,500f},
				attackMagnification = new float[]{0f,50f},
				skill = new int[][] {new int[1],new int[]{100}},
				skillStatus = new int[][] {new int[1],new int[]{3}},
				actionCycle = 4f,
				attackEffectName = "Kaede",
				imageFileName = "Kaede",
				SSFileName = "magican_negi",
				sort = 200100
			}
		},
		{2002, 
			new HelpCharacterSettingBase(){
				name = "小町ゆきな",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1500")},
				hpMagnification = new float[]{0f,1575f},
				attackMagnification = new float[]{0f,143f},
				skill = new int[][] {new int[1],new int[]{200}},
				skillStatus = new int[][] {new int[1],new int[]{15}},
				actionCycle = 5f,
				attackEffectName = "Yukina",
				imageFileName = "Yukina",
				SSFileName = "magican_kimono",
				sort = 200200
			}
		},
		{2003, 
			new HelpCharacterSettingBase(){
				name = "琴乃",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3000")},
				hpMagnification = new float[]{0f,2125f},
				attackMagnification = new float[]{0f,294f},
				skill = new int[][] {new int[1],new int[]{500}},
				skillStatus = new int[][] {new int[1],new int[]{15}},
				actionCycle = 6f,
				attackEffectName = "Kotono",
				imageFileName = "Kotono",
				SSFileName = "magican_miko",
				sort = 200300
			}
		},	
		{2004, 
			new HelpCharacterSettingBase(){
				name = "優木さや",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("16200")},
				hpMagnification = new float[]{0f,5700f},
				attackMagnification = new float[]{0f,632f},
				skill = new int[][] {new int[1],new int[]{100, 500}},
				skillStatus = new int[][] {new int[1],new int[]{4, 15}},
				actionCycle = 4f,
				attackEffectName = "hammer02",
				imageFileName = "Saya",
				SSFileName = "pirates_saya",
				sort = 200400
			}
		},
		{2005, 
			new HelpCharacterSettingBase(){
				name = "チェシャ猫",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("32400")},
				hpMagnification = new float[]{0f,15300f},
				attackMagnification = new float[]{0f,2118f},
				skill = new int[][] {new int[1],new int[]{1000, 500}},
				skillStatus = new int[][] {new int[1],new int[]{0, 15}},
				actionCycle = 5f,
				attackEffectName = "nail01",
				imageFileName = "CheshireCat",
				SSFileName = "cheshirecat03",
				sort = 200500
			}
		},	
		{2006, 
			new HelpCharacterSettingBase(){
				name = "スペードの兵隊",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("40500")},
				hpMagnification = new float[]{0f,30000f},
				attackMagnification = new float[]{0f,3000f},
				skill = new int[][] {new int[1],new int[]{300}},
				skillStatus = new int[][] {new int[1],new int[]{25}},
				actionCycle = 6f,
				attackEffectName = "spear01",
				imageFileName = "SpadeSoldier",
				SSFileName = "spade03",
				sort = 200600
			}
		},
		{2007, 
			new HelpCharacterSettingBase(){
				name = "ダークアリス",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("162000")},
				hpMagnification = new float[]{0f,84000f},
				attackMagnification = new float[]{0f,7619f},
				skill = new int[][] {new int[1],new int[]{600, 100}},
				skillStatus = new int[][] {new int[1],new int[]{50, 3}},
				actionCycle = 4f,
				attackEffectName = "darkalice",
				imageFileName = "DarkAlice",
				SSFileName = "darkalice03",
				sort = 200700
			}
		},
		{2008, 
			new HelpCharacterSettingBase(){
				name = "白い騎士",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("324000")},
				hpMagnification = new float[]{0f,240000f},
				attackMagnification = new float[]{0f,24000f},
				skill = new int[][] {new int[1],new int[]{200, 100}},
				skillStatus = new int[][] {new int[1],new int[]{25, 2}},
				actionCycle = 5f,
				attackEffectName = "spear02",
				imageFileName = "WhiteKnight",
				SSFileName = "wknight03",
				sort = 200800
			}
		},
		{2009, 
			new HelpCharacterSettingBase(){
				name = "エドラ",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("648000")},
				hpMagnification = new float[]{0f,380000f},
				attackMagnification = new float[]{0f,42105f},
				skill = new int[][] {new int[1],new int[]{300, 100}},
				skillStatus = new int[][] {new int[1],new int[]{25, 2}},
				actionCycle = 6f,
				attackEffectName = "fire4",
				imageFileName = "Edla",
				SSFileName = "dragonpri03",
				sort = 200900
			}
		},
		{2010, 
			new HelpCharacterSettingBase(){
				name = "夏目まゆ",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1290000")},
				hpMagnification = new float[]{0f,315000f},
				attackMagnification = new float[]{0f,28571f},
				skill = new int[][] {new int[1],new int[]{600, 1000, 200}},
				skillStatus = new int[][] {new int[1],new int[]{70, 0, 10}},
				actionCycle = 4f,
				attackEffectName = "bazooka02",
				imageFileName = "Mayu",
				SSFileName = "pirates_mayu",
				sort = 201000
			}
		},	
		{2011, 
			new HelpCharacterSettingBase(){
				name = "赤の女王",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1950000")},
				hpMagnification = new float[]{0f,765000f},
				attackMagnification = new float[]{0f,105882f},
				skill = new int[][] {new int[1],new int[]{300, 1100, 800}},
				skillStatus = new int[][] {new int[1],new int[]{15, 0, 50}},
				actionCycle = 5f,
				attackEffectName = "fire02",
				imageFileName = "RedQueen",
				SSFileName = "rprincess03",
				sort = 201100
			}
		},
		{2012, 
			new HelpCharacterSettingBase(){
				name = "白の女王",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("2592000")},
				hpMagnification = new float[]{0f,1600000f},
				attackMagnification = new float[]{0f,139455f},
				skill = new int[][] {new int[1],new int[]{600, 100}},
				skillStatus = new int[][] {new int[1],new int[]{100, 3}},
				actionCycle = 6f,
				attackEffectName = "magical01",
				imageFileName = "WhiteQueen",
				SSFileName = "wprincess03",
				sort = 201200
			}
		},
		{2013, 
			new HelpCharacterSettingBase(){
				name = "メロン姫",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("4500000")},
				hpMagnification = new float[]{0f,2210000f},
				attackMagnification = new float[]{0f,305882f},
				skill = new int[][] {new int[1],new int[]{700, 600, 100}},
				skillStatus = new int[][] {new int[1],new int[]{100, 100, 2}},
				actionCycle = 4f,
				attackEffectName = "melon",
				imageFileName = "PrincessMelon",
				SSFileName = "melon03",
				sort = 201300
			}
		},	
		{2014, 
			new HelpCharacterSettingBase(){
				name = "魔女アンドレア",
				maxLevel = 1,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("9000000")},
				hpMagnification = new float[]{0f,8000000f},
				attackMagnification = new float[]{0f,920000f},
				skill = new int[][] {new int[1],new int[]{500, 1000, 300}},
				skillStatus = new int[][] {new int[1],new int[]{200, 0, 25}},
				actionCycle = 5f,
				attackEffectName = "magican_baba",
				imageFileName = "MagicanAndrea",
				SSFileName = "magican_baba",
				sort = 201400
			}
		},			
		{3001, 
			new HelpCharacterSettingBase(){
				name = "【悪魔】シャルロット",
				maxLevel = 1,
				scoutType = ScoutType.Battle,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,8550000f},
				attackMagnification = new float[]{0f,1055556f},
				skill = new int[][] {new int[1],new int[]{700, 200, 100}},
				skillStatus = new int[][] {new int[1],new int[]{400, 50, 11}},
				actionCycle = 4f,
				attackEffectName = "devil_charlotte",
				imageFileName = "DevilCharlotte",
				SSFileName = "devil_charlotte",
				sort = 300100
			}
		},
		{3002, 
			new HelpCharacterSettingBase(){
				name = "【天使】サクラ",
				maxLevel = 1,
				scoutType = ScoutType.Battle,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,9975000f},
				attackMagnification = new float[]{0f,904762f},
				skill = new int[][] {new int[1],new int[]{1700, 500, 1300}},
				skillStatus = new int[][] {new int[1],new int[]{20, 500, 1}},
				actionCycle = 3f,
				attackEffectName = "angel_sakura",
				imageFileName = "AngelSakura",
				SSFileName = "angel_sakura",
				sort = 300200
			}
		},
		{3003,
			new HelpCharacterSettingBase(){
				name = "魔法少女モモ",
				maxLevel = 1,
				scoutType = ScoutType.Battle,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,8075000f},
				attackMagnification = new float[]{0f,1117647f},
				skill = new int[][] {new int[1],new int[]{1200, 500, 100}},
				skillStatus = new int[][] {new int[1],new int[]{8, 500, 3}},
				actionCycle = 4f,
				attackEffectName = "idol_magican",
				imageFileName = "MagicianMomo",
				SSFileName = "idol_magican",
				sort = 300300
			}
		},		
		{3004, 
			new HelpCharacterSettingBase(){
				name = "ミーシャ",
				maxLevel = 1,
				scoutType = ScoutType.Battle,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,9999999f},
				attackMagnification = new float[]{0f,910000f},
				skill = new int[][] {new int[1],new int[]{200, 400, 300}},
				skillStatus = new int[][] {new int[1],new int[]{50, 500, 50}},
				actionCycle = 4f,
				attackEffectName = "misia",
				imageFileName = "Misia",
				SSFileName = "misia",
				sort = 300400
			}
		},	
		{4001, 
			new HelpCharacterSettingBase(){
				name = "魔法少女サラ",
				maxLevel = 1,
				scoutType = ScoutType.RankingPrize,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,7350000f},
				attackMagnification = new float[]{0f,921444f},
				skill = new int[][] {new int[1],new int[]{700,300,1000}},
				skillStatus = new int[][] {new int[1],new int[]{300,40,0}},
				actionCycle = 4f,
				attackEffectName = "magican_magican5",
				imageFileName = "MagicianSara",
				SSFileName = "magican_magican5",
				sort = 400100
			}
		},	
		{4002, 
			new HelpCharacterSettingBase(){
				name = "魔法少女エリカ",
				maxLevel = 1,
				scoutType = ScoutType.RankingPrize,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,2310000f},
				attackMagnification = new float[]{0f,300882f},
				skill = new int[][] {new int[1],new int[]{700, 200, 100}},
				skillStatus = new int[][] {new int[1],new int[]{200, 25, 4}},
				actionCycle = 5f,
				attackEffectName = "magican_magican4",
				imageFileName = "MagicianErika",
				SSFileName = "magican_magican4",
				sort = 400200
			}
		},	
		{4003, 
			new HelpCharacterSettingBase(){
				name = "雅",
				maxLevel = 1,
				scoutType = ScoutType.RankingPrize,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,320000f},
				attackMagnification = new float[]{0f,24000f},
				skill = new int[][] {new int[1],new int[]{600, 1000, 300}},
				skillStatus = new int[][] {new int[1],new int[]{70, 0, 10}},
				actionCycle = 6f,
				attackEffectName = "magican_lantern",
				imageFileName = "Miyabi",
				SSFileName = "magican_lantern",
				sort = 400300
			}
		},	
		{4004, 
			new HelpCharacterSettingBase(){
				name = "魔法少女アンナ",
				maxLevel = 1,
				scoutType = ScoutType.RankingPrize,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,68000f},
				attackMagnification = new float[]{0f,9412f},
				skill = new int[][] {new int[1],new int[]{600, 100}},
				skillStatus = new int[][] {new int[1],new int[]{50, 3}},
				actionCycle = 4f,
				attackEffectName = "magican_brush",
				imageFileName = "MagicianAnna",
				SSFileName = "magican_brush",
				sort = 400400
			}
		},
		{4005, 
			new HelpCharacterSettingBase(){
				name = "魔法少女リリィ",
				maxLevel = 1,
				scoutType = ScoutType.RankingPrize,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("0")},
				hpMagnification = new float[]{0f,6300f},
				attackMagnification = new float[]{0f,571f},
				skill = new int[][] {new int[1],new int[]{200}},
				skillStatus = new int[][] {new int[1],new int[]{10}},
				actionCycle = 5f,
				attackEffectName = "laser",
				imageFileName = "MagicianLily",
				SSFileName = "farm_magican",
				sort = 400500
			}
		},		
		{5001, 
			new HelpCharacterSettingBase(){
				name = "【天使】深津京香",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3500")},
				hpMagnification = new float[]{0f,9025000f},
				attackMagnification = new float[]{0f,1000000f},
				skill = new int[][] {new int[1],new int[]{500, 300, 100}},
				skillStatus = new int[][] {new int[1],new int[]{500, 50, 11}},
				actionCycle = 4f,
				attackEffectName = "pirates_kyouka",
				imageFileName = "AngelKyouka",
				SSFileName = "angel_kyouka",
				sort = 500100
			}
		},
		{5002, 
			new HelpCharacterSettingBase(){
				name = "【悪魔】まなみ",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3500")},
				hpMagnification = new float[]{0f,9050000f},
				attackMagnification = new float[]{0f,1010000f},
				skill = new int[][] {new int[1],new int[]{500, 200, 300}},
				skillStatus = new int[][] {new int[1],new int[]{500, 50, 50}},
				actionCycle = 3f,
				attackEffectName = "devil_manami",
				imageFileName = "DevilManami",
				SSFileName = "devil_manami",
				sort = 500200
			}
		},		
		{5003, 
			new HelpCharacterSettingBase(){
				name = "魔法少女エミリー",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("3500")},
				hpMagnification = new float[]{0f,9999999f},
				attackMagnification = new float[]{0f,902500f},
				skill = new int[][] {new int[1],new int[]{1500, 1200, 1300}},
				skillStatus = new int[][] {new int[1],new int[]{20, 8, 1}},
				actionCycle = 4f,
				attackEffectName = "magican_mari",
				imageFileName = "MagicianEmily",
				SSFileName = "magican_mari",
				sort = 500300
			}
		},
		{5004, 
			new HelpCharacterSettingBase(){
				name = "魔法少女ユリ",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("1")},
				hpMagnification = new float[]{0f,9100000f},
				attackMagnification = new float[]{0f,990000f},
				skill = new int[][] {new int[1],new int[]{0, 0, 500}},
				skillStatus = new int[][] {new int[1],new int[]{1, 3, 500}},
				actionCycle = 5f,
				attackEffectName = "magicsword",
				imageFileName = "MagicSword",
				SSFileName = "magicsword",
				sort = 500400
			}
		},
		{5005, 
			new HelpCharacterSettingBase(){
				name = "魔法少女ナオミ",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("10000")},
				hpMagnification = new float[]{0f,9025009f},
				attackMagnification = new float[]{0f,999999f},
				skill = new int[][] {new int[1],new int[]{1600, 500, 700}},
				skillStatus = new int[][] {new int[1],new int[]{20, 500, 400}},
				actionCycle = 4f,
				attackEffectName = "whip",
				imageFileName = "Whip",
				SSFileName = "whip",
				sort = 500500
			}
		},	
		{5006, 
			new HelpCharacterSettingBase(){
				name = "ナタリー",
				maxLevel = 1,
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger[]{new BigInteger("0"),new BigInteger("10000")},
				hpMagnification = new float[]{0f,9100000f},
				attackMagnification = new float[]{0f,999999f},
				skill = new int[][] {new int[1],new int[]{200, 500, 300}},
				skillStatus = new int[][] {new int[1],new int[]{50, 500, 50}},
				actionCycle = 4f,
				attackEffectName = "nathalie",
				imageFileName = "Nathalie",
				SSFileName = "nathalie",
				sort = 500600
			}
		}								
	};
	
	/// <summary>
	/// Tiers in ascending borderRank. The five character tiers point at helper ids 4001 to 4005,
	/// which are exactly the helpers whose scoutType is RankingPrize.
	/// </summary>
	public static RankingPrizeSettingBase[] rankingPrize = new RankingPrizeSettingBase[]{
		new RankingPrizeSettingBase(){borderRank = 30, type = "character", prizeId = 4001}, 
		new RankingPrizeSettingBase(){borderRank = 100, type = "character", prizeId = 4002}, 
		new RankingPrizeSettingBase(){borderRank = 500, type = "character", prizeId = 4003}, 
		new RankingPrizeSettingBase(){borderRank = 1000, type = "character", prizeId = 4004}, 
		new RankingPrizeSettingBase(){borderRank = 3000, type = "character", prizeId = 4005},
		new RankingPrizeSettingBase(){borderRank = 6000, type = "gold", prizeId = 20000}
	};

	/// <summary>
	/// ConvertFromRealGirlData uses this as (int)(10f * 10) = 100 and then divides by 10. This
	/// keeps the BigInteger arithmetic in whole numbers while allowing one decimal place.
	/// </summary>
	static float hpMagnification = 10f;//最大HPは「戦力」の10倍

	/// <summary>
	/// Keyed by campaign id 6 to 11. GetBossData returns null for ids below 6 and falls back to
	/// entry 6 for any missing id of 6 or more. Each characterId is a helper whose scoutType is
	/// Battle.
	/// </summary>
	static Dictionary<int, BossDataBase> bossSetting = new Dictionary<int, BossDataBase>() {
		{6,
			new BossDataBase(){
				characterId = 3001,
				maxHp = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},
		{7,
			new BossDataBase(){
				characterId = 3001,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},
		{8,
			new BossDataBase(){
				characterId = 3001,
				maxHp = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},
		{9,
			new BossDataBase(){
				characterId = 3002,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{10,
			new BossDataBase(){
				characterId = 3003,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{11,
			new BossDataBase(){
				characterId = 3004,
				maxHp = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		}				
	};
		
	//フレンズで戦えないときの敵
	public static Dictionary<int, BossDataBase> airUserSetting = new Dictionary<int, BossDataBase>() {
		{1,
			new BossDataBase(){
				characterId = 2001,
				maxHp = new BigInteger("10000000000"),
				attack = new BigInteger("1000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{2},
				actionCycle = 2f
			}
		},
		{2,
			new BossDataBase(){
				characterId = 2002,
				maxHp = new BigInteger("100000000000000000000"),
				attack = new BigInteger("10000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{3,
			new BossDataBase(){
				characterId = 2003,
				maxHp = new BigInteger("1000000000000000000000000000000"),
				attack = new BigInteger("100000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},		
		{4,
			new BossDataBase(){
				characterId = 2004,
				maxHp = new BigInteger("10000000000000000000000000000000000000000"),
				attack = new BigInteger("1000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},
		{5,
			new BossDataBase(){
				characterId = 2005,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{6,
			new BossDataBase(){
				characterId = 2006,
				maxHp = new BigInteger("1000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("100000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},
		{7,
			new BossDataBase(){
				characterId = 2007,
				maxHp = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{8,
			new BossDataBase(){
				characterId = 2008,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{9,
			new BossDataBase(){
				characterId = 2009,
				maxHp = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{3},
				actionCycle = 2f
			}
		},	
		{10,
			new BossDataBase(){
				characterId = 2014,
				maxHp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				attack = new BigInteger("10000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"),
				skill = new int[]{100},
				skillStatus = new int[]{5},
				actionCycle = 2f
			}
		}
	};	
	
	/// <summary>
	/// Keyed by material id and read by GetMaterialList, GetRealMaterialData and SetMaterialSkill.
	/// A material id of 0 means no material, so 0 cannot serve as a key. skillStatus[0] rises
	/// strictly with the id across the whole table, from 35 up to 850000.
	/// </summary>
	static Dictionary<int, SkillMaterialSettingBase> SkillMaterialSetting = new Dictionary<int, SkillMaterialSettingBase>() {
		{1001,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,0},
				skillStatus = new int[]{35,2,0},
				scoutPrice = new BigInteger("1000"),
				iconImageFileName = "N14",
				sort = 100100
			}
		},
		{1002,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,200,0},
				skillStatus = new int[]{40,10,0},
				scoutPrice = new BigInteger("2000"),
				iconImageFileName = "N20_2",
				sort = 100200
			}
		},
		{1003,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,0},
				skillStatus = new int[]{50,62,0},
				scoutPrice = new BigInteger("3000"),
				iconImageFileName = "N21_2",
				sort = 100300
			}
		},
		{1004,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,500},
				skillStatus = new int[]{250,2,50},
				scoutPrice = new BigInteger("15000"),
				iconImageFileName = "R26",
				sort = 100400
			}
		},
		{1005,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,400},
				skillStatus = new int[]{260,2,50},
				scoutPrice = new BigInteger("16000"),
				iconImageFileName = "R15",
				sort = 100500
			}
		},
		{1006,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,400},
				skillStatus = new int[]{300,50,50},
				scoutPrice = new BigInteger("18000"),
				iconImageFileName = "R25",
				sort = 100600
			}
		},
		{1007,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,300,0},
				skillStatus = new int[]{350,10,0},
				scoutPrice = new BigInteger("20000"),
				iconImageFileName = "R24",
				sort = 100700
			}
		},
		{1008,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,200,0},
				skillStatus = new int[]{440,10,0},
				scoutPrice = new BigInteger("25000"),
				iconImageFileName = "R27",
				sort = 100800
			}
		},
		{1009,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,400,600},
				skillStatus = new int[]{4000,62,50},
				scoutPrice = new BigInteger("60000"),
				iconImageFileName = "R21",
				sort = 100900
			}
		},
		{1010,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,200},
				skillStatus = new int[]{4500,3,15},
				scoutPrice = new BigInteger("80000"),
				iconImageFileName = "R18",
				sort = 101000
			}
		},
		{1011,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,300},
				skillStatus = new int[]{5000,3,15},
				scoutPrice = new BigInteger("100000"),
				iconImageFileName = "R23",
				sort = 101100
			}
		},
		{1012,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,700},
				skillStatus = new int[]{5500,62,50},
				scoutPrice = new BigInteger("150000"),
				iconImageFileName = "R20",
				sort = 101200
			}
		},
		{1013,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,1100,800},
				skillStatus = new int[]{12000,0,50},
				scoutPrice = new BigInteger("200000"),
				iconImageFileName = "SR19",
				sort = 101300
			}
		},
		{1014,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,500},
				skillStatus = new int[]{18000,3,100},
				scoutPrice = new BigInteger("350000"),
				iconImageFileName = "SR30",
				sort = 101400
			}
		},
		{1015,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,100,400},
				skillStatus = new int[]{21000,3,100},
				scoutPrice = new BigInteger("500000"),
				iconImageFileName = "SR28",
				sort = 101500
			}
		},
		{1016,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,600,300},
				skillStatus = new int[]{120000,200,25},
				scoutPrice = new BigInteger("1000000"),
				iconImageFileName = "SR18",
				sort = 101600
			}
		},
		{1017,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,700,100},
				skillStatus = new int[]{150000,200,3},
				scoutPrice = new BigInteger("1500000"),
				iconImageFileName = "SR26",
				sort = 101700
			}
		},
		{1018,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,300,200},
				skillStatus = new int[]{180000,20,20},
				scoutPrice = new BigInteger("2000000"),
				iconImageFileName = "SR24",
				sort = 101800
			}
		},
		{1019,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,100},
				skillStatus = new int[]{400000,350,4},
				scoutPrice = new BigInteger("2000000"),
				iconImageFileName = "SSR32",
				sort = 101900
			}
		},
		{1020,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,400,200},
				skillStatus = new int[]{500000,350,35},
				scoutPrice = new BigInteger("2500000"),
				iconImageFileName = "SSR30",
				sort = 102000
			}
		},
		{1021,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,1100,800},
				skillStatus = new int[]{600000,0,100},
				scoutPrice = new BigInteger("3000000"),
				iconImageFileName = "SSR29",
				sort = 102100
			}
		},
		{1022,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,300},
				skillStatus = new int[]{620000,500,50},
				scoutPrice = new BigInteger("3200000"),
				iconImageFileName = "SSR26",
				sort = 102200
			}
		},
		{1023,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,500,200},
				skillStatus = new int[]{630000,500,50},
				scoutPrice = new BigInteger("3300000"),
				iconImageFileName = "SSR31",
				sort = 102300
			}
		},
		{1024,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,1500,1200},
				skillStatus = new int[]{640000,15,5},
				scoutPrice = new BigInteger("3400000"),
				iconImageFileName = "SSR34",
				sort = 102400
			}
		},
		{1025,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,400,500},
				skillStatus = new int[]{650000,500,500},
				scoutPrice = new BigInteger("3500000"),
				iconImageFileName = "SSR28",
				sort = 102500
			}
		},
		{1026,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,600,700},
				skillStatus = new int[]{680000,320,320},
				scoutPrice = new BigInteger("3600000"),
				iconImageFileName = "SSR33",
				sort = 102600
			}
		},
		{2001,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,200,500},
				skillStatus = new int[]{750000,50,500},				
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger("500"),
				iconImageFileName = "SSSR40",
				sort = 200100
			}
		},
		{2002,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,700,1600},
				skillStatus = new int[]{770000,400,20},				
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger("500"),
				iconImageFileName = "SSSR42",
				sort = 200200
			}
		},
		{2003,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,1200,300},
				skillStatus = new int[]{800000,5,50},				
				scoutType = ScoutType.Dia,
				scoutPrice = new BigInteger("500"),
				iconImageFileName = "SSSR0",
				sort = 200300
			}
		},
		{3001,
			new SkillMaterialSettingBase(){
				skill = new int[]{1400,1300,1700},
				skillStatus = new int[]{850000,1,15},
				scoutType = ScoutType.LimitedSale,
				scoutPrice = new BigInteger("0"),
				iconImageFileName = "SSSR41",
				sort = 300100
			}
		}				
	};			
	
	/// <summary>
	/// Uploads the party and total attack, then loads stamina, rank, battle points, campaign times,
	/// server time and the room tables. Only the retry path passes a non-zero currentRetryCount.
	/// With maxRetry 3, attempts run with counts 0, 1 and 2; the third failure gives nextRetryCount
	/// 3, which is not below 3, so ServerErrorAction runs after three attempts in all.
	/// </summary>
	public static void API_LoadBasicData(System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		// Computed once, outside the lambda, so the retry closure always carries this attempt's
		// count plus one.
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			// Blocks whichever thread runs the callback for retryDelaySec (500 ms by default)
			// before the request is sent again.
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_LoadBasicData (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		// With no user name, the method returns without calling the success action or
		// ServerErrorAction, so the caller's chain simply stops.
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}
		//ここで攻撃力、ステ、キャラID

		RealHelpCharacterData[] playerPartytmp = playerParty;
		// The array is assigned, not copied, so SetVisualChange and SetMaterialSkill write
		// straight into playerParty's own records. Only slots 1 to 8 get the saved visuals and
		// material skills; helpers in slots 9 to 11 are sent as SetPlayerStatus built them.
		for (int i = 1; i <= 8; i++)
		{
			// SetPlayerStatus leaves a slot null when fewer members exist, and both setters would
			// fail on a null record.
			if (playerPartytmp[i] == null) { continue; }
			playerPartytmp[i] = SetVisualChange(i, playerPartytmp[i]);
			playerPartytmp[i] = SetMaterialSkill(i, playerPartytmp[i]);
		}
		
		// The payload is -1, playerId, the total attack as a decimal string and the party JSON.
		// The success lambda below parses the full status reply.
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, GET_PVP_STATUSES_AND_UPDATE, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (-1, playerId, playerTotalAttack.ToString (), PlayerPartyToString(playerPartytmp)), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				// MiniJSON returns whole numbers as Int64 and objects as Dictionary<string,
				// object>. That is why each numeric field below is unboxed to long and then
				// narrowed to int.
				data = Json.Deserialize (json) as Dictionary<string, object>;
				
				// This is written before the player id check, so a mismatching reply still updates
				// currentCampaignId before the retry.
				currentCampaignId = (int)(System.Int64)data["currentCampaignId"];//開催中のキャンペーンID 1=プレイ日1日目 
				
				Dictionary<string, object> playerData = data["playerData"] as Dictionary<string, object>;
				Dictionary<string, object> settings = data["settings"] as Dictionary<string, object>;
				Dictionary<string, object> campaignData = data["campaignData"] as Dictionary<string, object>;
				Dictionary<string,object> roomDefs = data["roomDefs"] as Dictionary<string, object>;
				
				// The reply echoes the player id as a string. A mismatch counts as a failed
				// attempt and is retried, and the stamina, rank and room fields below keep their
				// old values.
				if(string.Empty + playerId != (string)playerData["playerId"]){
					retryAction();
					return;
				}	
				
				// These settings and player values arrive as strings. A malformed one makes
				// int.Parse throw, which the catch turns into a retry.
				staminaRestoreTimeBase = int.Parse((string)settings["staminaHealIntervalSec"]);
				stamina = int.Parse((string)playerData["latestStamina"]);
				// Last update time plus interval minus the local JP Unix time. For example, an
				// update at 1000, an interval of 180 and a current time of 1100 give 80 seconds
				// left.
				staminaRestoreRestTime = ((int)(System.Int64)playerData["latestStaminaUpdateUnixtime"]) + staminaRestoreTimeBase - Utils.GetUnixTime_JP();
				maxRank = int.Parse((string)playerData["maxRank"]);
				// The battle point arrives as a string so that it can exceed int and long ranges.
				selfBattlePoint = new BigInteger((string)playerData["battlePoint"]);
				
				currentCampaignStartSec = (int)(System.Int64)campaignData["currentCampaignStartSec"];
				nextCampaignStartSec = (int)(System.Int64)campaignData["nextCampaignStartSec"];
				
				serverUnixTime = (int)(System.Int64)data["currentUnixtime"];
				
				// Each list starts with a 0 so that room number n lands at index n, matching the
				// defaults' layout.
				List<int> roomsList = new List<int>();
				List<int> roomOsusumeKetaList = new List<int>();
				List<int> roomGetGoldList = new List<int>();
				
				roomsList.Add(0);
				roomOsusumeKetaList.Add(0);
				roomGetGoldList.Add(0);
				
				// Each room definition gives its value for rooms under key b, roomOsusumeKeta
				// under o and roomGetGold under g. Rooms are appended in whatever order the parsed
				// dictionary enumerates them.
				foreach(KeyValuePair<string, object> room in roomDefs) {
					Dictionary<string,object> roomData = room.Value as Dictionary<string,object>;
					roomsList.Add((int)(System.Int64)roomData["b"]);
					roomOsusumeKetaList.Add((int)(System.Int64)roomData["o"]);
					roomGetGoldList.Add((int)(System.Int64)roomData["g"]);
				}
				
				// The arrays are replaced only after every room has parsed, so an exception part
				// way through leaves the previous tables in place.
				rooms = roomsList.ToArray();
				roomOsusumeKeta = roomOsusumeKetaList.ToArray();
				roomGetGold = roomGetGoldList.ToArray();
				
			} catch (System.Exception ex) {
				Debug.Log (ex);
				// A parse failure is handled like a transport error and counts toward maxRetry.
				retryAction();
				return;
			}
			
			// Runs only after the whole reply has been applied. A retry that later succeeds calls
			// the same successChainAction, so the chain still runs at most once per successful
			// attempt.
			successChainAction();
			
		}, (error) => {
			// Transport errors share the same delayed retry path as parse failures.
			retryAction();
		});
		
	}
	
	/// <summary>
	/// Picks an opponent, sets targetPlayerId, targetPlayerName and targetPlayerCharacterJson, and
	/// resets roomId to -1. Both branches have the same shape and differ only in the endpoint and
	/// in the strength of the generated fallback.
	/// </summary>
	public static void API_AutoMatching (System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_AutoMatching (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		// While the stored count is below 2, the else branch uses the winnable endpoint and the
		// weaker fallback (winnableStatus 1). From 2 on, this branch uses the normal endpoint and
		// winnableStatus 2.
		if(UserData.GetAutoMachingCount() >= 2){
			
			APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, GET_AUTOMATCHING_RESULT, //コールするAPIを指定
			                             APIHelper.GetSemiColonList (playerId), //str_enc
			                             (json) => {
				try {
					Dictionary<string, object> data = new Dictionary<string, object>();
					data = Json.Deserialize (json) as Dictionary<string, object>;
					
					// The flag is compared as the string "true". Any other value, including a
					// missing real match, makes the code generate a fallback opponent.
					if( (string)data["isSearchSucceeded"] == "true"){
						targetPlayerId = int.Parse((string)data["playerId"]);
						targetPlayerName = (string)data["name"];
						targetPlayerCharacterJson = (string)data["partyData"];
					}else{
						// Range with int bounds excludes the upper bound, so this gives 1 to 10,
						// exactly the keys of airUserSetting.
						int random = UnityEngine.Random.Range(1, 11);
						targetPlayerId = -1;
						targetPlayerName = GetAirUserName(random);
						// With winnableStatus 2, the generated opponent's attack is 90 % of the
						// player's total attack with probability 6/10, and 110 % otherwise.
						targetPlayerCharacterJson = GetAirUserJson(random, 2);	
					}
					
					// -1 marks the battle as auto-matched. API_BattleStart sends this value as the
					// room.
					roomId = -1;					
						
				} catch (System.Exception ex) {
					Debug.Log (ex);
					retryAction();
					return;
				}
				
				// Reached only if the opponent fields were all set without an exception.
				successChainAction();

			}, (error) => {
				retryAction();
			});			
			
		}else{
			
			// Same request and parsing as the branch above, but against the winnable endpoint.
			APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, GET_WINNABLE_AUTOMATCHING_RESULT, //コールするAPIを指定
			                             APIHelper.GetSemiColonList (playerId), //str_enc
			                             (json) => {
				try {
					Dictionary<string, object> data = new Dictionary<string, object>();
					data = Json.Deserialize (json) as Dictionary<string, object>;
					
					if( (string)data["isSearchSucceeded"] == "true"){
						targetPlayerId = int.Parse((string)data["playerId"]);
						targetPlayerName = (string)data["name"];
						targetPlayerCharacterJson = (string)data["partyData"];
					}else{
						int random = UnityEngine.Random.Range(1, 11);
						targetPlayerId = -1;
						targetPlayerName = GetAirUserName(random);
						// With winnableStatus 1, the opponent gets 70 % of the player's total
						// attack. For example, a total of 1000 gives attack 700 and maxHp 7000.
						targetPlayerCharacterJson = GetAirUserJson(random, 1);	
					}
					
					roomId = -1;					
						
				} catch (System.Exception ex) {
					Debug.Log (ex);
					retryAction();
					return;
				}
				
				successChainAction();

			}, (error) => {
				retryAction();
			});	
			
		}
	}

	/// <summary>
	/// Matches against an opponent in the given room and records room as roomId. The room number
	/// also selects the airUserSetting entry used when the server finds nobody.
	/// </summary>
	public static void API_RoomMatching (int room, System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_RoomMatching (room, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
			
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, GET_ROOM_MATCHING_RESULT, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId, room), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data = Json.Deserialize (json) as Dictionary<string, object>;
				
				// Status 10 means no real opponent. The fallback comes from airUserSetting[room],
				// so a room outside keys 1 to 10 throws a KeyNotFoundException, which the catch
				// turns into retries.
				if( (System.Int64)data["status"] == 10){
					targetPlayerId = -1;
					targetPlayerName = GetAirUserName(room);
					// Default winnableStatus 0 keeps the table's fixed attack, so this opponent's
					// strength depends on the room and not on the player.
					targetPlayerCharacterJson = GetAirUserJson(room);	
				}else{
					// Any other status is expected to carry matchingPlayerData; if that key is
					// missing, the lookup throws and the call is retried.
					Dictionary<string, object> matchingPlayer = data["matchingPlayerData"] as Dictionary<string, object>;
					
					targetPlayerId = int.Parse((string)matchingPlayer["playerId"]);
					targetPlayerName = (string)matchingPlayer["name"];
					targetPlayerCharacterJson = (string)matchingPlayer["partyData"];
				}
				
				// Set only after the opponent fields are filled, so roomId and the target fields
				// change together.
				roomId = room; 
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}
	
	/// <summary>
	/// Tells the server that a battle starts. It sends targetPlayerId and roomId as left by the
	/// last matching call, so a matching call should succeed first; otherwise the -1 defaults or
	/// stale ids are sent.
	/// </summary>
	public static void API_BattleStart (System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_BattleStart (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, START_PVP, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId, targetPlayerId, roomId), //str_enc
		                             (json) => {
			// The reply body is not read, so any successful response counts as success and no
			// field changes.
			try {
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}
	
	/// <summary>
	/// battleResult is forwarded unchanged. A retry sends the same value again.
	/// </summary>
	public static void API_BattleEnd (int battleResult, System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_BattleEnd (battleResult, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, FINISH_PVP, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId, battleResult), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data = Json.Deserialize (json) as Dictionary<string, object>;
					
				// Only statuses 1 and 2 are accepted. Any other status is retried with the same
				// battleResult until maxRetry attempts are used, and then ServerErrorAction runs.
				if( (System.Int64)data["status"] != 1 && (System.Int64)data["status"] != 2){
					retryAction();
					return;
				}
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}	
	
	/// <summary>
	/// Asks the server to restore stamina. The reply is not read, so stamina and
	/// staminaRestoreRestTime keep their old values until API_LoadBasicData reloads them.
	/// </summary>
	public static void API_StaminaRepair (System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_StaminaRepair (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, STAMINA_RESTORE, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId), //str_enc
		                             (json) => {
			// An empty try block, so only a transport error can lead to a retry here.
			try {
					
				
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}		

	/// <summary>
	/// Sends playerId and the given campaign id. The reply is not read and no static field changes.
	/// </summary>
	public static void API_PremiumBattleResult (int targetCanpaignId, System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_PremiumBattleResult (targetCanpaignId, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, SET_PREMIRE_DEFLATED, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId, targetCanpaignId), //str_enc
		                             (json) => {
			try {
					
				
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}		
	
	/// <summary>
	/// Loads up to 301 ranking rows for an earlier or current campaign into rankingList.
	/// </summary>
	public static void API_RankingListGet (int rankingIndex, System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_RankingListGet (rankingIndex, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		// The second value is the campaign being asked for. For example, with currentCampaignId 8
		// and rankingIndex 1, the request names campaign 7.
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, PVP_GET_RANKING_LIST, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (rankingIndex, currentCampaignId - rankingIndex), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data = Json.Deserialize (json) as Dictionary<string, object>;
					
				List<object> rankingListData = data["rows"] as List<object>;
				// Both rows and premireWinner must be present. A missing key throws inside the try
				// and leads to a retry.
				List<object> premireWinnerList = data["premireWinner"] as List<object>;
				List<RankingDataBase> rankingListtmp = new List<RankingDataBase>();
				
				List<string> winnerList = new List<string>();
				
				// Only the player ids of the winners are kept, as strings, to match the string
				// playerId of each row.
				foreach(object winner in premireWinnerList){
					Dictionary<string, object> winnerData = winner as Dictionary<string, object>;
					winnerList.Add((string)winnerData["playerId"]);
				}
					
				// Rank is the 1-based position in the server's row order, not a value from the
				// reply.
				int count = 0;	
				foreach(object ranking in rankingListData){
					count++;
					RankingDataBase rankingData = new RankingDataBase();
					Dictionary<string, object> rankingDataJson = ranking as Dictionary<string, object>;
					
					rankingData.rank = count;
					rankingData.playerId = (string)rankingDataJson["playerId"];
					rankingData.name = (string)rankingDataJson["name"];
					// The point arrives as a string; a value that does not parse as int throws and
					// causes a retry.
					rankingData.point = int.Parse((string)rankingDataJson["point"]);
					// A linear search per row. Players not in the winner list keep the default
					// false.
					if(winnerList.IndexOf(rankingData.playerId) != -1){
						rankingData.subjugationFlag = true;
					}
					
					rankingListtmp.Add(rankingData);
					
					// The check comes after the Add and uses Count > 300, so the loop stops once
					// the list holds 301 rows.
					if(rankingListtmp.Count > 300){ break; }
				}
				
				rankingList = rankingListtmp.ToArray();
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}			
	
	
	/// <summary>
	/// Loads the player's rank and points for the current campaign.
	/// </summary>
	public static void API_SelfCurrentRank (System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_SelfCurrentRank (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, PVP_GET_CURRENT_RANK, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (playerId), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data = Json.Deserialize (json) as Dictionary<string, object>;
					
				// The status is compared as the string "false". In that case only selfRank is
				// reset, and selfRankPoint and subjugationFlag keep their previous values.
				if((string)data["status"] == "false"){
					selfRank = 0;//初期戦前もこっちへ
				}else{
					selfRank = int.Parse((string)data["rank"]);
					selfRankPoint = int.Parse((string)data["point"]);
					// A real current rank always clears the flag. The flag is set only by
					// API_SelfOldRank.
					subjugationFlag = false;
				}
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}	

	/// <summary>
	/// Loads the player's rank in the ranking named by rankingIndex and copies it into
	/// selfBeforRank.
	/// </summary>
	public static void API_SelfOldRank (int rankingIndex, System.Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		System.Action retryAction = () => {
			
			System.Threading.Thread.Sleep ((int)(retryDelaySec * 1000));
			
			if (nextRetryCount < maxRetry)
			{
				API_SelfOldRank (rankingIndex, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
			}else{
				ServerErrorAction();
			}
		};
		
		if (UserData.getUserName () == string.Empty) {
			return;
		}
		
		if (playerId == -1) {
			ServerErrorAction();
			return;
		}		
		
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, PVP_GET_OLD_RANK, //コールするAPIを指定
		                             APIHelper.GetSemiColonList (rankingIndex, playerId), //str_enc
		                             (json) => {
			try {
				Dictionary<string, object> data = new Dictionary<string, object>();
				data = Json.Deserialize (json) as Dictionary<string, object>;
					
				// Statuses 40, 41 and 42, and 0 in the next branch, all give rank 0. selfRankPoint
				// and subjugationFlag are left as they were in these cases.
				if((System.Int64)data["status"] == 40 || (System.Int64)data["status"] == 41 || (System.Int64)data["status"] == 42){
					selfRank = 0;
				}else if((System.Int64)data["status"] == 0){
					////先週ここで参加していない場合
					selfRank = 0;
				}else{
					// Here the rank arrives as a number and the point as a string, unlike
					// API_SelfCurrentRank, where both are strings.
					selfRank = (int)(System.Int64)data["rank"];
					selfRankPoint = int.Parse ((string)data["point"]);
					
					// The flag comes from the locally stored premium result of the previous
					// campaign, currentCampaignId - 1. It is only ever set to true here, never
					// cleared.
					if(UserData.GetPremiumBattleResult(currentCampaignId - 1) == 1){
						subjugationFlag = true;
					}
				}
				
				// Copied on every successful parse, so selfBeforRank is 0 whenever the server
				// reported no rank.
				selfBeforRank = selfRank;
					
			} catch (System.Exception ex) {
				Debug.Log (ex);
				retryAction();
				return;
			}
			
			successChainAction();

		}, (error) => {
			retryAction();
		});			
			
	}		
	
	// static
	public static void SetPlayerStatus()
	{
		// Rebuilds the whole local party and should run before API_LoadBasicData, which uploads
		// playerParty. The total attack comes from PVP.GetPretyTotalAttack.
		playerTotalAttack = PVP.GetPretyTotalAttack();
		// A fresh array drops the previous records, so visuals and material skills applied earlier
		// are gone until API_LoadBasicData applies them again.
		playerParty = new RealHelpCharacterData[12];

		// Member i of the best list goes to slot i+1, so the first member lands in slot 1.
		GirlSetting.RealGirlData[] realData = BattleMemberController.GetBest8Member();
		for (int i = 0; i < realData.Length; i++) {
			playerParty[i+1] = ConvertFromRealGirlData(realData[i]);
		}

		// Helpers come from saved party positions 9 to 11 into slots 9 to 11.
		// GetRealHelpCharacterData returns null for an id not in helpCharacterSetting, which
		// leaves that slot empty.
		for (int i=1; i<=3; i++) {
			playerParty[i+8] = GetRealHelpCharacterData(UserData.GetPartyMember(i+8));
		}

	}
	
	/// <summary>
	/// Writes slots 1 to 11 as one JSON object holding eight parallel arrays: charas, attack,
	/// SSFileName, AuraName, attackEffectName, level, skill and skillStatus. partyData must have at
	/// least 12 elements, and the name and hp are not included.
	/// </summary>
	public static string PlayerPartyToString (RealHelpCharacterData[] partyData)
	{

		string str = string.Empty;
		string strCharas = string.Empty;
		string strAttack = string.Empty;
		string strSSFileName = string.Empty;
	    string strAuraName = string.Empty;
	    string strAttackEffectName = string.Empty;
	    string strLevel = string.Empty;
	    string strSkill = string.Empty;
		string strSkillStatus = string.Empty;
		
		// Every array gets exactly 11 entries, one per slot. That is what lets StringToPlayerParty
		// map index i-1 back to slot i.
		for (int i=1; i<=11; i++) {
			// Puts the separator before every entry except the first, so no trailing comma is
			// produced.
			if (i!=1){
				strCharas += ",";
				strAttack += ",";
				strSSFileName += ",";
				strAuraName += ",";
				strAttackEffectName += ",";
				strLevel += ",";
				strSkill += ",";
				strSkillStatus += ",";
			}
			
			// An empty slot still writes placeholders, id 0 among them; StringToPlayerParty skips
			// id 0, so the slot comes back as null.
			if (partyData[i] == null) {
				strCharas += 0;
				strAttack += "\"0\"";
				strSSFileName += "\"\"";
				strAuraName += "\"\"";
				strAttackEffectName += "\"\"";
				strLevel += 0;
				strSkill += "[0,0,0]";
				strSkillStatus += "[0,0,0]";
			}else{
				strCharas += partyData[i].id;
				// Attack is written as a quoted string so that BigInteger values beyond long
				// survive parsing; StringToPlayerParty reads it back with a string cast.
				strAttack += "\"" + partyData[i].attack + "\"";
				strSSFileName += "\"" + partyData[i].SSFileName + "\"";
				strAuraName += "\"" + partyData[i].auraImageName + "\"";
				strAttackEffectName += "\"" + partyData[i].attackEffectName + "\"";
				strLevel += partyData[i].level;
				// Skill and skillStatus are always padded to three entries, reading skillStatus at
				// the same indexes as skill. For example, skill {100} with status {3} becomes
				// "[100,0,0]" and "[3,0,0]".
				strSkill += "[" + partyData[i].skill[0];
				strSkillStatus += "[" + partyData[i].skillStatus[0];

				if(partyData[i].skill.Length >= 2){
					strSkill += "," + partyData[i].skill[1];
					strSkillStatus += "," + partyData[i].skillStatus[1];
				}else{
					strSkill += ",0";
					strSkillStatus += ",0";
				}

				if(partyData[i].skill.Length>=3){
					strSkill += "," + partyData[i].skill[2];
					strSkillStatus += "," + partyData[i].skillStatus[2];
				}else{
					strSkill += ",0";
					strSkillStatus += ",0";
				}

				strSkill += "]";
				strSkillStatus += "]";
			}
			
		}
		
		// The result looks like { "charas":[0,1001,...], "attack":["0","500",...], ... }, and
		// string values are inserted without escaping.
		str = "{ \"charas\":["+ strCharas + "], \"attack\":[" + strAttack + "], \"SSFileName\":[" + strSSFileName + "], \"AuraName\":[" + strAuraName + "], \"attackEffectName\":[" + strAttackEffectName + "], \"level\":[" + strLevel + "], \"skill\":[" + strSkill + "], \"skillStatus\":[" + strSkillStatus + "] }";
		
		return str;
	}
	
	/// <summary>
	/// Reads a string in PlayerPartyToString's format into a new 12-slot array, where entry i-1 of
	/// each list fills slot i. The local playerParty hides the static field, which is left
	/// untouched.
	/// </summary>
	public static RealHelpCharacterData[] StringToPlayerParty(string partyDataString)
	{
		RealHelpCharacterData[] playerParty = new RealHelpCharacterData[12];
		Dictionary<string, object> partyData = new Dictionary<string, object>();
		try {
			partyData = Json.Deserialize (partyDataString) as Dictionary<string, object>;
			List<object> charas = partyData["charas"] as List<object>;
			List<object> attack = partyData["attack"] as List<object>;
			// Only charas and attack are required. Each of the six other arrays is read only if
			// its key exists, and a missing one falls back to the template values below.
			List<object> SSFileName = null;
			if(partyData.ContainsKey("SSFileName")){
				SSFileName = partyData["SSFileName"] as List<object>;
			}
			List<object> AuraName = null;
			if(partyData.ContainsKey("AuraName")){
				AuraName = partyData["AuraName"] as List<object>;
			}
			List<object> attackEffectName = null;
			if(partyData.ContainsKey("attackEffectName")){
				attackEffectName = partyData["attackEffectName"] as List<object>;
			}
			List<object> level = null;
			if(partyData.ContainsKey("level")){
				level = partyData["level"] as List<object>;
			}
			List<object> skill = null;
			if(partyData.ContainsKey("skill")){
				skill = partyData["skill"] as List<object>;
			}
			List<object> skillStatus = null;
			if(partyData.ContainsKey("skillStatus")){
				skillStatus = partyData["skillStatus"] as List<object>;
			}
			
			for (int i=1; i <= charas.Count; i++) {
				// Id 0 marks an empty slot, which stays null.
				if((System.Int64)charas[i-1] == 0){ continue; }
				int charaId = (int)(System.Int64)charas[i-1];
				BigInteger charaAttack = new ScottGarland.BigInteger ((string)attack[i-1]);
				// An unknown helper id of 1000 or more is replaced by 2002 before any table
				// lookup, so the lookups below cannot miss.
				if(charaId >= 1000 && helpCharacterSetting.ContainsKey(charaId) == false){ charaId = 2002; }
				
				
				playerParty[i] = new RealHelpCharacterData();
				playerParty[i].id = charaId;
				playerParty[i].attack = charaAttack;
				// HP is always ten times attack here, and hp starts full.
				playerParty[i].maxHp = playerParty[i].attack * 10;
				playerParty[i].hp = playerParty[i].maxHp;
				
				RealHelpCharacterData templetData;
				
				// Ids below 1000 are regular girls: they get their template from GirlSetting, and
				// ConvertFromRealGirlData picks a random actionCycle for them.
				if(charaId < 1000){
					templetData = ConvertFromRealGirlData (GirlSetting.GetRealGirlData(charaId));
					
					playerParty[i].skill = templetData.skill;
					playerParty[i].skillStatus = templetData.skillStatus;
				}else{
					// The helper template uses the locally saved level and the local total attack.
					// Only its actionCycle, image and fallback fields are used; the level and
					// skills come from the string.
					templetData = GetRealHelpCharacterData(charaId);
					if(level != null){
						playerParty[i].level = (int)(System.Int64)level[i-1];
					}else{
						playerParty[i].level = 0;
					}
					
					// The level indexes the per-level skill arrays, so it must be between 0 and
					// maxLevel. Level 0 gives the single-entry {0} placeholder.
					playerParty[i].skill = helpCharacterSetting[playerParty[i].id].skill[playerParty[i].level];
					playerParty[i].skillStatus = helpCharacterSetting[playerParty[i].id].skillStatus[playerParty[i].level];
				}
				
				playerParty[i].actionCycle = templetData.actionCycle;
				playerParty[i].imageFileName = templetData.imageFileName;
				
				if(attackEffectName != null){
					playerParty[i].attackEffectName = (string)attackEffectName[i-1];
				}else{
					playerParty[i].attackEffectName = templetData.attackEffectName;
				}
				
				if(SSFileName != null){
					playerParty[i].SSFileName = (string)SSFileName[i-1];
				}else{
					playerParty[i].SSFileName = templetData.SSFileName;
				}
				
				if(AuraName != null){
					playerParty[i].auraImageName = (string)AuraName[i-1];
				}else{
					playerParty[i].auraImageName = templetData.auraImageName;
				}
				
				// The skill arrays in the string override the template only when both are present,
				// and each entry must then have at least three numbers.
				if(skill != null && skillStatus != null){
					playerParty[i].skill = new int[3];
					playerParty[i].skillStatus = new int[3];
					List<object> tmpSkill = skill[i-1] as List<object>;
					List<object> tmpSkillStatus = skillStatus[i-1] as List<object>;
					for(int j=0;j<3;j++){
						playerParty[i].skill[j] = (int)(System.Int64)tmpSkill[j];
						playerParty[i].skillStatus[j] = (int)(System.Int64)tmpSkillStatus[j];
					}
				}else{
					playerParty[i].skill = templetData.skill;
					playerParty[i].skillStatus = templetData.skillStatus;
				}

			}		
			
		} catch (System.Exception ex) {
			// Any parse or cast failure invokes ServerErrorAction and returns null instead of a
			// partly built party.
			Debug.Log (ex);
			ServerErrorAction();
			return null;
		}
		return playerParty;
	}

	// static
	public static void AdjustEnemyStatus(){
		// Range(1, 11) gives 1 to 10, so with probability 4/10 the opponent is left unchanged.
		// Otherwise it gets a random name, and every member gets the same scaled attack and loses
		// its stat-boost skills.
		if(UnityEngine.Random.Range(1, 11) <= 4){ return; }
		
		// Range(1, 901) gives 1 to 900, so the key is one of "A_1" to "A_900" in
		// RaidBossSetting.airFriends.
		targetPlayerName = RaidBossSetting.airFriends["A_" + UnityEngine.Random.Range(1, 901)];
		
		RealHelpCharacterData[] playerPartyString = StringToPlayerParty(targetPlayerCharacterJson);
		
		BigInteger teamPPS = BattleMemberController.GetBest8MemberAttack();
		// This divides by the array length, 12, including empty slots, then takes 60 %. For
		// example, a team attack of 1200 gives 1200 / 12 = 100, and 100 * 6 / 10 = 60 per member.
		BigInteger perCharacterPPS = (teamPPS / playerPartyString.Length) * 6 / 10;
		// The floor of 1 keeps a very weak team from giving opponents zero attack and zero HP.
		if(perCharacterPPS <= 0){ perCharacterPPS = 1; }
		for (int i=0; i<playerPartyString.Length; i++) {
			if(playerPartyString[i] == null){ continue; }
			
			playerPartyString[i].attack = perCharacterPPS;
			playerPartyString[i].maxHp = perCharacterPPS * 10;
			playerPartyString[i].hp = playerPartyString[i].maxHp;
			
			// Removes HpUP, AttackUP, AllHpUP, AllAttackUP and HpAttackUP from each member by
			// setting them to 0. skillStatus is left as is.
			for (int j=0; j<playerPartyString[i].skill.Length; j++) {
				//攻撃対象の場合はクリテ即死剣などが効かなくする
				if(playerPartyString[i].skill[j] == Skill.HpUP
				  || playerPartyString[i].skill[j] == Skill.AttackUP
				  || playerPartyString[i].skill[j] == Skill.AllHpUP
				  || playerPartyString[i].skill[j] == Skill.AllAttackUP
				  || playerPartyString[i].skill[j] == Skill.HpAttackUP){
					
					playerPartyString[i].skill[j] = 0;
					
				}
			}						
					
		}
		
		// Written back in the same string format, so later readers of targetPlayerCharacterJson
		// see the rescaled party.
		targetPlayerCharacterJson = PlayerPartyToString(playerPartyString);
	}

	// static/limit
	public static RealHelpCharacterData GetRealHelpCharacterData(int characterId, int level = -1)
	{
		// Builds a helper's runtime record for the given level, or for the locally saved level
		// when level is -1. It returns null for any id not in helpCharacterSetting.
		if (helpCharacterSetting.ContainsKey(characterId) == false) {
			return null;
		}
		
		RealHelpCharacterData tmpData = new RealHelpCharacterData ();
		
		HelpCharacterSettingBase settingData = helpCharacterSetting [characterId];
		
		tmpData.id = characterId;
		tmpData.name = settingData.name;
		if(level == -1){
			tmpData.level = UserData.GetHeplCharacterLevel(characterId);
		}else{
			tmpData.level = level;
		}
		tmpData.maxLevel = settingData.maxLevel;
		// A saved or requested level above maxLevel is clamped, so every per-level index below
		// stays in range.
		if(tmpData.level > tmpData.maxLevel){ tmpData.level = tmpData.maxLevel;}
		tmpData.scoutType = settingData.scoutType;
		tmpData.hpMagnification = settingData.hpMagnification[tmpData.level];
		tmpData.attackMagnification = settingData.attackMagnification[tmpData.level];
		// Stats are the player's total PPS times the level's magnification, kept to one decimal
		// place through integer maths. For example, a magnification of 31579 gives (int)315790,
		// and PPS * 315790 / 10 equals PPS * 31579.
		tmpData.attack = BattleMemberController.GetTotalPPS() * (int)(tmpData.attackMagnification * 10)/ 10;
		tmpData.maxHp = BattleMemberController.GetTotalPPS() * (int)(tmpData.hpMagnification * 10)/ 10;
		tmpData.hp = tmpData.maxHp;
		tmpData.actionCycle = settingData.actionCycle;
		// skill and skillStatus are the table's own arrays for that level, not copies.
		tmpData.skill = settingData.skill[tmpData.level];
		tmpData.skillStatus = settingData.skillStatus[tmpData.level];
		
		// One label per skill, taken from GetSkillName, so the level 0 placeholder gives a single
		// empty label.
		tmpData.skillName = new string[tmpData.skill.Length];
		for (int i=0; i<tmpData.skill.Length; i++) {
			tmpData.skillName[i] = GetSkillName(tmpData.skill[i],tmpData.skillStatus[i]);
		}
		
		// At the maximum level, the next-level fields repeat the current level and the price is 0.
		// Otherwise they come from index level + 1, and scoutPrice is the cost of that next level.
		if (tmpData.level == tmpData.maxLevel) {
			tmpData.skillNextLevel = settingData.skill [tmpData.maxLevel];
			tmpData.skillStatusNextLevel = settingData.skillStatus [tmpData.level];
			tmpData.scoutPrice = new BigInteger("0");
			tmpData.hpMagnificationNextLevel = settingData.hpMagnification [tmpData.maxLevel];
			tmpData.attackMagnificationNextLevel = settingData.attackMagnification [tmpData.maxLevel];			
		} else {
			tmpData.skillNextLevel = settingData.skill[tmpData.level+1];
			tmpData.skillStatusNextLevel = settingData.skillStatus[tmpData.level+1];
			tmpData.scoutPrice = settingData.scoutPrice[tmpData.level+1];
			tmpData.hpMagnificationNextLevel = settingData.hpMagnification[tmpData.level+1];
			tmpData.attackMagnificationNextLevel = settingData.attackMagnification[tmpData.level+1];
		}
		
		tmpData.skillNameNextLevel = new string[tmpData.skillNextLevel.Length];
		for (int i=0; i<tmpData.skillNextLevel.Length; i++) {
			tmpData.skillNameNextLevel[i] = GetSkillName(tmpData.skillNextLevel[i],tmpData.skillStatusNextLevel[i]);
		}
		
		tmpData.attackEffectName = settingData.attackEffectName;
		tmpData.imageFileName = settingData.imageFileName;
		tmpData.SSFileName = settingData.SSFileName;
		// The aura name is "Aura_" followed by the level, for example "Aura_1". The boss
		// conversion uses the fixed "Aura_3".
		tmpData.auraImageName = "Aura_"+tmpData.level;
		
		return tmpData;
	}
	
	// static
	public static RealHelpCharacterData ConvertFromRealGirlData(GirlSetting.RealGirlData girlData)
	{
		// Turns a regular girl into a party record. The skill is a single None, and id, level and
		// the next-level fields are left at their defaults.
		RealHelpCharacterData tmpData = new RealHelpCharacterData ();

		tmpData.id = girlData.id;
		tmpData.name = girlData.name;
		tmpData.attack = girlData.attackPerSecond;
		// (int)(10f * 10) is 100, so maxHp = attack * 100 / 10, which is ten times attack.
		tmpData.maxHp = tmpData.attack * (int)(hpMagnification * 10) / 10;
		tmpData.hp = tmpData.maxHp;

		tmpData.skill = new int[1];
		tmpData.skillStatus = new int[1];

		// The action cycle is drawn at random from eight values on every call, so two conversions
		// of the same girl can differ.
		float[] tmpActionCycle = new float[]{3.2f,3f,4.3f,4f,5.4f,5f,6.5f,6f};
		tmpData.actionCycle = tmpActionCycle[UnityEngine.Random.Range(0,tmpActionCycle.Length)];

		tmpData.attackEffectName = girlData.attackEffectName;
		
		tmpData.imageFileName = girlData.uniqueName;
		tmpData.SSFileName = girlData.SSFileName;
		
		// An auraNumber of -1 means no aura, and SetAuraImage then clears the sprite name. Any
		// other number names the sprite, for example uniqueName + "_aura_2".
		if(girlData.auraNumber != -1){
			tmpData.auraImageName = girlData.uniqueName + "_aura_" + girlData.auraNumber;
		}else{
			tmpData.auraImageName = string.Empty;
		}
		return tmpData;
	}
	
	/// <summary>
	/// Returns every helper id in the dictionary's enumeration order. The sort field is available
	/// when a fixed order is needed.
	/// </summary>
	public static int[] GetHelpCharacterIdList()
	{
		List<int> retList = new List<int>();
		foreach (KeyValuePair<int, HelpCharacterSettingBase> pair in helpCharacterSetting)
		{
			retList.Add(pair.Key);
		}
		
		return retList.ToArray();
	}
	
	//helper
	public static string GetSkillName (int skillId, int skillStatus)
	{
		// Turns a skill id and its status into a display label, and returns an empty string for
		// None and for any unknown id.
		string str = string.Empty;
		
		switch (skillId)
		{
		case Skill.None: str = string.Empty; break;
		case Skill.ChainAttack: str = string.Empty + skillStatus + "体の敵に攻撃"; break;
		case Skill.Drain: str = "吸血 "; 
			// The tiers are upper bounds checked in order. For example, status 15 fails the checks
			// for 8, 10 and 12 and passes the one for 15, giving "吸血 中+"; anything above 40 falls
			// to the last tier.
			if (skillStatus <= 8){str+= "小";
			} else if (skillStatus <= 10){str+= "小+";
			} else if (skillStatus <= 12){str+= "中";
			} else if (skillStatus <= 15){str+= "中+";
			} else if (skillStatus <= 20){str+= "大";
			} else if (skillStatus <= 25){str+= "大+";
			} else if (skillStatus <= 28){str+= "特大";
			} else if (skillStatus <= 35){str+= "特大+";
			} else if (skillStatus <= 40){str+= "超特大";
			} else {str+= "超特大+";}
			break;
		case Skill.Reflection: str = "ダメージ反射 "; 
			if (skillStatus <= 8){str+= "小";
			} else if (skillStatus <= 10){str+= "小+";
			} else if (skillStatus <= 12){str+= "中";
			} else if (skillStatus <= 15){str+= "中+";
			} else if (skillStatus <= 20){str+= "大";
			} else if (skillStatus <= 25){str+= "大+";
			} else if (skillStatus <= 28){str+= "特大";
			} else if (skillStatus <= 35){str+= "特大+";
			} else if (skillStatus <= 40){str+= "超特大";
			} else {str+= "超特大+";}
			break;
		// HpUP and AttackUP use larger thresholds (50 to 400) than Drain and Reflection, because
		// their statuses run into the hundreds.
		case Skill.HpUP: str = "自分のHP "; 
			if (skillStatus <= 50){str+= "小UP"; 
			} else if (skillStatus <= 62){str+= "小UP+"; 
			} else if (skillStatus <= 100){str+= "中UP"; 
			} else if (skillStatus <= 125){str+= "中UP+"; 
			} else if (skillStatus <= 200){str+= "大UP"; 
			} else if (skillStatus <= 250){str+= "大UP+"; 
			} else if (skillStatus <= 280){str+= "特大UP"; 
			} else if (skillStatus <= 350){str+= "特大UP+"; 
			} else if (skillStatus <= 400){str+= "超特大UP"; 
			} else {str+= "超特大UP+";}
			break;
		case Skill.AttackUP: str = "自分の攻撃力 "; 
			if (skillStatus <= 50){str+= "小UP"; 
			} else if (skillStatus <= 62){str+= "小UP+"; 
			} else if (skillStatus <= 100){str+= "中UP"; 
			} else if (skillStatus <= 125){str+= "中UP+"; 
			} else if (skillStatus <= 200){str+= "大UP"; 
			} else if (skillStatus <= 250){str+= "大UP+"; 
			} else if (skillStatus <= 280){str+= "特大UP"; 
			} else if (skillStatus <= 350){str+= "特大UP+"; 
			} else if (skillStatus <= 400){str+= "超特大UP"; 
			} else {str+= "超特大UP+";}
			break;
		// The all-member boosts use a third threshold set (40 to 320).
		case Skill.AllHpUP: str = "全員のHP "; 
			if (skillStatus <= 40){str+= "小UP"; 
			} else if (skillStatus <= 50){str+= "小UP+"; 
			} else if (skillStatus <= 80){str+= "中UP"; 
			} else if (skillStatus <= 100){str+= "中UP+"; 
			} else if (skillStatus <= 160){str+= "大UP"; 
			} else if (skillStatus <= 200){str+= "大UP+"; 
			} else if (skillStatus <= 240){str+= "特大UP"; 
			} else if (skillStatus <= 300){str+= "特大UP+"; 
			} else if (skillStatus <= 320){str+= "超特大UP"; 
			} else {str+= "超特大UP+";}
			break;
		case Skill.AllAttackUP: str = "全員の攻撃力 "; 
			if (skillStatus <= 40){str+= "小UP"; 
			} else if (skillStatus <= 50){str+= "小UP+"; 
			} else if (skillStatus <= 80){str+= "中UP"; 
			} else if (skillStatus <= 100){str+= "中UP+"; 
			} else if (skillStatus <= 160){str+= "大UP"; 
			} else if (skillStatus <= 200){str+= "大UP+"; 
			} else if (skillStatus <= 240){str+= "特大UP"; 
			} else if (skillStatus <= 300){str+= "特大UP+"; 
			} else if (skillStatus <= 320){str+= "超特大UP"; 
			} else {str+= "超特大UP+";}
			break;
		// The status is added to 100 and divided as a float. For example, status 50 gives 1.5 and
		// the label reads "お助けキャラへ攻撃1.5倍".
		case Skill.HelperAttackUp: str = "お助けキャラへ攻撃" + (skillStatus + 100) / 100f + "倍"; break;
		case Skill.AttackerKiller: str = "1番攻撃力の高いキャラを狙う"; break;
		case Skill.WeakKiller: str = "残HPが最少の敵を狙う"; break;
		case Skill.HelperKiller: str = "お助けキャラを狙う"; break;
		case Skill.Unrivaled: str = "開始"+skillStatus+"秒間は無敵"; break;
		case Skill.Revival: str = string.Empty+skillStatus+"度だけ蘇る"; break;
		// The format "{0:#,0}" adds thousands separators, so 850000 becomes "HP＆攻撃力850,000倍".
		case Skill.HpAttackUP: str = "HP＆攻撃力" + string.Format("{0:#,0}", skillStatus) + "倍"; break;
		case Skill.RandomizeNoDamage: str = "確率でダメージ無効"; break;
		case Skill.RandomizeOnePunch: str = "確率で一撃死"; break;
		case Skill.PercentDamage: str = "残りHPの"+skillStatus+"％分のダメージ"; break;

		default:	
			break;
		}
		
		return str;
	}
	
	//static
	public static RealBossData GetBossData(int targetCanpaignId)
	{
		// Builds the boss for a campaign from bossSetting and the name and visuals of its helper
		// character.
		BossDataBase settingData;
		
		// Ids below 6 that are not in the table give null. Missing ids of 6 or more reuse entry 6,
		// so campaign 12 gets the same boss as campaign 6.
		if(bossSetting.ContainsKey(targetCanpaignId) == false){ 
			if(targetCanpaignId < 6){ return null; }
			settingData = bossSetting[6];
		}else{		
			settingData = bossSetting[targetCanpaignId];
		}
		
		RealBossData tmpData = new RealBossData();
		tmpData.characterId = settingData.characterId;
		// The boss's characterId must exist in helpCharacterSetting, or this indexer throws.
		tmpData.name = helpCharacterSetting[tmpData.characterId].name;
		tmpData.attackEffectName = helpCharacterSetting[tmpData.characterId].attackEffectName;
		tmpData.imageFileName = helpCharacterSetting[tmpData.characterId].imageFileName;
		tmpData.SSFileName = helpCharacterSetting[tmpData.characterId].SSFileName;
		tmpData.maxHp = settingData.maxHp;
		tmpData.attack = settingData.attack;
		// The stat and skill objects are the table's own instances, so they are shared with
		// bossSetting.
		tmpData.skill = settingData.skill;
		tmpData.skillStatus = settingData.skillStatus;
		tmpData.actionCycle = settingData.actionCycle;
		
		return tmpData;
	}
	
	// static
	public static RealHelpCharacterData ConvertFromRealBossData(RealBossData bossData)
	{
		// Copies the boss fields into a party record, with hp starting at maxHp. Level and the
		// next-level fields stay at their defaults.
		RealHelpCharacterData tmpData = new RealHelpCharacterData();
		tmpData.id = bossData.characterId;
		tmpData.name = bossData.name;
		tmpData.maxHp = bossData.maxHp;
		tmpData.hp = bossData.maxHp;
		tmpData.attack = bossData.attack;
		tmpData.skill = bossData.skill;
		tmpData.skillStatus = bossData.skillStatus;
		tmpData.actionCycle = bossData.actionCycle;
		tmpData.attackEffectName = bossData.attackEffectName;
		tmpData.imageFileName = bossData.imageFileName;
		tmpData.SSFileName = bossData.SSFileName;
		tmpData.auraImageName = "Aura_3";
		
		return tmpData;
	}	
	
	public static string GetAirUserName(int roomNumber)
	{
		// Uses level 1 of the helper named in airUserSetting. roomNumber must be 1 to 10, or the
		// dictionary indexer throws.
		return GetRealHelpCharacterData (airUserSetting [roomNumber].characterId, 1).name;
	}
	
	public static string GetAirUserJson(int roomNumber, int winnableStatus = 0)
	{
		// Builds a one-member party string for a generated opponent. winnableStatus 1 gives 70 %
		// of the player's total attack; 2 gives 90 % with probability 6/10 and 110 % otherwise;
		// any other value keeps the table's attack.
		string str = string.Empty;
		
		BossDataBase boss = airUserSetting [roomNumber];
		// The base record is the helper at level 1, so visuals and name come from
		// helpCharacterSetting, and the stats are then overwritten below.
		RealHelpCharacterData character = GetRealHelpCharacterData(boss.characterId, 1);
		if (winnableStatus == 1) {
			character.attack = PVP.GetPretyTotalAttack () * 7 / 10;
		} else if (winnableStatus == 2) {
			if(UnityEngine.Random.Range(1, 11) >= 5){
				character.attack = PVP.GetPretyTotalAttack () * 9 / 10;
			}else{
				character.attack = PVP.GetPretyTotalAttack () * 11 / 10;
			}
		} else {
			character.attack = boss.attack;
		}

		// A player with zero total attack would otherwise give an opponent with zero attack and
		// zero HP, so the attack is raised to at least 1.
		if(character.attack <= 0){
			character.attack = 1;
		}
		// maxHp is ten times attack, and hp is not set because PlayerPartyToString does not write
		// it.
		character.maxHp = character.attack * 10;
		character.skill = boss.skill;
		character.skillStatus = boss.skillStatus;
		character.actionCycle = boss.actionCycle;
		// The only member sits in slot 1, and the other slots become placeholder entries in the
		// JSON.
		RealHelpCharacterData[] partyData = new RealHelpCharacterData[]{null,character,null,null,null,null,null,null,null,null,null,null};
		
		str = PlayerPartyToString (partyData);
		
		return str;
	}
	
	//static
	public static RealSkillMaterialData[] GetMaterialList()
	{
		// Wraps every material table entry, with its key as id, in the dictionary's enumeration
		// order.
		List<RealSkillMaterialData> retList = new List<RealSkillMaterialData>();
		
		foreach (KeyValuePair<int, SkillMaterialSettingBase> pair in SkillMaterialSetting)
		{
			retList.Add( new RealSkillMaterialData{
			            	id = pair.Key,
						 	skill = pair.Value.skill,
						 	skillStatus = pair.Value.skillStatus,
						 	scoutType = pair.Value.scoutType,
						 	scoutPrice = pair.Value.scoutPrice,
						 	iconImageFileName = pair.Value.iconImageFileName,
						 	sort = pair.Value.sort, })
				;
		}
		
		return retList.ToArray();
		
	}
	
	//static
	public static RealSkillMaterialData GetRealMaterialData (int materialId)
	{
		// Returns null for an id not in SkillMaterialSetting. Otherwise it copies the fields,
		// sharing the table's arrays.
		RealSkillMaterialData tmpData = new RealSkillMaterialData ();
		
		if (SkillMaterialSetting.ContainsKey (materialId) == false) {
			return null;
		}	
				
		SkillMaterialSettingBase settingData = SkillMaterialSetting [materialId];
		
		tmpData.id = materialId;
		tmpData.skill = settingData.skill;
		tmpData.skillStatus = settingData.skillStatus;
		tmpData.scoutType = settingData.scoutType;
		tmpData.scoutPrice = settingData.scoutPrice;
		tmpData.iconImageFileName = settingData.iconImageFileName;
		tmpData.sort = settingData.sort;
		
		return tmpData;
	}
	
	//static
	public static RealHelpCharacterData SetVisualChange(int memberNumber, RealHelpCharacterData data)
	{
		// An empty saved visual means the slot has no custom look, and the record is returned
		// unchanged.
		if (UserData.GetPVPMemberVisual(memberNumber) == string.Empty) {
			return data;
		}

		// The same object is changed in place and returned. The five display fields come from the
		// values saved for that party slot.
		data.imageFileName = UserData.GetPVPMemberVisual(memberNumber);
		data.SSFileName = UserData.GetPVPMemberSSFile(memberNumber);
		data.auraImageName = UserData.GetPVPMemberAura(memberNumber);
		data.name = UserData.GetPVPMemberName(memberNumber);
		data.attackEffectName = UserData.GetPVPMemberAttackEffect(memberNumber);
		return data;
	}

	//static
	public static void SetCharacterImage(RealHelpCharacterData data, UISprite sprite, float baseScale = 1f){
		
		// Prefers the "_Stand" sprite from the PvP atlas at 90 % of baseScale. If that atlas lacks
		// it, the "_a" sprite from the common character atlas is used at full baseScale.
		if (((GameObject)Resources.Load ("Scenes/PVP/Images/Character/PVPCharacterTexture1")).GetComponent<UIAtlas> ().GetSprite (data.imageFileName + "_Stand") != null) {
			
			sprite.atlas = ((GameObject)Resources.Load ("Scenes/PVP/Images/Character/PVPCharacterTexture1")).GetComponent<UIAtlas> ();
			sprite.spriteName = data.imageFileName + "_Stand";
			sprite.MakePixelPerfect ();
			sprite.transform.localScale = new Vector3(baseScale * 0.9f,baseScale * 0.9f,baseScale * 0.9f);
		} else {
			sprite.atlas = ((GameObject)Resources.Load ("Common/Image/CharacterImagesTexture")).GetComponent<UIAtlas> ();
			sprite.spriteName = data.imageFileName + "_a";
			sprite.MakePixelPerfect ();
			sprite.transform.localScale = new Vector3(baseScale,baseScale,baseScale);
		}
		
	}

	//static
	public static void SetAuraImage(RealHelpCharacterData data, UISprite sprite){

		// Looks for the aura name first in the PvP atlas and then in the common aura atlas. If
		// neither has it, only the sprite name is cleared and the sprite keeps its current atlas.
		if((((GameObject)Resources.Load("Scenes/PVP/Images/Character/PVPCharacterTexture1")).GetComponent<UIAtlas>()).GetSprite(data.auraImageName) != null){
			sprite.atlas = ((GameObject)Resources.Load("Scenes/PVP/Images/Character/PVPCharacterTexture1")).GetComponent<UIAtlas>();
			sprite.spriteName = data.auraImageName;
		}else if((((GameObject)Resources.Load("Common/Image/AuraTexture")).GetComponent<UIAtlas>()).GetSprite(data.auraImageName) != null){
			sprite.atlas = ((GameObject)Resources.Load("Common/Image/AuraTexture")).GetComponent<UIAtlas>();
			sprite.spriteName = data.auraImageName;		
		}else{
			sprite.spriteName = string.Empty;
		}
	}
	
	//playerPartyがstatic３つも定義できないからこのようなスタイルにした
	//static
	public static RealHelpCharacterData SetMaterialSkill(int memberNumber, RealHelpCharacterData data) {
		// A stored material id of 0 means none: the record keeps its current skills.
		int materialId = UserData.GetSetSkillMaterial(memberNumber);
		if (materialId == 0) {
			return data;
		}
		// Replaces the record's skills with the material's arrays, shared with the table. A
		// non-zero id missing from SkillMaterialSetting makes the indexer throw.
		data.skill = SkillMaterialSetting[materialId].skill;
		data.skillStatus = SkillMaterialSetting[materialId].skillStatus;
		return data;

	}

	public static void SetMaterialAutimatic() {

		// Builds a pool with one entry per owned copy of each material; materials with a count of
		// 0 or less add nothing.
		List<RealSkillMaterialData> listMaterialList = new List<RealSkillMaterialData>();
		List<RealSkillMaterialData> listResultList = new List<RealSkillMaterialData>();
		RealSkillMaterialData[] materialList = PVPSetting.GetMaterialList ();
		foreach (RealSkillMaterialData material in materialList) {
			
			int materialCount = UserData.GetSkillMaterialCount (material.id);
			for (int i = 0; i < materialCount; i++) {
				listMaterialList.Add (material);
			}
		}
		
		int materialNum = listMaterialList.Count;
		// Each pass moves the strongest remaining copy into the result, so the result ends sorted
		// by skillStatus[0] from high to low.
		for (int i = 1; i <= materialNum; i++) {
			RealSkillMaterialData suitableMaterial = new RealSkillMaterialData ();
			suitableMaterial.skillStatus = new int[3];
			
			foreach (RealSkillMaterialData material in listMaterialList) {
				// The strict comparison keeps the first of any equal entries. Every table entry
				// has skillStatus[0] above 0, so each pass picks a real material over the all-zero
				// starting value.
				if (suitableMaterial.skillStatus [0] < material.skillStatus [0]) {
					suitableMaterial = material;
				}
			}
			
			// Remove drops only the first matching reference, so duplicate copies of one material
			// are taken one per pass.
			listMaterialList.Remove (suitableMaterial);
			listResultList.Add (suitableMaterial);
			
		}
		
		// The eight strongest copies go to slots 1 to 8, and the remaining slots are set to 0. For
		// example, owning two of 1010 and one of 1013 gives slot 1 material 1013, slots 2 and 3
		// material 1010, and slots 4 to 8 none.
		for (int i = 1; i <= 8; i++) {
			if (listResultList.Count >= i) {
				UserData.SetSkillMaterial(i, listResultList[i-1].id);
			} else {
				UserData.SetSkillMaterial(i, 0);
			}
		}
	}
}
