/*
 * Defines booster effect types and a static table of boosters, each naming up to two material
 * costs, an effect type with a value, an optional target girl and unlock conditions. Callers read
 * the table only through the two static getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosterSetting
{
	public enum BoosterEffectiveType{
		AllAttack,//全体攻撃上昇
		GirlAttack,//個人攻撃上昇
		GirlEvolution//個人進化素材補正
	}
	
	public class BoosterSettingBase{
		public int id;
		public string name;
		public string body;
		public string iconFile;
		public int needMaterial1Number;
		public int needMaterial1Count;
		public int needMaterial2Number;
		public int needMaterial2Count;
		public BoosterEffectiveType effectiveType;
		public int effective;
		public int targetGirlId;
		//開放条件
		public int conditionStage;
		public int conditionGameClearCount;
		public int sort;
		//ID
		//name
		//本文
		//使用素材1,2
		//効果の種類、数値、対象者(個人の場合のみ),
		//解放条件
	}

	/// <summary>
	/// Holds only id 1, so GetBoosterSetting with any other id throws KeyNotFoundException.
	/// </summary>
	static Dictionary<int,BoosterSettingBase> boosterSetting=new Dictionary <int,BoosterSettingBase>() {
		{1,new BoosterSettingBase(){
			id=1,name="魔法少女サクラ10%UP",body="",
			iconFile="Icon_girl1",
			needMaterial1Number=1,needMaterial1Count=1,
			effectiveType=BoosterEffectiveType.GirlAttack,
			effective=10,
			targetGirlId=GirlSetting.GirlId.Kyouka,
			sort=1000010
		}}
	};
	
	public static Dictionary<int,BoosterSettingBase> GetBoosterList(){
		// Returns the shared dictionary itself, so changes made by a caller alter the table for
		// everyone.
		return boosterSetting;
	}
	
	public static BoosterSettingBase GetBoosterSetting(int boosterId){
		return boosterSetting[boosterId];
	}
}
