/*
 * Defines a tuning table for 31 stages and turns one entry into the enemy list for a single run.
 * The static stageSetting dictionary starts with initial HP, multiplier and count values, and
 * Initialize overwrites them once, guarded by the initialized flag. GetPlayingStageData runs
 * Initialize and then GetRealStageData. That method reads the clear count, the stage-start PPS
 * value and the stage damage total from UserData, then picks either the first-tier fields or the
 * fields ending in 2. The result holds PPS-scaled regular enemies and then one boss, whose HP adds
 * a fixed base, the unspent stage pool and a PPS bonus.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

/// <summary>
/// Only static members and nested types live here, so the table and the initialized flag are shared
/// by every caller. Arrays that GetRealStageData copies into its result by reference, such as
/// clearBonus, are the same objects the table holds.
/// </summary>
public class StageSetting {
	/// <summary>
	/// Result of GetRealStageData for one stage and one clear-count tier. A new instance is built
	/// on every call, but its clearBonus field refers into the shared table.
	/// </summary>
	public class RealStageData {
		public string background;
		/// <summary>
		/// Holds enemyCount regular enemies at indices 0 to enemyCount-1 and the boss at the final
		/// index, so its length is always enemyCount + 1. With enemyCount 0, as on stage 31 after
		/// Initialize, it holds the boss alone.
		/// </summary>
		public EnemySettingBase[] enemy;
		public string bossImageFile;
		/// <summary>
		/// Same array object as the stage's clearBonus or clearBonus2 entry, not a copy, so
		/// changing its elements changes what later calls return. For stage 31 on the first tier it
		/// is null, because that entry sets only clearBonus2.
		/// </summary>
		public treasureSetting[] clearBonus;
		/// <summary>
		/// One entry per regular enemy (length enemyCount), with no slot for the boss.
		/// GetRealStageData fills every entry with a new treasureSetting left at its field
		/// defaults.
		/// </summary>
		public treasureSetting[] enemyTreasure;
	}

	/// <summary>
	/// Maps a regular enemy's position, taken modulo 30, to an index into the stage's
	/// enemyImageFile list. Each run of ten values is a permutation of 0 to 9, so across 30
	/// positions every one of the ten images appears exactly three times. For example, position 1
	/// gives 3, which on stage 1 is "rascal_yellow". Because values reach 9, each enemyImageFile
	/// list needs at least ten names.
	/// </summary>
	static int[] enemyOrder = { 0, 3, 4, 7, 5, 1, 6, 8, 2, 9, 1, 5, 6, 8, 3, 2, 4, 7, 0, 9, 2, 3, 6, 9, 4, 0, 5, 7, 1, 8 };

	/// <summary>
	/// One stage's configuration. A field without the 2 suffix is used while the clear count is 0;
	/// its partner with the 2 suffix is used otherwise. GetRealStageData clamps counts above 1 to 1
	/// and then tests only for 0, so a negative count also selects the 2 side.
	/// </summary>
	public class StageSettingBase {
		public string background;
		/// <summary>
		/// Fixed base HP of the boss, before the unspent stage pool and the PPS bonus are added.
		/// minBossHp2 plays the same role on the later tier.
		/// </summary>
		public BigInteger minBossHp;
		public BigInteger minBossHp2;
		/// <summary>
		/// Whole-number multiplier on the stage-start PPS value, added to the boss HP. With stage
		/// 1's value of 240, a PPS of 10 adds 2400.
		/// </summary>
		public int bonusBossHPByPPS;
		public int bonusBossHPByPPS2;
		/// <summary>
		/// Total HP pool for the stage. Whatever part UserData.GetStageTotalDamage has not yet
		/// covered is added to the boss; nothing is added once the damage reaches or passes the
		/// pool.
		/// </summary>
		public BigInteger stageHp;
		public BigInteger stageHp2;
		/// <summary>
		/// Per-position multipliers for regular enemy HP, read as zakoHpSecond[i % Length] and
		/// multiplied by the PPS value. The array must not be empty. The one-element zero arrays
		/// written by the initializer are replaced in Initialize.
		/// </summary>
		public int[] zakoHpSecond;
		/// <summary>
		/// Later-tier multipliers; Initialize gives every stage the same 30 values.
		/// </summary>
		public int[] zakoHpSecond2;

		/// <summary>
		/// Number of regular enemies before the boss. The dictionary initializer leaves it at the
		/// int default of 0, and only Initialize sets it.
		/// </summary>
		public int enemyCount;
		/// <summary>
		/// Later-tier count: 30 for stages 1 to 30 and 0 for stage 31 once Initialize has run.
		/// </summary>
		public int enemyCount2;

		/// <summary>
		/// Image of the boss that closes the enemy list; Initialize does not change it.
		/// </summary>
		public string bossImageFile;
		/// <summary>
		/// Ten image names, chosen per enemy through enemyOrder, so indices 0 to 9 must exist.
		/// </summary>
		public string[] enemyImageFile;
		/// <summary>
		/// First-tier reward, handed to RealStageData.clearBonus by reference. Where the table sets
		/// it, it is a one-element array holding a Gold amount.
		/// </summary>
		public treasureSetting[] clearBonus;
		/// <summary>
		/// Later-tier reward, used for any nonzero clear count; every stage entry in the table sets
		/// it.
		/// </summary>
		public treasureSetting[] clearBonus2;
	}

	/// <summary>
	/// One slot in RealStageData.enemy: the image to show and its HP. For a regular enemy the HP is
	/// PPS times a multiplier; for the boss it is the sum built in GetRealStageData.
	/// </summary>
	public class EnemySettingBase {
		public string imageFileName;
		public BigInteger hp;
	}

	/// <summary>
	/// A reward of count units of one TreasureType. A newly constructed instance has type Empty,
	/// the enum's zero value.
	/// </summary>
	public class treasureSetting {
		public TreasureType type;
		/// <summary>
		/// Amount held as a BigInteger, so table values far beyond the 64-bit range stay exact.
		/// </summary>
		public BigInteger count;
	}
	/// <summary>
	/// Reward kinds. Only Gold occurs in the table. Because Empty is the first member, it is the
	/// value of any unset type field.
	/// </summary>
	public enum TreasureType
	{
		Empty,
		Gold,
		Material1,
		Material2,
		Material3,
		Material4,
		Material5,
	}

	/// <summary>
	/// Set to true only at the end of Initialize, after every block has written its values, so
	/// later calls skip all the writes. Nothing in this class sets it back to false.
	/// </summary>
	static bool initialized = false;

	/// <summary>
	/// Stage table keyed 1 to 31, indexed directly by GetRealStageData, so any other id throws
	/// KeyNotFoundException. The initializer supplies the final backgrounds, images and clear
	/// bonuses. Its HP pools, boss bases and multipliers are 1, its HP arrays hold a single zero,
	/// and it leaves enemyCount at 0. Initialize overwrites all of these. If GetRealStageData ran
	/// before Initialize, every stage would yield a lone boss with HP of about 1 plus PPS.
	/// </summary>
	public static Dictionary<int, StageSettingBase> stageSetting = new Dictionary<int, StageSettingBase>(){
		{
			1, new StageSettingBase(){
				background = "moneyTree",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),


				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_1",
				enemyImageFile = new string[]{
					"sheep_purple",
					"rabbit_white",
					"alpaca_white",
					"rascal_yellow",
					"pig_blue",
					"miniSkyMonster_red",
					"goose_red",
					"risu_red",

					"girl_slime_blue",
					"girl_cherry",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						// First-tier clear reward for stage 1: 60000 Gold, read while the clear
						// count is 0.
						type = TreasureType.Gold,
						count = new BigInteger("60000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						// Later-tier reward for stage 1, used for any nonzero clear count. Parsing
						// it from a decimal string keeps this amount exact even though it is far
						// beyond what a 64-bit integer can hold.
						type = TreasureType.Gold,
						count = new BigInteger("9967676445650000000000000000"),
					},
				},
			}
		},

		{
			2, new StageSettingBase(){
				background = "road",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_2",
				enemyImageFile = new string[]{
					"alpaca_pink",
					"sheep_white",
					"thursday_sheep",
					"rascal_purple",
					"thursday_boar",
					"thursday_snale",
					"pig_red",
					"wolf_blue",

					"girl_slime_purple",
					"girl_strawberryWithSpoon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						// Stage 2's first-tier reward of 4995000 Gold, again a single-entry array
						// that RealStageData receives as the same object.
						type = TreasureType.Gold,
						count = new BigInteger("4995000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("30961211734780000000000000000"),
					},
				},

			}
		},

		{
			3, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_3",
				enemyImageFile = new string[]{
					"Dragon_baby_blue",
					"alpaca_white",
					"sheep_purple",
					"hawk_blown",
					"gorilla_red",
					"goose_red",
					"rabbit_white",
					"risu_black",

					"girl_slime_green",
					"girl_tomato",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("296000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("52153454081736000000000000000"),
					},
				},

			}
		},

		{
			4, new StageSettingBase(){
				background = "sakura",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_4",
				enemyImageFile = new string[]{
					"friday_apple",
					"rascal_yellow",
					"miniSkyMonster_yellow",
					"thursday_sheep",
					"mushroom_blue",
					"thursday_snale",
					"pig_yellow",
					"flogKing_blue",

					"girl_slime_yellow",
					"girl_cherry",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("3141500000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("246867315918466000000000000000"),
					},
				},

			}
		},

		{
			5, new StageSettingBase(){
				background = "lake",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_5",
				enemyImageFile = new string[]{
					"hedgehog_blue",
					"thursday_boar",
					"Mushroomking_green",
					"goblin_yellow",
					"hawk_blue",
					"broccoli",
					"goose_blue",
					"risu_blown",

					"genbu_yellow",
					"girl_strawberryWithSpoon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("25973500000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("550300973877695000000000000000"),
					},
				},

			}
		},

		{
			6, new StageSettingBase(){
				background = "road",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_6",
				enemyImageFile = new string[]{
					"friday_egg",
					"rascal_purple",
					"alpaca_white",
					"thursday_sheep",
					"pig_blue",
					"flogKing_yellow",
					"genbu_red",
					"rabbit_red",

					"girl_slime_blue",
					"girl_tomato",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("214735000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("3168541752979850000000000000000"),
					},
				},

			}
		},

		{
			7, new StageSettingBase(){
				background = "shitsugen",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_7",
				enemyImageFile = new string[]{
					"thursday_mushroom",
					"sheep_purple",
					"thursday_snale",
					"bird",
					"thursday_boar",
					"gorilla_blue",
					"snake_yellow",
					"risu_red",

					"girl_slime_purple",
					"girl_nasu",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("2197350000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("6918541752979850000000000000000"),
					},
				},

			}
		},

		{
			8, new StageSettingBase(){
				background = "moneyTree",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_8",
				enemyImageFile = new string[]{
					"sheep_white",
					"facedTree_yellow",
					"miniSkyMonster_red",
					"flogKing_purple",
					"flyDragonMini_red",
					"Dragon_mini_purple",
					"wolf_blown",
					"goose_red",

					"girl_slime_green",
					"girl_mikan",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("12888500000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("15168541752979800000000000000000"),
					},
				},

			}
		},

		{
			9, new StageSettingBase(){
				background = "road",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_9",
				enemyImageFile = new string[]{
					"mushroom_red",
					"Dragon_baby_yellow",
					"rascal_yellow",
					"crow_red",
					"thursday_sheep",
					"thursday_boar",
					"hawk_blown",
					"rabbit_white",

					"risu_green",
					"girl_negi",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("125940000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("32418541752979800000000000000000"),
					},
				},

			}
		},

		{
			10,new StageSettingBase(){
				background = "kazan",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_10",
				enemyImageFile = new string[]{
					"sheep_purple",
					"miniSkyMonster_yellow",
					"alpaca_pink",
					"goblin_yellow",
					"thursday_mushroom",
					"buffalo_blown",
					"Dragon_mini_yellow",
					"goose_blue",

					"girl_slime_yellow",
					"girl_nasu",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("545640000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("67668541752979800000000000000000"),
					},
				},

			}
		},

		{
			11, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_11",
				enemyImageFile = new string[]{
					"Dragon_baby_yellow",
					"mushroom_blue",
					"crow_black",
					"rascal_purple",
					"wolf_blue",
					"hawk_blue",
					"pig_red",
					"panda",

					"girl_slime_blue",
					"girl_mikan",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("7173600000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("90168541752979500000000000000000"),
					},
				},

			}
		},

		{
			12, new StageSettingBase(){
				background = "shitsugen",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_12",
				enemyImageFile = new string[]{
					"snake_blue",
					"alpaca_white",
					"flyDragonMini_yellow",
					"crow_black",
					"thursday_boar",
					"Mushroomking_blue",
					"Dragon_mini_yellow",
					"flogKing_yellow",

					"rabbit_white",
					"girl_negi",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("23460000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("240168541752979000000000000000000"),
					},
				},

			}
		},

		{
			13, new StageSettingBase(){
				background = "lake",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_13",
				enemyImageFile = new string[]{
					"friday_apple_green",
					"miniSkyMonster_yellow",
					"thursday_sheep",
					"snake_purple",
					"penguin_yellow",
					"dragon_red",
					"flogKing_purple",
					"pig_green",

					"girl_slime_green",
					"girl_strawberryWithSpoon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("77458800000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("410112361168653000000000000000000"),
					},
				},

			}
		},

		{
			14, new StageSettingBase(){
				background = "moneyTree",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),


				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_14",
				enemyImageFile = new string[]{
					"friday_egg",
					"goblin_yellow",
					"crow_red",
					"flyDragonMini_blue",
					"buffalo_blown",
					"dragon_yellow",
					"rabbit_yellow",
					"panda_red",

					"flogKing_yellow",
					"girl_mikan",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("15048588000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("951123611686530000000000000000000"),
					},
				},

			}
		},

		{
			15, new StageSettingBase(){
				background = "shitsugen",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_15",
				enemyImageFile = new string[]{
					"alligator_red",
					"miniSkyMonster_red",
					"flyDragon_red",
					"mammoth_yellow",
					"flogKing_purple",
					"dragon_dark",
					"pig_yellow",
					"wolf_red",

					"gorilla_blown",
					"girl_cowgirl",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("135839700000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("2451123611686530000000000000000000"),
					},
				},


			}
		},

		{
			16, new StageSettingBase(){
				background = "road",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_16",
				enemyImageFile = new string[]{
					"thursday_mushroom",
					"crow_black",
					"gorilla_blown",
					"flogKing_blue",
					"broccoli",
					"dragon_red",
					"pig_blue",
					"buffalo_blue",

					"girl_slime_purple",
					"girl_melon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("302547000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("4451123611686530000000000000000000"),
					},
				},

			}
		},

		{
			17, new StageSettingBase(){
				background = "sakura",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_17",
				enemyImageFile = new string[]{
					"friday_apple_red",
					"mushroom_blue",
					"thursday_boar",
					"goblin_yellow",
					"snake_purple",
					"panda",
					"risu_red",
					"mammoth_yellow",

					"girl_slime_blue",
					"girl_nasu",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("486000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("9511236116865300000000000000000000"),
					},
				},

			}
		},

		{
			18, new StageSettingBase(){
				background = "moneyTree",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_18",
				enemyImageFile = new string[]{
					"sheep_purple",
					"miniSkyMonster_yellow",
					"dragon_yellow",
					"flogKing_purple",
					"alligator_red",
					"flyDragon_red",
					"rabbit_white",
					"risu_green",

					"girl_strawberryWithSpoon",
					"girl_watermelon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("597588000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("19511236116865300000000000000000000"),
					},
				},

			}
		},

		{
			19, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_19",
				enemyImageFile = new string[]{
					"rascal_yellow",
					"Dragon_baby_blue",
					"goblin_red",
					"broccoli",
					"gorilla_blue",
					"flyDragon_blue",
					"pig_red",
					"hawk_blown",


					"genbu_red",
					"girl_melon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("1530000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("44511236116865300000000000000000000"),
					},
				},

			}
		},

		{
			20, new StageSettingBase(){
				background = "kazan",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_20",
				enemyImageFile = new string[]{
					"thursday_snale",
					"Dragon_baby_red",
					"snake_blue",
					"pumpkinWithFlog_red",
					"panda",
					"dragon_red",
					"rabbit_red",
					"risu_blown",

					"girl_cabbage",
					"girl_fullBodyCatSuit",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("2851056000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("95112361168653000000000000000000000"),
					},
				},

			}
		},

		{
			21, new StageSettingBase(){
				background = "lake",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_21",
				enemyImageFile = new string[]{
					"goblin_blue",
					"alligator_red",
					"thursday_boar",
					"bird",
					"gorilla_blue",
					"dragon_dark",
					"pig_green",
					"flogKing_blue",

					"buffalo_black",
					"girl_melon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("6237110000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("195112361168653000000000000000000000"),
					},
				},

			}
		},

		{
			22, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_22",
				enemyImageFile = new string[]{
					"snake_blue",
					"pumpkinWithFlog_lightgreen",
					"dragon_yellow",
					"goblin_yellow",
					"buffalo_red",
					"pig_blue",
					"flyDragon_red",
					"wolf_blue",

					"girl_watermelon",
					"girl_grape",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("24561890000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("445112361168653000000000000000000000"),
					},
				},

			}
		},

		{
			23, new StageSettingBase(){
				background = "moneyTree",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_23",
				enemyImageFile = new string[]{
					"goblin_red",
					"flogKing_purple",
					"broccoli",
					"alligator_yellow",
					"dragon_dark",
					"flyDragon_yellow",
					"wolf_blown",
					"rabbit_blue",

					"girl_mikan",
					"girl_fullBodyCatSuit",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("191056650000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("951123611686530000000000000000000000"),
					},
				},

			}
		},

		{
			24, new StageSettingBase(){
				background = "sakura",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_24",
				enemyImageFile = new string[]{
					"Dragon_baby_yellow",
					"bird",
					"alligator_red",
					"panda_red",
					"gorilla_red",
					"dragon_red",
					"wolf_green",
					"pumpkinWithFlog_lightgreen",

					"girl_slime_purple",
					"girl_watermelon",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("518428350000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("1951123611686530000000000000000000000"),
					},
				},

			}
		},

		{
			25, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_25",
				enemyImageFile = new string[]{
					"crow_black",
					"goblin_blue",
					"Mushroomking_blue",
					"buffalo_black",
					"genbu_red",
					"flyDragon_blue",
					"goose_blue",
					"pig_yellow",

					"girl_grape",
					"girl_cabbage",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("785566500000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("4451123611686530000000000000000000000"),
					},
				},

			}
		},

		{
			26, new StageSettingBase(){
				background = "shitsugen",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_26",
				enemyImageFile = new string[]{
					"rascal_purple",
					"snake_yellow",
					"dragon_yellow",
					"flogKing_purple",
					"pig_red",
					"risu_black",
					"wolf_blue",
					"slime_tekiya",

					"girl_onion",
					"girl_fullBodyCatSuit",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("2456189000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("9511236116865300000000000000000000000"),
					},
				},

			}
		},

		{
			27, new StageSettingBase(){
				background = "sakura",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_27",
				enemyImageFile = new string[]{
					"alpaca_pink",
					"Mushroomking_blue",
					"dragon_red",
					"panda_red",
					"penguin_red",
					"pig_green",
					"slime_tekiya",
					"slime_madamu",

					"girl_cabbage",
					"girl_grape",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("6737110000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("39511236116865300000000000000000000000"),
					},
				},

			}
		},

		{
			28, new StageSettingBase(){
				background = "Satsutaba",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_28",
				enemyImageFile = new string[]{
					"wolf_blown",
					"buffalo_red",
					"genbu_yellow",
					"gorilla_red",
					"pig_blue",
					"tuesday_mammoth",
					"flyDragon_yellow",
					"slime_madamu",

					"girl_onion",
					"girl_cowgirl",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("19561890000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("95112361168653000000000000000000000000"),
					},
				},

			}
		},

		{
			29, new StageSettingBase(){
				background = "lake",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_29",
				enemyImageFile = new string[]{
					"Mushroomking_yellow",
					"alligator_blue",
					"buffalo_black",
					"genbu_red",
					"flyDragon_red",
					"wolf_blue",
					"tuesday_mammoth",
					"dragon_dark",

					"girl_cowgirl",
					"girl_grape",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("62371100000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("195112361168653000000000000000000000000"),
					},
				},

			}
		},

		{
			30, new StageSettingBase(){
				background = "kazan",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_30",
				enemyImageFile = new string[]{
					"dragon_red",
					"flyDragon_yellow",
					"pig_red",
					"alligator_yellow",
					"wolf_blown",
					"tuesday_mammoth",
					"slime_madamu",
					"dragon_0019",

					"girl_grape",
					"girl_onion",
				},
				clearBonus = new treasureSetting[]{
					new treasureSetting(){
						// Stage 30 is the last entry with a first-tier clear reward; stage 31
						// below has none.
						type = TreasureType.Gold,
						count = new BigInteger("4675518900000000000000000000"),
					},
				},

				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						type = TreasureType.Gold,
						count = new BigInteger("445112361168653000000000000000000000000"),
					},
				},

			}
		},

		{
			31, new StageSettingBase(){
				background = "reidboss",

				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),

				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],//StageSetting.Initialize で初期化
				zakoHpSecond2 = new int[1],//StageSetting.Initialize で初期化

				bossImageFile = "boss_31",
				enemyImageFile = new string[]{
					"enemy30_1",
					"enemy30_2",
					"enemy16_4",
					"enemy30_4",
					"enemy30_5",
					"enemy30_6",
					"enemy30_7",
					"enemy30_8",

					"enemy30_9",
					"enemy30_10",
				},


				clearBonus2 = new treasureSetting[]{
					new treasureSetting(){
						// Stage 31 sets only clearBonus2, so its clearBonus stays null and
						// GetRealStageData passes that null through on the first tier. Initialize
						// sets its enemyCount and enemyCount2 to 0, so its enemy list is the boss
						// alone on either tier.
						type = TreasureType.Gold,
						count = new BigInteger("4951123611686530000000000000000000000000"),
					},
				},
			}
		},

	};


	/// <summary>
	/// Writes the per-stage numbers into stageSetting for both tiers: stage HP pools, fixed boss
	/// HP, boss PPS multipliers, per-position enemy HP multipliers and enemy counts. The body runs
	/// once. GetPlayingStageData calls it on every request; direct callers of GetRealStageData need
	/// it to have run already. It indexes keys 1 to 31, so all of those entries must still exist in
	/// the dictionary.
	/// </summary>
	public static void Initialize(){
		// Returns at once after the first complete run, so repeated calls from GetPlayingStageData
		// cost only this check.
		if (initialized) {
			return;
		}

		{//ステージ毎のHP HP2.0
			// Values are passed as decimal strings because many exceed Int64's maximum of about
			// 9.22e18; stage 15's 27167940000000000000 already does. Each assignment replaces the
			// initial value of 1 from the dictionary initializer.
			stageSetting [1].stageHp = new BigInteger ("1500");
			stageSetting [2].stageHp = new BigInteger ("999000");
			stageSetting [3].stageHp = new BigInteger ("5920000");
			stageSetting [4].stageHp = new BigInteger ("62830000");
			stageSetting [5].stageHp = new BigInteger ("519470000");
			stageSetting [6].stageHp = new BigInteger ("4294700000");
			stageSetting [7].stageHp = new BigInteger ("43947000000");
			stageSetting [8].stageHp = new BigInteger ("257770000000");
			stageSetting [9].stageHp = new BigInteger ("2518800000000");
			stageSetting [10].stageHp = new BigInteger ("109128000000000");
			stageSetting [11].stageHp = new BigInteger ("1434720000000000");
			stageSetting [12].stageHp = new BigInteger ("4692000000000000");
			stageSetting [13].stageHp = new BigInteger ("15491760000000000");
			stageSetting [14].stageHp = new BigInteger ("3009717600000000000");
			stageSetting [15].stageHp = new BigInteger ("27167940000000000000");
			stageSetting [16].stageHp = new BigInteger ("60509400000000000000");
			stageSetting [17].stageHp = new BigInteger ("97200000000000000000");
			stageSetting [18].stageHp = new BigInteger ("119517600000000000000");
			stageSetting [19].stageHp = new BigInteger ("306000000000000000000");
			stageSetting [20].stageHp = new BigInteger ("570211200000000000000");
			stageSetting [21].stageHp = new BigInteger ("1247422000000000000000");
			stageSetting [22].stageHp = new BigInteger ("4912378000000000000000");
			stageSetting [23].stageHp = new BigInteger ("38211330000000000000000");
			stageSetting [24].stageHp = new BigInteger ("103685670000000000000000");
			stageSetting [25].stageHp = new BigInteger ("157113300000000000000000");
			stageSetting [26].stageHp = new BigInteger ("491237800000000000000000");
			stageSetting [27].stageHp = new BigInteger ("1347422000000000000000000");
			stageSetting [28].stageHp = new BigInteger ("3912378000000000000000000");
			stageSetting [29].stageHp = new BigInteger ("12474220000000000000000000");
			stageSetting [30].stageHp = new BigInteger ("935103780000000000000000000");
			// Stage 31 uses the same value for stageHp and stageHp2, so its pool does not depend
			// on the tier.
			stageSetting [31].stageHp = new BigInteger ("99022472233730600000000000000000000000000000000000000000000000000000");


			// Later-tier pools, which GetRealStageData uses in place of stageHp for any nonzero
			// clear count.
			stageSetting [1].stageHp2 = new BigInteger ("1993535289130000000000000000");
			stageSetting [2].stageHp2 = new BigInteger ("6192242346956000000000000000");
			stageSetting [3].stageHp2 = new BigInteger ("10430690816347200000000000000");
			stageSetting [4].stageHp2 = new BigInteger ("49373463183693300000000000000");
			stageSetting [5].stageHp2 = new BigInteger ("110060194775539000000000000000");
			stageSetting [6].stageHp2 = new BigInteger ("633708350595971000000000000000");
			stageSetting [7].stageHp2 = new BigInteger ("1383708350595970000000000000000");
			stageSetting [8].stageHp2 = new BigInteger ("3033708350595960000000000000000");
			stageSetting [9].stageHp2 = new BigInteger ("6483708350595960000000000000000");
			stageSetting [10].stageHp2 = new BigInteger ("13533708350596000000000000000000");
			stageSetting [11].stageHp2 = new BigInteger ("18033708350595900000000000000000");
			stageSetting [12].stageHp2 = new BigInteger ("48033708350595900000000000000000");
			stageSetting [13].stageHp2 = new BigInteger ("82022472233730600000000000000000");
			stageSetting [14].stageHp2 = new BigInteger ("190224722337306000000000000000000");
			stageSetting [15].stageHp2 = new BigInteger ("490224722337306000000000000000000");
			stageSetting [16].stageHp2 = new BigInteger ("890224722337306000000000000000000");
			stageSetting [17].stageHp2 = new BigInteger ("1902247223373060000000000000000000");
			stageSetting [18].stageHp2 = new BigInteger ("3902247223373060000000000000000000");
			stageSetting [19].stageHp2 = new BigInteger ("8902247223373060000000000000000000");
			stageSetting [20].stageHp2 = new BigInteger ("19022472233730600000000000000000000");
			stageSetting [21].stageHp2 = new BigInteger ("39022472233730600000000000000000000");
			stageSetting [22].stageHp2 = new BigInteger ("89022472233730600000000000000000000");
			stageSetting [23].stageHp2 = new BigInteger ("190224722337306000000000000000000000");
			stageSetting [24].stageHp2 = new BigInteger ("390224722337306000000000000000000000");
			stageSetting [25].stageHp2 = new BigInteger ("890224722337306000000000000000000000");
			stageSetting [26].stageHp2 = new BigInteger ("1902247223373060000000000000000000000");
			stageSetting [27].stageHp2 = new BigInteger ("7902247223373060000000000000000000000");
			stageSetting [28].stageHp2 = new BigInteger ("19022472233730600000000000000000000000");
			stageSetting [29].stageHp2 = new BigInteger ("39022472233730600000000000000000000000");
			stageSetting [30].stageHp2 = new BigInteger ("89022472233730600000000000000000000000");
			stageSetting [31].stageHp2 = new BigInteger ("99022472233730600000000000000000000000000000000000000000000000000000");
		}

		{//ステージ毎ラスボスの固定値HP　※可能な限りPPS参照
			// Fixed boss base for the first tier. On stage 1 it is 150 against a pool of 1500, so
			// with no damage dealt the boss starts at 150 + 1500 = 1650, plus the PPS bonus.
			stageSetting [1].minBossHp = new BigInteger ("150");
			stageSetting [2].minBossHp = new BigInteger ("99900");
			stageSetting [3].minBossHp = new BigInteger ("592000");
			stageSetting [4].minBossHp = new BigInteger ("6283000");
			stageSetting [5].minBossHp = new BigInteger ("51947000");
			stageSetting [6].minBossHp = new BigInteger ("429470000");
			stageSetting [7].minBossHp = new BigInteger ("4394700000");
			stageSetting [8].minBossHp = new BigInteger ("25777000000");
			stageSetting [9].minBossHp = new BigInteger ("251880000000");
			stageSetting [10].minBossHp = new BigInteger ("10912800000000");
			stageSetting [11].minBossHp = new BigInteger ("143472000000000");
			stageSetting [12].minBossHp = new BigInteger ("469200000000000");
			stageSetting [13].minBossHp = new BigInteger ("1549176000000000");
			stageSetting [14].minBossHp = new BigInteger ("300971760000000000");
			stageSetting [15].minBossHp = new BigInteger ("2716794000000000000");
			stageSetting [16].minBossHp = new BigInteger ("6050940000000000000");
			stageSetting [17].minBossHp = new BigInteger ("9720000000000000000");
			stageSetting [18].minBossHp = new BigInteger ("11951760000000000000");
			stageSetting [19].minBossHp = new BigInteger ("30600000000000000000");
			stageSetting [20].minBossHp = new BigInteger ("57021120000000000000");
			stageSetting [21].minBossHp = new BigInteger ("124742200000000000000");
			stageSetting [22].minBossHp = new BigInteger ("491237800000000000000");
			stageSetting [23].minBossHp = new BigInteger ("3821133000000000000000");
			stageSetting [24].minBossHp = new BigInteger ("10368567000000000000000");
			stageSetting [25].minBossHp = new BigInteger ("15711330000000000000000");
			stageSetting [26].minBossHp = new BigInteger ("49123780000000000000000");
			stageSetting [27].minBossHp = new BigInteger ("134742200000000000000000");
			stageSetting [28].minBossHp = new BigInteger ("391237800000000000000000");
			stageSetting [29].minBossHp = new BigInteger ("1247422000000000000000000");
			stageSetting [30].minBossHp = new BigInteger ("93510378000000000000000000");
			// Stage 31's base is the same on both tiers, matching its equal stageHp and stageHp2.
			stageSetting [31].minBossHp = new BigInteger ("9902247223373060000000000000000000000000000000000000000000000000000");
			// Later-tier boss bases, read by GetRealStageData only when the clear count is
			// nonzero; stage 1's is 199353528913000000000000000.
			stageSetting [1].minBossHp2 = new BigInteger ("199353528913000000000000000");
			stageSetting [2].minBossHp2 = new BigInteger ("619224234695600000000000000");
			stageSetting [3].minBossHp2 = new BigInteger ("1043069081634720000000000000");
			stageSetting [4].minBossHp2 = new BigInteger ("4937346318369330000000000000");
			stageSetting [5].minBossHp2 = new BigInteger ("11006019477553900000000000000");
			stageSetting [6].minBossHp2 = new BigInteger ("63370835059597100000000000000");
			stageSetting [7].minBossHp2 = new BigInteger ("138370835059597000000000000000");
			stageSetting [8].minBossHp2 = new BigInteger ("303370835059596000000000000000");
			stageSetting [9].minBossHp2 = new BigInteger ("648370835059596000000000000000");
			stageSetting [10].minBossHp2 = new BigInteger ("1353370835059600000000000000000");
			stageSetting [11].minBossHp2 = new BigInteger ("1803370835059590000000000000000");
			stageSetting [12].minBossHp2 = new BigInteger ("4803370835059590000000000000000");
			stageSetting [13].minBossHp2 = new BigInteger ("8202247223373060000000000000000");
			stageSetting [14].minBossHp2 = new BigInteger ("19022472233730600000000000000000");
			stageSetting [15].minBossHp2 = new BigInteger ("49022472233730600000000000000000");
			stageSetting [16].minBossHp2 = new BigInteger ("89022472233730600000000000000000");
			stageSetting [17].minBossHp2 = new BigInteger ("190224722337306000000000000000000");
			stageSetting [18].minBossHp2 = new BigInteger ("390224722337306000000000000000000");
			stageSetting [19].minBossHp2 = new BigInteger ("890224722337306000000000000000000");
			stageSetting [20].minBossHp2 = new BigInteger ("1902247223373060000000000000000000");
			stageSetting [21].minBossHp2 = new BigInteger ("3902247223373060000000000000000000");
			stageSetting [22].minBossHp2 = new BigInteger ("8902247223373060000000000000000000");
			stageSetting [23].minBossHp2 = new BigInteger ("19022472233730600000000000000000000");
			stageSetting [24].minBossHp2 = new BigInteger ("39022472233730600000000000000000000");
			stageSetting [25].minBossHp2 = new BigInteger ("89022472233730600000000000000000000");
			stageSetting [26].minBossHp2 = new BigInteger ("190224722337306000000000000000000000");
			stageSetting [27].minBossHp2 = new BigInteger ("790224722337306000000000000000000000");
			stageSetting [28].minBossHp2 = new BigInteger ("1902247223373060000000000000000000000");
			stageSetting [29].minBossHp2 = new BigInteger ("3902247223373060000000000000000000000");
			stageSetting [30].minBossHp2 = new BigInteger ("8902247223373060000000000000000000000");
			stageSetting [31].minBossHp2 = new BigInteger ("9902247223373060000000000000000000000000000000000000000000000000000");
		}

		{//各ボスの金持ちボーナス倍率
			// First-tier multipliers on the stage-start PPS value for the boss bonus. They run 240
			// on stage 1, rise to 2400 on stage 8, then climb by 120 per stage to 4800 on stage
			// 28. Stages 29 to 31 get 5400, 9000 and 6000.
			stageSetting [1].bonusBossHPByPPS = 240;
			stageSetting [2].bonusBossHPByPPS = 600;
			stageSetting [3].bonusBossHPByPPS = 720;
			stageSetting [4].bonusBossHPByPPS = 900;
			stageSetting [5].bonusBossHPByPPS = 1200;
			stageSetting [6].bonusBossHPByPPS = 1500;
			stageSetting [7].bonusBossHPByPPS = 2100;
			stageSetting [8].bonusBossHPByPPS = 2400;
			stageSetting [9].bonusBossHPByPPS = 2520;
			stageSetting [10].bonusBossHPByPPS = 2640;
			stageSetting [11].bonusBossHPByPPS = 2760;
			stageSetting [12].bonusBossHPByPPS = 2880;
			stageSetting [13].bonusBossHPByPPS = 3000;
			stageSetting [14].bonusBossHPByPPS = 3120;
			stageSetting [15].bonusBossHPByPPS = 3240;
			stageSetting [16].bonusBossHPByPPS = 3360;
			stageSetting [17].bonusBossHPByPPS = 3480;
			stageSetting [18].bonusBossHPByPPS = 3600;
			stageSetting [19].bonusBossHPByPPS = 3720;
			stageSetting [20].bonusBossHPByPPS = 3840;
			stageSetting [21].bonusBossHPByPPS = 3960;
			stageSetting [22].bonusBossHPByPPS = 4080;
			stageSetting [23].bonusBossHPByPPS = 4200;
			stageSetting [24].bonusBossHPByPPS = 4320;
			stageSetting [25].bonusBossHPByPPS = 4440;
			stageSetting [26].bonusBossHPByPPS = 4560;
			stageSetting [27].bonusBossHPByPPS = 4680;
			stageSetting [28].bonusBossHPByPPS = 4800;
			stageSetting [29].bonusBossHPByPPS = 5400;
			// Stage 30's 9000 is the largest first-tier multiplier, and stage 31 drops back to
			// 6000.
			stageSetting [30].bonusBossHPByPPS = 9000;
			stageSetting [31].bonusBossHPByPPS = 6000;

			// Later-tier multiplier: 4800 for stages 1 to 30, so on that tier the PPS bonus no
			// longer grows with the stage.
			stageSetting [1].bonusBossHPByPPS2 = 4800;
			stageSetting [2].bonusBossHPByPPS2 = 4800;
			stageSetting [3].bonusBossHPByPPS2 = 4800;
			stageSetting [4].bonusBossHPByPPS2 = 4800;
			stageSetting [5].bonusBossHPByPPS2 = 4800;
			stageSetting [6].bonusBossHPByPPS2 = 4800;
			stageSetting [7].bonusBossHPByPPS2 = 4800;
			stageSetting [8].bonusBossHPByPPS2 = 4800;
			stageSetting [9].bonusBossHPByPPS2 = 4800;
			stageSetting [10].bonusBossHPByPPS2 = 4800;
			stageSetting [11].bonusBossHPByPPS2 = 4800;
			stageSetting [12].bonusBossHPByPPS2 = 4800;
			stageSetting [13].bonusBossHPByPPS2 = 4800;
			stageSetting [14].bonusBossHPByPPS2 = 4800;
			stageSetting [15].bonusBossHPByPPS2 = 4800;
			stageSetting [16].bonusBossHPByPPS2 = 4800;
			stageSetting [17].bonusBossHPByPPS2 = 4800;
			stageSetting [18].bonusBossHPByPPS2 = 4800;
			stageSetting [19].bonusBossHPByPPS2 = 4800;
			stageSetting [20].bonusBossHPByPPS2 = 4800;
			stageSetting [21].bonusBossHPByPPS2 = 4800;
			stageSetting [22].bonusBossHPByPPS2 = 4800;
			stageSetting [23].bonusBossHPByPPS2 = 4800;
			stageSetting [24].bonusBossHPByPPS2 = 4800;
			stageSetting [25].bonusBossHPByPPS2 = 4800;
			stageSetting [26].bonusBossHPByPPS2 = 4800;
			stageSetting [27].bonusBossHPByPPS2 = 4800;
			stageSetting [28].bonusBossHPByPPS2 = 4800;
			stageSetting [29].bonusBossHPByPPS2 = 4800;
			stageSetting [30].bonusBossHPByPPS2 = 4800;
			// Stage 31 uses 6000 on both tiers.
			stageSetting [31].bonusBossHPByPPS2 = 6000;
		}

		{
			// Per-position HP multipliers for regular enemies. Each array has exactly enemyCount
			// entries for its stage: 8 for stage 1, 10 for stage 2 and 30 from stage 21. So the
			// modulo in GetRealStageData never wraps for stages 1 to 30. Stage 1 with a PPS of 10
			// gives its first enemy 200 HP and its fourth 400.
			stageSetting [1].zakoHpSecond = new int[]{20,25,30,40 , 25,30, 40,60};
			stageSetting [2].zakoHpSecond = new int[]{25,30,35,60 , 35,35,45,60,45,60};
			stageSetting [3].zakoHpSecond = new int[]{30,35,40,65 , 40,40,50,65,50,65, 36,42};
			stageSetting [4].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54};
			// From stage 5 through stage 21, each array is the previous stage's array with one
			// value appended, so a given position keeps its multiplier as stages advance. Stage 5
			// appends 64 to stage 4's list.
			stageSetting [5].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64};
			stageSetting [6].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54};
			stageSetting [7].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54};
			stageSetting [8].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66};
			stageSetting [9].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74};
			stageSetting [10].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66};
			stageSetting [11].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84};
			stageSetting [12].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46};
			stageSetting [13].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52};
			stageSetting [14].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59};
			stageSetting [15].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84};
			stageSetting [16].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59};
			stageSetting [17].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59};
			stageSetting [18].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72};
			stageSetting [19].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84};
			stageSetting [20].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72};
			stageSetting [21].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			// Stages 22 to 31 repeat stage 21's 30-entry array unchanged.
			stageSetting [22].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [23].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [24].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [25].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [26].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [27].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [28].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [29].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [30].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [31].zakoHpSecond = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};

			// Later-tier multipliers: every stage gets the same 30-entry array as stage 21's first
			// tier, matching enemyCount2 of 30 for stages 1 to 30.
			stageSetting [1].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [2].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [3].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [4].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [5].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [6].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [7].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [8].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [9].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [10].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [11].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [12].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [13].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [14].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [15].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [16].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [17].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [18].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [19].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [20].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [21].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [22].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [23].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [24].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [25].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [26].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [27].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [28].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [29].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [30].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
			stageSetting [31].zakoHpSecond2 = new int[]{35,40,45,70 , 45,45,55,70,55,70, 42,48,54,64, 54,54,66,74, 66,84, 46,52, 59,84, 59,59, 72,84, 72,84};
		}

		{
			// First-tier regular enemy counts are 8, 10 and 12 for stages 1 to 3, then one more
			// per stage up to 30 at stage 21. GetRealStageData allocates one extra slot beyond
			// this count for the boss.
			stageSetting [1].enemyCount = 8;
			stageSetting [2].enemyCount = 10;
			stageSetting [3].enemyCount = 12;
			stageSetting [4].enemyCount = 13;
			stageSetting [5].enemyCount = 14;
			stageSetting [6].enemyCount = 15;
			stageSetting [7].enemyCount = 16;
			stageSetting [8].enemyCount = 17;
			stageSetting [9].enemyCount = 18;
			stageSetting [10].enemyCount = 19;
			stageSetting [11].enemyCount = 20;
			stageSetting [12].enemyCount = 21;
			stageSetting [13].enemyCount = 22;
			stageSetting [14].enemyCount = 23;
			stageSetting [15].enemyCount = 24;
			stageSetting [16].enemyCount = 25;
			stageSetting [17].enemyCount = 26;
			stageSetting [18].enemyCount = 27;
			stageSetting [19].enemyCount = 28;
			stageSetting [20].enemyCount = 29;
			// Stages 21 to 30 hold 30 regular enemies, the length of enemyOrder's cycle, so each
			// of a stage's ten images appears exactly three times.
			stageSetting [21].enemyCount = 30;
			stageSetting [22].enemyCount = 30;
			stageSetting [23].enemyCount = 30;
			stageSetting [24].enemyCount = 30;
			stageSetting [25].enemyCount = 30;
			stageSetting [26].enemyCount = 30;
			stageSetting [27].enemyCount = 30;
			stageSetting [28].enemyCount = 30;
			stageSetting [29].enemyCount = 30;
			stageSetting [30].enemyCount = 30;
			// Stage 31 has no regular enemies on either tier, so its run is the boss alone and its
			// enemyTreasure array is empty.
			stageSetting [31].enemyCount = 0;

			// Later-tier counts: 30 for every stage from 1 to 30, equal to the length of each
			// zakoHpSecond2 array.
			stageSetting [1].enemyCount2 = 30;
			stageSetting [2].enemyCount2 = 30;
			stageSetting [3].enemyCount2 = 30;
			stageSetting [4].enemyCount2 = 30;
			stageSetting [5].enemyCount2 = 30;
			stageSetting [6].enemyCount2 = 30;
			stageSetting [7].enemyCount2 = 30;
			stageSetting [8].enemyCount2 = 30;
			stageSetting [9].enemyCount2 = 30;
			stageSetting [10].enemyCount2 = 30;
			stageSetting [11].enemyCount2 = 30;
			stageSetting [12].enemyCount2 = 30;
			stageSetting [13].enemyCount2 = 30;
			stageSetting [14].enemyCount2 = 30;
			stageSetting [15].enemyCount2 = 30;
			stageSetting [16].enemyCount2 = 30;
			stageSetting [17].enemyCount2 = 30;
			stageSetting [18].enemyCount2 = 30;
			stageSetting [19].enemyCount2 = 30;
			stageSetting [20].enemyCount2 = 30;
			stageSetting [21].enemyCount2 = 30;
			stageSetting [22].enemyCount2 = 30;
			stageSetting [23].enemyCount2 = 30;
			stageSetting [24].enemyCount2 = 30;
			stageSetting [25].enemyCount2 = 30;
			stageSetting [26].enemyCount2 = 30;
			stageSetting [27].enemyCount2 = 30;
			stageSetting [28].enemyCount2 = 30;
			stageSetting [29].enemyCount2 = 30;
			stageSetting [30].enemyCount2 = 30;
			stageSetting [31].enemyCount2 = 0;
		}

		// Raised only after every assignment above has run. If one threw, the flag would stay
		// false and the next call would write everything again.
		initialized = true;
	}

	/// <summary>
	/// Builds the enemy list for the stage UserData reports as being played, calling Initialize
	/// first so the table holds the values set there.
	/// </summary>
	public static RealStageData GetPlayingStageData(){
		// Costs only a flag check after the first call.
		Initialize ();

		// The stage id from UserData.GetPlayingStageId must be a key from 1 to 31.
		return GetRealStageData (UserData.GetPlayingStageId ());
	}

	/// <summary>
	/// Builds a RealStageData for stageId from the table and from UserData. The clear count picks
	/// the tier, the stage-start PPS value scales all HP, and the stage damage total shrinks the
	/// part of the pool added to the boss. It does not call Initialize, so without a prior run the
	/// initializer's values apply. A new result is built on each call, but clearBonus shares the
	/// table's array.
	/// </summary>
	public static RealStageData GetRealStageData(int stageId){
		RealStageData ret = new RealStageData ();

		// Dictionary indexer: an id outside 1 to 31 throws KeyNotFoundException before anything is
		// built.
		StageSettingBase settings = stageSetting [stageId];

		// Only whether this is zero matters below, so after the clamp it acts as a tier flag.
		int gameClearCount = UserData.GetGameClearCount ();
		// Clamps to 1 so every count of one or more selects the same later tier. A negative count
		// is not clamped, but the == 0 tests below still send it to the later tier.
		if (gameClearCount > 1) {
			gameClearCount = 1;
		}

		// The background name is the same on both tiers.
		ret.background = settings.background;


		int enemyCount;
		// Tier choice for the number of regular enemies: 30 on the later tier for stages 1 to 30,
		// versus 8 to 30 on the first tier.
		if (gameClearCount == 0) {
			enemyCount = settings.enemyCount;
		} else {
			enemyCount = settings.enemyCount2;
		}
		// One slot beyond enemyCount is reserved for the boss and filled after the loop.
		ret.enemy = new EnemySettingBase[enemyCount + 1];

		// The multiplier array follows the same tier choice as the count; Initialize gives each
		// such pair matching lengths.
		int[] zakoHpSecond;
		if (gameClearCount == 0) {
			zakoHpSecond = settings.zakoHpSecond;
		} else {
			zakoHpSecond = settings.zakoHpSecond2;
		}
		// Used as the modulo divisor below, so the chosen array must not be empty; every array
		// written by Initialize has at least 8 entries.
		int zakoHpCount = zakoHpSecond.Length;

		// Read once, so every regular enemy and the boss bonus use the same value.
		BigInteger pps = UserData.GetStageStartPPS ();

		// Covers regular enemies only; the boss index enemyCount is filled separately after the
		// loop.
		for (int i = 0; i < enemyCount; i++) {
			// HP is the PPS value times a per-position multiplier. For example, stage 2 on the
			// first tier with a PPS of 100 gives position 3 a multiplier of 60, so that enemy gets
			// 6000 HP.
			BigInteger enemyHp = pps * zakoHpSecond[i % zakoHpCount];

			// The image comes through enemyOrder, which wraps every 30 positions. On stage 2,
			// position 0 maps to index 0 ("alpaca_pink") and position 1 maps to index 3
			// ("rascal_purple").
			ret.enemy[i] = new EnemySettingBase () {
				imageFileName = settings.enemyImageFile[enemyOrder[i % 30]],
				hp = enemyHp,
			};
		}

		//ラストのボスのHP
		ret.enemy[enemyCount] = new EnemySettingBase () {
			imageFileName = settings.bossImageFile,
			hp = settings.minBossHp,
		};
		// On the later tier, minBossHp2 replaces the base before the pool and bonus are added on
		// top.
		if (gameClearCount != 0) {
			ret.enemy[enemyCount].hp = settings.minBossHp2;
		}

		// Stage pool minus the damage total. On stage 1's first tier, 400 damage leaves 1100.
		BigInteger restOfStageHp = settings.stageHp - UserData.GetStageTotalDamage ();
		// The later tier subtracts the same damage total from stageHp2 instead, overwriting the
		// first-tier result.
		if (gameClearCount != 0) {
			restOfStageHp = settings.stageHp2 - UserData.GetStageTotalDamage ();
		}
		// Only a positive remainder is added. Once damage reaches the pool (1500 or more on stage
		// 1), the boss keeps just its base and bonus.
		if (restOfStageHp > 0) {//ボスにステージの残りHPをプラス
			ret.enemy [enemyCount].hp += restOfStageHp;
		}
		if (gameClearCount == 0) {
			// Continuing the stage 1 example with a PPS of 10: 150 + 1100 + 10 × 240 = 3650 boss
			// HP.
			ret.enemy[enemyCount].hp += pps * settings.bonusBossHPByPPS;//金持ちボーナスを加算
		} else {
			// The later tier uses bonusBossHPByPPS2, which is 4800 for stages 1 to 30.
			ret.enemy[enemyCount].hp += pps * settings.bonusBossHPByPPS2;
		}


		//初回報酬の設定


		ret.clearBonus = settings.clearBonus;
		// The later tier swaps in clearBonus2. Both are the table's own arrays, passed by
		// reference.
		if (gameClearCount != 0) {
			ret.clearBonus = settings.clearBonus2;
		}


		//敵ごとの倒した時の色々

		ret.enemyTreasure = new treasureSetting[enemyCount];
		// Each slot gets a new instance with type Empty, so no entry is null; the boss has no slot
		// in this array.
		for (int i = 0; i < enemyCount; i++) {
			ret.enemyTreasure [i] = new treasureSetting ();
		}


		// Nothing is cached; each call allocates new enemy and treasure arrays.
		return ret;
	}


}
