/*
 * Registers every asset key the game loads with the Asset library, at most once per run, guarded
 * by a static flag that is set only after the last registration. A server index from 0 to 4 is
 * read from PlayerPrefs, or picked at random and stored, so each install keeps using the same
 * host. The two bundle URLs are built from that host and registered first, because the Asset.Add
 * entries that follow refer to those bundles by name. Other keys point at Resources paths instead.
 * Each character key expands into five animation keys built from one fixed set of suffixes.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class AssetList {
	/// <summary>
	/// Becomes true only at the very end of Initialize, so a call that throws partway leaves it
	/// false and a later call starts over.
	/// </summary>
	private static bool isInitialized = false;

	/// <summary>
	/// One host is chosen from these by index below; the bundle URLs append their relative paths to
	/// the chosen entry.
	/// </summary>
	private static string[] assetServers = new string[] {
		"http://asset1.cdn-host.example/",
		"http://asset2.cdn-host.example/",
		"http://asset3.cdn-host.example/",
		"http://asset4.cdn-host.example/",
		"http://asset5.cdn-host.example/",
	};
	private static int serverNumber = -1;
	
	/// <summary>
	/// 初期化されていなければ初期化する。
	/// サーバー番号を振り分けて追加。
	/// </summary>
	public static void Initialize() {
		// Makes every call after the first successful one a no-op.
		if(isInitialized)return;
		// -1 is the PlayerPrefs default and means no server has been chosen yet on this device.
		int serverNumber = PlayerPrefs.GetInt("L2_Asset_ServerNumber", -1);
		if(serverNumber == -1) {
			// The int overload of Random.Range excludes its upper bound, so the result is 0 to 4,
			// one index per entry in assetServers.
			serverNumber = UnityEngine.Random.Range(0, 5);
			// Stored so later sessions read the same index back and keep using the same host.
			PlayerPrefs.SetInt("L2_Asset_ServerNumber", serverNumber);
		}
		// Both bundle names must be registered here, before the Asset.Add calls below that name
		// them as their source.
		Asset.AddAssetBundleUrl("moneyPigFarmAsset01", Asset.MultiPlatformAssetUrl(assetServers[serverNumber] + "moneyPigFarm/moneyPigFarmAsset01.unity3d"));
		Asset.AddAssetBundleUrl("moneyPigFarmAssetPVP01", Asset.MultiPlatformAssetUrl(assetServers[serverNumber] + "moneyPigFarm/moneyPigFarmAssetPVP01.unity3d"));
		
		/// サウンドデータ
		Asset.Add("Farm_16k", Asset.AssetType.Resources, "Common/Sound/TestBGM");
		// Both sound keys resolve to the same Resources path.
		Asset.Add("story", Asset.AssetType.Resources, "Common/Sound/TestBGM");

		/////TileMap
		Asset.Add("normal", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		// These tile map keys, like "normal" above, are looked up inside the first bundle
		// registered above rather than in Resources.
		Asset.Add("boss2", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("RaidBoss", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("RaidBossBattle", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("PVPBattle", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("PVPPremium", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("PVPTop", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("kazan", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("lake", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("moneyTree", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("reidboss", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("road", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("sakura", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("Satsutaba", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		Asset.Add("shitsugen", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		
		/////Case
		//TestCharacter
		string[] chara_keys = new string[] {
			"kyouka01_03", "manami03", "sword01_03", "yellowchef01", "hammer01_03",
			"dia03", "magician01_03", "redchef01", "sakura01_03", "charlotte01_03",
			"light03", "fork01_03", "hart03", "sanae03", "wrabbit02",
			"greenchef01", "minami_cat03", "alice02", "suica03", "aviaura01", 
			"prmanami", "prsakura", "magican_olivia", "magican_riley", "prcharlotte",
			"prkyouka", "magican_lauren", "magican_tact", "magican_butterfly", "magican_snow",
			"blak01", "elisabeth01", "drmanami01", "drkyouka01", "pirates_kurumi",
			"pirates_yukime", "pirates_chiaki", "minami_su03", "shizuku01_03", "molech01",
			"bath_kyouka", "bath_sakura" 
		};
	
		// Each of the 42 keys produces five keys with the same bundle, 210 in all; for example
		// "kyouka01_03" yields "kyouka01_03_wait_ssa" among them.
		foreach(string key in chara_keys) {
				Asset.Add(key + "_attack01_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
				Asset.Add(key + "_attack02_f6_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
				Asset.Add(key + "_attack03_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
				Asset.Add(key + "_damages_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
				Asset.Add(key + "_wait_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		}
	
		//TestCharacter
		string[] chara_keys1 = new string[] {
			"bath_charlotte" , "bath_minami"
		};
	
		foreach(string key in chara_keys1) {
				// This pair gets the same five suffixes, but every one of its keys loads from
				// Resources, and all five map to one prefab path, e.g. "bath_charlotte" gives
				// "SpriteStudioPrefabs/bath_charlotte".
				Asset.Add(key + "_attack01_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_attack02_f6_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_attack03_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_damages_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_wait_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
		}
	
		//TestEnemy
		string[] enemy_keys = new string[]{
			"boss_1", "boss_10", "boss_11", "boss_12", "boss_13", 
			"boss_14", "boss_15", "boss_16", "boss_17", "boss_18", 
			"boss_19", "boss_2", "boss_20", "boss_21", "boss_22", 
			"boss_23", "boss_24", "boss_25", "boss_26", "boss_27", 
			"boss_28", "boss_29", "boss_3", "boss_30", "boss_31", 
			"boss_4", "boss_5", "boss_6", "boss_7", "boss_8", 
			"boss_9", "alligator_blue", "alligator_red", "alligator_yellow", "alpaca_pink", 
			"alpaca_white", "bird", "broccoli", "buffalo_black", "buffalo_blown", 
			"buffalo_blue", "buffalo_red", "crow_black", "crow_red", "dragon_0019",
			"Dragon_baby_blue", "Dragon_baby_red", "Dragon_baby_yellow", "dragon_dark", "Dragon_mini_purple",
			"Dragon_mini_yellow", "dragon_red", "dragon_yellow", "facedTree_yellow", "flogKing_blue", 
			"flogKing_purple", "flogKing_yellow", "flyDragonMini_blue", "flyDragonMini_red", "flyDragonMini_yellow", 
			"flyDragon_blue", "flyDragon_red", "flyDragon_yellow", "friday_apple", "friday_apple_green", 
			"friday_apple_red", "friday_egg", "genbu_red", "genbu_yellow", "girl_cabbage", 
			"girl_cherry", "girl_cowgirl", "girl_fullBodyCatSuit", "girl_grape", "girl_melon", 
			"girl_mikan", "girl_nasu", "girl_negi", "girl_onion", "girl_slime_blue", 
			"girl_slime_green", "girl_slime_purple", "girl_slime_yellow", "girl_strawberryWithSpoon", "girl_tomato", 
			"girl_watermelon", "goblin_blue", "goblin_red", "goblin_yellow", "goose_blue", 
			"goose_red", "gorilla_blown", "gorilla_blue", "gorilla_red", "hawk_blown", 
			"hawk_blue", "hedgehog_blue", "mammoth_yellow", "miniSkyMonster_red", "miniSkyMonster_yellow", 
			"Mushroomking_blue", "Mushroomking_green", "Mushroomking_yellow", "mushroom_blue", "mushroom_red", 
			"panda", "panda_red", "penguin_red", "penguin_yellow", "pig_blue", 
			"pig_green", "pig_red", "pig_yellow", "pumpkinWithFlog_lightgreen", "pumpkinWithFlog_red", 
			"rabbit_blue", "rabbit_red", "rabbit_white", "rabbit_yellow", "rascal_purple", 
			"rascal_yellow", "risu_black", "risu_blown", "risu_green", "risu_red", 
			"sheep_purple", "sheep_white", "slime_madamu", "slime_tekiya", "snake_blue", 
			"snake_purple", "snake_yellow", "thursday_boar", "thursday_mushroom", "thursday_sheep", 
			"thursday_snale", "tuesday_mammoth", "wolf_blown", "wolf_blue", "wolf_green", "wolf_red"
		};
	
		// Enemy keys are registered as they are, with no animation suffixes.
		foreach(string key in enemy_keys) {
			Asset.Add(key, Asset.AssetType.AssetBundle, "moneyPigFarmAsset01");
		}

		/////Help Mens / PVP
		string[] chara_keysPvp = new string[] {
			"help2" , "help3" , "help1" , "help5" , "help6" , "help4" , 
			"angel_kyouka" , "devil_manami" , "magican_mari" , "magican_negi" , "magican_kimono" , "magican_miko" , 
			"pirates_saya" , "cheshirecat03" , "spade03" ,"darkalice03" , "wknight03" , "dragonpri03" , 
			"pirates_mayu" , "rprincess03" , "wprincess03" , "melon03" , "magican_baba" , "devil_charlotte" , 
			"angel_sakura" , "idol_magican" , "magican_magican5" , "magican_magican4" , "magican_lantern" , 
			"magican_brush" , "farm_magican" , "magicsword" , "whip"
		};
	
		// These 33 keys, 165 entries after expansion, come from the second bundle registered above
		// rather than the first.
		foreach(string key in chara_keysPvp) {
				Asset.Add(key + "_attack01_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAssetPVP01");
				Asset.Add(key + "_attack02_f6_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAssetPVP01");
				Asset.Add(key + "_attack03_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAssetPVP01");
				Asset.Add(key + "_damages_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAssetPVP01");
				Asset.Add(key + "_wait_ssa", Asset.AssetType.AssetBundle, "moneyPigFarmAssetPVP01");
		}
	
		//TestCharacter
		string[] chara_keyPvp1 = new string[] {
			"misia", "nathalie"
		};
	
		foreach(string key in chara_keyPvp1) {
				// Same Resources-prefab pattern as the earlier pair: five keys per name, one path
				// per name.
				Asset.Add(key + "_attack01_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_attack02_f6_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_attack03_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_damages_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
				Asset.Add(key + "_wait_ssa", Asset.AssetType.Resources, "SpriteStudioPrefabs/" + key);
		}

		// Set last so the early return above only takes effect after every registration has gone
		// through.
		isInitialized = true;
	}
}
