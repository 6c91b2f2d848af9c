/*
 * Holds the static table of adventures and rolls the rewards for one adventure.
 * GetReadAdventureData looks up an adventure's settings and computes its gold from the party's
 * total PPS. It then picks one drop-table entry per material slot for the current stage and
 * flattens the picks into a single reward array. The three drop tables are read in parallel by the
 * same stage index.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public class AdventureSetting
{
	//冒険ID
	public class adventureId
	{
		public static int min30 = 1;
		public static int hour4 = 2;
		public static int hour8 = 3;
		public static int premium8 = 4;
	}
	//冒険設定
	public static Dictionary <int, AdventureSettingBase> adventureSetting = new Dictionary<int, AdventureSettingBase> () {
		{ adventureId.min30,new AdventureSettingBase(){
			id=adventureId.min30,name="泉のほとり",time=60*3,timeString="3分",
			materialIcon=1,materialCount=1
			,getGoldMagnification=new BigInteger("0")}},
		{ adventureId.hour4,new AdventureSettingBase(){
			id=adventureId.hour4,name="スライムの谷",time=60*30,timeString="30分",
			goldIcon=3,materialIcon=3,materialCount=3
			,getGoldMagnification=new BigInteger("1")}},
		{ adventureId.hour8,new AdventureSettingBase(){
			id=adventureId.hour8,name="プルプルの碧海",time=60*120,timeString="2時間",
			goldIcon=9,materialIcon=9,materialCount=9
			,getGoldMagnification=new BigInteger("1")}},
		{ adventureId.premium8,new AdventureSettingBase(){
			id=adventureId.premium8,name="地獄の氷山",premiumFlag=true,diaPrice=100,time=60*120,timeString="2時間",
			goldIcon=8,materialIcon=8,materialCount=24
			,getGoldMagnification=new BigInteger("4")}},
	};

	//討伐落し物
	public static StageSetting.treasureSetting[][] ooatariTable = {
		new StageSetting.treasureSetting[]{},
		new StageSetting.treasureSetting[]{new StageSetting.treasureSetting{type=StageSetting.TreasureType.Material1,count=new BigInteger("2")}},
	};
	/// <summary>
	/// Index 0 is an empty drop and index 1 holds the single stage entry. The stage index is
	/// clamped to the shortest table, so here every stage from 1 upward reads index 1.
	/// </summary>
	public static StageSetting.treasureSetting[][] atariTable = {
		new StageSetting.treasureSetting[]{},
		new StageSetting.treasureSetting[]{new StageSetting.treasureSetting{type=StageSetting.TreasureType.Material1,count=new BigInteger("2")}},
	};
	public static StageSetting.treasureSetting[][] hazureTable = {
		new StageSetting.treasureSetting[]{},
		new StageSetting.treasureSetting[]{new StageSetting.treasureSetting{type=StageSetting.TreasureType.Material1,count=new BigInteger("1")}},
	};
	
	
	//冒険id,材料
	public class ReadAdventureData
	{
		public int id;
		public string timeString;
		public BigInteger getGold;
		public StageSetting.treasureSetting[] clearBonus;
		
	}
	
	
	//冒険設定
	public class AdventureSettingBase
	{
		public int id;
		public string name;
		public bool premiumFlag;
		public int diaPrice;
		//条件
		public int time;
		/// <summary>
		/// Display text only; the duration in seconds is the separate time field, for example 60*30
		/// = 1800 for hour4.
		/// </summary>
		public string timeString;
		//ボタン画像差し
		public int goldIcon;
		public int materialIcon;
		//材料冒険取得個数
		public int materialCount;
		public BigInteger getGoldMagnification;
	}
	
	
	
	/**
	 * 冒険取得情報
	 */ 
	public static ReadAdventureData GetReadAdventureData(int adventure_id){
		ReadAdventureData read=new ReadAdventureData();
		AdventureSettingBase base1=adventureSetting[adventure_id];
		read.id=base1.id;
		read.timeString=base1.timeString;
		// Gold is total PPS × magnification × 3600. With a PPS of 10, hour8 gives 36000, premium8
		// gives 144000, and min30 gives 0 because its magnification is 0.
		read.getGold=BattleMemberController.GetTotalPPS()*base1.getGoldMagnification*3600;
		//ステージごとにクリア時にもらえる材料の取得方法。		
		List <StageSetting.treasureSetting[]> list=new List <StageSetting.treasureSetting[]> ();
		int stageId=UserData.GetPlayingStageId();
		
		//2周目以降は31を参照する
		if(UserData.GetGameClearCount()>=2) stageId=31;
		// Clamping keeps the index inside all three tables; a clear count of 2 or more sets 31,
		// which the clamp turns into 1.
		stageId=Mathf.Min(stageId,ooatariTable.Length-1,atariTable.Length-1,hazureTable.Length-1);
		
		for(int a=1;a<=base1.materialCount;a++){
			// Random.Range with int bounds excludes the upper bound, so dice runs from 1 to 10.
			// Each slot therefore picks ooatariTable 10% of the time, atariTable 20% and
			// hazureTable 70%.
			int dice=Random.Range(1,10+1);
			if(dice==1){
				list.Add(ooatariTable[stageId]);
			}else if(dice==2 || dice==3){
				list.Add(atariTable[stageId]);
			}else{
				list.Add(hazureTable[stageId]);
			}
		}
		//premiumなら最初の1つは大当たり
		if(adventure_id==adventureId.premium8){
			// This overwrites the first roll after the loop, so premium8 needs a materialCount of
			// at least 1; with 24 slots the other 23 stay random.
			list[0]=ooatariTable[stageId];
		}
		if(adventure_id==adventureId.hour4){
			// Applied after the gold formula, so a PPS of 10 gives 36000 / 4 = 9000.
			read.getGold/=4;
		}
		List <StageSetting.treasureSetting> clearBonus=new List<StageSetting.treasureSetting>();
		foreach(StageSetting.treasureSetting[] treasureArray in list){
			foreach(StageSetting.treasureSetting ts in treasureArray){
				clearBonus.Add(ts);
			}
		}
		read.clearBonus=clearBonus.ToArray();
		return read;
	}
	
}
