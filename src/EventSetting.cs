/*
 * Stores the static text for boss events plus an opening and two endings, all as EventSettingBase
 * records. The boss table is keyed by the numbers 1 to 31, each entry with two titles and a talk
 * array, while the opening and endings set only talk lines. Only the opening has any talk lines;
 * every boss entry and both endings hold empty arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventSetting
{
	/**
	 * イベント設定情報
	 */ 
	public class EventSettingBase{
		/// <summary>
		/// Matches the dictionary key in every boss entry; the opening and endings leave it at the
		/// default 0.
		/// </summary>
		public int id;
		/// <summary>
		/// Null for the opening and both endings, since their initializers set only talk.
		/// </summary>
		public string title1;
		public string title2;
		/// <summary>
		/// One string per line of dialogue. Each opening line packs several comma-separated fields,
		/// some padded with spaces, so splitting on commas yields untrimmed pieces. An empty array
		/// means a loop over it runs zero times.
		/// </summary>
		public string[] talk;
	}
	
	/**
	 * イベント設定
	 */
	public static Dictionary<int,EventSettingBase> eventSetting=new Dictionary<int, EventSettingBase>() {
		{1,new EventSettingBase(){id=1,title1="第1のボス",title2="歯医者さんの悩み",talk=new string[]{}}},
		{2,new EventSettingBase(){id=2,title1="第2のボス",title2="はかない命",talk=new string[]{}}},
		{3,new EventSettingBase(){id=3,title1="第3のボス",title2="パン屋の悩み",talk=new string[]{}}},
		{4,new EventSettingBase(){id=4,title1="第4のボス",title2="クリニックの悩み",talk=new string[]{}}},
		{5,new EventSettingBase(){id=5,title1="第5のボス",title2="僕の生き方",talk=new string[]{}}},
		{6,new EventSettingBase(){id=6,title1="第6のボス",title2="運転手",talk=new string[]{}}},
		{7,new EventSettingBase(){id=7,title1="第7のボス",title2="新商品の迷走",talk=new string[]{}}},
		{8,new EventSettingBase(){id=8,title1="第8のボス",title2="隠し味",talk=new string[]{}}},
		{9,new EventSettingBase(){id=9,title1="第9のボス",title2="医者になれない",talk=new string[]{}}},
		{10,new EventSettingBase(){id=10,title1="第10のボス",title2="衣装の効果",talk=new string[]{}}},
		{11,new EventSettingBase(){id=11,title1="第11のボス",title2="美容師の悩み",talk=new string[]{}}},
		{12,new EventSettingBase(){id=12,title1="第12のボス",title2="次世代コンビニ",talk=new string[]{}}},
		{13,new EventSettingBase(){id=13,title1="第13のボス",title2="便利な冷蔵庫",talk=new string[]{}}},
		{14,new EventSettingBase(){id=14,title1="第14のボス",title2="専門店を経営",talk=new string[]{}}},
		{15,new EventSettingBase(){id=15,title1="第15のボス",title2="気まぐれシェフ",talk=new string[]{}}},
		{16,new EventSettingBase(){id=16,title1="第16のボス",title2="大事なのはお金じゃない",talk=new string[]{}}},
		{17,new EventSettingBase(){id=17,title1="第17のボス",title2="新メニュー",talk=new string[]{}}},
		{18,new EventSettingBase(){id=18,title1="第18のボス",title2="おむすび屋さん",talk=new string[]{}}},
		{19,new EventSettingBase(){id=19,title1="第19のボス",title2="デパートの理念",talk=new string[]{}}},
		{20,new EventSettingBase(){id=20,title1="第20のボス",title2="新鋭レースクイーン",talk=new string[]{}}},
		{21,new EventSettingBase(){id=21,title1="第21のボス",title2="元凶",talk=new string[]{}}},
		{22,new EventSettingBase(){id=22,title1="第22のボス",title2="弁護士",talk=new string[]{}}},
		{23,new EventSettingBase(){id=23,title1="第23のボス",title2="謎解きバー",talk=new string[]{}}},
		{24,new EventSettingBase(){id=24,title1="第24のボス",title2="まだまだ・・",talk=new string[]{}}},
		{25,new EventSettingBase(){id=25,title1="第25のボス",title2="ものづくり日本",talk=new string[]{}}},
		{26,new EventSettingBase(){id=26,title1="第26のボス",title2="焼肉屋さん",talk=new string[]{}}},
		{27,new EventSettingBase(){id=27,title1="第27のボス",title2="節約タイプ",talk=new string[]{}}},
		{28,new EventSettingBase(){id=28,title1="第28のボス",title2="流行にのりたい",talk=new string[]{}}},
		{29,new EventSettingBase(){id=29,title1="第29のボス",title2="ターゲット発見",talk=new string[]{}}},
		{30,new EventSettingBase(){id=30,title1="第30のボス",title2="論文制作",talk=new string[]{}}},
		{31,new EventSettingBase(){id=31,title1="第31のボス",title2="迷走が止まらない",talk=new string[]{}}}
	};
	
	/**
	 * オープニング
	 */
	public static EventSettingBase opening=new EventSettingBase(){
		talk=new string[]{
			"charlotte, Hohoemi, g01_,normal, [000000]ここは豚さん達が札束と暮らす夢の国です",
			"charlotte, Warai  , g02_,normal, [000000]豚さん達は札束が大好きです",
			"charlotte, Hohoemi, g03_,normal, [000000]そして",
			"charlotte, Komari , g04_,normal, [000000]女の子達も札束が大好きなんです！！",
			"charlotte, Hohoemi, g05_,normal, [000000]なので",
			"charlotte, Warai  , g06_, big  , [000000]どんどんお金を稼いじゃいましょう♪"
		}
	};
	
	/**
	 * エンディング悪
	 */ 
	public static EventSettingBase ending1=new EventSettingBase(){
		talk=new string[]{}
	};
	
	/**
	 * エンディング善
	 */ 
	public static EventSettingBase ending2=new EventSettingBase(){
		talk=new string[]{}
	};
	
}
