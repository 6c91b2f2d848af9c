/*
 * Holds the static configuration for everything the farm can grow or produce, and one lookup that
 * resolves a configured entry against the player's current state. The factories table maps a
 * string id to a FactorySettingBase whose array fields are indexed by level. GetRealFactoryData
 * reads one entry, asks UserData for that id's level and for the farm level, and asks
 * BattleMemberController for a multiplier. It then flattens the level-specific values into a new
 * RealFactoryData. Prices are stored as decimal strings and become ScottGarland BigInteger values
 * only when read, because many exceed what a long can hold. The chapter positions, farm level
 * prices, open stages and hint strings are plain data that GetRealFactoryData does not consult.
 */
using UnityEngine;
using ScottGarland;
using System.Collections.Generic;

//牧場にある育成オブジェクトの情報設定
public class FarmSetting{
	/// <summary>
	/// Keyed by id. The collection initializer calls Add for each pair, so repeating an id throws
	/// while the class initializes, and every later access to FarmSetting then fails. Every
	/// per-level array starts with a level 0 element of zero: price "0", harvestGold 0,
	/// maxGrowStock 0, buyableFarmLevel 0, and animalCount 0 where present. price[n] is read as the
	/// cost of reaching level n. Plant entries have two levels, gold-priced factories four, Dia
	/// factories two and animals six. GetRealFactoryData indexes harvestGold and maxGrowStock by
	/// level with no guard, so both must cover every level a player can hold.
	/// </summary>
	public static Dictionary<string,FactorySettingBase> factories= new Dictionary<string, FactorySettingBase>{
		{"Tomato_1",new FactorySettingBase{
				name="トマト1",
				price=new []{"0","10000"},
				growFinishTime=15,
				harvestGold=new []{0,5},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=7,
				harvestGroup=1,
				buyableFarmLevel=new []{0,1},
				imageFileName="tomato",
				soundFileName="02_gold_",
			}
		},
		{"Tomato_2",new FactorySettingBase{
				name="トマト2",
				price=new []{"0","10000"},
				growFinishTime=15,
				harvestGold=new []{0,5},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=7,
				harvestGroup=1,
				buyableFarmLevel=new []{0,1},
				imageFileName="tomato",
				soundFileName="02_gold_",
			}
		},
		{"Tomato_3",new FactorySettingBase{
				name="トマト3",
				price=new []{"0","10000"},
				growFinishTime=15,
				harvestGold=new []{0,5},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=7,
				harvestGroup=1,
				buyableFarmLevel=new []{0,1},
				imageFileName="tomato",
				soundFileName="02_gold_",
			}
		},
		{"Tomato_4",new FactorySettingBase{
				name="トマト4",
				price=new []{"0","10000"},
				growFinishTime=15,
				harvestGold=new []{0,5},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=7,
				harvestGroup=1,
				buyableFarmLevel=new []{0,1},
				imageFileName="tomato",
				soundFileName="02_gold_",
			}
		},
		// sunflower
		{"Sunflower_1",new FactorySettingBase{
				name="ヒマワリ1",
				price=new []{"0","100"},
				growFinishTime=25,
				harvestGold=new []{0,15},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=11,
				harvestGroup=3,
				buyableFarmLevel=new []{0,1},
				imageFileName="sunflower",
				soundFileName="02_gold_",
			}
		},
		{"Sunflower_2",new FactorySettingBase{
				name="ヒマワリ2",
				price=new []{"0","500"},
				growFinishTime=25,
				harvestGold=new []{0,15},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=11,
				harvestGroup=3,
				buyableFarmLevel=new []{0,1},
				imageFileName="sunflower",
				soundFileName="02_gold_",
			}
		},
		{"Sunflower_3",new FactorySettingBase{
				name="ヒマワリ3",
				price=new []{"0","1000"},
				growFinishTime=25,
				harvestGold=new []{0,15},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=11,
				harvestGroup=3,
				buyableFarmLevel=new []{0,1},
				imageFileName="sunflower",
				soundFileName="02_gold_",
			}
		},
		{"Sunflower_4",new FactorySettingBase{
				name="ヒマワリ4",
				price=new []{"0","10000"},
				growFinishTime=25,
				harvestGold=new []{0,15},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=11,
				harvestGroup=3,
				buyableFarmLevel=new []{0,1},
				imageFileName="sunflower",
				soundFileName="02_gold_",
			}
		},
		// corn
		{"Corn_1",new FactorySettingBase{
				name="とうもろこし1",
				price=new []{"0","5000"},
				growFinishTime=40,
				harvestGold=new []{0,20},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=12,
				harvestGroup=2,
				buyableFarmLevel=new []{0,1},
				imageFileName="corn",
				soundFileName="02_gold_",
			}
		},
		{"Corn_2",new FactorySettingBase{
				name="とうもろこし2",
				price=new []{"0","10000"},
				growFinishTime=40,
				harvestGold=new []{0,20},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=12,
				harvestGroup=2,
				buyableFarmLevel=new []{0,1},
				imageFileName="corn",
				soundFileName="02_gold_",
			}
		},
		{"Corn_3",new FactorySettingBase{
				name="とうもろこし3",
				price=new []{"0","20000"},
				growFinishTime=40,
				harvestGold=new []{0,20},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=12,
				harvestGroup=2,
				buyableFarmLevel=new []{0,1},
				imageFileName="corn",
				soundFileName="02_gold_",
			}
		},
		{"Corn_4",new FactorySettingBase{
				name="とうもろこし4",
				price=new []{"0","25000"},
				growFinishTime=40,
				harvestGold=new []{0,20},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=12,
				harvestGroup=2,
				buyableFarmLevel=new []{0,1},
				imageFileName="corn",
				soundFileName="02_gold_",
			}
		},
		// Peach
		{"Peach_1",new FactorySettingBase{
				name="モモの木1",
				price=new []{"0","10000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=10,
				buyableFarmLevel=new []{0,1},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_2",new FactorySettingBase{
				name="モモの木2",
				price=new []{"0","15000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=10,
				buyableFarmLevel=new []{0,1},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_3",new FactorySettingBase{
				name="モモの木3",
				price=new []{"0","25000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=11,
				buyableFarmLevel=new []{0,1},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_4",new FactorySettingBase{
				name="モモの木4",
				price=new []{"0","30000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=11,
				buyableFarmLevel=new []{0,1},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_5",new FactorySettingBase{
				name="モモの木5",
				price=new []{"0","3000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=12,
				buyableFarmLevel=new []{0,2},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_6",new FactorySettingBase{
				name="モモの木6",
				price=new []{"0","3300000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=12,
				buyableFarmLevel=new []{0,2},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_7",new FactorySettingBase{
				name="モモの木7",
				price=new []{"0","3630000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=13,
				buyableFarmLevel=new []{0,2},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_8",new FactorySettingBase{
				name="モモの木8",
				price=new []{"0","3993000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=13,
				buyableFarmLevel=new []{0,2},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_9",new FactorySettingBase{
				name="モモの木9",
				price=new []{"0","120000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=14,
				buyableFarmLevel=new []{0,7},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_10",new FactorySettingBase{
				name="モモの木10",
				price=new []{"0","240000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=14,
				buyableFarmLevel=new []{0,7},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_11",new FactorySettingBase{
				name="モモの木11",
				price=new []{"0","480000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=14,
				buyableFarmLevel=new []{0,7},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_12",new FactorySettingBase{
				name="モモの木12",
				price=new []{"0","40000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=15,
				buyableFarmLevel=new []{0,9},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_13",new FactorySettingBase{
				name="モモの木13",
				price=new []{"0","80000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=15,
				buyableFarmLevel=new []{0,9},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_14",new FactorySettingBase{
				name="モモの木14",
				price=new []{"0","160000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=16,
				buyableFarmLevel=new []{0,9},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_15",new FactorySettingBase{
				name="モモの木15",
				price=new []{"0","320000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=16,
				buyableFarmLevel=new []{0,9},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_16",new FactorySettingBase{
				name="モモの木16",
				price=new []{"0","1000000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=17,
				buyableFarmLevel=new []{0,10},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_17",new FactorySettingBase{
				name="モモの木17",
				price=new []{"0","2000000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=17,
				buyableFarmLevel=new []{0,10},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		{"Peach_18",new FactorySettingBase{
				name="モモの木18",
				price=new []{"0","4000000000000000000000000"},
				growFinishTime=30,
				harvestGold=new []{0,15},
				growUpCount=1,
				imageObjectName="Peach",
				maxGrowStock=new []{0,1},
				jumpCoinCount=10,
				harvestGroup=17,
				buyableFarmLevel=new []{0,10},
				imageFileName="Peach",
				soundFileName="02_gold_",
			}
		},
		// ソフトクリーム工場
		{"SoftCream",new FactorySettingBase{
				name="ソフトクリームやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","500000","900000","1000000"},
				growFinishTime=30,
				// Level 0 1 2 3
				harvestGold=new []{0,7,7,7},
				growUpCount=1,
				factoryBaseObjectName="SoftCream_Base",
				productObjectName="SoftCream",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=15,
				buyableFarmLevel=new []{0,1,1,1},
				imageFileName="SoftCream",
				soundFileName="Harvest_1",
			}
		},
		//動物 ニワトリ
		{"Egg",new FactorySettingBase{
				name="ニワトリ",
				type=FactoryType.Animal,
				// Level 0 1 2 3 4 5
				price=new []{"0","1000000","1200000","1400000","1600000","1800000"},
				growFinishTime=30,
				// Level 0 1 2 3 4 5
				harvestGold=new []{0, 15, 30, 45, 60, 75},
				// Level 0 1 2 3 4 5
				animalCount=new []{0, 1, 2, 3, 4, 5},
				walkImageName="walk",
				stayImageName="stay",
				enableHervestImageName="down",
				walkImageFrameCount=2,
				stayImageFrameCount=1,
				enableHervestImageFrameCount=1,
				hervestObjectName="Egg",
				maxGrowStock=new []{0,1,1,1,1,1},
				jumpCoinCount=9,
				buyableFarmLevel=new []{0,1,1,1,1,1},
				imageFileName="Egg",
				soundFileName="Harvest_1",
			}
		},
		{"Watermelon_1",new FactorySettingBase{
				name="スイカ畑1",
				price=new []{"0","2000000"},
				growFinishTime=60,
				harvestGold=new []{0,30},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=13,
				harvestGroup=4,
				buyableFarmLevel=new []{0,2},
				imageFileName="watermelon",
				soundFileName="02_gold_",
			}
		},
		{"Watermelon_2",new FactorySettingBase{
				name="スイカ畑2",
				price=new []{"0","2300000"},
				growFinishTime=60,
				harvestGold=new []{0,30},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=13,
				harvestGroup=4,
				buyableFarmLevel=new []{0,2},
				imageFileName="watermelon",
				soundFileName="02_gold_",
			}
		},
		{"Watermelon_3",new FactorySettingBase{
				name="スイカ畑3",
				price=new []{"0","2600000"},
				growFinishTime=60,
				harvestGold=new []{0,30},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=13,
				harvestGroup=4,
				buyableFarmLevel=new []{0,2},
				imageFileName="watermelon",
				soundFileName="02_gold_",
			}
		},
		{"Watermelon_4",new FactorySettingBase{
				name="スイカ畑4",
				price=new []{"0","2900000"},
				growFinishTime=60,
				harvestGold=new []{0,30},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=13,
				harvestGroup=4,
				buyableFarmLevel=new []{0,2},
				imageFileName="watermelon",
				soundFileName="02_gold_",
			}
		},
		{"Pig",new FactorySettingBase{
				name="豚",
				type=FactoryType.Animal,
				// Level 0 1 2 3 4 5
				price=new []{"0","20000000","22000000","24200000","26620000","29282000"},
				growFinishTime=120,
				// Level 0 1 2 3 4 5
				harvestGold=new []{0, 51, 102, 153, 204, 255},
				// Level 0 1 2 3 4 5
				animalCount=new []{0, 1, 2, 3, 4, 5},
				walkImageName="walk",
				stayImageName="stay",
				enableHervestImageName="down",
				walkImageFrameCount=2,
				stayImageFrameCount=1,
				enableHervestImageFrameCount=1,
				hervestObjectName="Pig",
				maxGrowStock=new []{0,1,1,1,1,1},
				jumpCoinCount=10,
				buyableFarmLevel=new []{0,2,2,2,2,2},
				imageFileName="Pig",
				soundFileName="Harvest_1",
			}
		},
		{"Cookie",new FactorySettingBase{
				name="クッキーやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","20000000","22000000","24200000"},
				growFinishTime=180,
				// Level 0 1 2 3
				harvestGold=new []{0,31,31,31},
				growUpCount=1,
				factoryBaseObjectName="Cookie_Base",
				productObjectName="Cookie",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,3,3,3},
				imageFileName="Cookie",
				soundFileName="Harvest_1",
			}
		},
		{"Mushroom",new FactorySettingBase{
				name="きのこの家",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","160000000","176000000","193600000"},
				growFinishTime=270,
				// Level 0 1 2 3
				harvestGold=new []{0,46,46,46},
				growUpCount=1,
				factoryBaseObjectName="Mushroom_Base",
				productObjectName="Mushroom",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,3,3,3},
				imageFileName="Mushroom",
				soundFileName="Harvest_1",
			}
		},
		{"Doughnut",new FactorySettingBase{
				name="ドーナツやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","1600000000","1760000000","1936000000"},
				growFinishTime=240,
				// Level 0 1 2 3
				harvestGold=new []{0,41,41,41},
				growUpCount=1,
				factoryBaseObjectName="Doughnut_Base",
				productObjectName="Doughnut",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,3,3,3},
				imageFileName="Doughnut",
				soundFileName="Harvest_1",
			}
		},
		{"Muscat_1",new FactorySettingBase{
				name="マスカット1",
				price=new []{"0","10000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=20,
				buyableFarmLevel=new []{0,3},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_2",new FactorySettingBase{
				name="マスカット2",
				price=new []{"0","11000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=20,
				buyableFarmLevel=new []{0,3},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_3",new FactorySettingBase{
				name="マスカット3",
				price=new []{"0","12100000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=21,
				buyableFarmLevel=new []{0,3},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_4",new FactorySettingBase{
				name="マスカット4",
				price=new []{"0","13310000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=21,
				buyableFarmLevel=new []{0,3},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_5",new FactorySettingBase{
				name="マスカット5",
				price=new []{"0","10000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=22,
				buyableFarmLevel=new []{0,5},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_6",new FactorySettingBase{
				name="マスカット6",
				price=new []{"0","11000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=22,
				buyableFarmLevel=new []{0,5},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_7",new FactorySettingBase{
				name="マスカット7",
				price=new []{"0","12000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=22,
				buyableFarmLevel=new []{0,5},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_8",new FactorySettingBase{
				name="マスカット8",
				price=new []{"0","30000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=23,
				buyableFarmLevel=new []{0,6},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_9",new FactorySettingBase{
				name="マスカット9",
				price=new []{"0","45000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=23,
				buyableFarmLevel=new []{0,6},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_10",new FactorySettingBase{
				name="マスカット10",
				price=new []{"0","67500000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,6},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_11",new FactorySettingBase{
				name="マスカット11",
				price=new []{"0","80000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,6},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_12",new FactorySettingBase{
				name="マスカット12",
				price=new []{"0","10000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,11},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_13",new FactorySettingBase{
				name="マスカット13",
				price=new []{"0","30000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,11},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_14",new FactorySettingBase{
				name="マスカット14",
				price=new []{"0","90000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,11},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Muscat_15",new FactorySettingBase{
				name="マスカット15",
				price=new []{"0","270000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=1,
				imageObjectName="Muscat",
				maxGrowStock=new []{0,1},
				jumpCoinCount=25,
				harvestGroup=24,
				buyableFarmLevel=new []{0,11},
				imageFileName="Muscat",
				soundFileName="02_gold_",
			}
		},
		{"Wara",new FactorySettingBase{
				name="わらの家",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","10000000000","20000000000","30000000000"},
				growFinishTime=30*60,
				// Level 0 1 2 3
				harvestGold=new []{0,306,306,306},
				growUpCount=1,
				factoryBaseObjectName="Wara_Base",
				productObjectName="Wara",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=30,
				buyableFarmLevel=new []{0,4,4,4},
				imageFileName="Wara",
				soundFileName="Harvest_1",
			}
		},
		{"Wood",new FactorySettingBase{
				name="木の家",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","100000000000","200000000000","300000000000"},
				growFinishTime=40*60,
				// Level 0 1 2 3
				harvestGold=new []{0,408,408,408},
				growUpCount=1,
				factoryBaseObjectName="Wood_Base",
				productObjectName="Wood",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=35,
				buyableFarmLevel=new []{0,4,4,4},
				imageFileName="Wood",
				soundFileName="Harvest_1",
			}
		},
		{"Brick",new FactorySettingBase{
				name="レンガの家",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","1000000000000","2000000000000","3000000000000"},
				growFinishTime=50*60,
				// Level 0 1 2 3
				harvestGold=new []{0,510,510,510},
				growUpCount=1,
				factoryBaseObjectName="Brick_Base",
				productObjectName="Brick",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=40,
				buyableFarmLevel=new []{0,4,4,4},
				imageFileName="Brick",
				soundFileName="Harvest_1",
			}
		},
		{"CupCake",new FactorySettingBase{
				name="カップケーキ工場",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","15000000000000","22500000000000","33750000000000"},
				growFinishTime=5*60,
				// Level 0 1 2 3
				harvestGold=new []{0,51,51,51},
				growUpCount=1,
				factoryBaseObjectName="CupCake_Base",
				productObjectName="CupCake",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,5,5,5},
				imageFileName="CupCake",
				soundFileName="Harvest_1",
			}
		},
		{"Katori",new FactorySettingBase{
				name="蚊取り線香工場",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","20000000000000","30000000000000","45000000000000"},
				growFinishTime=5.5f*60,
				// Level 0 1 2 3
				harvestGold=new []{0,56,56,56},
				growUpCount=1,
				factoryBaseObjectName="Katori_Base",
				productObjectName="Katori",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,5,5,5},
				imageFileName="Katori",
				soundFileName="Harvest_1",
			}
		},
		//動物 ヒツジ
		{"Sheep",new FactorySettingBase{
				name="羊",
				type=FactoryType.Animal,
				// Level 0 1 2 3 4 5
				price=new []{"0","10000000000000","50000000000000","100000000000000","300000000000000","1000000000000000"},
				growFinishTime=30*60,
				// Level 0 1 2 3 4 5
				harvestGold=new []{0, 300, 600, 900, 1200, 1500},
				// Level 0 1 2 3 4 5
				animalCount=new []{0, 1, 2, 3, 4, 5},
				walkImageName="walk",
				stayImageName="stay",
				enableHervestImageName="down",
				walkImageFrameCount=2,
				stayImageFrameCount=1,
				enableHervestImageFrameCount=1,
				hervestObjectName="Sheep",
				maxGrowStock=new []{0,1,1,1,1,1},
				jumpCoinCount=15,
				buyableFarmLevel=new []{0,6,6,6,6,6},
				imageFileName="Sheep",
				soundFileName="Harvest_1",
			}
		},
		//動物 牛
		{"Milk",new FactorySettingBase{
				name="牛",
				type=FactoryType.Animal,
				// Level 0 1 2 3 4 5
				price=new []{"0","500000000000000000","2500000000000000000","5000000000000000000","15000000000000000000","500000000000000000000"},
				growFinishTime=20*60,
				// Level 0 1 2 3 4 5
				harvestGold=new []{0, 204, 408, 612, 816, 1020},
				// Level 0 1 2 3 4 5
				animalCount=new []{0, 1, 2, 3, 4, 5},
				walkImageName="walk",
				stayImageName="stay",
				enableHervestImageName="down",
				walkImageFrameCount=2,
				stayImageFrameCount=1,
				enableHervestImageFrameCount=1,
				hervestObjectName="milk",
				maxGrowStock=new []{0,1,1,1,1,1},
				jumpCoinCount=12,
				buyableFarmLevel=new []{0,7,7,7,7,7},
				imageFileName="milk",
				soundFileName="Harvest_1",
			}
		},
		// 酒造
		{"Sake",new FactorySettingBase{
				name="酒造",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","900000000000000000000","9000000000000000000000","90000000000000000000000"},
				growFinishTime=3200,
				// Level 0 1 2 3
				harvestGold=new []{0,544,544,544},
				growUpCount=1,
				factoryBaseObjectName="Sake_Base",
				productObjectName="Sake",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=30,
				buyableFarmLevel=new []{0,8,8,8},
				imageFileName="Sake",
				soundFileName="Harvest_1",
			}
		},
		{"Cherry_1",new FactorySettingBase{
				name="サクラ1",
				price=new []{"0","900000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=30,
				buyableFarmLevel=new []{0,8},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_2",new FactorySettingBase{
				name="サクラ2",
				price=new []{"0","1800000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=30,
				buyableFarmLevel=new []{0,8},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_3",new FactorySettingBase{
				name="サクラ3",
				price=new []{"0","3600000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=31,
				buyableFarmLevel=new []{0,8},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_4",new FactorySettingBase{
				name="サクラ4",
				price=new []{"0","7200000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=31,
				buyableFarmLevel=new []{0,8},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_5",new FactorySettingBase{
				name="サクラ5",
				price=new []{"0","1000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=32,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_6",new FactorySettingBase{
				name="サクラ6",
				price=new []{"0","5000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=32,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_7",new FactorySettingBase{
				name="サクラ7",
				price=new []{"0","25000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=33,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_8",new FactorySettingBase{
				name="サクラ8",
				price=new []{"0","125000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=33,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_9",new FactorySettingBase{
				name="サクラ9",
				price=new []{"0","625000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=34,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_10",new FactorySettingBase{
				name="サクラ10",
				price=new []{"0","3125000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=34,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_11",new FactorySettingBase{
				name="サクラ11",
				price=new []{"0","15625000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=35,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"Cherry_12",new FactorySettingBase{
				name="サクラ12",
				price=new []{"0","78125000000000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0, 612},
				growUpCount=1,
				imageObjectName="Cherry",
				maxGrowStock=new []{0,1},
				jumpCoinCount=30,
				harvestGroup=35,
				buyableFarmLevel=new []{0,12},
				imageFileName="Cherry",
				soundFileName="02_gold_",
			}
		},
		{"RiceCake",new FactorySettingBase{
				name="お餅つきセット",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","400000000000000000000000","4000000000000000000000000","40000000000000000000000000"},
				growFinishTime=500,
				// Level 0 1 2 3
				harvestGold=new []{0,100,100,100},
				growUpCount=1,
				factoryBaseObjectName="RiceCake_Base",
				productObjectName="RiceCake",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,9,9,9},
				imageFileName="RiceCake",
				soundFileName="Harvest_1",
			}
		},
		{"Stump_1",new FactorySettingBase{
				name="かぶ1",
				price=new []{"0","1000000000000000000000000"},
				growFinishTime=1200,
				harvestGold=new []{0,204},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=18,
				harvestGroup=5,
				buyableFarmLevel=new []{0,10},
				imageFileName="stump",
				soundFileName="02_gold_",
			}
		},
		{"Stump_2",new FactorySettingBase{
				name="かぶ2",
				price=new []{"0","8000000000000000000000000"},
				growFinishTime=1200,
				harvestGold=new []{0,204},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=18,
				harvestGroup=5,
				buyableFarmLevel=new []{0,10},
				imageFileName="stump",
				soundFileName="02_gold_",
			}
		},
		{"Stump_3",new FactorySettingBase{
				name="かぶ3",
				price=new []{"0","64000000000000000000000000"},
				growFinishTime=1200,
				harvestGold=new []{0,204},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=18,
				harvestGroup=5,
				buyableFarmLevel=new []{0,10},
				imageFileName="stump",
				soundFileName="02_gold_",
			}
		},
		{"Stump_4",new FactorySettingBase{
				name="かぶ4",
				price=new []{"0","512000000000000000000000000"},
				growFinishTime=1200,
				harvestGold=new []{0,204},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=18,
				harvestGroup=5,
				buyableFarmLevel=new []{0,10},
				imageFileName="stump",
				soundFileName="02_gold_",
			}
		},
		{"Strawberry_1",new FactorySettingBase{
				name="いちご1",
				price=new []{"0","10000000000000000000000000"},
				growFinishTime=600,
				harvestGold=new []{0,153},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=14,
				harvestGroup=6,
				buyableFarmLevel=new []{0,10},
				imageFileName="strawberry",
				soundFileName="02_gold_",
			}
		},
		{"Strawberry_2",new FactorySettingBase{
				name="いちご2",
				price=new []{"0","80000000000000000000000000"},
				growFinishTime=600,
				harvestGold=new []{0,153},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=14,
				harvestGroup=6,
				buyableFarmLevel=new []{0,10},
				imageFileName="strawberry",
				soundFileName="02_gold_",
			}
		},
		{"Strawberry_3",new FactorySettingBase{
				name="いちご3",
				price=new []{"0","640000000000000000000000000"},
				growFinishTime=600,
				harvestGold=new []{0,153},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=14,
				harvestGroup=6,
				buyableFarmLevel=new []{0,10},
				imageFileName="strawberry",
				soundFileName="02_gold_",
			}
		},
		{"Strawberry_4",new FactorySettingBase{
				name="いちご4",
				price=new []{"0","5120000000000000000000000000"},
				growFinishTime=600,
				harvestGold=new []{0,153},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=14,
				harvestGroup=6,
				buyableFarmLevel=new []{0,10},
				imageFileName="strawberry",
				soundFileName="02_gold_",
			}
		},
		{"Tulip_1",new FactorySettingBase{
				name="巨大チューリップ1",
				price=new []{"0","100000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=19,
				harvestGroup=7,
				buyableFarmLevel=new []{0,11},
				imageFileName="tulip",
				soundFileName="02_gold_",
			}
		},
		{"Tulip_2",new FactorySettingBase{
				name="巨大チューリップ2",
				price=new []{"0","800000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=19,
				harvestGroup=7,
				buyableFarmLevel=new []{0,11},
				imageFileName="tulip",
				soundFileName="02_gold_",
			}
		},
		{"Tulip_3",new FactorySettingBase{
				name="巨大チューリップ3",
				price=new []{"0","6400000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=19,
				harvestGroup=7,
				buyableFarmLevel=new []{0,11},
				imageFileName="tulip",
				soundFileName="02_gold_",
			}
		},
		{"Tulip_4",new FactorySettingBase{
				name="巨大チューリップ4",
				price=new []{"0","51200000000000000000000000000"},
				growFinishTime=30*60,
				harvestGold=new []{0,306},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=19,
				harvestGroup=7,
				buyableFarmLevel=new []{0,11},
				imageFileName="tulip",
				soundFileName="02_gold_",
			}
		},
		{"Pumpkin_1",new FactorySettingBase{
				name="かぼちゃ1",
				price=new []{"0","1000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0,612},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=20,
				harvestGroup=8,
				buyableFarmLevel=new []{0,11},
				imageFileName="pumpkin",
				soundFileName="02_gold_",
			}
		},
		{"Pumpkin_2",new FactorySettingBase{
				name="かぼちゃ2",
				price=new []{"0","8000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0,612},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=20,
				harvestGroup=8,
				buyableFarmLevel=new []{0,11},
				imageFileName="pumpkin",
				soundFileName="02_gold_",
			}
		},
		{"Pumpkin_3",new FactorySettingBase{
				name="かぼちゃ3",
				price=new []{"0","64000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0,612},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=20,
				harvestGroup=8,
				buyableFarmLevel=new []{0,11},
				imageFileName="pumpkin",
				soundFileName="02_gold_",
			}
		},
		{"Pumpkin_4",new FactorySettingBase{
				name="かぼちゃ4",
				price=new []{"0","512000000000000000000000000000"},
				growFinishTime=60*60,
				harvestGold=new []{0,612},
				growUpCount=3,
				imageObjectName="plant",
				maxGrowStock=new []{0,1},
				jumpCoinCount=20,
				harvestGroup=8,
				buyableFarmLevel=new []{0,11},
				imageFileName="pumpkin",
				soundFileName="02_gold_",
			}
		},
		{"Pudding",new FactorySettingBase{
				name="プリンやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","1000000000000000000000000000000","10000000000000000000000000000000","100000000000000000000000000000000"},
				growFinishTime=10*60,
				// Level 0 1 2 3
				harvestGold=new []{0,102,102,102},
				growUpCount=1,
				factoryBaseObjectName="Pudding_Base",
				productObjectName="Pudding",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=20,
				buyableFarmLevel=new []{0,12,12,12},
				imageFileName="Pudding",
				soundFileName="Harvest_1",
			}
		},
		{"Butaman",new FactorySettingBase{
				name="ぶたまん工場",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","5000000000000000000000000000000","50000000000000000000000000000000","500000000000000000000000000000000"},
				growFinishTime=20*60,
				// Level 0 1 2 3
				harvestGold=new []{0,204,204,204},
				growUpCount=1,
				factoryBaseObjectName="Butaman_Base",
				productObjectName="Butaman",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=25,
				buyableFarmLevel=new []{0,12,12,12},
				imageFileName="Butaman",
				soundFileName="Harvest_1",
			}
		},
		{"KitsuneUdon",new FactorySettingBase{
				name="きつねうどんやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","50000000000000000000000000000000","500000000000000000000000000000000","5000000000000000000000000000000000"},
				growFinishTime=30*60,
				// Level 0 1 2 3
				harvestGold=new []{0,306,306,306},
				growUpCount=1,
				factoryBaseObjectName="KitsuneUdon_Base",
				productObjectName="KitsuneUdon",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=30,
				buyableFarmLevel=new []{0,12,12,12},
				imageFileName="KitsuneUdon",
				soundFileName="Harvest_1",
			}
		},
		{"TanukiSoba",new FactorySettingBase{
				name="たぬきそばやさん",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","1000000000000000000000000000000000","10000000000000000000000000000000000","100000000000000000000000000000000000"},
				growFinishTime=2000,
				// Level 0 1 2 3
				harvestGold=new []{0,340,340,340},
				growUpCount=1,
				factoryBaseObjectName="TanukiSoba_Base",
				productObjectName="TanukiSoba",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=30,
				buyableFarmLevel=new []{0,12,12,12},
				imageFileName="TanukiSoba",
				soundFileName="Harvest_1",
			}
		},
		{"Ramen",new FactorySettingBase{
				name="とんこつラーメン屋台",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","100000000000000000000000000000000000","10000000000000000000000000000000000000","1000000000000000000000000000000000000000"},
				growFinishTime=2200,
				// Level 0 1 2 3
				harvestGold=new []{0,374,374,374},
				growUpCount=1,
				factoryBaseObjectName="Ramen_Base",
				productObjectName="Ramen",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=35,
				buyableFarmLevel=new []{0,13,13,13},
				imageFileName="Ramen",
				soundFileName="Harvest_1",
			}
		},
		// ぶたのゴールドぶた
		{"GoldPig",new FactorySettingBase{
				name="金のぶた",
				type=FactoryType.Factory,
				//Level 0 1 2 3
				price=new []{"0","1000000000000000000000000000000000000000000000000000000000000","10000000000000000000000000000000000000000000000000000000000000","100000000000000000000000000000000000000000000000000000000000000"},
				growFinishTime=60*60,
				// Level 0 1 2 3
				harvestGold=new []{0,612,612,612},
				growUpCount=1,
				factoryBaseObjectName="GoldPig_Base",
				productObjectName="GoldPig",
				maxGrowStock=new []{0,1,2,3},
				jumpCoinCount=70,
				buyableFarmLevel=new []{0,13,13,13},
				imageFileName="GoldPig",
				soundFileName="Harvest_2",
			}
		},
		{"MetalPig",new FactorySettingBase{
				name= "こぶたロボット工場",
				type=FactoryType.Factory,
				//Level 0 1
				buyType=BuyType.Dia,
				price=new []{"0","200"},
				growFinishTime=20*60,
				// Level 0 1
				harvestGold=new []{0,2088},
				growUpCount=1,
				factoryBaseObjectName="MetalPig_Base",
				productObjectName="MetalPig",
				maxGrowStock=new []{0,3},
				jumpCoinCount=80,
				buyableFarmLevel=new []{0,1},
				imageFileName="MetalPig",
				soundFileName="Harvest_1",
			}
		},
		{"Cashmere",new FactorySettingBase{
				name="カシミアセーター工場",
				type=FactoryType.Factory,
				//Level 0 1
				buyType=BuyType.Dia,
				price=new []{"0","200"},
				growFinishTime=40*60,
				// Level 0 1
				harvestGold=new []{0,4176},
				growUpCount=1,
				factoryBaseObjectName="Cashmere_Base",
				productObjectName="Cashmere",
				maxGrowStock=new []{0,3},
				jumpCoinCount=90,
				buyableFarmLevel=new []{0,1},
				imageFileName="Cashmere",
				soundFileName="Harvest_1",
			}
		},
		{"Pearl",new FactorySettingBase{
				name="真珠工場",
				type=FactoryType.Factory,
				//Level 0 1
				buyType=BuyType.Dia,
				price=new []{"0","300"},
				growFinishTime=480*60,
				// Level 0 1
				harvestGold=new []{0,50000},
				growUpCount=1,
				factoryBaseObjectName="Pearl_Base",
				productObjectName="Pearl",
				maxGrowStock=new []{0,3},
				jumpCoinCount=100,
				buyableFarmLevel=new []{0,1},
				imageFileName="Pearl",
				soundFileName="Harvest_2",
			}
		},
	};

	//ワイルドビルの座標
	public static Dictionary<int,Dictionary<int,Vector3>> wildBillsPosition=new Dictionary<int, Dictionary<int,Vector3>>{
		{1, new Dictionary<int, Vector3>{
				{1,new Vector3(540f,131f,0f)},
				{2,new Vector3(1267f,467f,0f)},
				{3,new Vector3(-1194f,863f,0f)},
				{4,new Vector3(1097f,-782f,0f)},
				{5,new Vector3(-1338f,380f,0f)},
				{6,new Vector3(563f,-1189f,0f)},
				{7,new Vector3(2114f,-445f,0f)},
				{8,new Vector3(-1766f,653f,0f)},
				{9,new Vector3(-1038f,-940f,0f)},
				{10,new Vector3(-2424f,230f,0f)},
				{11,new Vector3(0f,-169f,0f)},
				{12,new Vector3(1162f,-1586f,0f)}
			}
		},
		// 2章
		{2, new Dictionary<int, Vector3>{
				{1,new Vector3(540f,131f,0f)},
				{2,new Vector3(1267f,467f,0f)},
				{3,new Vector3(-1194f,863f,0f)},
				{4,new Vector3(1097f,-782f,0f)},
				{5,new Vector3(-1338f,380f,0f)},
				{6,new Vector3(-918f,-841f,0f)},
				{7,new Vector3(568f,-1224f,0f)},
				{8,new Vector3(-2424f,230f,0f)},
				{9,new Vector3(-1818f,-1219f,0f)},
				{10,new Vector3(66f,1600f,0f)},
				{11,new Vector3(1162f,-1586f,0f)},
				{12,new Vector3(-2314f,-1502f,0f)},
			}
		},
		{3, new Dictionary<int, Vector3>{
				{1,new Vector3(540f,131f,0f)},
				{2,new Vector3(1267f,467f,0f)},
				{3,new Vector3(-1194f,863f,0f)},
				{4,new Vector3(1174f,971f,0f)},
				{5,new Vector3(-918f,-841f,0f)},
				{6,new Vector3(1162f,-1586f,0f)},
				{7,new Vector3(150f,-1729f,0f)},
				{8,new Vector3(-2424f,230f,0f)},
				{9,new Vector3(568f,-1224f,0f)},
				{10,new Vector3(-1338f,380f,0f)},
				{11,new Vector3(-2436f,-1202f,0f)},
				{12,new Vector3(-310f,1765f,0f)}
			}
		},
	};


	//---ここから下はある程度固定---
	public static BigInteger[] factoryLevelPrice = new BigInteger[]{
		//Level 0
		new BigInteger("0"),
		new BigInteger("0"),
		new BigInteger("2000000"),
		new BigInteger("10000000"),
		new BigInteger("50000000"),
		new BigInteger("1000000000000"),
		new BigInteger("80000000000000"),
		new BigInteger("120000000000000000"),
		new BigInteger("900000000000000000000"),
		new BigInteger("80000000000000000000000"),
		new BigInteger("10000000000000000000000000"),
		new BigInteger("100000000000000000000000000"),
		new BigInteger("100000000000000000000000000000"),
		new BigInteger("100000000000000000000000000000000000"),
	};

	// 牧場レベルによる
	public static int[]farmLevelOpenStage=new int[]{0,100,103,105,107,110,113,116,120,125,130,210,220,231};

	//ヒント
	public static string[] miniHint = {"女の子を強化すると収穫Gも増えるよ","牧場LVはバトルを進めると開放されるよ","女の子をタップするとGをゲットできるよ"};

	// 工場の種類
	public enum FactoryType{
		/// <summary>
		/// The first member and therefore the default value, so any entry that omits type= (every
		/// fruit, flower and vegetable row) becomes Plant.
		/// </summary>
		Plant,
		/// <summary>
		/// For entries of this type, GetRealFactoryData takes lastMaxStockCount from animalCount
		/// instead of maxGrowStock, so such an entry has to define animalCount.
		/// </summary>
		Animal,
		/// <summary>
		/// Entries of this type are the ones that set factoryBaseObjectName and productObjectName
		/// and usually have four price levels.
		/// </summary>
		Factory
	}
	// 購入素材の種類
	public enum BuyType{
		/// <summary>
		/// The first member and therefore the default, so every entry without buyType= is priced in
		/// this currency.
		/// </summary>
		Gold,
		/// <summary>
		/// Used only by the MetalPig, Cashmere and Pearl rows, whose prices ("200", "300") are far
		/// smaller than the gold prices nearby and have a single purchasable level.
		/// </summary>
		Dia
	}

	/// <summary>
	/// Builds a fresh RealFactoryData on every call and caches nothing. The level, the farm level
	/// and the harvest multiplier are read at call time, so a held result goes stale once any of
	/// them changes. Returns null for an unknown id, so callers must check before using the result.
	/// </summary>
	public static RealFactoryData GetRealFactoryData(string factoryId){
		// The ContainsKey check comes first, so an unknown id logs an error and yields null
		// instead of the KeyNotFoundException the dictionary indexer below would throw.
		if(!factories.ContainsKey(factoryId)){
			Debug.LogError("factoryId:"+factoryId+"は定義されていません！");
			return null;
		}
		// Any field not assigned below keeps its default. buyableFarmLevel stays 0 at the top
		// level, and animalCount and lastMaxAnimalCount stay 0 for entries that are not animals.
		RealFactoryData realFactoryData=new RealFactoryData();
		// factoryBase is the shared table object and is only read, never written, so the
		// configuration itself is not changed by this lookup.
		var factoryBase=factories[factoryId];
		realFactoryData.id=factoryId;
		realFactoryData.name=factoryBase.name;
		realFactoryData.type=factoryBase.type;
		// This level is the per-player input that selects array elements. Every index below is
		// this value or level+1, so it must lie between 0 and the last index of harvestGold and
		// maxGrowStock, or those reads throw IndexOutOfRangeException.
		realFactoryData.level=UserData.GetFactoryLevel(factoryId);
		realFactoryData.buyType=factoryBase.buyType;
		// At the last level there is no next price, so 0 is stored. Tomato_1's price array has
		// length 2: at level 1 the test 1<=1 holds and nextLevelPrice becomes 0, while at level 0
		// it reads price[1] = "10000". Egg at level 3 reads price[4] = "1600000".
		if(factoryBase.price.Length-1<=realFactoryData.level){
			realFactoryData.nextLevelPrice=0;
		}else{
			// The price string is parsed into a BigInteger on each call, not when the table is
			// built, so the stored strings are never converted until a lookup reaches them.
			realFactoryData.nextLevelPrice=new BigInteger(factoryBase.price[realFactoryData.level+1]);
		}
		// Copied unscaled. The table writes some of these values as products: Katori's 5.5f*60
		// becomes 330, Muscat's 30*60 becomes 1800 and Pearl's 480*60 becomes 28800.
		realFactoryData.growFinishTime=factoryBase.growFinishTime;
		// The table value for the current level is multiplied by the total from
		// BattleMemberController.GetTotalPPS, so the harvest also depends on that total and not on
		// this table alone. Egg at level 2 gives 30 times the total. Level 0 always gives 0,
		// because every harvestGold[0] is 0.
		realFactoryData.harvestGold=factoryBase.harvestGold[realFactoryData.level]*BattleMemberController.GetTotalPPS();
		// Always the level 1 table value, with no multiplier and regardless of the current level.
		// It is 5 for any Tomato row and 15 for Egg even at level 5. Every entry has at least two
		// harvestGold elements, so index 1 always exists.
		realFactoryData.harvestGoldForShop=factoryBase.harvestGold[1];
		// growUpCount is 3 for the tomato, sunflower, corn, watermelon, stump, strawberry, tulip
		// and pumpkin rows, and 1 for peaches, muscats, cherries and every factory.
		realFactoryData.growUpCount=factoryBase.growUpCount;
		realFactoryData.imageObjectName=factoryBase.imageObjectName;
		realFactoryData.jumpCoinCount=factoryBase.jumpCoinCount;
		// Only plant rows set harvestGroup; factories and animals carry the default 0.
		// Neighbouring rows can share a group: Peach_1 and Peach_2 share 10, while Peach_3 and
		// Peach_4 share 11.
		realFactoryData.harvestGroup=factoryBase.harvestGroup;
		// Only animal rows define animalCount, so this null check leaves both animal counts at 0
		// for plants and factories. Egg at level 3 gets animalCount 3 and lastMaxAnimalCount 5,
		// its last element.
		if(factoryBase.animalCount!=null){
			realFactoryData.animalCount=factoryBase.animalCount[realFactoryData.level];
			realFactoryData.lastMaxAnimalCount=factoryBase.animalCount[factoryBase.animalCount.Length-1];
		}
		// Stores the farm level required for the next purchase, which is element level+1, so
		// element 0 is never read. For Peach_5 at level 0 this is buyableFarmLevel[1] = 2. At the
		// top level the branch is skipped and the field stays 0.
		if(realFactoryData.level < factoryBase.buyableFarmLevel.Length-1){
			realFactoryData.buyableFarmLevel=factoryBase.buyableFarmLevel[realFactoryData.level+1];
		}
		// isShop is true when the farm level reaches the stored requirement. Peach_5 at level 0 on
		// farm level 1 compares 1 < 2 and gets false; on farm level 2 it gets true. When the
		// requirement was left at 0, the result is true whenever GetFarmLevel returns 0 or more.
		if(UserData.GetFarmLevel()<realFactoryData.buyableFarmLevel){
			realFactoryData.isShop=false;
		}else{
			realFactoryData.isShop=true;
		}
		// Capacity at the current level. SoftCream at level 2 gives 2, any animal at levels 1 to 5
		// gives 1, MetalPig at level 1 gives 3, and level 0 gives 0 for every row.
		realFactoryData.maxGrowStock=factoryBase.maxGrowStock[realFactoryData.level];
		// The animation image names and frame counts are copied as they are. Only animal rows set
		// them ("walk", "stay", "down" with 2, 1 and 1 frames), so other types receive null names
		// and zero counts.
		realFactoryData.walkImageName=factoryBase.walkImageName;
		realFactoryData.stayImageName=factoryBase.stayImageName;
		realFactoryData.enableHervestImageName=factoryBase.enableHervestImageName;
		realFactoryData.walkImageFrameCount=factoryBase.walkImageFrameCount;
		realFactoryData.stayImageFrameCount=factoryBase.stayImageFrameCount;
		realFactoryData.enableHervestImageFrameCount=factoryBase.enableHervestImageFrameCount;
		// hervestObjectName is set only on animal rows, for example "Egg", "Pig", "Sheep" and
		// "milk", and stays null elsewhere.
		realFactoryData.hervestObjectName=factoryBase.hervestObjectName;
		realFactoryData.hervestLightObjectName=factoryBase.hervestLightObjectName;
		// The base and product object names are set only on Factory rows, for example
		// "SoftCream_Base" and "SoftCream", and stay null for plants and animals.
		realFactoryData.factoryBaseObjectName=factoryBase.factoryBaseObjectName;
		realFactoryData.productObjectName=factoryBase.productObjectName;

		// The final capacity comes from maxGrowStock for plants and factories, but from
		// animalCount for animals, whose maxGrowStock is 1 at every level above 0. SoftCream gives
		// 3, Tomato_1 gives 1 and Egg gives 5. The Animal branch reads animalCount without the
		// null check used above, so it relies on every Animal row defining it.
		if(factoryBase.type!=FactoryType.Animal){
			realFactoryData.lastMaxStockCount=factoryBase.maxGrowStock[factoryBase.maxGrowStock.Length-1];
		}else{
			realFactoryData.lastMaxStockCount=factoryBase.animalCount[factoryBase.animalCount.Length-1];
		}
		// The image and sound names are copied unchanged. Plant rows all use "02_gold_" for sound,
		// while animals and factories use "Harvest_1", or "Harvest_2" on GoldPig and Pearl.
		realFactoryData.imageFileName=factoryBase.imageFileName;
		realFactoryData.soundFileName=factoryBase.soundFileName;
		
		// The result holds single values picked out of the arrays plus string references, never
		// the table's arrays, so editing it leaves the factories table unchanged.
		return realFactoryData;
	}

	/// <summary>
	/// A flattened per-player view of one table row, filled by GetRealFactoryData. Level-indexed
	/// arrays are reduced to the one element for the current level, or for the next level in the
	/// case of price and buyableFarmLevel.
	/// </summary>
	public class RealFactoryData{
		/// <summary>
		/// The dictionary key that was looked up, such as "Peach_3", not the display name.
		/// </summary>
		public string id;
		/// <summary>
		/// Plant unless the row set another type, because Plant is the enum default.
		/// </summary>
		public FactoryType type;
		/// <summary>
		/// The display name copied from the row, written in Japanese in the table.
		/// </summary>
		public string name;
		/// <summary>
		/// As returned by UserData.GetFactoryLevel. Level 0 pairs with zero harvest and zero stock
		/// in every row.
		/// </summary>
		public int level;
		/// <summary>
		/// Whether the farm level meets buyableFarmLevel. At the top level the requirement is 0, so
		/// this is true for any farm level of 0 or more.
		/// </summary>
		public bool isShop;
		/// <summary>
		/// Gold unless the row set Dia, which only the MetalPig, Cashmere and Pearl rows do.
		/// </summary>
		public BuyType buyType;
		/// <summary>
		/// Cost of the next level, or 0 at the top level. Every table price above index 0 is
		/// nonzero, so 0 here only means no next level.
		/// </summary>
		public BigInteger nextLevelPrice;
		/// <summary>
		/// Unscaled copy of the row's value, for example 1800 for Muscat and 28800 for Pearl.
		/// </summary>
		public float growFinishTime;
		/// <summary>
		/// The current level's table value times GetTotalPPS at the moment of the lookup.
		/// </summary>
		public BigInteger harvestGold;
		/// <summary>
		/// Level 1 table value with no multiplier, the same for every level the player holds.
		/// </summary>
		public BigInteger harvestGoldForShop;
		/// <summary>
		/// Copied from the row: 3 for the multi-stage crop rows and 1 for all the others.
		/// </summary>
		public int growUpCount;
		/// <summary>
		/// Stock capacity at the current level, not the final capacity; see lastMaxStockCount for
		/// that.
		/// </summary>
		public int maxGrowStock;
		public int jumpCoinCount;
		/// <summary>
		/// 0 for factories and animals; plant rows use numbers from 1 to 35.
		/// </summary>
		public int harvestGroup;
		/// <summary>
		/// Farm level needed for the next purchase, or 0 when no level is left.
		/// </summary>
		public int buyableFarmLevel;
		/// <summary>
		/// Set only on plant rows, to "plant", "Peach", "Muscat" or "Cherry"; null for others.
		/// </summary>
		public string imageObjectName;
		//----------
		public int animalCount;
		/// <summary>
		/// This name and the two after it are the animal pose images; null for non-animal rows.
		/// </summary>
		public string walkImageName;
		public string stayImageName;
		public string enableHervestImageName;
		/// <summary>
		/// This count and the two after it are the frame counts for those poses; 0 for non-animal
		/// rows.
		/// </summary>
		public int walkImageFrameCount;
		public int stayImageFrameCount;
		public int enableHervestImageFrameCount;
		/// <summary>
		/// Name of the harvested object for animals; null for other types.
		/// </summary>
		public string hervestObjectName;
		/// <summary>
		/// Copied from the row like the other names; no row in the table sets it, so it holds null.
		/// </summary>
		public string hervestLightObjectName;
		/// <summary>
		/// Last animalCount element, 5 for every animal row and 0 for the others.
		/// </summary>
		public int lastMaxAnimalCount;
		//----------
		public string factoryBaseObjectName;
		/// <summary>
		/// Set on Factory rows only and usually equal to the id, such as "Cookie".
		/// </summary>
		public string productObjectName;
		/// <summary>
		/// Capacity at the final level, taken from maxGrowStock for plants and factories and from
		/// animalCount for animals.
		/// </summary>
		public int lastMaxStockCount;
		//----------
		public string imageFileName;
		/// <summary>
		/// Copied unchanged: "02_gold_" for plants, "Harvest_1" or "Harvest_2" for the others.
		/// </summary>
		public string soundFileName;
	}


	/// <summary>
	/// One table row. Scalar fields apply at every level, while array fields are indexed by level,
	/// starting with a level 0 element whose values are all zero. The rows are created once in the
	/// static initializer and read by GetRealFactoryData.
	/// </summary>
	public class FactorySettingBase{
		/// <summary>
		/// Left unset on every plant row, which therefore takes the default Plant.
		/// </summary>
		public FactoryType type;
		public string name;
		/// <summary>
		/// Left unset except on the three Dia rows, so the default Gold applies to all the others.
		/// </summary>
		public BuyType buyType;
		/// <summary>
		/// Decimal strings rather than numbers, because many prices exceed the long range. Milk's
		/// level 4 price, 15000000000000000000, is already above the long maximum of about 9.22e18,
		/// and GoldPig's prices run past sixty digits. Element level+1 is parsed when looked up.
		/// </summary>
		public string[] price;
		/// <summary>
		/// A float, so rows can use fractional products such as Katori's 5.5f*60 = 330.
		/// </summary>
		public float growFinishTime;
		/// <summary>
		/// Indexed by current level and multiplied by GetTotalPPS at lookup. Animal rows grow
		/// linearly (Pig 51, 102, 153, 204, 255), while gold factory rows repeat one value, such as
		/// 7, 7, 7 for SoftCream.
		/// </summary>
		public int[] harvestGold;
		/// <summary>
		/// Capacity per level. Gold factories go 0, 1, 2, 3, Dia factories reach 3 at level 1, and
		/// animals stay at 1, with their final capacity coming from animalCount.
		/// </summary>
		public int[] maxGrowStock;
		/// <summary>
		/// Copied unchanged into the result; values in the table range from 7 on tomatoes to 100 on
		/// Pearl.
		/// </summary>
		public int jumpCoinCount;
		/// <summary>
		/// Only plant rows set this; the lookup copies it unchanged.
		/// </summary>
		public int harvestGroup;
		/// <summary>
		/// Only element level+1 is read, as the requirement for the next purchase, so element 0 is
		/// never used.
		/// </summary>
		public int[] buyableFarmLevel;
		//----------
		public int growUpCount;//該当する1体に対しての個数
		/// <summary>
		/// Shared by many rows, for example "plant" on tomatoes, sunflowers and pumpkins alike,
		/// while imageFileName tells them apart.
		/// </summary>
		public string imageObjectName;
		//----------
		public int[] animalCount;
		/// <summary>
		/// Together with the next fields, these are set only on Animal rows and are copied
		/// unchanged.
		/// </summary>
		public string walkImageName;
		public string stayImageName;
		public string enableHervestImageName;
		public int walkImageFrameCount;
		public int stayImageFrameCount;
		public int enableHervestImageFrameCount;
		/// <summary>
		/// Mostly matches the id, except that Milk uses "milk".
		/// </summary>
		public string hervestObjectName;
		/// <summary>
		/// No row assigns this, so it is null on every entry.
		/// </summary>
		public string hervestLightObjectName;
		//----------
		public string factoryBaseObjectName;
		/// <summary>
		/// Names paired with factoryBaseObjectName on Factory rows; null for plants and animals.
		/// </summary>
		public string productObjectName;
		//----------
		public string imageFileName;
		/// <summary>
		/// Copied unchanged into RealFactoryData.soundFileName.
		/// </summary>
		public string soundFileName;

	}
}
