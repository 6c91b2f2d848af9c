/*
 * Maps each attack effect key to the texture atlas holding its frames, its frame count and the
 * sound to play. It also supplies a shared per-frame duration and a random offset. All members are
 * static, so the table and frameTime are one shared copy for the whole program, filled when the
 * class is first used. Lookups go through the effectSetting dictionary by string key, while
 * GetRandomPosition is independent of the table and reads nothing from it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member here is static and the class defines no instance state, so creating an
/// AttackEffectSetting object gives nothing that the class name alone does not already reach.
/// </summary>
public class AttackEffectSetting
{
	/// <summary>
	/// Shared by every effect entry, since no entry stores its own timing. Read as seconds per
	/// frame, 0.04 gives 25 frames per second, so a 5-frame effect spans 0.2 seconds and the
	/// 18-frame magican_tact entry spans 0.72 seconds. The field is static and not readonly, so
	/// assigning it anywhere changes the pace of all effects at once.
	/// </summary>
	public static float frameTime=0.04f;
	//アトラスのファイル名,フレーム数
	public class EffectSettingBase{
		/// <summary>
		/// Each entry below names exactly one atlas, from AttackEffect1Texture to
		/// AttackEffect4Texture, so an effect draws its frames from a single atlas; many keys point
		/// at the same atlas name.
		/// </summary>
		public string atlasName;
		/// <summary>
		/// Number of frames in the effect; values in the table run from 5 to 18. Together with
		/// frameTime it sets how long an effect lasts, for example 13 frames × 0.04 = 0.52 seconds
		/// for magical01.
		/// </summary>
		public int frameCount;
		/// <summary>
		/// Not unique and not always equal to the key: hammer03_ serves ax, candyHammer, hammer03
		/// and magican_riley, and the three bills entries plus laser all use bills. A trailing
		/// underscore, as in sword7_, is part of the stored name.
		/// </summary>
		public string soundFileName;
	}
	
	/// <summary>
	/// Keyed by effect name with the default string comparer, so keys are case-sensitive: Mahiro
	/// and mahiro would be different entries. The collection initializer calls Add for each pair,
	/// so a repeated key would throw while the class is initialized and leave the whole class
	/// unusable. Reading with the indexer throws KeyNotFoundException for a key not in the table,
	/// whereas TryGetValue returns false instead. The dictionary is public and mutable, so code
	/// elsewhere can add or replace entries at run time.
	/// </summary>
	public static Dictionary<string,EffectSettingBase> effectSetting =new Dictionary<string, EffectSettingBase>(){
		
{ "sword01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="sword01"}},
{ "fire01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="fire01"}},
{ "pikoHammer01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="picohammer01"}},
{ "fork01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="fork01"}},
{ "twinGun01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="twinGun01"}},
{ "explosion01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="explosion01"}},
{ "hammer01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="hammer01"}},
{ "thunder01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="thunder01"}},
{ "bombard01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="bombard01"}},
{ "kama01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="kama01"}},
{ "souken01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="souken01"}},
{ "sword02",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="sword02"}},
{ "spear01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="spear01"}},
{ "cage01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="cage01"}},
{ "egg01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="egg01"}},
{ "nail01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="nail01"}},
{ "carrot01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=7,soundFileName="carrot01"}},
{ "spear02",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="spear02"}},
{ "bazooka01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=8,soundFileName="bazooka01"}},
{ "fire02",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="fire02"}},
{ "magical01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=13,soundFileName="magical01"}},
{ "beamSaber01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="beamSaber01"}},
{ "beamSaber02",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="beamSaber01"}},
{ "sword03",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="sword03"}},
{ "houcho01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="houcho01"}},
{ "sword04",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=10,soundFileName="sword04"}},
{ "orange",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=9,soundFileName="orange"}},
{ "suica",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=9,soundFileName="suica"}},
{ "enomoto_su",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="enomoto_su"}},
{ "melon",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=13,soundFileName="melon"}},
{ "kyouka_su",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=7,soundFileName="hammer01"}},
{ "darkalice",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="darkalice"}},
{ "flyingCard",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=11,soundFileName="flyingCard"}},
{ "hasami",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=5,soundFileName="hasami"}},
{ "sword5",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="sword5"}},
{ "beron",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="beron"}},
{ "fire3",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="fire3"}},
{ "fire4",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="fire4"}},
{ "sword6",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=6,soundFileName="sword6"}},
{ "ax",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="hammer03_"}},
{ "candyHammer",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=6,soundFileName="hammer03_"}},
{ "thunder02",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=10,soundFileName="thunder02"}},
{ "houcho02",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="houcho01"}},
{ "darkFrame",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=11,soundFileName="fire5"}},
{ "fire5",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=12,soundFileName="fire5"}},
{ "spear03",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="spear02"}},
{ "sword7",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=7,soundFileName="sword7_"}},
{ "sword8",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="sword8_"}},
{ "twinGun02",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="twinGun02_"}},
{ "twinGun03",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=8,soundFileName="twinGun03_"}},
{ "spear04",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="spear04_"}},
{ "bazooka02",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="bazooka02_"}},
{ "hammer02",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=5,soundFileName="hammer02_"}},
{ "egg02",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=11,soundFileName="egg02_"}},
{ "cream",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=15,soundFileName="cream_"}},
{ "hammer03",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="hammer03_"}},
{ "billsRed",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=12,soundFileName="bills"}},
{ "billsGreen",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=12,soundFileName="bills"}},
{ "laser",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=6,soundFileName="bills"}},
{ "billsYellow",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=12,soundFileName="bills"}},
{ "magican_bule",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=9,soundFileName="magican_bule"}},
{ "magican_magican",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=14,soundFileName="magican_magican"}},
{ "farm_cat",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=7,soundFileName="farm_cat"}},
{ "magican_snow",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=17,soundFileName="magican_snow"}},
{ "magican_tact",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=18,soundFileName="magican_tact"}},
{ "magican_butterfly",new EffectSettingBase(){atlasName="AttackEffect2Texture",frameCount=10,soundFileName="magican_tact"}},
{ "magican_lauren",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=8,soundFileName="fire4"}},	
{ "magican_baba",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=15,soundFileName="magican_baba"}},
{ "pirates_kyouka",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=9,soundFileName="pirates_kyouka"}},
{ "princessCharlotte_01",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=8,soundFileName="bom26_b_"}},
{ "princessKyoka_01",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=5,soundFileName="hit14_b_"}},
{ "princessManami_01",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="burst00_"}},
{ "princessSakura_01",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=15,soundFileName="mecha07_"}},	
{ "devil_manami",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=15,soundFileName="devil_manami"}},
{ "magican_riley",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=6,soundFileName="hammer03_"}},
{ "magican_olivia",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=6,soundFileName="twinGun03_"}},
{ "magican_lantern",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=14,soundFileName="magican_lantern"}},
{ "magican_brush",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=5,soundFileName="kama01"}},
{ "magican_koyomi",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=5,soundFileName="souken01"}},
{ "devil_charlotte",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=5,soundFileName="kama01"}},
{ "angel_sakura",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=17,soundFileName="magican_tact"}},	
{ "magican_magican4",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=15,soundFileName="hit_p08_c_"}},
{ "magican_magican5",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=17,soundFileName="04_attack"}},
{ "magicsword",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=6,soundFileName="burst00_"}},
{ "whip",new EffectSettingBase(){atlasName="AttackEffect1Texture",frameCount=8,soundFileName="04_attack"}},
{ "magican_mari",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=10,soundFileName="swing14_"}},
{ "idol_magican",new EffectSettingBase(){atlasName="AttackEffect3Texture",frameCount=10,soundFileName="bom34_"}},
{ "Mahiro",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=8,soundFileName="10_attack_"}},
{ "Mei",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=6,soundFileName="bom28_b_"}},
{ "Yuuri",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=9,soundFileName="bom30_"}},
{ "Reina",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=8,soundFileName="kyouka_"}},
{ "Hanna",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=7,soundFileName="bom26_b_"}},
{ "Raila",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=15,soundFileName="04_attack"}},
{ "Kaede",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=11,soundFileName="swing14_"}},
{ "Yukina",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=12,soundFileName="gun28_"}},
{ "Kotono",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=12,soundFileName="bosu15_"}},	
{ "nathalie",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=9,soundFileName="nathalie"}},	
{ "misia",new EffectSettingBase(){atlasName="AttackEffect4Texture",frameCount=8,soundFileName="misia"}},	

	};

	/// <summary>
	/// Returns an offset in the XY plane built from two independent draws. It reads no table data
	/// and keeps no state, so every call is a fresh sample.
	/// </summary>
	public static Vector3 GetRandomPosition(){
		// Both bounds are int literals, so the int overload of Random.Range runs. Its upper bound
		// is excluded, giving a whole number from -100 to 99 that is then widened to float: never
		// a fraction and never 100.
		float x=Random.Range(-100,100);
		// Drawn separately from x, so each of the 200 × 200 = 40000 integer points in the square
		// is equally likely. The range leans one step toward negative: -100 is reachable but +100
		// is not.
		float y=Random.Range(-100,100);
		// Z is fixed at 0 so the point stays in the plane of the other two axes.
		return new Vector3(x,y,0);
	}
}
