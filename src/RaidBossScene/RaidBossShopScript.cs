/*
 * Runs the raid boss shop screen. Initialize wires the click handlers, OnChangeScenery resets
 * shared UI on scene change, and SetListImage reads the player's raid boss levels to show
 * next-level prices and effects. A buy button stores its type and number in static fields, and
 * OpenKakuninPopUp looks up the price in itemPrice under the key type+number and shows the
 * confirmation popup. The popup's get button runs BuyItem, which checks the stone balance, spends
 * stones through GentlemanStone.UseStone, and on success raises the level and redraws the list.
 * The static helpers write the stone balance only while the "RaidBossShop" layout is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;

namespace RaidBossScene
{
	public class RaidBossShopScript : SceneryBase, ISceneryBase
	{
		public static RaidBoss.RankingDataBase selfRankingData;
		
		public static RaidBoss.RankingDataBase[] rankingData;
		
		public static int rankingIndex = 0;


		/// <summary>
		/// Holds "summon", "item" or "oniMusou". Together with buyingItemNumber it forms the
		/// itemPrice key and the popup sprite suffix, and it picks the branch in BuyItem.
		/// </summary>
		public static string buyingItemType = string.Empty;
		
		/// <summary>
		/// 1–2 for summons, 1–6 for items and 0 for oniMusou, which gives keys such as "summon2",
		/// "item6" or "oniMusou0".
		/// </summary>
		public static int buyingItemNumber = 0;
		
		/// <summary>
		/// Copied from itemPrice when the popup opens, so BuyItem charges the price the popup
		/// showed even after SetListImage rewrites itemPrice.
		/// </summary>
		public static int buyingItemPrice = 0;
		
		
		/// <summary>
		/// SetListImage writes an entry only for a purchase below its level cap. An entry left from
		/// an earlier refresh stays, but its buy button is hidden.
		/// </summary>
		public static Dictionary<string, int> itemPrice = new Dictionary<string, int>();
		
		public RaidBossShopScript(string layoutName) : base(layoutName){}
		
		public void Initialize()
		{
			//戻るボタン
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), delegate() { SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop"); });
			
			//ダイヤ購入ボタン
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_ButtonBuyStone"), delegate() { SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy"); });
			
			//無料でもらう
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_ButtonFreeStone"), delegate()
				{ UnityEngine.GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
                AppSetting.launchOfferWall_metaps();
				});
			
			//劾物購入設定
			for(int i = 1; i <= 2; ++i){
				// The for variable is shared by every iteration, so without this copy each
				// delegate would read its final value, 3.
				int i_copy = i; //クロージャ回避↓
				ClickEvent.SetOnClickEvent(Find("Scroll/Summon/Summon" + i_copy + "/BuyButton"), delegate(){
					// OpenKakuninPopUp runs before SetListImage, so it reads the itemPrice entry
					// filled by the previous refresh, such as the one in OnChangeScenery.
					buyingItemType = "summon";
					buyingItemNumber = i_copy;
					OpenKakuninPopUp();
					SetListImage();
				});
			}			
			for(int i = 1; i <= 6; ++i){
				// Same per-iteration copy; without it every item button would see 7.
				int i_copy = i; //クロージャ回避↓
				ClickEvent.SetOnClickEvent(Find("Scroll/Item/Item" + i_copy + "/BuyButton"), delegate(){
					buyingItemType = "item";
					buyingItemNumber = i_copy;
					OpenKakuninPopUp();
					SetListImage();
				});
			}
			
			//鬼無双設定
			ClickEvent.SetOnClickEvent(Find("Scroll/OniMusou/BuyButton"), delegate()
				{ buyingItemType = "oniMusou"; buyingItemNumber = 0; OpenKakuninPopUp(); SetListImage(); });
			
			//購入確認ポップ設定------------------------------------
			ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_Peke"), delegate(){ Hide("PopUp_kakunin"); });
			
			
			// BuyItem acts on whatever buying* fields the last buy button set.
			ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_Get"), delegate(){ BuyItem(); });
			
			ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_BuyStone"), delegate() { SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy"); });
			
			ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_FreeStone"), delegate()
				{ UnityEngine.GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
                AppSetting.launchOfferWall_metaps();
				});
			
			//店切り替え-------------------------------------
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_TabBattleShop"), delegate() { SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop"); });
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_TabFarmShop"), delegate() { SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmShop"); });
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_TabPVPShop"), delegate() { SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop"); });
			
			//バグ報告 ----------------------------------
			ClickEvent.SetOnClickEvent(Find("Scroll/errorReport"), delegate() { Application.OpenURL( "http://app-point.example/error_report/index.html?uuid=" + Globals.UUID + "&app_id=" + Globals.dornetroAppId); });
		}
		
		
		public void OnChangeScenery()
		{
			// Hiding the popup here means a confirmation left open from an earlier visit does not
			// reappear.
			Sequencer.ResetAll();
			
			Control.subLayouts["BottomButtons"].SetActive(true);
			Control.subLayouts["HeaderCounter"].SetActive(true);
			
			Hide("PopUp_kakunin");
			
			// The PVP shop tab is shown only when a user name is set.
			if(UserData.getUserName() == string.Empty){
				Hide("Scroll/Info/Shop_TabPVPShop");
			}
			else {
				Show("Scroll/Info/Shop_TabPVPShop");
			}
			
			Sound.RaidBossBGM();
			
			// Fills itemPrice before any buy button can be pressed, because OpenKakuninPopUp reads
			// it.
			SetListImage();
		}
		
		
		public void Loop()
		{
		}
		
		/// <summary>
		/// For a level L below the cap, prices and target effects come from index L+1. For example,
		/// common1Level 2 gives price summonPrice[1][3] and the label
		/// "summonEffective[1][2]⇒summonEffective[1][3]%".
		/// </summary>
		public void SetListImage()
		{
			for(int i = 1; i <= 2; ++i){
				
				// Summons cap at level 5. At the cap all buttons and the price are hidden, the
				// damage sprite uses the current level and the effect label is fixed at 80%.
				if(UserData.GetRaidBossStatusInt("common" + i + "Level") >= 5){
					Hide("Scroll/Summon/Summon" + i + "/BuyButton");
					Hide("Scroll/Summon/Summon" + i + "/BuyButton_g");
					Hide("Scroll/Summon/Summon" + i + "/Price");
					Find("Scroll/Summon/Summon" + i + "/Damage").GetComponent<UISprite>().spriteName = "Shop_SummonDamage" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level")];
					Find("Scroll/Summon/Summon" + i + "/Effective").GetComponent<UILabel>().text = "80%";
				}
				else{
					Hide("Scroll/Summon/Summon" + i + "/BuyButton_g");
					
					// Level stays below 5 in this branch, so each summonPrice[i] and
					// summonEffective[i] table must reach index 5.
					itemPrice["summon" + i] = RaidBossSetting.summonPrice[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1];
					Find("Scroll/Summon/Summon" + i + "/Price").GetComponent<UILabel>().text = "" + itemPrice["summon" + i];
					
					Find("Scroll/Summon/Summon" + i + "/Damage").GetComponent<UISprite>().spriteName = "Shop_SummonDamage" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1];
					Find("Scroll/Summon/Summon" + i + "/Effective").GetComponent<UILabel>().text = "" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level")] + "⇒" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1] + "%";
				}
			}
			
			for(int i = 1; i <= 6; ++i){
				
				// Items cap at level 3, so the price tables are read up to index 3.
				if(UserData.GetRaidBossStatusInt("item" + i + "Level") >= 3){
					Hide("Scroll/Item/Item" + i + "/BuyButton");
					Hide("Scroll/Item/Item" + i + "/BuyButton_g");
					Hide("Scroll/Item/Item" + i + "/Price");
				}else{
					Hide("Scroll/Item/Item" + i + "/BuyButton_g");

					itemPrice["item" + i] = RaidBossSetting.itemPrice[i][UserData.GetRaidBossStatusInt("item" + i + "Level") + 1];
					Find("Scroll/Item/Item" + i + "/Price").GetComponent<UILabel>().text = "" + itemPrice["item" + i];
				}
			}
			
			// oniMusou caps at level 3. At the cap the label shows only the current boss count and
			// attack count, and the sprite is suffixed with the current boss count.
			if(UserData.GetRaidBossStatusInt("oniMusouLevel") >= 3){
				Hide("Scroll/OniMusou/BuyButton");
				Hide("Scroll/OniMusou/Price");
				
				string raidBossText = string.Empty;
				raidBossText += ("" + RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]) + "匹\n";
				
				raidBossText += ("" +		RaidBossSetting.oniMusouDamageCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]) + "回攻撃";
				
				Find("Scroll/OniMusou/Effective").GetComponent<UILabel>().text = raidBossText;
				
				Find("Scroll/OniMusou/OniMusouEffective").GetComponent<UISprite>().spriteName =
					"Shop_OniMusouEffective" + RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")];
			}else{
				// Below the cap the label pairs current and next values as "now ⇒ next", and the
				// sprite takes the next level's boss count.
				Find("Scroll/OniMusou/Price").GetComponent<UILabel>().text = "" + RaidBossSetting.oniMusouPrice[UserData.GetRaidBossStatusInt("oniMusouLevel") + 1];
				
				string raidBossText = string.Empty;
				raidBossText += ("" + RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]) + "匹 ⇒ ";
				raidBossText += ("" + RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel") + 1]) + "匹\n";
				
				raidBossText += ("" +		RaidBossSetting.oniMusouDamageCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]) + "回攻撃 ⇒ ";
				raidBossText += ("" +		RaidBossSetting.oniMusouDamageCount[UserData.GetRaidBossStatusInt("oniMusouLevel") + 1]) + "回攻撃";
				
				Find("Scroll/OniMusou/Effective").GetComponent<UILabel>().text = raidBossText;
				
				Find("Scroll/OniMusou/OniMusouEffective").GetComponent<UISprite>().spriteName =
					"Shop_OniMusouEffective" + RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel") + 1];
				
				// Stored under "oniMusou0" because its button sets buyingItemNumber to 0.
				itemPrice["oniMusou0"] = RaidBossSetting.oniMusouPrice[UserData.GetRaidBossStatusInt("oniMusouLevel") + 1];
			}
			
			
			// Info labels show the next-level effect. Items 2 and 5 are shown in percent and the
			// others as a multiplier.
			Find("Scroll/Item/Item1/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level") + 1] + "倍";
			Find("Scroll/Item/Item2/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level") + 1] + "％";
			Find("Scroll/Item/Item3/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level") + 1] + "倍";
			Find("Scroll/Item/Item4/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level") + 1] + "倍";
			Find("Scroll/Item/Item5/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level") + 1] + "％";
			Find("Scroll/Item/Item6/Info").GetComponent<UILabel>().text = "" +	RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level") + 1] + "倍";
			
			var tmp = RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];
			// A current value of 1 for items 1 and 4 is shown as 0, so 1 ⇒ 2 would read "0 ⇒ 2倍".
			if(tmp == 1) tmp = 0;
			
			var tmp2 = RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];
			if(tmp2 == 1) tmp2 = 0;


			Find("Scroll/Item/Item1/Effective").GetComponent<UILabel>().text = "" + tmp +	" ⇒ " + RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level") + 1] + "倍";
			Find("Scroll/Item/Item2/Effective").GetComponent<UILabel>().text = "" + RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")] +	" ⇒ " + RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level") + 1] + "％";
			Find("Scroll/Item/Item3/Effective").GetComponent<UILabel>().text = "" + RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")] +	" ⇒ " + RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level") + 1] + "倍";
			Find("Scroll/Item/Item4/Effective").GetComponent<UILabel>().text = "" + tmp2 +	" ⇒ " + RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level") + 1] + "倍";
			Find("Scroll/Item/Item5/Effective").GetComponent<UILabel>().text = "" + RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")] +	" ⇒ " + RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level") + 1] + "％";
			Find("Scroll/Item/Item6/Effective").GetComponent<UILabel>().text = "" + RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")] +	" ⇒ " + RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level") + 1] + "倍";
		}

		/// <summary>
		/// Writes the balance to both the shop's label and the popup's label. The bracketed hex
		/// prefix is an NGUI color tag (black here, red in the error variant).
		/// </summary>
		public static void SetGentlemanStoneImage(int stoneCount)
		{
			if(Control.layouts.ContainsKey("RaidBossShop") == true){
				Control.layouts["RaidBossShop"].transform.Find("Scroll/Info/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
				Control.layouts["RaidBossShop"].transform.Find("PopUp_kakunin/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
			}
		}
		
		public static void SetGentlemanStoneErrorImage()
		{
			// Without the loaded layout both helpers do nothing, so they can be called from
			// outside this scene.
			if(Control.layouts.ContainsKey("RaidBossShop") == true){
				Control.layouts["RaidBossShop"].transform.Find("Scroll/Info/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
				Control.layouts["RaidBossShop"].transform.Find("PopUp_kakunin/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
			}
		}
		
		
		
		public void OpenKakuninPopUp()
		{
			// The key is built by concatenation, such as "item"+3 giving "item3". The Dictionary
			// indexer throws KeyNotFoundException if SetListImage has not written that key.
			Find("PopUp_kakunin/Price").GetComponent<UILabel>().text = "" + itemPrice[buyingItemType + buyingItemNumber] + "ダイヤで購入";

			// The sprite name follows the same pattern, such as "ShopPopUp_item3".
			Find("PopUp_kakunin/ItemImage").GetComponent<UISprite>().spriteName = "ShopPopUp_" + buyingItemType + buyingItemNumber;
			
			buyingItemPrice = itemPrice[buyingItemType + buyingItemNumber];
			
			Show("PopUp_kakunin");
		}
		
		
		private void BuyItem()
		{
			//ダイヤで購入
			if(!GentlemanStone.IsBuyable(buyingItemPrice)){
				Hide("PopUp_kakunin");
				Control.subLayouts["PopUp_Tarinai"].SetActive(true);
				return;
			}
			
			switch(buyingItemType){
			case "summon":
					// UseStone takes the amount, a tag string, a success callback and a failure
					// callback.
					GentlemanStone.UseStone(buyingItemPrice, "BuyRaidBossSummon" + buyingItemNumber,
					delegate(){
						// The level must rise before SetListImage so the redraw shows the next
						// price, or the cap state.
						UserData.BuyRaidBossSummon(buyingItemNumber);
						Sound.RaidBoss_BuySummon();
						
						SetListImage();
						
						Hide("PopUp_kakunin");

						// The balance labels are refreshed only after the purchase succeeds.
						GentlemanStone.SetGentlemanStoneImages();
                    },
					()=>{
						// On failure the popup closes and PopUp_Error opens, and no level is
						// changed here.
						Hide("PopUp_kakunin");
						Control.subLayouts["PopUp_Error"].SetActive(true);
					});
			
				break;
				
			case "item":
					// The tag carries the item number, like the summon tag.
					GentlemanStone.UseStone(buyingItemPrice, "BuyRaidBossBomb" + buyingItemNumber,
					delegate(){
						UserData.BuyRaidBossItem(buyingItemNumber);
						Sound.RaidBoss_BuyItem();
						
						SetListImage();
						
						Hide("PopUp_kakunin");

						GentlemanStone.SetGentlemanStoneImages();
                    },
					()=>{
						Hide("PopUp_kakunin");
						Control.subLayouts["PopUp_Error"].SetActive(true);
					});
			
				break;
				
			case "oniMusou":
					// There is only one oniMusou entry, so the tag has no number.
					GentlemanStone.UseStone(buyingItemPrice, "BuyRaidBossOniMusou",
					delegate(){
						UserData.BuyRaidBossOniMusou();
						Sound.BuyItem();
						SetListImage();
						Hide("PopUp_kakunin");

						GentlemanStone.SetGentlemanStoneImages();
                    },
					()=>{
						Hide("PopUp_kakunin");
						Control.subLayouts["PopUp_Error"].SetActive(true);
                    }
					);
				
				break;
			}
		}
	}
}
