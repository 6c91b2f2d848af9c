/*
 * Holds the player's game state as static accessors over keyed stores taken from GetInstance. The
 * stores are split into general status, raid boss, farm and PVP groups, alongside plain static
 * fields that keep the latest reward tallies. Callers run Initialize first to seed first-run
 * values, then use the getters and setters. Several getters also repair the value they read, such
 * as stage, enemy or material limits, and write the repair back. Large numbers are kept as decimal
 * strings and rebuilt as BigInteger, with an empty string read as zero. Reward methods add to
 * holdings through Counter and also tally into the static fields, so the fields only mean
 * something after the matching call.
 */
using static com.dornetro.unityLibraries.LS.Globals;
using ScottGarland;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// Every member is static, so the whole program shares one copy of this state and no instance is
/// ever created.
/// </summary>
public class UserData
{
	/// <summary>登録クリアデータ</summary>
	public static StageSetting.RealStageData clearStageData;
	/// <summary>クリア報酬GOLD</summary>
	public static BigInteger clearBonusGold;
	/// <summary>クリア報酬MATERIAL</summary>
	public static int[] clearBonusmaterial;
	
	//共通
	static SavableInt		girlLevel						= SavableInt	.GetInstance("girlLevel"							);
	/// <summary>
	/// Limit-over count per girl id; SetGirlLimitOver raises it by one and at the same time puts
	/// the matching girlLevel entry back to 1.
	/// </summary>
	static SavableInt		girlLimitOverLevel				= SavableInt	.GetInstance("girlLimitOverLevel"					);
	/// <summary>
	/// Per-girl totals kept as decimal text; GetGirlTotalDamage reads an empty entry as zero rather
	/// than handing an empty string to BigInteger.
	/// </summary>
	static SavableString	girlTotalDamage					= SavableString	.GetInstance("girlTotalDamage"						);
	/// <summary>
	/// General flags keyed by name, such as firstInitialize, tutorial, review and opening flags;
	/// the code treats a key that was never set as false.
	/// </summary>
	static SavableBool		userStatusBool 					= SavableBool	.GetInstance("userStatusBool"						);
	/// <summary>
	/// General ints keyed by name and public, so other classes can read or write keys directly; a
	/// never-set key reads as 0, which Initialize and GetApplicationDownPoint test for.
	/// </summary>
	public static SavableInt userStatusInt					= SavableInt	.GetInstance("userStatusInt"						);
	/// <summary>
	/// General strings keyed by name; totalPoint, damage, stageDamage, kakusanGold and
	/// StageStartPPS hold BigInteger values written with ToString and parsed back on read.
	/// </summary>
	static SavableString	userStatusString				= SavableString	.GetInstance("userStatusString"						);
	/// <summary>
	/// Material counts indexed 1 to 5 to match Material1 to Material5; GetMaterialCount caps the
	/// stored value and UseMaterial floors it at zero.
	/// </summary>
	static SavableInt		haveMaterialCount				= SavableInt	.GetInstance("haveMaterial"							);
	/// <summary>
	/// Per-booster flags; Debug_ResetAll empties this store and then fetches the instance again.
	/// </summary>
	static SavableBool		boosterGet						= SavableBool	.GetInstance("boosterGet"							);
	/// <summary>
	/// Per-girl booster power as decimal text; GetBoosterEffective turns any text that won't parse,
	/// empty included, into zero.
	/// </summary>
	static SavableString	boosterEffective				= SavableString	.GetInstance("boosterEffective"						);
	/// <summary>
	/// Kept in memory only, so it is false again on each launch; it lets GetApplicationDownPoint
	/// pay offline earnings at most once per run.
	/// </summary>
	static bool				applicationDownPointGot			= false;
	
	/// <summary>
	/// Public flags indexed by number; Debug_ResetAll clears indices 39, 51, 63, 71 and 83.
	/// </summary>
	public static SavableBool ketaOver						= SavableBool	.GetInstance("ketaOver"								);
	
	//ポイント系
	public static SavableBool RaidBossBonus					= SavableBool.GetInstance("RankingBonus"							);
	
	//オフライン中・敵撃破で獲得した報酬
	public static BigInteger	welcomeGold					= new BigInteger("0");
	/// <summary>
	/// Six slots so index N lines up with haveMaterialCount[N] and MaterialN; the reward code only
	/// ever writes slots 1 to 5. GetEnemyTreasure adds to these and welcomeGold, while
	/// GetApplicationDownPoint replaces welcomeGold outright.
	/// </summary>
	public static int[]			welcomeMaterial				= new int[6];
	public static bool			welcomeGot					= false;
	
	//クリア時に登録するステージ番号とクリア回数
	public static int			clearStageNumber			= 0;
	/// <summary>
	/// Set by GetStageClearBonus to the clear count plus one, captured before SetStageClear can
	/// raise the stored count.
	/// </summary>
	public static int			gameClearCount_chache		= 0;
	
	//冒険の報酬
	public static BigInteger	adventureClearGold			= new BigInteger("0");
	/// <summary>
	/// Replaced with a fresh six-slot array on each ReceiveAdventureMaterial call, so it only holds
	/// the latest adventure's materials.
	/// </summary>
	public static int[]			adventureClearMaterial		= new int[6];

    #region レイドボス系

	//別人、あるいは同一人物による別端末から提供されたレイドの応援申請を格納する変数
	static SavableString	requestFromAirFriend			= SavableString	.GetInstance("requestFromAirFriend"					);
	
	/// <summary>
	/// Raid flags, ints and strings keyed by name; the SetRaidBossStatus and GetRaidBossStatus
	/// methods pass keys straight through, and keys such as userName, gachaPoint,
	/// nextAirRequestTime and the summon, item and oniMusou levels are also used by methods below.
	/// </summary>
	static SavableBool		raidBossStatusBool				= SavableBool	.GetInstance("raidBossStatusBool"					);
	static SavableInt		raidBossStatusInt				= SavableInt	.GetInstance("raidBossStatusInt"					);
	static SavableString	raidBossStatusString			= SavableString	.GetInstance("raidBossStatusString"					);
	
	/// <summary>
	/// Gacha use counter indexed by slot; both accessors below overwrite the campaign argument with
	/// 0, so only slot 0 is ever read or written.
	/// </summary>
	static SavableInt		raidBossGachaUseCount			= SavableInt	.GetInstance("raidBossGachaUseCount"				);
	/// <summary>
	/// Each prize handed to ReceiveRaidBossPrize is appended here whatever its type; nothing in
	/// this class removes entries.
	/// </summary>
	public static List<RaidBoss.RaidBossPrizeSettingBase> receivedRaidBossGacha
		= new List<RaidBoss.RaidBossPrizeSettingBase>();
	
	#endregion レイドボス系 ここまで
	
	#region ファーム用変数
	/// <summary>
	/// Farm ints under composed keys such as factoryLevel_ plus an id, growStartTime_ plus an id,
	/// and wildBillsSize_ or wildBillsTime_ plus a number.
	/// </summary>
	static SavableInt		farmStatusInt					= SavableInt	.GetInstance("farmStatusInt"						);
	static SavableBool		farmStatusBool					= SavableBool	.GetInstance("farmStatusBool"						);
	#endregion ファーム用変数
	
	#region PVP用変数
	/// <summary>
	/// PVP ints under keys such as member_ plus a slot, winCount, loseCount, beforRoom and
	/// premiumBattleResult_ plus a campaign id.
	/// </summary>
	static SavableInt		pvpStatusInt					= SavableInt	.GetInstance("pvpStatusInt"					);
	static SavableBool		pvpStatusBool					= SavableBool	.GetInstance("pvpStatusInt"					);
	/// <summary>
	/// PVP strings: BattlePoint as BigInteger text plus the per-member visual keys; member names go
	/// through Base64 in their accessors.
	/// </summary>
	static SavableString	pvpStatusString					= SavableString	.GetInstance("pvpStatusString"					);
	#endregion PVP用変数
	
	/// <summary>
	/// The seeding block runs once, guarded by firstInitialize, while the playingStage check runs
	/// on every call and turns an unset 0 into stage 1, so stage lookups never start from 0.
	/// </summary>
	public static void Initialize()
	{
		//フラグを見て初初期化ならレベルを1にして以後フラグを立てて何もしない
		if(userStatusBool["firstInitialize"] == false)
		{
			// Girl 1 starts owned at level 1; every other girl stays at 0, which the debug helpers
			// below read as not yet bought.
			girlLevel[1] = 1;
			userStatusString["totalPoint"] = "0";
			// This value is the cap on offline earning time in GetApplicationDownPoint and the
			// delay of the notification scheduled in SaveTotalGold; UpAutoAttackTime raises it.
			userStatusInt["autoAttackTime"] = 1800;
			userStatusInt["doubleTapLevel"] = 1;
			// Set inside the same block, so the defaults above and below are written once and
			// never overwrite later progress.
			userStatusBool["firstInitialize"] = true;
			
			// The farm starts at level 1 with the four tomato factories at level 1, the same
			// values Debug_ResetAll seeds again after wiping the farm store.
			farmStatusInt["farmLevel"] = 1;
			farmStatusInt["factoryLevel_Tomato_1"] = 1;
			farmStatusInt["factoryLevel_Tomato_2"] = 1;
			farmStatusInt["factoryLevel_Tomato_3"] = 1;
			farmStatusInt["factoryLevel_Tomato_4"] = 1;
		}
		// A 0 here also covers a store that existed before this key was ever written.
		if(userStatusInt["playingStage"] == 0)
		{
			userStatusInt["playingStage"] = 1;
		}
	}
	
	#region 女の子系
	//女の子のレベルを取得
	public static int GetGirlLevel(int girlId)
	{
		return girlLevel[girlId];
	}
	
	//女の子のレベルを上げる
	public static void SetGirlLevelUp(int girlId)
	{
		// No upper bound is checked here; Debug_GetUpableLevel only calls this for girls below
		// their maxLevel.
		girlLevel[girlId]++;
	}
	
	//女の子のレベルを指定数に設定
	public static void SetGirlLevelAt(int girlId, int level)
	{
		girlLevel[girlId] = level;
	}

	//女の子の購入
	public static void BuyNewGirl(int girlId)
	{
		// Raising a girl from 0 to 1 is what marks her as bought, since level 0 means not owned to
		// the debug helpers.
		girlLevel[girlId]++;
	}
	
	//女の子のリミットオーバー
	public static void SetGirlLimitOver(int girlId)
	{
		// Order matters: the limit-over count rises and the level drops back to 1 before the cost
		// cache is rebuilt.
		girlLimitOverLevel[girlId]++;
		girlLevel[girlId] = 1;
		
		// Assigning a new empty dictionary drops every cached level-up cost, not only this girl's,
		// so no cost worked out at the old level is reused.
		GirlSetting.levelUpCostCache = new Dictionary<string, BigInteger>();
	}
	
	//女の子のリミットオーバーレベル取得
	public static int GetGirlLimitOverLevel(int girlId)
	{
		return girlLimitOverLevel[girlId];
	}
	
	//女の子のトータルダメージを取得する
	public static BigInteger GetGirlTotalDamage(int girlId)
	{
		// An empty entry becomes "0" because the BigInteger here is built from text.
		return new BigInteger(girlTotalDamage[girlId] == string.Empty? "0": girlTotalDamage[girlId]);
	}
	#endregion 女の子系ここまで
	
	#region 総獲得ポイント系
	/// <summary>総獲得ポイントを保存する</summary>
	public static void SaveTotalGold(string totalGold)
	{
		// Stores the total and the save time; lastSaveTime is the point GetApplicationDownPoint
		// measures offline time from, and 0 there means never saved.
		userStatusString["totalPoint"] = totalGold;
		userStatusInt["lastSaveTime"] = Utils.GetUnixTime();
		// If the fello_push object isn't in the scene, nothing is scheduled. When it is, the
		// notification fires autoAttackTime seconds from now, the moment offline earnings in
		// GetApplicationDownPoint stop growing; with the default of 1800 that is thirty minutes
		// after the save.
		if (GameObject.Find("fello_push") != null) GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドをたくさん稼いでおきました♪",DateTime.UtcNow.AddSeconds((int)GetAutoAttackTime()),"ApplicationDownAuto");
	}
	
	/// <summary>グローバルログを取得</summary>
	public static BigInteger GetGlobalLog()
	{
		// An unset globalTotalDamage string reads as zero.
		return new BigInteger(userStatusString["globalTotalDamage"] == string.Empty? "0": userStatusString["globalTotalDamage"]);
	}
	
	/// <summary>指定日のログを取得</summary>
	public static BigInteger GetDailyLog(string Ymd)
	{
		// The key is dailyLog_ followed by the Ymd argument exactly as passed, so callers must use
		// the same date format that was used when writing.
		return new BigInteger(userStatusString["dailyLog_"+Ymd] == string.Empty? "0": userStatusString["dailyLog_"+Ymd]);
	}
	
	
	//総獲得ポイントを取得
	public static string LoadTotalGold()
	{
		return userStatusString["totalPoint"];
	}
	
	#region AttackCounters
	//オートアタックの秒数を取得する
	public static float GetAutoAttackTime()
	{
		// The stored int comes back as float, the form SaveTotalGold passes on to
		// DateTime.AddSeconds.
		return userStatusInt["autoAttackTime"];
	}
	//オートアタックの秒数を上昇
	public static void UpAutoAttackTime(int upSecond)
	{
		userStatusInt["autoAttackTime"] += upSecond;
	}
	//アプリケーション終了分のポイントを獲得(起動時呼び出し)
	public static void GetApplicationDownPoint()
	{
		// The in-memory flag makes later calls in the same run return at once, so offline gold is
		// never paid twice in one launch.
		if(applicationDownPointGot == true)
		{
			return;
		}
		
		// The flag is set before the early return below, so a store that was never saved also
		// counts as handled for this run.
		applicationDownPointGot = true;
		//0は未保存
		if(userStatusInt["lastSaveTime"] == 0)
		{
			return;
		}
		//アプリケーションを起動しなかった時間
		int applicationDownMinute = Utils.GetUnixTime() - userStatusInt["lastSaveTime"];
		int applicationAutoMinute = applicationDownMinute;
		// A clock set back since the last save gives a negative span, which is clamped to 0 so
		// nothing is taken away.
		if(applicationAutoMinute < 0)
		{
			applicationAutoMinute = 0;
		}
		//自動で稼ぐ限界値を超えない時間
		if(applicationAutoMinute > userStatusInt["autoAttackTime"])
		{
			applicationAutoMinute = userStatusInt["autoAttackTime"];
		}
		BigInteger allPPS = BattleMemberController.GetTotalPPS();
		// Offline gold is total PPS times the capped span; for example PPS 50 over a capped 1800
		// gives 90000.
		BigInteger gained = allPPS * applicationAutoMinute;
		// A product with 101 or more digits is replaced by a fixed all-nines value of 100 digits,
		// so the stored text never grows past that length.
		if(gained.ToString().Length >= 101)
		{
			gained = new BigInteger("9999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999");
		}
		// welcomeGold is assigned rather than added to, so this replaces whatever it held;
		// GetEnemyTreasure adds to it later.
		welcomeGold = gained;
		// The same amount goes to the running total through Counter and to both damage counters
		// through SetDamage.
		Counter.AddTotalPoint(gained);
		SetDamage(gained);
	}
	#endregion AttackCounters
	#endregion　総獲得ポイント系ここまで
	#region ダブルタップ系
	public static int GetDoubleTapLevel()
	{
		return userStatusInt["doubleTapLevel"];
	}
	
	public static void UpDoubleTapLevel()
	{
		userStatusInt["doubleTapLevel"]++;		
	}
	#endregion ダブルタップ系
	
	#region Finger系
	public static int GetDoubleTapEffect()
	{
		// Level maps to an effect count: 1 gives 1, 2 gives 2, 3 gives 4 and 4 gives 8; any other
		// level is returned unchanged.
		int effectCount = userStatusInt["doubleTapLevel"];
		if(userStatusInt["doubleTapLevel"] == 3)
		{
			effectCount = 4;
		}
		else if(userStatusInt["doubleTapLevel"] == 4)
		{
			effectCount = 8;
		}
		return effectCount;
	}
	#endregion Finger系ここまで
	
	#region　広告系処理
	public static bool GetOffAdFlag()
	{
		return userStatusBool["OffAd"];
	}
	
	//広告を消す
	public static void SetOffAdFlag()
	{
		// Once set, this key is never set back to false anywhere in this class.
		userStatusBool["OffAd"] = true;
	}
	#endregion　広告系処理ここまで
	
	#region ステージ系
	public static int GetPlayingStageId()
	{
		// The stored stage is read, repaired and written back, so callers see the repaired value
		// from then on.
		int stageId = userStatusInt["playingStage"];
		// Any stored stage past 31 wraps back to stage 1.
		if(stageId > 31)
		{
			stageId = 1;
		}
		// On the first playthrough, reaching stage 31 counts as a game clear; SetGameClearCountUp
		// also stores stage 1 itself, and the write below repeats that.
		if(GetGameClearCount() == 0 && stageId == 31)
		{
			SetGameClearCountUp();
			stageId = 1;
		}
		userStatusInt["playingStage"] = stageId;
		return stageId;
	}
	
	//ステージクリア時の番号
	public static int GetClearStageId()
	{
		// clearStage is set only by SetStageClear, to the stage that was being played when it ran.
		return userStatusInt["clearStage"];
	}
	
	//ステージクリア 何匹目の敵までクリアしたか
	public static int GetClearEnemyCount()
	{
		// The stored count is checked against the current stage's enemy array; once it reaches the
		// array length it wraps to 0 and that 0 is stored.
		int clearEnemy = userStatusInt["clearEnemy"];
		StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
		if(clearEnemy >= stageData.enemy.Length)
		{
			clearEnemy = 0;
			userStatusInt["clearEnemy"] = 0;
		}
		return clearEnemy;
	}
	
	//ステージの敵を倒したときの処理
	public static void UpClearEnemyCount()
	{
		// No bound is checked here; the next GetClearEnemyCount call wraps the value once it
		// reaches the stage's enemy count.
		userStatusInt["clearEnemy"]++;
	}
	#endregion ステージ系
	
	#region ダメージ系
	//ダメージを取得
	public static BigInteger GetDamage()
	{
		// damage is the amount SetDamage adds to and SetDamageMinus takes from; it is reset to "0"
		// when a stage is cleared.
		return new BigInteger(userStatusString["damage"] == string.Empty? "0": userStatusString["damage"]);
	}
	
	//次のエネミーを倒すのに必要なダメージを取得
	public static BigInteger GetStageTotalDamage()
	{
		// stageDamage only grows through SetDamage and is reset to "0" by SetStageClear, so it is
		// the total dealt on the current stage.
		return new BigInteger(userStatusString["stageDamage"] == string.Empty? "0": userStatusString["stageDamage"]);
	}
	#endregion ダメージ系
	
	//ステージをクリアしたとき
	public static void SetStageClear()
	{
		// clearStage is copied before the increment so it records the stage just finished; the
		// enemy count and both damage counters then restart, and the current total PPS is saved
		// through SetStageStartPPS at the end.
		userStatusInt["clearStage"] = userStatusInt["playingStage"];
		userStatusInt["playingStage"]++;
		userStatusInt["clearEnemy"] = 0;
		userStatusString["damage"] = "0";
		userStatusString["stageDamage"] = "0";
		// Going past the last configured stage counts a game clear and restarts at stage 1.
		if(userStatusInt["playingStage"] > StageSetting.stageSetting.Count)
		{
			SetGameClearCountUp();
			userStatusInt["playingStage"] = 1;
		}
		// Same first-playthrough rule as GetPlayingStageId: finishing stage 30 with no clears yet
		// moves playingStage to 31, which is then counted as a clear and sent back to stage 1.
		if(GetGameClearCount() == 0 && userStatusInt["playingStage"] == 31)
		{
			SetGameClearCountUp();
			userStatusInt["playingStage"] = 1;
		}
		
		//ステージ終わりのPPS処理
		SetStageStartPPS(BattleMemberController.GetTotalPPS());
	}

    #region ダメージ系
    //ダメージを加算
    public static void SetDamage(BigInteger addDamage)
	{
		// Both counters get the same amount; each is read as BigInteger, added to, and written
		// back as text.
		BigInteger damage = GetDamage();
		userStatusString["damage"] = (damage + addDamage).ToString();

        BigInteger stageTotalDamage = GetStageTotalDamage();
		userStatusString["stageDamage"] = (stageTotalDamage + addDamage).ToString();
	}
	
	
	//ダメージを減算
	public static BigInteger SetDamageMinus(BigInteger minusDamage)
	{
		// Only damage is reduced, stageDamage is left alone, and no floor is applied, so the
		// returned and stored result can be negative.
		BigInteger returnPoint = GetDamage();
		
		userStatusString["damage"] = (returnPoint - minusDamage).ToString();
		return returnPoint - minusDamage;
	}
	#endregion ダメージ系
	#region　デバッグ系
	//ダメージをセット
	public static void SetDamageFree(BigInteger damage)
	{
		// Overwrites damage with the given value and leaves stageDamage as it was.
		userStatusString["damage"] = damage.ToString();
	}
	#endregion デバッグシステム
	
	#region ステージクリアの報酬処理
	/// <summary>クリア報酬取得</summary>
	public static void GetStageClearBonus()
	{
		// GetPlayingStageId can rewrite the stored stage as a side effect, wrapping it or counting
		// a first clear, so the stage number recorded below is the repaired one.
		StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
		clearStageData = stageData;//登録したクリアデータ
		clearStageNumber = GetPlayingStageId();//登録したクリアしたステージ番号
		gameClearCount_chache = GetGameClearCount() + 1;//ゲームクリア時にカウントアップが走るので
		// Both tallies are reset on each call so they show this clear's rewards only.
		clearBonusGold = new BigInteger("0");
		clearBonusmaterial = new int[6];
		//ゲットしてきた報酬を確認する為、配列を用意
		foreach(StageSetting.treasureSetting treasureSetting in stageData.clearBonus)
		{
			switch(treasureSetting.type)
			{
			case StageSetting.TreasureType.Gold:
				// Gold is added to the running total through Counter and to the tally at once.
				Counter.AddTotalPoint(treasureSetting.count);
				clearBonusGold += treasureSetting.count;
				break;
			case StageSetting.TreasureType.Material1:
				// The count is turned into an int through its text form; a count outside the int
				// range makes int.Parse throw, and the material is then not added.
				haveMaterialCount[1] += int.Parse(treasureSetting.count.ToString());
				clearBonusmaterial[1] += int.Parse(treasureSetting.count.ToString());
				break;
			case StageSetting.TreasureType.Material2:
				haveMaterialCount[2] += int.Parse(treasureSetting.count.ToString());
				clearBonusmaterial[2] += int.Parse(treasureSetting.count.ToString());
				break;
			case StageSetting.TreasureType.Material3:
				haveMaterialCount[3] += int.Parse(treasureSetting.count.ToString());
				clearBonusmaterial[3] += int.Parse(treasureSetting.count.ToString());
				break;
			case StageSetting.TreasureType.Material4:
				haveMaterialCount[4] += int.Parse(treasureSetting.count.ToString());
				clearBonusmaterial[4] += int.Parse(treasureSetting.count.ToString());
				break;
			case StageSetting.TreasureType.Material5:
				haveMaterialCount[5] += int.Parse(treasureSetting.count.ToString());
				clearBonusmaterial[5] += int.Parse(treasureSetting.count.ToString());
				break;
			// Treasure types other than gold and the five materials are ignored.
			default:
				break;
			}
		}
	}
	
	//敵を倒すと貰える宝箱
	public static void GetEnemyTreasure(StageSetting.treasureSetting treasureSetting)
	{
		// A null setting means there is nothing to award, and the welcome tallies stay unchanged.
		if(treasureSetting == null)
		{
			return;
		}

		switch(treasureSetting.type)
		{
		case StageSetting.TreasureType.Gold:// gold and welcome gold
			Counter.AddTotalPoint(treasureSetting.count);
			// Unlike GetApplicationDownPoint, this adds to welcomeGold, so kill rewards build up
			// on top of any offline gold.
			welcomeGold += (treasureSetting.count);
			break;
		case StageSetting.TreasureType.Material1:
			// Same int conversion as in GetStageClearBonus: a count out of int range throws from
			// int.Parse.
			haveMaterialCount[1] += int.Parse(treasureSetting.count.ToString());
			welcomeMaterial[1] += int.Parse(treasureSetting.count.ToString());
			break;
		case StageSetting.TreasureType.Material2:
			haveMaterialCount[2] += int.Parse(treasureSetting.count.ToString());
			welcomeMaterial[2] += int.Parse(treasureSetting.count.ToString());
			break;
		case StageSetting.TreasureType.Material3:
			haveMaterialCount[3] += int.Parse(treasureSetting.count.ToString());
			welcomeMaterial[3] += int.Parse(treasureSetting.count.ToString());
			break;
		case StageSetting.TreasureType.Material4:
			haveMaterialCount[4] += int.Parse(treasureSetting.count.ToString());
			welcomeMaterial[4] += int.Parse(treasureSetting.count.ToString());
			break;
		case StageSetting.TreasureType.Material5:
			haveMaterialCount[5] += int.Parse(treasureSetting.count.ToString());
			welcomeMaterial[5] += int.Parse(treasureSetting.count.ToString());
			break;
		default:
			break;
		}
	}
	
	#endregion ステージクリアの報酬処理ここまで
	
	#region チュートリアル系
	public static bool IsLookedTutorial(int tutorialNumber)
	{
		// The key is tutorialLooked followed by the number, so tutorial 3 reads tutorialLooked3.
		return userStatusBool["tutorialLooked"+tutorialNumber];
	}
	
	public static void SetLookedTutorial(int tutorialNumber)
	{
		userStatusBool["tutorialLooked"+tutorialNumber] = true;
	}
	#endregion チュートリアル系ここまで
	
	#region マテリアル系
	//素材の所持数を取得
	public static int GetMaterialCount(int materialId)
	{
		// A held count above 100000000 is lowered to 99999999 and stored, so 100000001 comes back
		// as 99999999; exactly 100000000 is returned as it is.
		int count = haveMaterialCount[materialId];
		if(count > 100000000)
		{
			count = 99999999;
			haveMaterialCount[materialId] = count;
		}
		return count;
	}
	
	//素材を消費する
	public static void UseMaterial(int materialId, int useCount)
	{
		// Using more than is held leaves 0, not a negative count: holding 5 and using 8 stores 0.
		haveMaterialCount[materialId] -= useCount;
		if(haveMaterialCount[materialId] < 0)
		{
			haveMaterialCount[materialId] = 0;
		}
	}
	#endregion マテリアル系
	#region ブースター系
	public static bool IsBoosterGet(int boosterId)
	{
		return boosterGet[boosterId];
	}
	
	public static void SetBoosterGet(int boosterId)
	{
		boosterGet[boosterId] = true;
	}
	#endregion ブースター系ここまで
	
	#region かくさん系処理
	public static bool IsKakusanEnable()
	{
		// Dates are compared as yyyyMMdd integers, so any later local day compares larger; an
		// unset 0 makes the first call true, and once SetKakusanBoost stores today it stays false
		// until the date changes.
		return userStatusInt["lastKakusanDate"] < int.Parse(DateTime.Now.ToString("yyyyMMdd"));
	}
	
	public static bool IsKakusanBoostTreasure()
	{
		return userStatusBool["kakusanTreasure"];
	}
	
	public static BigInteger GetKakusanBoostGold()
	{
		return new BigInteger(userStatusString["kakusanGold"] == string.Empty? "0": userStatusString["kakusanGold"]);
	}
	
	public static void SetKakusanBoost()
	{
		// Stores today's date so IsKakusanEnable turns false for the rest of the day, and marks a
		// treasure as waiting.
		userStatusInt["lastKakusanDate"] = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
		userStatusBool["kakusanTreasure"] = true;
		
		//1時間で稼げる金額を加算
		BigInteger getKankusan = GetKakusanBoostGold();
		// Adds an hour's earnings, PPS times 60 times 60, to any amount not yet collected; PPS 20
		// adds 72000.
		BigInteger addKankusanGold = BattleMemberController.GetTotalPPS() * 60  * 60;
		userStatusString["kakusanGold"] = (getKankusan + addKankusanGold).ToString();
	}
	
	public static void GetKakusanBoostTreasure()
	{
		// Clears the waiting flag, pays the stored gold through Counter, then resets the store to
		// "0" so the same gold can't be paid again.
		userStatusBool["kakusanTreasure"] = false;
		Counter.AddTotalPoint(GetKakusanBoostGold());
		userStatusString["kakusanGold"] = "0";
	}
	#endregion かくさん系処理ここまで
	
	#region レビュー・オープニング系
	/// <summary>評価ボタンを押したか</summary>
	public static bool FiveStarReviewTiming(string timing)
	{
		// The key is fiveStarReview followed by the timing text as given.
		return userStatusBool["fiveStarReview"+timing];
	}
	
	/// <summary>評価ボタンを押したかを保存するフラグを立てる</summary>
	public static void SetFiveStarReviewed(string timing)
	{
		userStatusBool["fiveStarReview"+timing] = true;
	}
	
	/// <summary>オープニングを見終わったか</summary>
	public static bool IsOpeningViewed()
	{
		return userStatusBool["openingViewed"];
	}
	
	/// <summary>オープニングが終わったら呼ぶ</summary>
	public static void SetOpeningViewed()
	{
		userStatusBool["openingViewed"] = true;
	}
	#endregion レビュー・オープニング系ここまで
	
	#region 冒険系処理
	public static int GetGameClearCount()
	{
		return userStatusInt["gameClearCount"];
	}
	
	public static void SetGameClearCountUp()
	{
		// Raising the clear count also sends play back to stage 1, which SetStageClear and
		// GetPlayingStageId rely on when they call this.
		userStatusInt["gameClearCount"]++;
		userStatusInt["playingStage"] = 1;
	}
	
	public static bool IsAdventuring()
	{
		return userStatusBool["adventuring"];
	}
	
	public static void SetNewAdventure(AdventureSetting.AdventureSettingBase targetAdventure)
	{
		userStatusBool["adventuring"] = true;
		// Stores an absolute finish time, the current GetUnixTime value plus the adventure's time,
		// and the id to look up the adventure later.
		userStatusInt["adventureFinishTime"] = Utils.GetUnixTime() + targetAdventure.time;
		userStatusInt["adventureId"] = targetAdventure.id;
	}
	
	public static int GetAdventureFinishTime()
	{
		return userStatusInt["adventureFinishTime"];
	}
	
	public static int GetAdventureId()
	{
		return userStatusInt["adventureId"];
	}
	
	public static void FalseAdventuringFlag()
	{
		// Only the flag is cleared; the finish time and id stay stored.
		userStatusBool["adventuring"] = false;
	}
	
	/// <summary>Debug用の冒険の即時終了</summary>
	public static void AdventuringForceFinish()
	{
		// Zero is earlier than any current unix time, so the stored finish time is already in the
		// past.
		userStatusInt["adventureFinishTime"] = 0;
	}
/// <summary>
/// Assigns rather than adds, replacing the previous tally; calling this before
/// ReceiveAdventureMaterial lets gold entries in the clear bonus add on top.
/// </summary>
public static void ReceiveAdventureGold(BigInteger getGold)
	{
		adventureClearGold = getGold;
		Counter.AddTotalPoint(getGold);
	}
	
	public static void ReceiveAdventureMaterial(StageSetting.treasureSetting[] clearBonus)
	{
		// A fresh array per call, so the tally covers only this adventure; gold entries still add
		// to adventureClearGold.
		adventureClearMaterial = new int[6];
		//ゲットしてきた報酬を確認する為、配列を用意
		foreach(StageSetting.treasureSetting treasureData in clearBonus)
		{
			switch(treasureData.type)
			{
			case StageSetting.TreasureType.Gold:
				Counter.AddTotalPoint(treasureData.count);
				adventureClearGold += (treasureData.count);
				break;
			case StageSetting.TreasureType.Material1:
				// Same int conversion as in the other reward switches: a count out of int range
				// throws from int.Parse.
				haveMaterialCount[1] += int.Parse(treasureData.count.ToString());
				adventureClearMaterial[1] += int.Parse(treasureData.count.ToString());
				break;
			case StageSetting.TreasureType.Material2:
				haveMaterialCount[2] += int.Parse(treasureData.count.ToString());
				adventureClearMaterial[2] += int.Parse(treasureData.count.ToString());
				break;
			case StageSetting.TreasureType.Material3:
				haveMaterialCount[3] += int.Parse(treasureData.count.ToString());
				adventureClearMaterial[3] += int.Parse(treasureData.count.ToString());
				break;
			case StageSetting.TreasureType.Material4:
				haveMaterialCount[4] += int.Parse(treasureData.count.ToString());
				adventureClearMaterial[4] += int.Parse(treasureData.count.ToString());
				break;
			case StageSetting.TreasureType.Material5:
				haveMaterialCount[5] += int.Parse(treasureData.count.ToString());
				adventureClearMaterial[5] += int.Parse(treasureData.count.ToString());
				break;
			default:
				break;
			}
		}
	}
	#endregion 冒険系処理ここまで
	
	#region 一撃バーストのオンオフ
	public static bool IsTopEffectEnable()
	{
		// The flag is stored in inverted form as a disable key, so a never-set key, read as false,
		// means the effect is on.
		return userStatusBool["topEffectDisable"]? false: true;
	}
	
	public static void SetTopEffectEnable(bool flag)
	{
		// Writes the inverse of the argument to keep that inverted storage.
		userStatusBool["topEffectDisable"] = flag? false: true;
	}
	#endregion 一撃バーストのオンオフ
	
	#region パワーアップ演出のオンオフ
	public static bool IsPowerUpEffectEnable()
	{
		// Same inverted storage as the top effect: an unset key means enabled.
		return userStatusBool["powerUpEffectDisable"]? false: true;
	}
	
	public static void SetPowerUpEffectEnable(bool flag)
	{
		userStatusBool["powerUpEffectDisable"] = flag? false: true;
	}
	#endregion パワーアップ演出のオンオフ
	
	#region　ステージ開始時点のPPS系
	public static BigInteger GetStageStartPPS()
	{
		// Starts at 1 and keeps it when nothing is stored, as after Debug_ResetAll writes an empty
		// string.
		BigInteger point = new BigInteger("1");
		if(userStatusString["StageStartPPS"] != string.Empty)
		{
			point = new BigInteger(userStatusString["StageStartPPS"]);
		}
		// A stored zero or negative is also raised to 1, so this never returns less than 1.
		if(point <= 0)
		{
			point = 1;
		}
		return point;
	}
	
	public static void SetStageStartPPS(BigInteger data)
	{
		userStatusString["StageStartPPS"] = data.ToString();
	}
	#endregion ステージ開始時点のPPS系ここまで

	#region ブースターパワー
	//ブースターパワーを取得
	public static BigInteger GetBoosterEffective(int girlId)
	{
		//データに異常がある場合は0にする
		BigInteger point = new BigInteger("0");
		// Empty or malformed text makes the BigInteger constructor throw, and the catch turns that
		// into 0.
		try
		{
			point = new BigInteger(boosterEffective[girlId]);
		}
		catch(Exception)
		{
			point = 0;
		}
		return point;
	}
	
	public static void AddBoosterEffective(int girlId, BigInteger upPoint)
	{
		// The sum is capped at the fixed ceiling literal; when capping happens, the player also
		// gets total PPS times 1093 gold in that call.
		BigInteger comp = GetBoosterEffective(girlId) + upPoint;
		if(comp > new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000"))
		{
			comp = new BigInteger("100000000000000000000000000000000000000000000000000000000000000000000");
			Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * 1093);
		}
		boosterEffective[girlId] = ""+comp;
	}
	
	public static void MinusBoosterEffective(int girlId,BigInteger minusPoint)
	{
		// The result is floored at 0: removing 50 from 30 stores "0".
		BigInteger comp = GetBoosterEffective(girlId) - minusPoint;
		if(comp < 0)
		{
			comp = 0;
		}
		
		boosterEffective[girlId] = ""+comp;
	}
	
	public static void Debug_SetBoosterEffective(int girlId, BigInteger setPoint)
	{
		// Writes the value as given, with no cap and no floor.
		boosterEffective[girlId] = ""+setPoint;
	}
	#endregion ブースターパワー
	
	#region レイドバトル関係のSavable系
	public static void SetRaidBossStatusBool(string key, bool value)
	{
		// These six accessors pass any key straight to the raid stores with no checks.
		raidBossStatusBool[key] = value;
	}
	
	public static bool GetRaidBossStatusBool(string key)
	{
		return raidBossStatusBool[key];
	}
	
	public static void SetRaidBossStatusInt(string key, int value)
	{
		raidBossStatusInt[key] = value;
	}
	
	public static int GetRaidBossStatusInt(string key)
	{
		return raidBossStatusInt[key];
	}
	
	public static void SetRaidBossStatusString(string key, string value)
	{
		raidBossStatusString[key] = value;
	}
	
	public static string GetRaidBossStatusString(string key)
	{
		return raidBossStatusString[key];
	}
	
	/// <summary>レイドフレンドからの応援依頼を取得する</summary>
	public static List<RaidBoss.RaidBossInformationBase> GetRequestAirFriend()
	{
		// Parses each of the five stored slots, 0 to 4, into request objects; empty, wrongly sized
		// or id-less slots are skipped, and a slot that fails to parse is cleared.
		List<RaidBoss.RaidBossInformationBase> returnList = new List<RaidBoss.RaidBossInformationBase>();
		
		for(int i = 0; i <= 4; i++)
		{
			RaidBoss.RaidBossInformationBase tempData = new RaidBoss.RaidBossInformationBase();
			
			if(requestFromAirFriend[i] == string.Empty)
			{
				continue;
			}
			
			string[] splitData = requestFromAirFriend[i].Split(new char[]{','});
			
			// A valid entry splits into 111 parts: 10 header fields plus 10 helpers of 10 fields
			// each, every field written with a trailing comma, giving 110 values and one empty
			// piece after the last comma.
			if(splitData.Length != 111)
			{
				continue;
			}
			
			if(splitData[0] == string.Empty)
			{
				continue;
			}
			
			//任意の項目なので、string.emptyの場合は0にしておく
			splitData[2] = (splitData[2] != string.Empty)? splitData[2]: "0";
			// Header fields 2 to 7 are optional numbers; an empty one becomes "0" so the parses
			// below don't fail on it.
			splitData[3] = (splitData[3] != string.Empty)? splitData[3]: "0";
			splitData[4] = (splitData[4] != string.Empty)? splitData[4]: "0";
			splitData[5] = (splitData[5] != string.Empty)? splitData[5]: "0";
			splitData[6] = (splitData[6] != string.Empty)? splitData[6]: "0";
			splitData[7] = (splitData[7] != string.Empty)? splitData[7]: "0";
			
			try
			{
				// Header layout: 0 id, 1 owner UUID, 2 owner attack count, 3 owner total damage, 4
				// boss level, 5 finish time, 6 ranking-sent flag, 7 campaign id; fields 8 and 9
				// are empty padding.
				tempData.id							= int.Parse(splitData[0]);
				tempData.ownerUUID					= 		    splitData[1];
				tempData.ownerAttackCount			= int.Parse(splitData[2]);
				tempData.ownerTotalDamage			= new BigInteger(splitData[3]);
				tempData.bossLevel					= int.Parse(splitData[4]);
				tempData.finishTime					= int.Parse(splitData[5]);
				tempData.isRankingPointSent			= int.Parse(splitData[6]);
				tempData.campaignId					= int.Parse(splitData[7]);
				
				tempData.prizeId					= tempData.id;
				// The prize points grow by one per boss level above 1: level 1 gives 200 and level
				// 5 gives 204.
				tempData.prizeGachaPoint			= 200 + (tempData.bossLevel - 1);
				
				
				// Helper n's fields start at (n+1)*10: UUID, then attack count at +1, damage at +2
				// and attack time at +3, with six empty fields after; helper 2 uses parts 30 to
				// 33.
				tempData.helper = new RaidBoss.HelperBase[10];
				for(int helperNumber = 0; helperNumber < 10; helperNumber++)
				{
					//任意の項目なので、string.emptyの場合は0にしておく
					splitData[(helperNumber+1)*10+1] = (splitData[(helperNumber+1)*10+1] != string.Empty)? splitData[(helperNumber+1)*10+1]: "0";
					splitData[(helperNumber+1)*10+2] = (splitData[(helperNumber+1)*10+2] != string.Empty)? splitData[(helperNumber+1)*10+2]: "0";
					splitData[(helperNumber+1)*10+3] = (splitData[(helperNumber+1)*10+3] != string.Empty)? splitData[(helperNumber+1)*10+3]: "0";
					
					tempData.helper[helperNumber] = new RaidBoss.HelperBase();
					tempData.helper[helperNumber].UUID = splitData[(helperNumber+1)*10];
					
						tempData.helper[helperNumber].airAttackTime	= int.Parse(splitData[(helperNumber+1)*10+3]);
						// Helper 0 keeps its stored count and damage. Any other helper counts,
						// with one attack and its stored damage, only when its attack time is set,
						// not later than the current GetUnixTime_JP value, and not after the
						// request's finish time; otherwise it counts as zero.
						if(helperNumber != 0)
						{
							if(tempData.helper[helperNumber].airAttackTime != 0 &&
							tempData.helper[helperNumber].airAttackTime <= Utils.GetUnixTime_JP() &&
							tempData.helper[helperNumber].airAttackTime <= tempData.finishTime)
							{
							tempData.helper[helperNumber].totalDamage	= new BigInteger(splitData[(helperNumber+1)*10+2]);
							tempData.helper[helperNumber].attackCount	= 1;
							}
							else
							{
							tempData.helper[helperNumber].totalDamage	= new BigInteger("0");
							tempData.helper[helperNumber].attackCount	= 0;
							}
						}
						else
						{
							tempData.helper[helperNumber].totalDamage	= new BigInteger(splitData[(helperNumber+1)*10+2]);
							tempData.helper[helperNumber].attackCount	= int.Parse(splitData[(helperNumber+1)*10+1]);
						}
				}
				
				returnList.Add(tempData);
			}
			catch(System.Exception e)
			{
				// The broken slot is emptied so later reads skip it, and the other slots are still
				// read.
				requestFromAirFriend[i] = string.Empty;
				Debug.Log(e);
			}
		}
		return returnList;
	}
	
	/// <summary>新しい応援依頼を保存する</summary>
	public static void SaveNewAirRequest(RaidBoss.RaidBossInformationBase newRequest)
	{
		List<RaidBoss.RaidBossInformationBase> requestData = GetRequestAirFriend();
		// Holds at most five requests: when five are already stored, the new one is dropped
		// without saving.
		if(requestData.Count >= 5)
		{
			return;
		}
		// The list read back and the new entry are rewritten together, so slots the read found
		// broken are left empty afterwards.
		requestData.Add(newRequest);
		SaveAirRequestData(requestData);
	}
	
	/// <summary>指定IDの応援依頼を削除する</summary>
	public static void DeleteAirRequest(int requestId)
	{
		// Works on the raw slots in the same text format and empties every slot whose id matches,
		// without moving the others; later reads skip the empty slots.
		for(int i = 0; i <= 4; i++)
		{
			if(requestFromAirFriend[i] == string.Empty)
			{
				continue;
			}
			
			string[] splitData = requestFromAirFriend[i].Split(new char[]{','});
			
			if(splitData.Length != 111)
			{
				continue;
			}
			
			if(splitData[0] == string.Empty)
			{
				continue;
			}
			
			// int.Parse throws here if the id text is not a whole number.
			if(int.Parse(splitData[0]) == requestId)
			{
				requestFromAirFriend[i] = string.Empty;
			}
		}
	}
	
	/// <summary>応援依頼のランキングポイントを送信する</summary>
	public static void SendAirRequestRankingPoint(int requestId)
	{
		// Reads the requests again and sends half the prize points of the first one with a
		// matching id, using integer division: 204 sends 102 and 201 sends 100.
		List<RaidBoss.RaidBossInformationBase> requestData = GetRequestAirFriend();
		for(int i = 0; i < requestData.Count; i++)
		{
			if(requestData[i].id == requestId)
			{
				// The callback does nothing, and the 0.5f is passed on to the API call unchanged.
				RaidBossSetting.API_AddRankingPoint(requestData[i].prizeGachaPoint/2,requestData[i].campaignId,delegate(){return;},0.5f);
				break;
			}
		}
	}
	
	/// <summary>GetRequestAirFriend()の逆</summary>
	public static void SaveAirRequestData(List<RaidBoss.RaidBossInformationBase> requestData)
	{
		// All five slots are emptied first, so a shorter list leaves the trailing slots empty.
		requestFromAirFriend[0] = string.Empty;
		requestFromAirFriend[1] = string.Empty;
		requestFromAirFriend[2] = string.Empty;
		requestFromAirFriend[3] = string.Empty;
		requestFromAirFriend[4] = string.Empty;
		
		// Index of the next slot to fill; it rises only when an entry is actually written.
		int hairetunotsu = 0;
		foreach(RaidBoss.RaidBossInformationBase raidbossData in requestData)
		{
			// An entry with id 0 or no helper array is skipped; the index does not move, so the
			// next valid entry goes into the same slot.
			if(raidbossData.id == 0)
			{
				requestFromAirFriend[hairetunotsu] = string.Empty;
				continue;
			}
			if(raidbossData.helper == null)
			{
				requestFromAirFriend[hairetunotsu] = string.Empty;
				continue;
			}
			
			string saveData = string.Empty;
			saveData += raidbossData.id					+ ",";
			saveData += raidbossData.ownerUUID			+ ",";
			saveData += raidbossData.ownerAttackCount	+ ",";
			saveData += raidbossData.ownerTotalDamage	+ ",";
			saveData += raidbossData.bossLevel			+ ",";
			saveData += raidbossData.finishTime			+ ",";
			saveData += raidbossData.isRankingPointSent	+ ",";
			saveData += raidbossData.campaignId			+ ",";
			// These two empty fields pad the header out to the ten fields GetRequestAirFriend
			// expects.
			saveData += ",";
			saveData += ",";
			

			// Each helper writes ten fields, four values and six empty ones; only an array of
			// exactly ten helpers gives the 111 parts the reader accepts.
			for(int i = 0; i < raidbossData.helper.Length; i++)
			{
					saveData += raidbossData.helper[i].UUID				+ ",";
					saveData += raidbossData.helper[i].attackCount		+ ",";
					saveData += raidbossData.helper[i].totalDamage		+ ",";
					saveData += raidbossData.helper[i].airAttackTime	+ ",";
					
					saveData += ",";
					saveData += ",";
					saveData += ",";
					saveData += ",";
					saveData += ",";
					saveData += ",";
			}

			requestFromAirFriend[hairetunotsu] = saveData;
			hairetunotsu++;
		}
	}
	
	
	//ユーザー名を取得
	public static string getUserName()
	{
		// The name is stored as Base64 of its UTF-16 little-endian bytes (Encoding.Unicode), the
		// reverse of saveUserName.
		string strBase64 = System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(raidBossStatusString["userName"]));
		return strBase64;
	}
	
	//ユーザー名を保存
	public static void saveUserName(string name)
	{
		// An empty name is ignored, and once a name is stored it is never overwritten.
		if(name == string.Empty)
		{
			return;
		}
		
		//一度保存したら上書きしない
		if(raidBossStatusString["userName"] != string.Empty)
		{
			return;
		}
		
		raidBossStatusString["userName"] = System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(name));
		
		// Saving a name also sets nextAirRequestTime to one past the current GetUnixTime_JP value.
		raidBossStatusInt["nextAirRequestTime"] = Utils.GetUnixTime_JP() + 1;
	}
	
	//レイドバトルガチャ用のポイントの増減
	public static void AddRaidBossGachaPoint(int getPoint)
	{
		raidBossStatusInt["gachaPoint"] += getPoint;
	}
	public static void UseRaidBossGachaPoint(int usePoint)
	{
		// Spending more than is held leaves 0 rather than a negative balance.
		raidBossStatusInt["gachaPoint"] -= usePoint;
		if(raidBossStatusInt["gachaPoint"] < 0)
		{
			raidBossStatusInt["gachaPoint"] = 0;
		}
	}
	
	//召喚の購入でレベルを上げる
	public static void BuyRaidBossSummon(int summonNumber)
	{
		// The key is common followed by the number and Level, so summon 2 uses common2Level; the
		// level stops at 5.
		raidBossStatusInt["common"+summonNumber+"Level"]++;
		if(raidBossStatusInt["common"+summonNumber+"Level"] > 5)
		{
			raidBossStatusInt["common"+summonNumber+"Level"] = 5;
		}
	}
	
	public static void BuyRaidBossItem(int itemNumber)
	{
		// Item levels stop at 3, using the key item followed by the number and Level.
		raidBossStatusInt["item"+itemNumber+"Level"]++;
		
		if(raidBossStatusInt["item"+itemNumber+"Level"] > 3)
		{
			raidBossStatusInt["item"+itemNumber+"Level"] = 3;
		}
	}
	
	public static void BuyRaidBossOniMusou()
	{
		// The oniMusou level also stops at 3.
		raidBossStatusInt["oniMusouLevel"]++;
		if(raidBossStatusInt["oniMusouLevel"] > 3)
		{
			raidBossStatusInt["oniMusouLevel"] = 3;
		}
	}
	
	//レイドガチャ報酬を受け取る
	public static void ReceiveRaidBossPrize(RaidBoss.RaidBossPrizeSettingBase prizeData)
	{
		//報酬
		switch(prizeData.type)
		{
		case RaidBoss.RaidBossPrizeType.Gold:
			// Gold prizes pay total PPS times the prize's goldSecond, so PPS 100 with goldSecond
			// 600 pays 60000.
			Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * prizeData.goldSecond);
			break;
		case RaidBoss.RaidBossPrizeType.Booster:
			// Booster prizes always go to the slot for girl 0 and go through the cap in
			// AddBoosterEffective.
			AddBoosterEffective(0, prizeData.boosterEffective);
			break;
		default:
			break;
		}
		
		// Every prize is recorded, including types the switch ignores.
		receivedRaidBossGacha.Add(prizeData);
	}
	
	//ガチャの使用回数のカウント
	public static void AddRaidBossGachaUseCount(int campaignId, int upCount = 1)
	{
		// The argument is overwritten, so every campaign counts into slot 0, which stops at
		// 100000000.
		campaignId = 0;
		raidBossGachaUseCount[campaignId] += upCount;
		if(raidBossGachaUseCount[campaignId] > 100000000)
		{
			raidBossGachaUseCount[campaignId] = 100000000;
		}
	}
	public static int GetRaidBossGachaUseCount(int campaignId)
	{
		campaignId = 0;
		return raidBossGachaUseCount[campaignId];
	}

	//バージョンアップポップアップの記録処理
	public static bool IsViewVersionUpPopup()
	{
		return raidBossStatusBool["VersionUpPopup_2.4"];
	}
	
	public static void SetViewVersionUpPopup()
	{
		raidBossStatusBool["VersionUpPopup_2.4"] = true;
	}
	#endregion レイドバトル関係のSavable系 ここまで
	#region ファーム用データ
	public static int GetFarmLevel()
	{
		// A stored 0 is reported as farm level 1.
		int rv = farmStatusInt["farmLevel"];
		if(rv == 0)
		{
			rv = 1;
		}
		// A level above the last index of factoryLevelPrice is reported as 15.
		if(rv > FarmSetting.factoryLevelPrice.Length - 1)
		{
			rv = 15;
		}
		return rv;
	}

	public static void SetFarmLevelUp()
	{
		farmStatusInt["farmLevel"]++;
	}

	public static int GetFactoryLevel(string factoryId)
	{
		// The oil field has no stored level: it reads 1 once the ooiwa combo reaches
		// Ooiwa.comboNeed and 0 before that.
		if(factoryId == "OilField_1")
		{
			if(farmStatusInt["ooiwaCombo"] >= Ooiwa.comboNeed)
			{
				return 1;
			}
			return 0;
		}
		// Other factories read factoryLevel_ followed by the id, and an unset factory reads 0.
		return farmStatusInt["factoryLevel_" + factoryId];
	}

	public static void SetFactoryLevelUp(string factoryId)
	{
		farmStatusInt["factoryLevel_" + factoryId]++;
	}
	
	public static int GetGrowStartTime(string factoryId)
	{
		return farmStatusInt["growStartTime_"+factoryId];
	}
	
	public static void SetGrowStartTime(string factoryId, int unixtime)
	{
		farmStatusInt["growStartTime_"+factoryId] = unixtime;
	}
	
	/// <summary>
	/// The oil field always counts as opened; other factories read openedPresentBox_ followed by
	/// the id.
	/// </summary>
	public static bool IsOpenedPresentBox(string factoryId)
	{
		//オイルフィールドは常にオープン済み
		if(factoryId == "OilField_1") return true;

		return farmStatusBool["openedPresentBox_"+factoryId];
	}
	
	public static void SetOpenedPresentBox(string factoryId)
	{
		farmStatusBool["openedPresentBox_"+factoryId] = true;
	}
	
	public static int GetWildBillsTime(int billsId)
	{
		return farmStatusInt["wildBillsTime_"+billsId];
	}
	
	public static int GetWildBillsSize(int billsId)
	{
		// A stored 0 means unset and is reported as size 1.
		return (farmStatusInt["wildBillsSize_"+billsId] != 0)? farmStatusInt["wildBillsSize_"+billsId]: 1;
	}
	
	public static void SetWildBillsData(int billsId, int size, int unixTime)
	{
		// Only sizes 1 to 3 are kept; anything else, such as 0 or 4, is stored as 1.
		if(size <= 0 || size >= 4)
		{
			size = 1;
		}
		farmStatusInt["wildBillsSize_"+billsId] = size;
		farmStatusInt["wildBillsTime_"+billsId] = unixTime;
	}
	
	public static bool GetInited()
	{
		return farmStatusBool["inited"];
	}
	
	public static void SetInited()
	{
		farmStatusBool["inited"] = true;
	}
	
	
	/// <summary>チュートリアルを見終わったかどうか</summary>
	public static bool IsLookedFarmTutorial(int tutorialNumber)
	{
		return farmStatusBool["tutorial_" + tutorialNumber];
	}
	
	/// <summary> チュートリアルを見終わったことを保存する</summary>
	public static void SetLookedFarmTutorial(int tutorialNumber)
	{
		farmStatusBool["tutorial_" + tutorialNumber] = true;
	}
	
	/// <summary>収穫した回数</summary>
	public static int GetharvestCount()
	{
		return farmStatusInt["harvestCount"];
	}
	
	/// <summary>収穫した回数を増やす</summary>
	public static void SetharvestCountUp()
	{
		farmStatusInt["harvestCount"]++;
	}
	
	//ファームキャラのレベル
	public static int GetExHumanLevel(int humanId)
	{
		return farmStatusInt["ExHuman"+humanId];
	}
    public static void SetExHumanLevel(int humanId)
    {
        farmStatusInt["ExHuman" + humanId]++;
    }
	
	//ファームレベルアップのポップアップを確認済みか
	public static bool IsLookedOpenFarmLevelUpPopUp(int number)
	{
        // Popup 1 always counts as seen; others read lookedOpenFarmLevel_ followed by the number.
        if(number == 1) return true;
		return farmStatusBool["lookedOpenFarmLevel_"+number];
	}
	
	public static void SetLookedOpenFarmLevelUpPopUp(int number)
	{
		farmStatusBool["lookedOpenFarmLevel_"+number] = true;
	}
	
	public static int GetOoiwaComboCount()
	{
		return farmStatusInt["ooiwaCombo"];
	}
	
	public static void AddOoiwaComboCount(int addCount)
	{
		// Adding stops once the combo is strictly above comboNeed; at exactly comboNeed it still
		// adds, while GetFactoryLevel already opens the oil field there because it uses at least.
		if(farmStatusInt["ooiwaCombo"] > Ooiwa.comboNeed)
		{
			//すでに開通済み
			return;
		}
		
		farmStatusInt["ooiwaCombo"] += addCount;
	}
	
	public static bool GetCampaignPopupLooked()
	{
		return farmStatusBool["CampaignPopupLooked_20150325"];
	}
	
	public static void SetCampaignPopupLooked()
	{
		farmStatusBool["CampaignPopupLooked_20150325"] = true;
	}
	
	public static int GetCampaignBannerLooked()
	{
		return farmStatusInt["CampaignBannerLooked"];
	}
	
	public static void SetCampaignBannerLooked(int count)
	{
		// Adds the count to the stored value rather than replacing it.
		farmStatusInt["CampaignBannerLooked"] += count;
	}
	
	public static int GetCampaignBannerLooked2()
	{
		return farmStatusInt["CampaignBannerLooked2"];
	}
	
	public static void SetCampaignBannerLooked2(int count)
	{
		farmStatusInt["CampaignBannerLooked2"] = count;
		// Stores the count as given, but any value above 6 becomes 1, so 7 is stored as 1.
		if(farmStatusInt["CampaignBannerLooked2"] > 6)
		{
			farmStatusInt["CampaignBannerLooked2"] = 1;
		}
	}
	
	public static bool GetOilFieldPopupLooked()
	{
		return farmStatusBool["OilFieldPopupLooked"];
	}
	
	public static void SetOilFieldPopupLooked()
	{
		farmStatusBool["OilFieldPopupLooked"] = true;
	}

	public static bool GetFarmLightMode()
	{
		return farmStatusBool["lightMode"];
	}
	
	public static void SetFarmLightModeToggle()
	{
		// Flips the stored flag, so an unset key becomes true on the first call.
		farmStatusBool["lightMode"] = farmStatusBool["lightMode"]? false: true;
	}
	
	public static bool GetVersionUpPopupLooked()
	{
		return farmStatusBool["versionUpInfo_20150227"];
	}
	
	public static void SetVersionUpPopupLooked()
	{
		farmStatusBool["versionUpInfo_20150227"] = true;
	}
	
	public static void GetAllFactory()
	{
		// Sets farm level 13 and writes fixed levels of 1, 3 or 5 to every named factory, marks
		// each of their present boxes opened and puts farm characters 1 to 4 at level 1; grow
		// times, the oil field combo and other farm keys are left alone.
		farmStatusInt["farmLevel"] = 13;

		farmStatusInt["factoryLevel_Tomato_1"]		= 1;
		farmStatusInt["factoryLevel_Tomato_2"]		= 1;
		farmStatusInt["factoryLevel_Tomato_3"]		= 1;
		farmStatusInt["factoryLevel_Tomato_4"]		= 1;
		farmStatusInt["factoryLevel_Sunflower_1"]	= 1;
		farmStatusInt["factoryLevel_Sunflower_2"]	= 1;
		farmStatusInt["factoryLevel_Sunflower_3"]	= 1;
		farmStatusInt["factoryLevel_Sunflower_4"]	= 1;
		farmStatusInt["factoryLevel_Corn_1"]		= 1;
		farmStatusInt["factoryLevel_Corn_2"]		= 1;
		farmStatusInt["factoryLevel_Corn_3"]		= 1;
		farmStatusInt["factoryLevel_Corn_4"]		= 1;
		
		farmStatusInt["factoryLevel_Peach_1"]		= 1;
		farmStatusInt["factoryLevel_Peach_2"]		= 1;
		farmStatusInt["factoryLevel_Peach_3"]		= 1;
		farmStatusInt["factoryLevel_Peach_4"]		= 1;
		farmStatusInt["factoryLevel_Peach_5"]		= 1;
		farmStatusInt["factoryLevel_Peach_6"]		= 1;
		farmStatusInt["factoryLevel_Peach_7"]		= 1;
		farmStatusInt["factoryLevel_Peach_8"]		= 1;
		farmStatusInt["factoryLevel_Peach_9"]		= 1;
		farmStatusInt["factoryLevel_Peach_10"]		= 1;
		farmStatusInt["factoryLevel_Peach_11"]		= 1;
		farmStatusInt["factoryLevel_Peach_12"]		= 1;
		farmStatusInt["factoryLevel_Peach_13"]		= 1;
		farmStatusInt["factoryLevel_Peach_14"]		= 1;
		farmStatusInt["factoryLevel_Peach_15"]		= 1;
		farmStatusInt["factoryLevel_Peach_16"]		= 1;
		farmStatusInt["factoryLevel_Peach_17"]		= 1;
		farmStatusInt["factoryLevel_Peach_18"]		= 1;
		
		farmStatusInt["factoryLevel_SoftCream"]		= 3;
		farmStatusInt["factoryLevel_Egg"]			= 5;
		farmStatusInt["factoryLevel_Watermelon_1"]	= 1;
		farmStatusInt["factoryLevel_Watermelon_2"]	= 1;
		farmStatusInt["factoryLevel_Watermelon_3"]	= 1;
		farmStatusInt["factoryLevel_Watermelon_4"]	= 1;
		farmStatusInt["factoryLevel_Pig"]			= 5;
		
		farmStatusInt["factoryLevel_Cookie"]		= 3;
		farmStatusInt["factoryLevel_Mushroom"]		= 3;
		farmStatusInt["factoryLevel_Doughnut"]		= 3;
		
		farmStatusInt["factoryLevel_Muscat_1"]		= 1;
		farmStatusInt["factoryLevel_Muscat_2"]		= 1;
		farmStatusInt["factoryLevel_Muscat_3"]		= 1;
		farmStatusInt["factoryLevel_Muscat_4"]		= 1;
		farmStatusInt["factoryLevel_Muscat_5"]		= 1;
		farmStatusInt["factoryLevel_Muscat_6"]		= 1;
		farmStatusInt["factoryLevel_Muscat_7"]		= 1;
		farmStatusInt["factoryLevel_Muscat_8"]		= 1;
		farmStatusInt["factoryLevel_Muscat_9"]		= 1;
		farmStatusInt["factoryLevel_Muscat_10"]		= 1;
		farmStatusInt["factoryLevel_Muscat_11"]		= 1;
		farmStatusInt["factoryLevel_Muscat_12"]		= 1;
		farmStatusInt["factoryLevel_Muscat_13"]		= 1;
		farmStatusInt["factoryLevel_Muscat_14"]		= 1;
		farmStatusInt["factoryLevel_Muscat_15"]		= 1;
		
		farmStatusInt["factoryLevel_Wara"]			= 3;
		farmStatusInt["factoryLevel_Wood"]			= 3;
		farmStatusInt["factoryLevel_Brick"]			= 3;
		farmStatusInt["factoryLevel_CupCake"]		= 3;
		farmStatusInt["factoryLevel_Katori"]		= 3;
		farmStatusInt["factoryLevel_Sheep"]			= 5;
		farmStatusInt["factoryLevel_Milk"]			= 5;
		farmStatusInt["factoryLevel_Sake"]			= 3;
		
		farmStatusInt["factoryLevel_Cherry_1"]		= 1;
		farmStatusInt["factoryLevel_Cherry_2"]		= 1;
		farmStatusInt["factoryLevel_Cherry_3"]		= 1;
		farmStatusInt["factoryLevel_Cherry_4"]		= 1;
		farmStatusInt["factoryLevel_Cherry_5"]		= 1;
		farmStatusInt["factoryLevel_Cherry_6"]		= 1;
		farmStatusInt["factoryLevel_Cherry_7"]		= 1;
		farmStatusInt["factoryLevel_Cherry_8"]		= 1;
		farmStatusInt["factoryLevel_Cherry_9"]		= 1;
		farmStatusInt["factoryLevel_Cherry_10"]		= 1;
		farmStatusInt["factoryLevel_Cherry_11"]		= 1;
		farmStatusInt["factoryLevel_Cherry_12"]		= 1;
		
		farmStatusInt["factoryLevel_RiceCake"]		= 3;
		
		farmStatusInt["factoryLevel_Stump_1"]		= 1;
		farmStatusInt["factoryLevel_Stump_2"]		= 1;
		farmStatusInt["factoryLevel_Stump_3"]		= 1;
		farmStatusInt["factoryLevel_Stump_4"]		= 1;
		
		farmStatusInt["factoryLevel_Strawberry_1"]	= 1;
		farmStatusInt["factoryLevel_Strawberry_2"]	= 1;
		farmStatusInt["factoryLevel_Strawberry_3"]	= 1;
		farmStatusInt["factoryLevel_Strawberry_4"]	= 1;
		farmStatusInt["factoryLevel_Tulip_1"]		= 1;
		farmStatusInt["factoryLevel_Tulip_2"]		= 1;
		farmStatusInt["factoryLevel_Tulip_3"]		= 1;
		farmStatusInt["factoryLevel_Tulip_4"]		= 1;
		
		farmStatusInt["factoryLevel_Pumpkin_1"]		= 1;
		farmStatusInt["factoryLevel_Pumpkin_2"]		= 1;
		farmStatusInt["factoryLevel_Pumpkin_3"]		= 1;
		farmStatusInt["factoryLevel_Pumpkin_4"]		= 1;
		farmStatusInt["factoryLevel_Pudding"]		= 3;
		farmStatusInt["factoryLevel_Butaman"]		= 3;
		farmStatusInt["factoryLevel_KitsuneUdon"]	= 3;
		farmStatusInt["factoryLevel_TanukiSoba"]	= 3;
		farmStatusInt["factoryLevel_Ramen"]			= 3;
		farmStatusInt["factoryLevel_GoldPig"]		= 3;
		farmStatusInt["factoryLevel_MetalPig"]		= 1;
		farmStatusInt["factoryLevel_Cashmere"]		= 1;
		farmStatusInt["factoryLevel_Pearl"]			= 1;
		
		farmStatusBool["openedPresentBox_Tomato_1"]		= true;
		farmStatusBool["openedPresentBox_Tomato_2"]		= true;
		farmStatusBool["openedPresentBox_Tomato_3"]		= true;
		farmStatusBool["openedPresentBox_Tomato_4"]		= true;
		farmStatusBool["openedPresentBox_Sunflower_1"]	= true;
		farmStatusBool["openedPresentBox_Sunflower_2"]	= true;
		farmStatusBool["openedPresentBox_Sunflower_3"]	= true;
		farmStatusBool["openedPresentBox_Sunflower_4"]	= true;
		farmStatusBool["openedPresentBox_Corn_1"]		= true;
		farmStatusBool["openedPresentBox_Corn_2"]		= true;
		farmStatusBool["openedPresentBox_Corn_3"]		= true;
		farmStatusBool["openedPresentBox_Corn_4"]		= true;
		
		farmStatusBool["openedPresentBox_Peach_1"]		= true;
		farmStatusBool["openedPresentBox_Peach_2"]		= true;
		farmStatusBool["openedPresentBox_Peach_3"]		= true;
		farmStatusBool["openedPresentBox_Peach_4"]		= true;
		farmStatusBool["openedPresentBox_Peach_5"]		= true;
		farmStatusBool["openedPresentBox_Peach_6"]		= true;
		farmStatusBool["openedPresentBox_Peach_7"]		= true;
		farmStatusBool["openedPresentBox_Peach_8"]		= true;
		farmStatusBool["openedPresentBox_Peach_9"]		= true;
		farmStatusBool["openedPresentBox_Peach_10"]		= true;
		farmStatusBool["openedPresentBox_Peach_11"]		= true;
		farmStatusBool["openedPresentBox_Peach_12"]		= true;
		farmStatusBool["openedPresentBox_Peach_13"]		= true;
		farmStatusBool["openedPresentBox_Peach_14"]		= true;
		farmStatusBool["openedPresentBox_Peach_15"]		= true;
		farmStatusBool["openedPresentBox_Peach_16"]		= true;
		farmStatusBool["openedPresentBox_Peach_17"]		= true;
		farmStatusBool["openedPresentBox_Peach_18"]		= true;
		
		farmStatusBool["openedPresentBox_SoftCream"]	= true;
		farmStatusBool["openedPresentBox_Egg"]			= true;
		farmStatusBool["openedPresentBox_Watermelon_1"]	= true;
		farmStatusBool["openedPresentBox_Watermelon_2"]	= true;
		farmStatusBool["openedPresentBox_Watermelon_3"]	= true;
		farmStatusBool["openedPresentBox_Watermelon_4"]	= true;
		farmStatusBool["openedPresentBox_Pig"]			= true;
		
		farmStatusBool["openedPresentBox_Cookie"]		= true;
		farmStatusBool["openedPresentBox_Mushroom"]		= true;
		farmStatusBool["openedPresentBox_Doughnut"]		= true;
		
		farmStatusBool["openedPresentBox_Muscat_1"]		= true;
		farmStatusBool["openedPresentBox_Muscat_2"]		= true;
		farmStatusBool["openedPresentBox_Muscat_3"]		= true;
		farmStatusBool["openedPresentBox_Muscat_4"]		= true;
		farmStatusBool["openedPresentBox_Muscat_5"]		= true;
		farmStatusBool["openedPresentBox_Muscat_6"]		= true;
		farmStatusBool["openedPresentBox_Muscat_7"]		= true;
		farmStatusBool["openedPresentBox_Muscat_8"]		= true;
		farmStatusBool["openedPresentBox_Muscat_9"]		= true;
		farmStatusBool["openedPresentBox_Muscat_10"]	= true;
		farmStatusBool["openedPresentBox_Muscat_11"]	= true;
		farmStatusBool["openedPresentBox_Muscat_12"]	= true;
		farmStatusBool["openedPresentBox_Muscat_13"]	= true;
		farmStatusBool["openedPresentBox_Muscat_14"]	= true;
		farmStatusBool["openedPresentBox_Muscat_15"]	= true;
		
		farmStatusBool["openedPresentBox_Wara"]			= true;
		farmStatusBool["openedPresentBox_Wood"]			= true;
		farmStatusBool["openedPresentBox_Brick"]		= true;
		farmStatusBool["openedPresentBox_CupCake"]		= true;
		farmStatusBool["openedPresentBox_Katori"]		= true;
		farmStatusBool["openedPresentBox_Sheep"]		= true;
		farmStatusBool["openedPresentBox_Milk"]			= true;
		farmStatusBool["openedPresentBox_Sake"]			= true;
		
		farmStatusBool["openedPresentBox_Cherry_1"]		= true;
		farmStatusBool["openedPresentBox_Cherry_2"]		= true;
		farmStatusBool["openedPresentBox_Cherry_3"]		= true;
		farmStatusBool["openedPresentBox_Cherry_4"]		= true;
		farmStatusBool["openedPresentBox_Cherry_5"]		= true;
		farmStatusBool["openedPresentBox_Cherry_6"]		= true;
		farmStatusBool["openedPresentBox_Cherry_7"]		= true;
		farmStatusBool["openedPresentBox_Cherry_8"]		= true;
		farmStatusBool["openedPresentBox_Cherry_9"]		= true;
		farmStatusBool["openedPresentBox_Cherry_10"]	= true;
		farmStatusBool["openedPresentBox_Cherry_11"]	= true;
		farmStatusBool["openedPresentBox_Cherry_12"]	= true;
		
		farmStatusBool["openedPresentBox_RiceCake"]		= true;
		
		farmStatusBool["openedPresentBox_Stump_1"]		= true;
		farmStatusBool["openedPresentBox_Stump_2"]		= true;
		farmStatusBool["openedPresentBox_Stump_3"]		= true;
		farmStatusBool["openedPresentBox_Stump_4"]		= true;
		
		farmStatusBool["openedPresentBox_Strawberry_1"]	= true;
		farmStatusBool["openedPresentBox_Strawberry_2"]	= true;
		farmStatusBool["openedPresentBox_Strawberry_3"]	= true;
		farmStatusBool["openedPresentBox_Strawberry_4"]	= true;
		farmStatusBool["openedPresentBox_Tulip_1"]		= true;
		farmStatusBool["openedPresentBox_Tulip_2"]		= true;
		farmStatusBool["openedPresentBox_Tulip_3"]		= true;
		farmStatusBool["openedPresentBox_Tulip_4"]		= true;
		
		farmStatusBool["openedPresentBox_Pumpkin_1"]	= true;
		farmStatusBool["openedPresentBox_Pumpkin_2"]	= true;
		farmStatusBool["openedPresentBox_Pumpkin_3"]	= true;
		farmStatusBool["openedPresentBox_Pumpkin_4"]	= true;
		farmStatusBool["openedPresentBox_Pudding"]		= true;
		farmStatusBool["openedPresentBox_Butaman"]		= true;
		farmStatusBool["openedPresentBox_KitsuneUdon"]	= true;
		farmStatusBool["openedPresentBox_TanukiSoba"]	= true;
		farmStatusBool["openedPresentBox_Ramen"]		= true;
		farmStatusBool["openedPresentBox_GoldPig"]		= true;
		farmStatusBool["openedPresentBox_MetalPig"]		= true;
		farmStatusBool["openedPresentBox_Cashmere"]		= true;
		farmStatusBool["openedPresentBox_Pearl"]		= true;
		
		farmStatusInt["ExHuman1"] = 1;
		farmStatusInt["ExHuman2"] = 1;
		farmStatusInt["ExHuman3"] = 1;
		farmStatusInt["ExHuman4"] = 1;
		
	}

    #endregion ファーム用データ ここまで
	
	#region PVP関係の保存用関数
	
	public static BigInteger GetBattlePoint()
	{
		// An empty stored string reads as zero, so GetBattlePoint works before anything is saved.
		string strticBracket = pvpStatusString["BattlePoint"];
		if(strticBracket == string.Empty)
		{
			strticBracket = "0";
		}
		BigInteger conV = new BigInteger(strticBracket);
		return conV;
	}
	
	public static void SetBattlePoint(BigInteger st)
	{
		// Negative points are stored as 0.
		if(st < 0)
		{
			st = 0;
		}
		pvpStatusString["BattlePoint"] = st.ToString();
	}
	
	public static int GetPartyMember(int menberNumber)
	{
		return pvpStatusInt["member_" + menberNumber];
	}
	
	public static void SetPartyMember(int menberNumber, int charaId)
	{
		pvpStatusInt["member_" + menberNumber] = charaId;
	}
	
	public static int GetHeplCharacterLevel(int charaId)
	{
		return pvpStatusInt["heplCharacterLevel_" + charaId];
	}

	public static void SetHeplCharacterLevel(int charaId,int newLevel)
	{
		pvpStatusInt["heplCharacterLevel_" + charaId] = newLevel;
	}
	
	public static int GetWinCount()
	{
		return pvpStatusInt["winCount"];
	}

	public static void SetWinCountUp()
	{
		pvpStatusInt["winCount"]++;
	}
	
	public static int GetLoseCount()
	{
		return pvpStatusInt["loseCount"];
	}

	public static void SetLoseCountUp()
	{
		pvpStatusInt["loseCount"]++;
	}
	
	public static void SetLoseCountDown()
	{
		// The lose count never goes below 0; at 0 the call returns without writing.
		if(pvpStatusInt["loseCount"]  <= 0)
		{
			return;
		}
		pvpStatusInt["loseCount"]--;
	}

	/// <summary>戦績：防衛成功回数・失敗回数をリセットする</summary>
	public static void ResetPVPHistory()
	{
		// Only the win and lose counts are reset; other PVP keys stay.
		pvpStatusInt["winCount"] = 0;
		pvpStatusInt["loseCount"] = 0;
	}
	
	/// <summary>前回のルームIDを取得する</summary>
	public static int GetBeforRoomId()
	{
		return pvpStatusInt["beforRoom"];
	}
	
	public static void SetBeforRoomId(int setRoomId)
	{
		// Negative room ids are ignored and the previous value is kept.
		if(setRoomId < 0)
		{
			return;
		}
		
		pvpStatusInt["beforRoom"] = setRoomId;
	}
	
	public static int GetPremiumBattleResult(int targetCampaignId)
	{
		// Returns -1 when PVPSetting has no boss data for the campaign, and the stored result
		// otherwise, which is 0 if never set.
		if(PVPSetting.GetBossData(targetCampaignId) == null)
		{
			return -1;
		}
		return pvpStatusInt["premiumBattleResult_" + targetCampaignId];
	}
	
	public static void SetPremiumBattleResult(int targetCampaignId,int setResult)
	{
		pvpStatusInt["premiumBattleResult_" + targetCampaignId] = setResult;
	}
	
	public static int GetRankingBonusGot(int targetCampaignId)
	{
		return pvpStatusInt["rankingBonus_" + targetCampaignId];
	}
	
	public static void SetRankingBonusGot(int targetCampaignId,int setInt)
	{
		pvpStatusInt["rankingBonus_" + targetCampaignId] = setInt;
	}
	
	/// <summary>ログインボーナスを獲得したかどうか</summary>
	public static bool IsLoginBonusGot(string targetDate)
	{
		return pvpStatusBool["loginBonusGetDate_"+targetDate];
	}
	/// <summary>ログインボーナスを獲得したことを保存する</summary>
	public static void SetLoginBonusGot(string targetDate)
	{
		pvpStatusBool["loginBonusGetDate_"+targetDate] = true;
	}
	
	/// <summary>オートマッチングの回数を取得する</summary>
	public static int GetAutoMachingCount()
	{
		return pvpStatusInt["autoMachingCount"];
	}

	/// <summary>オートマッチングの回数を増やす</summary>
	public static void SetAutoMachingCountUp()
	{
		pvpStatusInt["autoMachingCount"]++;
	}
	/// <summary>初回アクセス済みかどうか</summary>
	public static bool IsFirstAccessed()
	{
		return pvpStatusBool["firstAccessed"];
	}
	
	/// <summary>初回アクセス済みを保存する</summary>
	public static void SetFirstAccessed()
	{
		pvpStatusBool["firstAccessed"] = true;
	}
	
	/// <summary>チュートリアルを見終わったかどうか</summary>
	public static bool IsLookedPVPTutorial(int tutorialNumber)
	{
		return pvpStatusBool["Tutorial_" + tutorialNumber];
	}
	
	/// <summary> チュートリアルを見終わったことを保存する</summary>
	public static void SetLookedPVPTutorial(int tutorialNumber)
	{
		pvpStatusBool["Tutorial_" + tutorialNumber] = true;
	}
	
	public static int GetPlayingCampaignId()
	{
		return pvpStatusInt["playingCampaignId"];
	}
	
	public static void SetPlayingCampaignId(int setInt)
	{
		pvpStatusInt["playingCampaignId"] = setInt;
	}
	
	public static int GetSkillMaterialCount(int materialId)
	{
		return pvpStatusInt["skillMaterialCount_"+materialId];
	}
	
	public static void SetSkillMaterialCount(int materialId,int st)
	{
		// Negative counts are stored as 0.
		if(st < 0)
		{
			st = 0;
		}
		pvpStatusInt["skillMaterialCount_"+materialId] = st;
	}
	
	
	public static int GetSetSkillMaterial(int memberNumber)
	{
		return pvpStatusInt["setSkillMaterial_" + memberNumber];
	}
	
	public static void SetSkillMaterial(int memberNumber, int materialId)
	{
		pvpStatusInt["setSkillMaterial_" + memberNumber] = materialId;
	}
	
	public static string GetPVPMemberVisual(int memberNumber)
	{
		return pvpStatusString["memberVisual_visual_" + memberNumber];
	}
	
	public static void SetPVPMemberVisual(int memberNumber, string setString)
	{
		pvpStatusString["memberVisual_visual_" + memberNumber] = setString;
	}
	
	public static string GetPVPMemberSSFile(int memberNumber)
	{
		return pvpStatusString["memberVisual_SSFile_" + memberNumber];
	}
	
	public static void SetPVPMemberSSFile(int memberNumber, string setString)
	{
		pvpStatusString["memberVisual_SSFile_" + memberNumber] = setString;
	}
	
	
	public static string GetPVPMemberAura(int memberNumber)
	{
		return pvpStatusString["memberVisual_aura_" + memberNumber];
	}
	
	public static void SetPVPMemberAura(int memberNumber, string setString)
	{
		pvpStatusString["memberVisual_aura_" + memberNumber] = setString;
	}
	
	public static string GetPVPMemberName(int memberNumber)
	{
		// Member names use the same Base64 of UTF-16 bytes as the user name, and SetPVPMemberName
		// writes them that way.
		return System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(pvpStatusString["memberVisual_name_" + memberNumber]));
	}
	
	public static void SetPVPMemberName(int memberNumber, string setString)
	{
		pvpStatusString["memberVisual_name_" + memberNumber] = System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(setString));
	}
	
	public static string GetPVPMemberAttackEffect(int memberNumber)
	{
		return pvpStatusString["memberVisual_attackEffect_" + memberNumber];
	}
	
	public static void SetPVPMemberAttackEffect(int memberNumber, string setString)
	{
		pvpStatusString["memberVisual_attackEffect_" + memberNumber] = setString;
	}
	#endregion PVP関係の保存用関数
	#region デバッグ用　全リセット
	public static void Debug_ResetAll()
	{
		// The order matters: stores are wiped with DeleteAll first, then the values needed to play
		// are written again, and the battle members reload last. firstInitialize and the other
		// userStatus keys not named here stay as they were.
		userStatusString["totalPoint"] = "0";
		userStatusInt["autoAttackTime"] = 1800;
		userStatusInt["doubleTapLevel"] = 1;
		
		// Girl levels and limit-over levels for ids 1 to GirlSetting.GirlId.maxId are set to 0,
		// meaning not owned, before girl 1 is given level 1 again further down.
		for(int i = 1; i <= GirlSetting.GirlId.maxId; i++)
		{
			girlLevel[i] = 0;
			girlLimitOverLevel[i] = 0;
		}
		
		RaidBossBonus.DeleteAll();
		
		farmStatusInt		.DeleteAll();
		farmStatusBool		.DeleteAll();
		
		pvpStatusInt		.DeleteAll();
		pvpStatusBool		.DeleteAll();
		pvpStatusString		.DeleteAll();
		
		// Seeded after the farm store is wiped, with the same values Initialize writes on first
		// run.
		farmStatusInt["farmLevel"] = 1;
		farmStatusInt["factoryLevel_Tomato_1"] = 1;
		farmStatusInt["factoryLevel_Tomato_2"] = 1;
		farmStatusInt["factoryLevel_Tomato_3"] = 1;
		farmStatusInt["factoryLevel_Tomato_4"] = 1;

		boosterGet			.DeleteAll();
		// The store is fetched again by the same key after being emptied, and the static field is
		// replaced with the result.
		boosterGet = SavableBool.GetInstance("boosterGet");

		//必要なデータだけ再度入れる
		girlLevel[1] = 1;
		
		userStatusInt["playingStage"] = 1;
		userStatusInt["clearEnemy"] = 0;
		
		userStatusString["damage"] = "0";
		userStatusString["stageDamage"] = "0";
		
		userStatusInt["gameClearCount"] = 0;
		
		// An empty string makes GetStageStartPPS return its default of 1.
		userStatusString["StageStartPPS"] = string.Empty;
		
		//素材を全て0にする
		haveMaterialCount[1] = 0;
		// Materials 1 to 5 are zeroed, together with the material written just above.
		haveMaterialCount[2] = 0;
		haveMaterialCount[3] = 0;
		haveMaterialCount[4] = 0;
		haveMaterialCount[5] = 0;

		ketaOver[39] = false;
		ketaOver[51] = false;
		ketaOver[63] = false;
		ketaOver[71] = false;
		ketaOver[83] = false;
		// Booster power for ids 0 to 20 is reset to the text "0".
		for(int i = 0; i <= 20; i++)
		{
			boosterEffective[i] = "0";
		}
		
		// Summon, item, oniMusou and gacha point values are zeroed, and the gacha use counter at
		// slot 0 is cleared below.
		raidBossStatusInt["common1Level"] = 0;
		raidBossStatusInt["common2Level"] = 0;
		raidBossStatusInt["item1Level"] = 0;
		raidBossStatusInt["item2Level"] = 0;
		raidBossStatusInt["item3Level"] = 0;
		raidBossStatusInt["item4Level"] = 0;
		raidBossStatusInt["item5Level"] = 0;
		raidBossStatusInt["item6Level"] = 0;
		raidBossStatusInt["gachaPoint"] = 0;
		raidBossStatusInt["oniMusouLevel"] = 0;
		
		raidBossGachaUseCount[0] = 0;
		
		// Reloads the girl data so BattleMemberController sees the reset levels.
		BattleMemberController.ReloadAllGirlData();
	
	}
	/// <summary>
	/// Runs three stages in order: buy affordable locked girls, limit-over the eligible ones, then
	/// level up one girl per call until nothing more can be bought.
	/// </summary>
	public static void Debug_AutoBuy()
	{
		//購入
		Debug_GetBuyableCharacter();
		
		//リミットオーバー
		Debug_LimitOverIsAble();
		
		//レベルアップを限界まで行う
		int loopCount = 0;
		while(Debug_GetUpableLevel())
		{
			loopCount++;
			// The counter is checked after each successful level-up, so the loop stops after at
			// most 501 of them.
			if(loopCount > 500)
			{
				break;
			}
		}
		
		//メンバー設定
		BattleMemberController.ReloadAllGirlData();
	}
	
	public static void Debug_GetBuyableCharacter()
	{
		List<GirlSetting.RealGirlData> lockedCharacters = new List<GirlSetting.RealGirlData>();
		List<GirlSetting.RealGirlData> lockedCharactersSorted = new List<GirlSetting.RealGirlData>();
		
		// Collects girls that are neither Ex characters nor already owned, owned meaning a nonzero
		// level.
		for(int id = 1; id <= GirlSetting.GirlId.maxId; id++)
		{
			if(GirlSetting.IsExCharacter(id))
			{
				continue;
			}
			
			if(girlLevel[id] != 0)
			{
				continue;
			}
			
			lockedCharacters.Add(GirlSetting.GetRealGirlData(id, false));
		}
		
		if(lockedCharacters.Count == 0)
		{
			return;
		}
		
		// Each pass picks the dearest girl by firstCost that is not yet in the sorted list, and
		// this repeats once per locked girl to build a list in descending cost; with equal costs
		// the one earlier in the list comes first.
		for(int i = 1; i <= lockedCharacters.Count; i++)
		{
			GirlSetting.RealGirlData tmpGirlData = new GirlSetting.RealGirlData();
			tmpGirlData.firstCost = 0;
			foreach(GirlSetting.RealGirlData checkGirlData in lockedCharacters)
			{
				if(tmpGirlData.firstCost < checkGirlData.firstCost)
				{
					if(lockedCharactersSorted.IndexOf(checkGirlData) != -1)
					{
						continue;
					}
					tmpGirlData = checkGirlData;
				}
			}
			lockedCharactersSorted.Add(tmpGirlData);
		}
		
		// Buys in that order, skipping any girl that can't be afforded and going on to cheaper
		// ones.
		foreach(GirlSetting.RealGirlData buyGirlData in lockedCharactersSorted)
		{
			if(Counter.IsBuyable(buyGirlData.firstCost) != true)
			{
				continue;
			}
			Counter.UseTotalPoint(buyGirlData.firstCost, true);
			BuyNewGirl(buyGirlData.id);
		}
		
		
	}
	
	public static void Debug_LimitOverIsAble()
	{
		List<GirlSetting.RealGirlData> limitOverAbleGirls = new List<GirlSetting.RealGirlData>();
		List<GirlSetting.RealGirlData> limitOverAbleGirlsSorted = new List<GirlSetting.RealGirlData>();
		
		// Only owned, non-Ex girls at their max level with enableLimitOver set qualify.
		for(int id = 1; id <= GirlSetting.GirlId.maxId; id++)
		{
			if(GirlSetting.IsExCharacter(id))
			{
				continue;
			}
			
			//購入していない
			if(girlLevel[id] == 0)
			{
				continue;
			}
			
			GirlSetting.RealGirlData tmpGirlData = GirlSetting.GetRealGirlData(id, false);
			
			//レベルマックスでない
			if(tmpGirlData.level != tmpGirlData.maxLevel)
			{
				continue;
			}
			
			//リミットオーバーができない
			if(tmpGirlData.enableLimitOver == false)
			{
				continue;
			}
			
			// The girl's data is fetched a second time for the list instead of reusing
			// tmpGirlData.
			limitOverAbleGirls.Add(GirlSetting.GetRealGirlData(id, false));
		}
		
		if(limitOverAbleGirls.Count == 0)
		{
			return;
		}
		
		// The same dearest-first selection as in Debug_GetBuyableCharacter, this time by
		// limitOverCost.
		for(int i = 1; i <= limitOverAbleGirls.Count; i++)
		{
			GirlSetting.RealGirlData tmpGirlData = new GirlSetting.RealGirlData();
			tmpGirlData.limitOverCost = 0;
			foreach(GirlSetting.RealGirlData checkGirlData in limitOverAbleGirls)
			{
				if(tmpGirlData.limitOverCost < checkGirlData.limitOverCost)
				{
					if(limitOverAbleGirlsSorted.IndexOf(checkGirlData) != -1)
					{
						continue;
					}
					tmpGirlData = checkGirlData;
				}
			}
			limitOverAbleGirlsSorted.Add(tmpGirlData);
		}
		
		// Each girl in that order is limited over if affordable, which puts her level back to 1
		// through SetGirlLimitOver.
		foreach(GirlSetting.RealGirlData limitOverGirlData in limitOverAbleGirlsSorted)
		{
			if(Counter.IsBuyable(limitOverGirlData.limitOverCost) != true)
			{
				continue;
			}
			Counter.UseTotalPoint(limitOverGirlData.limitOverCost, true);
			SetGirlLimitOver(limitOverGirlData.id);
		}
	}
	
	/// <summary>
	/// Buys at most one level per call, for the dearest affordable girl by nextLevelCost, and
	/// returns true; it returns false when no owned girl is below max level or none can be
	/// afforded, which ends the loop in Debug_AutoBuy.
	/// </summary>
	public static bool Debug_GetUpableLevel()
	{
		List<GirlSetting.RealGirlData> levelUpAbleGirls = new List<GirlSetting.RealGirlData>();
		List<GirlSetting.RealGirlData> levelUpAbleGirlsSorted = new List<GirlSetting.RealGirlData>();
		
		for(int id = 1; id <= GirlSetting.GirlId.maxId; id++)
		{
			if(GirlSetting.IsExCharacter(id))
			{
				continue;
			}
			
			//購入していない
			if(girlLevel[id] == 0)
			{
				continue;
			}
			
			GirlSetting.RealGirlData tmpGirlData = GirlSetting.GetRealGirlData(id, false);
			
			//レベルマックス
			if(tmpGirlData.level == tmpGirlData.maxLevel)
			{
				continue;
			}
			
			levelUpAbleGirls.Add(tmpGirlData);
		}
		
		if(levelUpAbleGirls.Count == 0)
		{
			return false;
		}
		
		// Dearest-first ordering by nextLevelCost, built the same way as in the buying helper.
		for(int i = 1; i <= levelUpAbleGirls.Count; i++)
		{
			GirlSetting.RealGirlData tmpGirlData = new GirlSetting.RealGirlData();
			tmpGirlData.nextLevelCost = 0;
			foreach(GirlSetting.RealGirlData checkGirlData in levelUpAbleGirls)
			{
				if(tmpGirlData.nextLevelCost < checkGirlData.nextLevelCost)
				{
					if(levelUpAbleGirlsSorted.IndexOf(checkGirlData) != -1)
					{
						continue;
					}
					tmpGirlData = checkGirlData;
				}
			}
			levelUpAbleGirlsSorted.Add(tmpGirlData);
		}
		
		foreach(GirlSetting.RealGirlData LevelUpGirlData in levelUpAbleGirlsSorted)
		{
			if(Counter.IsBuyable(LevelUpGirlData.nextLevelCost) != true)
			{
				continue;
			}
			// Returning right after the first purchase lets the next call rebuild the list with
			// the new costs.
			Counter.UseTotalPoint(LevelUpGirlData.nextLevelCost, true);
			SetGirlLevelUp(LevelUpGirlData.id);
			return true;
		}
		return false;
	}
	#endregion デバッグ用　全リセット
}
