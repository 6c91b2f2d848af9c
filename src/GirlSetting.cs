/*
 * Builds each girl's combat and upgrade figures from static per-girl tables and the player's saved
 * progress. Base settings sit in girlBaseData, keyed by girl id and then by limit-over level, with
 * large numbers kept as strings. GetRealGirlData reads the player's level, limit-over level,
 * boosters and raid bonuses from UserData, parses those strings into BigInteger values and returns
 * them in a fresh RealGirlData. GetNextLevelCost supplies the upgrade price, raising it 15 percent
 * per level and memoising the results in levelUpCostCache. Every lookup indexes girlBaseData
 * directly, so an id or level key that is not present throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using ScottGarland;

public partial class GirlSetting
{
	/// <summary>
	/// Runs SetGirlBaseData, which has to happen before any lookup below can find its girlBaseData
	/// entries.
	/// </summary>
	public static void Initialize()
	{
        SetGirlBaseData();
    }
	
    /// <summary>
    /// Numeric ids that serve as the outer keys of girlBaseData and as the girlId arguments below;
    /// they run from 1 to 26, and maxId equals the highest one. These are plain static fields, not
    /// constants, so other code can reassign them.
    /// </summary>
    public class GirlId
	{
        public static int Kyouka = 1, Manami = 2, Nagisa = 3, Ayame = 4, Hinano = 5, DiaKnight = 6, Cocoa = 7, Risa = 8, Sakura = 9, Charlotte = 10, Kaori = 11, Erisu = 12, HeartKnight = 13, Sanae = 14, WhiteRabbit = 15, Shiori = 16, MinamiCat = 17, Alice = 18, Suica = 19, Aviaura = 20, PrincessManami = 21, PrincessSakura = 22, Oribia = 23, MagicianRiley = 24, PrincessCharlotte = 25, PrincessKyoka = 26, maxId = 26;
    }

    /// <summary>
    /// One static table entry for a girl at one limit-over level. Attack and cost figures are held
    /// as strings and are turned into BigInteger only when GetRealGirlData or GetNextLevelCost
    /// reads them.
    /// </summary>
    public class GirlSettingBase
	{
		public string name;

		public string uniqueName;

		public string SSFileName;

		public int equipIndex;

        public string attackEffectName;
		
		public int attackCount;

        public bool exCharacter;

        public int exStonePrice;
		
		public int exAttackMagnification;

		public int maxLevel;

		public float attackCycle;

		public string firstAttack;

		public string upAttack;

		/// <summary>
		/// Read by GetRealGirlData from the next limit-over entry as the price of reaching that
		/// level.
		/// </summary>
		public string firstCost;

		/// <summary>
		/// Cost of going from level 1 to 2, and the seed from which GetNextLevelCost grows every
		/// later cost.
		/// </summary>
		public string baseCost;

        public int sort;
    }
    
    /// <summary>
    /// Snapshot built fresh on each GetRealGirlData call. It merges the table entry for the girl's
    /// current limit-over level with the player's progress and bonuses, so changing it has no
    /// effect on girlBaseData.
    /// </summary>
    public class RealGirlData
	{
		public int id;

		public string fileName;

		public int level;

		public int limitOverLevel;

        public BigInteger attackPerSecond;

        public BigInteger realAttack;

        public BigInteger upAttack;

        /// <summary>
        /// Total booster percentage: the sum of the two fields below, which keep the all-girls
        /// booster and the girl's own booster apart.
        /// </summary>
        public BigInteger itemAttackEffective;

        public BigInteger itemAttackEffectiveTypeAll;

        public BigInteger itemAttackEffectiveTypeGirl;

        public BigInteger nextLevelCost;

        public BigInteger firstCost;

        public BigInteger firstAttack;
		
		public bool enableLimitOver;

        public BigInteger limitOverCost;

        /// <summary>
        /// Stays -1 with no aura. It is set to 1 by the raid boost or a costume override, and to
        /// the limit-over level capped at 2 for ex characters.
        /// </summary>
        public int auraNumber;

		public string name;

		public string uniqueName;

		public string SSFileName;

		public int equipIndex;
		
		public string attackEffectName;

		public int maxLevel;
		
		public int attackCount;

        public bool exCharacter;

        public int exStonePrice;
		
		public int exAttackMagnification;

		public float attackCycle;

		public string baseCost;

        public int sort;
    }
    
    /// <summary>
    /// Outer key is the girl id and inner key the limit-over level. A key lookup of level plus one
    /// is how the code finds out whether a further limit-over stage exists.
    /// </summary>
    private static Dictionary<int, Dictionary<int, GirlSetting.GirlSettingBase>> girlBaseData;

    /// <summary>
    /// Reads the level 0 entry, so every girl needs that key even when only this flag is wanted.
    /// </summary>
    public static bool IsExCharacter(int girlId)
    {
        return girlBaseData[girlId][0].exCharacter;
    }
    
    public static GirlSetting.GirlSettingBase GetGirlSettingBase(int girlId, int limitOverLevel)
	{
		return GirlSetting.girlBaseData[girlId][limitOverLevel];
	}
    
    public static Dictionary<int, GirlSetting.GirlSettingBase> GetGirlSettingBase(int girlId)
	{
		return GirlSetting.girlBaseData[girlId];
	}

	
    /// <summary>
    /// Computes the live stats in a fixed order: base attack from level, then booster percent, then
    /// attack cycle, then raid boost, then an optional costume override. Each later multiplier acts
    /// on the already scaled values. Passing antiMemberChange as true returns the girl's own data
    /// before any costume override is applied.
    /// </summary>
    public static GirlSetting.RealGirlData GetRealGirlData(int girlId, bool antiMemberChange = false)
	{
		GirlSetting.RealGirlData realGirlData = new GirlSetting.RealGirlData();
		// The limit-over level is read first because it selects which table entry every other
		// figure comes from.
		realGirlData.limitOverLevel = UserData.GetGirlLimitOverLevel(girlId);
        GirlSetting.GirlSettingBase girlSettingBase = GirlSetting.girlBaseData[girlId][realGirlData.limitOverLevel];
		realGirlData.id = girlId;
		realGirlData.level = UserData.GetGirlLevel(girlId);
		// Forced to 3 for every girl, so the table entry's equipIndex plays no part and fileName
		// always ends in "_03".
		realGirlData.equipIndex = 3;
        realGirlData.upAttack = new BigInteger(girlSettingBase.upAttack);
        realGirlData.attackPerSecond = new BigInteger(girlSettingBase.firstAttack);
		// Level 1 yields firstAttack exactly, each further level adds upAttack once, and level 0
		// is left at firstAttack with no subtraction. Example: firstAttack 100, upAttack 20, level
		// 5 gives 100 + 20*4 = 180.
		if (realGirlData.level != 0)
		{
			realGirlData.attackPerSecond += realGirlData.upAttack * (realGirlData.level - 1);
		}
        realGirlData.itemAttackEffective = 0;
		realGirlData.itemAttackEffectiveTypeAll = 0;
		realGirlData.itemAttackEffectiveTypeGirl = 0;

        // Key 0 holds the booster that applies to all girls and girlId holds the girl's own
        // booster; both add to the total, and each is also kept in its own field.
        realGirlData.itemAttackEffective += UserData.GetBoosterEffective(0);
		realGirlData.itemAttackEffectiveTypeAll += UserData.GetBoosterEffective(0);
        realGirlData.itemAttackEffective += UserData.GetBoosterEffective(girlId);
        realGirlData.itemAttackEffectiveTypeGirl += UserData.GetBoosterEffective(girlId);
		
		// Percent bonus with integer division. Example: 180 with a total of 30 gives 180 +
		// 180*30/100 = 234.
		realGirlData.attackPerSecond += (realGirlData.attackPerSecond * realGirlData.itemAttackEffective) / 100;


        realGirlData.fileName = girlSettingBase.uniqueName + "_" + string.Format("{0:D2}", realGirlData.equipIndex);
        // The attack cycle is scaled to tenths and truncated by the int cast, so 1.25 becomes 12.
        // realAttack = attackPerSecond * 10 * tenths / 100; for example 234 with a cycle of 1.5
        // gives 234*10*15/100 = 351.
        BigInteger value = new BigInteger((int)(girlSettingBase.attackCycle * 10f));
        realGirlData.realAttack = realGirlData.attackPerSecond * 10 * value / 100;
		realGirlData.nextLevelCost = GirlSetting.GetNextLevelCost(girlId, realGirlData.level, realGirlData.limitOverLevel);
		// A table entry at the next limit-over level means one more stage exists, and its
		// firstCost is the price shown for reaching it.
		if (GirlSetting.girlBaseData[girlId].ContainsKey(realGirlData.limitOverLevel + 1))
		{
			realGirlData.enableLimitOver = true;
            realGirlData.limitOverCost = new BigInteger(GirlSetting.girlBaseData[girlId][realGirlData.limitOverLevel + 1].firstCost);
		}
		else
		{
			realGirlData.enableLimitOver = false;
            realGirlData.limitOverCost = 0;
		}
        realGirlData.firstCost = new BigInteger(girlSettingBase.firstCost);
        realGirlData.firstAttack = new BigInteger(girlSettingBase.firstAttack);
		realGirlData.auraNumber = -1;		
		// Raid boost of times 1.5 done as *15/10 in integer arithmetic, so 351 becomes 526. It
		// scales realAttack, upAttack and attackPerSecond, but firstAttack keeps its base value.
		if (UserData.RaidBossBonus["chara" + girlId + "boost"])
		{
			realGirlData.auraNumber = 1;
            realGirlData.realAttack = realGirlData.realAttack * 15 / 10;
			realGirlData.upAttack = realGirlData.upAttack * 15 / 10;
			realGirlData.attackPerSecond = realGirlData.attackPerSecond * 15 / 10;
		}
		// For ex characters the aura follows the limit-over level, capped at 2, and replaces the
		// boost's value of 1; at limit-over 0 it becomes 0.
		if (girlSettingBase.exCharacter)
		{
			realGirlData.auraNumber = realGirlData.limitOverLevel;
			if (realGirlData.auraNumber > 2)
			{
				realGirlData.auraNumber = 2;
			}
		}
		realGirlData.name = girlSettingBase.name;
		realGirlData.uniqueName = girlSettingBase.uniqueName;
		realGirlData.SSFileName = girlSettingBase.SSFileName;
		realGirlData.attackEffectName = girlSettingBase.attackEffectName;
		realGirlData.maxLevel = girlSettingBase.maxLevel;
		realGirlData.attackCount = girlSettingBase.attackCount;

        realGirlData.exCharacter = girlSettingBase.exCharacter; 
        realGirlData.exStonePrice = girlSettingBase.exStonePrice; 
        realGirlData.exAttackMagnification = girlSettingBase.exAttackMagnification;
        realGirlData.attackCycle = girlSettingBase.attackCycle;
        realGirlData.baseCost = girlSettingBase.baseCost;
        realGirlData.sort = girlSettingBase.sort;
        // Callers that need the girl's unchanged identity and stats stop here, skipping every
        // costume swap below.
        if (antiMemberChange)
		{
			return realGirlData;
		}
		// Each override block checks a raid bonus flag and a different girl id, so at most one
		// block can apply in a single call. A block replaces the display names and attack effect
		// and multiplies the three attack values already boosted above.
		if (UserData.RaidBossBonus["Lauren"] && girlId == 14)
		{
			realGirlData.fileName = "lauren_01";
			realGirlData.uniqueName = "lauren_01";
			realGirlData.SSFileName = "magican_lauren";
			realGirlData.realAttack *= 20;
			realGirlData.upAttack *= 20;
			realGirlData.attackPerSecond *= 20;
			realGirlData.attackCount = 3;
			realGirlData.name = "ローレン";
			realGirlData.attackEffectName = "magican_lauren";
			realGirlData.auraNumber = 1;
		}
		
		if (UserData.RaidBossBonus["MagicianMary"] && girlId == 11)
		{
			realGirlData.fileName = "magicianMary_01";
			realGirlData.uniqueName = "magicianMary_01";
			realGirlData.SSFileName = "magican_tact";
			realGirlData.realAttack *= 10;
			realGirlData.upAttack *= 10;
			realGirlData.attackPerSecond *= 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "魔法少女メアリー";
			realGirlData.attackEffectName = "thunder01";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["Avery"] && girlId == 12)
		{
			realGirlData.fileName = "avery_01";
			realGirlData.uniqueName = "avery_01";
			realGirlData.SSFileName = "magican_butterfly";
			realGirlData.realAttack *= 20;
			realGirlData.upAttack *= 20;
			realGirlData.attackPerSecond *= 20;
			realGirlData.attackCount = 3;
			realGirlData.name = "アベリィ";
			realGirlData.attackEffectName = "magican_butterfly";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["MagicianLayla"] && girlId == 7)
		{
			realGirlData.fileName = "magicianLayla_01";
			realGirlData.uniqueName = "magicianLayla_01";
			realGirlData.SSFileName = "magican_snow";
			realGirlData.realAttack *= 10;
			realGirlData.upAttack *= 10;
			realGirlData.attackPerSecond *= 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "魔法少女レイラ";
			realGirlData.attackEffectName = "magican_snow";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["Blak"] && girlId == 3)
		{
			realGirlData.fileName = "blak_03";
			realGirlData.uniqueName = "blak_03";
			realGirlData.SSFileName = "blak01";
			realGirlData.realAttack = realGirlData.realAttack * 15 / 10;
			realGirlData.upAttack = realGirlData.upAttack * 15 / 10;
			realGirlData.attackPerSecond = realGirlData.attackPerSecond * 15 / 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "黒の女王";
			realGirlData.attackEffectName = "spear03";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["Elisabeth"] && girlId == 4)
		{
			realGirlData.fileName = "elisabeth_03";
			realGirlData.uniqueName = "elisabeth_03";
			realGirlData.SSFileName = "elisabeth01";
			realGirlData.realAttack *= 2;
			realGirlData.upAttack *= 2;
			realGirlData.attackPerSecond *= 2;
			realGirlData.attackCount = 3;
			realGirlData.name = "エリザベート";
			realGirlData.attackEffectName = "candyHammer";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["DarkManami"] && girlId == 2)
		{
			realGirlData.fileName = "drmanami_03";
			realGirlData.uniqueName = "drmanami_03";
			realGirlData.SSFileName = "drmanami01";
			realGirlData.realAttack *= 5;
			realGirlData.upAttack *= 5;
			realGirlData.attackPerSecond *= 5;
			realGirlData.attackCount = 3;
			realGirlData.name = "【ダークアリス】まなみ";
			realGirlData.attackEffectName = "houcho02";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["DarkKyoka"] && girlId == 1)
		{
			realGirlData.fileName = "drkyouka_03";
			realGirlData.uniqueName = "drkyouka_03";
			realGirlData.SSFileName = "drkyouka01";
			realGirlData.realAttack *= 6;
			realGirlData.upAttack *= 6;
			realGirlData.attackPerSecond *= 6;
			realGirlData.attackCount = 3;
			realGirlData.name = "【ダークアリス】深津京香";
			realGirlData.attackEffectName = "darkFrame";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["PirateKurumi"] && girlId == 5)
		{
			realGirlData.fileName = "pirates_kurumi_03";
			realGirlData.uniqueName = "pirates_kurumi_03";
			realGirlData.SSFileName = "pirates_kurumi";
			realGirlData.realAttack *= 10;
			realGirlData.upAttack *= 10;
			realGirlData.attackPerSecond *= 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "【海賊】高町くるみ";
			realGirlData.attackEffectName = "sword7";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["PirateYukime"] && girlId == 6)
		{
			realGirlData.fileName = "pirates_yukime_03";
			realGirlData.uniqueName = "pirates_yukime_03";
			realGirlData.SSFileName = "pirates_yukime";
			realGirlData.realAttack *= 13;
			realGirlData.upAttack *= 13;
			realGirlData.attackPerSecond *= 13;
			realGirlData.attackCount = 3;
			realGirlData.name = "【海賊】鳳条院ゆきめ";
			realGirlData.attackEffectName = "twinGun03";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["PirateChiaki"] && girlId == 13)
		{
			realGirlData.fileName = "pirates_chiaki_03";
			realGirlData.uniqueName = "pirates_chiaki_03";
			realGirlData.SSFileName = "pirates_chiaki";
			realGirlData.realAttack *= 14;
			realGirlData.upAttack *= 14;
			realGirlData.attackPerSecond *= 14;
			realGirlData.attackCount = 3;
			realGirlData.name = "【海賊】ちあき";
			realGirlData.attackEffectName = "spear04";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["SlimeMinami"] && girlId == 17)
		{
			realGirlData.fileName = "minami_su_03";
			realGirlData.uniqueName = "minami_su_03";
			realGirlData.SSFileName = "minami_su03";
			realGirlData.realAttack *= 15;
			realGirlData.upAttack *= 15;
			realGirlData.attackPerSecond *= 15;
			realGirlData.attackCount = 3;
			realGirlData.name = "【スライム少女】榎本みなみ";
			realGirlData.attackEffectName = "enomoto_su";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["PirateShizuku"] && girlId == 15)
		{
			realGirlData.fileName = "shizuku03";
			realGirlData.uniqueName = "shizuku03";
			realGirlData.SSFileName = "shizuku01_03";
			realGirlData.realAttack *= 18;
			realGirlData.upAttack *= 18;
			realGirlData.attackPerSecond *= 18;
			realGirlData.attackCount = 3;
			realGirlData.name = "【海賊】柏木しずく";
			realGirlData.attackEffectName = "bombard01";
			realGirlData.auraNumber = 1;
		}
		if (UserData.RaidBossBonus["Molech"] && girlId == 16)
		{
			realGirlData.fileName = "molech_03";
			realGirlData.uniqueName = "molech_03";
			realGirlData.SSFileName = "molech01";
			realGirlData.realAttack *= 20;
			realGirlData.upAttack *= 20;
			realGirlData.attackPerSecond *= 20;
			realGirlData.attackCount = 3;
			realGirlData.name = "モレク";
			realGirlData.attackEffectName = "fire5";
			realGirlData.auraNumber = 1;
		}
		// The bath blocks also multiply firstAttack and do not set auraNumber, so the aura keeps
		// whatever value was worked out earlier.
		if (UserData.RaidBossBonus["BathSakura"] && girlId == 9)
		{
			realGirlData.fileName = "bath_sakura";
			realGirlData.uniqueName = "bath_sakura";
			realGirlData.SSFileName = "bath_sakura";
			realGirlData.realAttack *= 5;
			realGirlData.upAttack *= 5;
			realGirlData.attackPerSecond *= 5;
			realGirlData.firstAttack = realGirlData.firstAttack * 5;
			realGirlData.attackCount = 3;
			realGirlData.name = "【札束風呂】魔法少女サクラ";
			realGirlData.attackEffectName = "billsRed";
		}
		if (UserData.RaidBossBonus["BathKyoka"] && girlId == 8)
		{
			realGirlData.fileName = "bath_kyouka";
			realGirlData.uniqueName = "bath_kyouka";
			realGirlData.SSFileName = "bath_kyouka";
			realGirlData.realAttack *= 10;
			realGirlData.upAttack *= 10;
			realGirlData.attackPerSecond *= 10;
			realGirlData.firstAttack = realGirlData.firstAttack * 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "【札束風呂】深津京香";
			realGirlData.attackEffectName = "billsGreen";
		}
		if (UserData.RaidBossBonus["BathCharlotte"] && girlId == 10)
		{
			realGirlData.fileName = "bath_charlotte";
			realGirlData.uniqueName = "bath_charlotte";
			realGirlData.SSFileName = "bath_charlotte";
			realGirlData.realAttack *= 10;
			realGirlData.upAttack *= 10;
			realGirlData.attackPerSecond *= 10;
			realGirlData.firstAttack = realGirlData.firstAttack * 10;
			realGirlData.attackCount = 3;
			realGirlData.name = "【札束風呂】魔法少女シャルロット";
			realGirlData.attackEffectName = "billsYellow";
		}
		if (UserData.RaidBossBonus["BathMinami"] && girlId == 18)
		{
			realGirlData.fileName = "bath_minami";
			realGirlData.uniqueName = "bath_minami";
			realGirlData.SSFileName = "bath_minami";
			realGirlData.realAttack *= 5;
			realGirlData.upAttack *= 5;
			realGirlData.attackPerSecond *= 5;
			realGirlData.firstAttack = realGirlData.firstAttack * 5;
			realGirlData.attackCount = 3;
			realGirlData.name = "【札束風呂】榎本みなみ";
			realGirlData.attackEffectName = "billsRed";
		}
		return realGirlData;
	}
	


    /// <summary>
    /// Memo of level-up costs keyed as "girlId_limitOverLevel_level". It is read without a null
    /// check, so it has to exist before a cost for level 2 or higher is asked for.
    /// </summary>
    public static Dictionary<string, BigInteger> levelUpCostCache;
    
    /// <summary>
    /// Returns the cost of going from girlLevel to the next level. The cost is 0 at level 0 and at
    /// or above maxLevel; the maxLevel test comes first. At level 1 it is baseCost, and each later
    /// level adds 15 percent of the previous cost with integer truncation. Example with baseCost
    /// 100: level 1 costs 100, level 2 costs 115, level 3 costs 115 + 17 = 132.
    /// </summary>
    public static BigInteger GetNextLevelCost(int girlId, int girlLevel, int girlLimitOverLevel)
	{
		GirlSetting.GirlSettingBase girlSettingBase = GirlSetting.girlBaseData[girlId][girlLimitOverLevel];

        BigInteger result = new BigInteger("0");

        if (girlLevel >= girlSettingBase.maxLevel)
		{
            result = 0;
		}
        else if (girlLevel == 0)
        {
            result = 0;
        }
        else if (girlLevel == 1)
		{
            result = new BigInteger(girlSettingBase.baseCost);
        }
		else
		{

            // Only the previous level's entry is consulted. On a miss, the loop below rebuilds the
            // cost for girlLevel - 1 from baseCost and stores it, then one more 15 percent step
            // gives this level's cost. Both the previous and the current level end up in the
            // cache.
            if (!levelUpCostCache.ContainsKey(girlId + "_" + girlLimitOverLevel + "_" + girlLevel))
            {
                if (!levelUpCostCache.ContainsKey(girlId + "_" + girlLimitOverLevel + "_" + (girlLevel - 1)))
                {
                    BigInteger num = new BigInteger(girlSettingBase.baseCost);
                    // Starting at 2 and stopping before girlLevel gives girlLevel - 2 growth
                    // steps, which is the cost for level girlLevel - 1. For girlLevel 2 the loop
                    // does not run, and level 1 is cached as baseCost.
                    for (int i = 2; i < girlLevel; i++)
                    {
                        num += (num * 15 / 100);
                        // Growth is capped once a value reaches 101 decimal digits: it is replaced
                        // by a fixed 100-digit value and the loop stops. Costs therefore stop
                        // rising at that ceiling.
                        if (num.ToString().Length >= 101)
                        {
                            num = new BigInteger("9999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999");
                            break;
                        }
                    }
                    levelUpCostCache[girlId + "_" + girlLimitOverLevel + "_" + (girlLevel - 1)] = num;
                }
                BigInteger value = levelUpCostCache[girlId + "_" + girlLimitOverLevel + "_" + (girlLevel - 1)];
                // One further 15 percent step from the previous level's cost, with the same
                // 101-digit cap applied.
                value += (value * 15 / 100);
                if (value.ToString().Length >= 101)
                {
                    value = new BigInteger("9999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999999");
                }
                levelUpCostCache[girlId + "_" + girlLimitOverLevel + "_" + girlLevel] = value;
            }
            result = levelUpCostCache[girlId + "_" + girlLimitOverLevel + "_" + (girlLevel)];
        }
		return result;
	}
}
