using System.Collections.Generic;
using ScottGarland;

public partial class GirlSetting
{
	private static void SetGirlBaseData()
	{
		// Per girl id (index = id - 1): name, uniqueName (sprite base), SSFileName, attackEffectName.
		// SSFileName is AssetList's chara_keys in id order; uniqueName as the prize screens show it
		// where they do (sword03, magician03, light03, ...), else SSFileName with its stage made 03,
		// and for EX the GirlId name + "_01" like magicianMary_01 and the princess*_01 effects.
		string[][] girls = new string[][]
		{
			new string[] { "深津京香", "kyouka01_03", "kyouka01_03", "sword02" },
			new string[] { "まなみ", "manami03", "manami03", "houcho01" },
			new string[] { "ナギサ", "sword03", "sword01_03", "sword01" },
			new string[] { "あやめ", "yellowchef01_03", "yellowchef01", "egg01" },
			new string[] { "ひなの", "hammer01_03", "hammer01_03", "hammer01" },
			new string[] { "ダイヤナイト", "dia03", "dia03", "spear01" },
			new string[] { "ココア", "magician03", "magician01_03", "magical01" },
			new string[] { "谷口りさ", "redchef01_03", "redchef01", "fire01" },
			new string[] { "魔法少女サクラ", "sakura01_03", "sakura01_03", "pikoHammer01" },
			new string[] { "魔法少女シャルロット", "charlotte01_03", "charlotte01_03", "kama01" },
			new string[] { "一条かおり", "light03", "light03", "beamSaber01" },
			new string[] { "エリス", "fork01_03", "fork01_03", "fork01" },
			new string[] { "ハートナイト", "hart03", "hart03", "spear02" },
			new string[] { "桜井早苗", "sanae03", "sanae03", "souken01" },
			new string[] { "ホワイトラビット", "wrabbit03", "wrabbit02", "carrot01" },
			new string[] { "成瀬詩織", "greenchef01_03", "greenchef01", "fire02" },
			new string[] { "榎本みなみ", "minami_cat03", "minami_cat03", "nail01" },
			new string[] { "アリス", "alice03", "alice02", "flyingCard" },
			new string[] { "スイカ", "suica03", "suica03", "suica" },
			new string[] { "アビアウラ", "aviaura_03", "aviaura01", "bazooka01" },
			new string[] { "【姫】まなみ", "princessManami_01", "prmanami", "princessManami_01" },
			new string[] { "【姫】サクラ", "princessSakura_01", "prsakura", "princessSakura_01" },
			new string[] { "オリビア", "oribia_01", "magican_olivia", "magican_olivia" },
			new string[] { "魔法少女ライリー", "magicianRiley_01", "magican_riley", "magican_riley" },
			new string[] { "【姫】シャルロット", "princessCharlotte_01", "prcharlotte", "princessCharlotte_01" },
			new string[] { "【姫】深津京香", "princessKyoka_01", "prkyouka", "princessKyoka_01" },
		};
		// EX slots 1-6 (ids 21-26): x1, x1, x1, x1, x2, x5 the normal girls' attack, as the shop text says.
		int[] exBase = new int[] { 1, 1, 1, 1, 2, 5 };

		// Every girl has limit-over tiers 0..6 (the shop shows MAX at 6). The game gives no numbers,
		// so: cost x10 and attack x5 per girl id, cost x1000000 and attack x10 per tier, upAttack =
		// firstAttack / 20, baseCost = firstCost / 10, max level 100, one attack per 1.0 s.
		// EX girls are bought and broken with diamonds (500 x slot factor x (tier + 1)), stay at
		// level 1 and attack with exBase x (tier + 1) times the normal girls.
		girlBaseData = new Dictionary<int, Dictionary<int, GirlSetting.GirlSettingBase>>();
		levelUpCostCache = new Dictionary<string, BigInteger>();
		BigInteger girlCost = new BigInteger(100);
		BigInteger girlAttack = new BigInteger(20);
		for (int girlId = 1; girlId <= GirlId.maxId; girlId++)
		{
			bool ex = girlId > 20;
			Dictionary<int, GirlSetting.GirlSettingBase> tiers = new Dictionary<int, GirlSetting.GirlSettingBase>();
			BigInteger cost = girlCost;
			BigInteger attack = girlAttack;
			for (int limitOver = 0; limitOver <= 6; limitOver++)
			{
				GirlSetting.GirlSettingBase girl = new GirlSetting.GirlSettingBase();
				girl.name = girls[girlId - 1][0];
				girl.uniqueName = girls[girlId - 1][1];
				girl.SSFileName = girls[girlId - 1][2];
				girl.attackEffectName = girls[girlId - 1][3];
				girl.equipIndex = 3;
				girl.exCharacter = ex;
				girl.attackCycle = 1f;
				girl.sort = girlId;
				if (ex)
				{
					girl.attackCount = 3;
					girl.exStonePrice = 500 * exBase[girlId - 21] * (limitOver + 1);
					girl.exAttackMagnification = exBase[girlId - 21] * (limitOver + 1);
					girl.maxLevel = 1;
					girl.firstAttack = "0";
					girl.upAttack = "0";
					girl.firstCost = "0";
					girl.baseCost = "0";
				}
				else
				{
					girl.attackCount = 1;
					girl.maxLevel = 100;
					girl.firstAttack = attack.ToString();
					girl.upAttack = (attack / 20).ToString();
					girl.firstCost = cost.ToString();
					girl.baseCost = (cost / 10).ToString();
				}
				tiers[limitOver] = girl;
				cost *= 1000000;
				attack *= 10;
			}
			girlBaseData[girlId] = tiers;
			girlCost *= 10;
			girlAttack *= 5;
		}
	}
}
