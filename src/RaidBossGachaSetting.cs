/*
 * Maps the player's gacha draw count for the current raid campaign to a stage from 1 to 100,
 * reports how many more draws reach the next stage, and rolls a booster prize whose strength grows
 * with the stage. GachaLevel and GetNextGachaLevelCount both read
 * UserData.GetRaidBossGachaUseCount for RaidBossSetting.currentCampaignId and scan gachaLevelCount
 * in the same way. LotPrizeFromGachaTable rolls a weighted tier, then calls GachaLevel to index
 * effectiveBase. Both arrays have 101 entries, so a stage is a valid index into either.
 */
using UnityEngine;
using ScottGarland;

/// <summary>
/// Every member is static, so the two public arrays are shared by all callers and can be changed by
/// any code that reaches them.
/// </summary>
public class RaidBossGachaSetting {
    // 段階ごとの効果量の基準値
    public static BigInteger[] effectiveBase
        = new BigInteger[] {
            new BigInteger("0"),
            new BigInteger("2"),
            new BigInteger("5"),
            new BigInteger("10"),
            new BigInteger("50"),
            new BigInteger("100"),
            new BigInteger("200"),
            new BigInteger("300"),
            new BigInteger("500"),
            new BigInteger("1000"),
            new BigInteger("1500"),
            new BigInteger("5000"),
            new BigInteger("10000"),
            new BigInteger("20000"),
            new BigInteger("30000"),
            new BigInteger("50000"),
            new BigInteger("100000"),
            new BigInteger("150000"),
            new BigInteger("300000"),
            new BigInteger("500000"),
            new BigInteger("1000000"),
            new BigInteger("3000000"),
            new BigInteger("10000000"),
            new BigInteger("30000000"),
            new BigInteger("70000000"),
            new BigInteger("100000000"),
            new BigInteger("300000000"),
            new BigInteger("700000000"),
            new BigInteger("1000000000"),
            new BigInteger("3000000000"),
            new BigInteger("7000000000"),
            new BigInteger("10000000000"),
            new BigInteger("30000000000"),
            new BigInteger("70000000000"),
            new BigInteger("100000000000"),
            new BigInteger("300000000000"),
            new BigInteger("700000000000"),
            new BigInteger("1000000000000"),
            new BigInteger("3000000000000"),
            new BigInteger("7000000000000"),
            new BigInteger("10000000000000"),
            new BigInteger("30000000000000"),
            new BigInteger("70000000000000"),
            new BigInteger("100000000000000"),
            new BigInteger("300000000000000"),
            new BigInteger("700000000000000"),
            new BigInteger("1000000000000000"),
            new BigInteger("3000000000000000"),
            new BigInteger("7000000000000000"),
            new BigInteger("10000000000000000"),
            new BigInteger("30000000000000000"),
            new BigInteger("70000000000000000"),
            new BigInteger("100000000000000000"),
            new BigInteger("300000000000000000"),
            new BigInteger("700000000000000000"),
            new BigInteger("1000000000000000000"),
            new BigInteger("3000000000000000000"),
            new BigInteger("7000000000000000000"),
            new BigInteger("10000000000000000000"),
            new BigInteger("15000000000000000000"),
            new BigInteger("22500000000000000000"),
            new BigInteger("33750000000000000000"),
            new BigInteger("50625000000000000000"),
            new BigInteger("75937500000000000000"),
            new BigInteger("113906250000000000000"),
            new BigInteger("170859375000000000000"),
            new BigInteger("256289062500000000000"),
            new BigInteger("384433593750000000000"),
            new BigInteger("576650390625000000000"),
            new BigInteger("864975585937500000000"),
            new BigInteger("1297463378906250000000"),
            new BigInteger("1946195068359370000000"),
            new BigInteger("2919292602539060000000"),
            new BigInteger("4378938903808590000000"),
            new BigInteger("6568408355712890000000"),
            new BigInteger("9852612533569330000000"),
            new BigInteger("14778918800354000000000"),
            new BigInteger("22168378200531000000000"),
            new BigInteger("33252567300796500000000"),
            new BigInteger("49878850951194800000000"),
            new BigInteger("74818276426792100000000"),
            new BigInteger("112227414640188000000000"),
            new BigInteger("168341121960282000000000"),
            new BigInteger("252511682940423000000000"),
            new BigInteger("378767524410635000000000"),
            new BigInteger("492397781733826000000000"),
            new BigInteger("640117116253974000000000"),
            new BigInteger("832152251130166000000000"),
            new BigInteger("1081797926469220000000000"),
            new BigInteger("1406337304409980000000000"),
            new BigInteger("1828238495732970000000000"),
            new BigInteger("2376710044452870000000000"),
            new BigInteger("3089723057788730000000000"),
            new BigInteger("4016639975125340000000000"),
            new BigInteger("5221631967662950000000000"),
            new BigInteger("6788121557961830000000000"),
            new BigInteger("8824558025350380000000000"),
            new BigInteger("11471925432955500000000000"),
            new BigInteger("14913503062842100000000000"),
            new BigInteger("19387553981694800000000000"),
            new BigInteger("25203820176203200000000000"),
    };

    /// <summary>
    /// Cumulative upper bound of draws for each stage: stage i covers counts from entry i-1 plus
    /// one up to entry i inclusive. The scans skip entry 0, so stage 1 covers 0 to 7 draws and
    /// stage 2 covers 8 to 17. Entries must stay ascending for the first-match scans to work.
    /// </summary>
    public static int[] gachaLevelCount
        = new int[] {
            0, 7, 17, 30, 47, 67, 90, 117, 147, 180, 217, 257, 300, 347, 377, 409, 444, 484, 534,
            734,
            944,
            1164,
            1394,
            1634,
            1884,
            2144,
            2414,
            2694,
            2984,
            3284,
            3594,
            3914,
            4244,
            4584,
            4934,
            5294,
            5664,
            6044,
            6434,
            6834,
            7244,
            7664,
            8094,
            8534,
            8984,
            9444,
            13444,
            17944,
            22944,
            28444,
            34444,
            40944,
            47944,
            55944,
            64944,
            74944,
            85944,
            97944,
            110944,
            124944,
            139944,
            155944,
            172944,
            190944,
            209944,
            229944,
            250944,
            272944,
            295944,
            319944,
            344944,
            370944,
            397944,
            425944,
            454944,
            484944,
            515944,
            547944,
            580944,
            614944,
            649944,
            685944,
            722944,
            760944,
            799944,
            839944,
            880444,
            921444,
            962944,
            1004944,
            1047444,
            1090444,
            1133944,
            1177944,
            1222444,
            1267444,
            1312944,
            1358944,
            1405444,
            1452444,
            1499944,
    };

    // ガチャの現在の次元の段階を返す
    public static int GachaLevel() {
        // Zero marks "no threshold matched"; a match always sets level to at least 1, so zero
        // can't be a real result.
        int level = 0;
        int i     = 0;

        // ガチャを引いた回数で判定
        foreach (int gachaLevel in gachaLevelCount) {
            // The first entry that is at least the draw count gives the stage; for example, 30
            // draws passes 7 and 17 and stops at 30, giving stage 3.
            if (0 < i && UserData.GetRaidBossGachaUseCount(RaidBossSetting.currentCampaignId) <= gachaLevel) {
                level = i;  // 段階決定
                break;
            }

            // After a full scan with no match, i equals the array length, 101.
            ++i;
        }

        if (0 == level) {
            // Counts above the last bound, 1499944, get 101 - 1 = 100, the top stage.
            level = i - 1;  // 上限値で設定
        }

        return level;
    }

    // 次の段階までに回す必要のあるガチャの回数
    public static int GetNextGachaLevelCount() {
        // 100 is the last index of gachaLevelCount; any count of 1452445 or more lands here and
        // needs no further draws.
        if (GachaLevel() == 100) {
            return 0;   // 終端で回さなくてよい
        }

        int count = 0;
        int i     = 0;

        // ガチャを引いた回数で判定
        foreach (int gachaLevel in gachaLevelCount) {
            // Comparing with gachaLevel+1 using < is the same as <=, so this picks the same entry
            // as GachaLevel. The result is the number of draws needed to pass that stage's upper
            // bound; for example, 5 draws in stage 1 (bound 7) gives 8 - 5 = 3.
            if (0 < i && UserData.GetRaidBossGachaUseCount(RaidBossSetting.currentCampaignId) < gachaLevel+1) {
                count = gachaLevel+1 - UserData.GetRaidBossGachaUseCount(RaidBossSetting.currentCampaignId);    // 回数決定
                break;
            }

            ++i;
        }

        return count;
    }

    public static RaidBoss.RaidBossPrizeSettingBase LotPrizeFromGachaTable() {
        // The table is built fresh on each call, so the entry that is returned can have type and
        // boosterEffective set without affecting later calls. The odds sum to 100.
        RaidBoss.RaidBossPrizeSettingBase[] table = new RaidBoss.RaidBossPrizeSettingBase[4] {
            new RaidBoss.RaidBossPrizeSettingBase() {
                odds = 80,
                boosterTarget = 1
            },
            new RaidBoss.RaidBossPrizeSettingBase() {
                odds = 10,
                boosterTarget = 2
            },
            new RaidBoss.RaidBossPrizeSettingBase() {
                odds = 8,
                boosterTarget = 3
            },
            new RaidBoss.RaidBossPrizeSettingBase() {
                odds = 2,
                boosterTarget = 4
            }
        };

        // 全オッズの合計を総数として扱う
        int max = 0;

        for (int i = 0; i < table.Length; ++i) {
            max += table[i].odds;
        }

        // Guards an all-zero odds table; callers receive null in that case.
        if (0 == max) { return null; }

        // 抽選
        int odds = Random.Range(1, max + 1);    // 1~max

        // 当たりを決定
        int result = 0;

        // Unity's integer Random.Range excludes its upper bound, hence max + 1, so the roll runs
        // from 1 to max. Subtracting each weight in turn picks the tier: rolls 1–80 give index 0,
        // 81–90 index 1, 91–98 index 2 and 99–100 index 3. For example, a roll of 85 leaves 5
        // after the first weight and -5 after the second, so it picks index 1.
        for (int i = 0; i < table.Length; ++i) {
            odds -= table[i].odds;
            if (odds <= 0) {
                result = i;
                break;
            }
        }

        // The roll never exceeds the sum of the weights, so the loop always breaks and the default
        // of 0 is never the fallback here.
        RaidBoss.RaidBossPrizeSettingBase resultTable = table[result];
        // Multiplier by boosterTarget: 1 gives 1, 2 gives 3, 3 gives 8 and 4 gives 20.
        long effective = 1;
        if (resultTable.boosterTarget == 2) {
            effective = 3;
        } else if (resultTable.boosterTarget == 3) {
            effective = 8;
        } else if (resultTable.boosterTarget == 4) {
            effective = 20;
        }

        resultTable.type = RaidBoss.RaidBossPrizeType.Booster;
        // The stage from GachaLevel is between 1 and 100, so the zero entry of effectiveBase is
        // never used. For example, at stage 3 (base 5) with boosterTarget 4, the effect is 5 × 20
        // = 100.
        resultTable.boosterEffective =  effectiveBase[GachaLevel()] * effective;

        return resultTable;
    }
}
