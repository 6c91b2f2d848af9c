/*
 * Runs a shop screen where the player spends battle points or diamonds on help characters, skill
 * materials and gold. Initialize caches hidden row templates and wires the fixed buttons.
 * OnChangeScenery resets popups, tabs and scrolling, then SetImages rebuilds the character, gold
 * and skill rows from PVPSetting and UserData. A buy tap stores the price, kind and id in the
 * shared buyPrice, buyType and buyId fields. A Click method then checks the balance and opens a
 * confirmation popup, and its Get button calls BuyBP or BuyDia, which check the balance again,
 * apply the purchase and rebuild the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using PVPScene;
using ScottGarland;
using static com.dornetro.unityLibraries.LS;


namespace PVPScene
{
	/// <summary>
	/// Screen controller for the shop layout; the three purchase fields below carry one pending
	/// purchase from the row tap to the confirmation button.
	/// </summary>
	public class PVPShop :SceneryBase, ISceneryBase
	{

		//itemList
		GameObject listBaseDia;
		GameObject listBaseLimited;
		GameObject listBaseBP;
		GameObject listBaseSkill;

		/// <summary>
		/// Chooses what BuyBP and BuyDia apply: "chara", "gold" or "skillMaterial"; any other value
		/// changes nothing beyond the payment.
		/// </summary>
		string buyType = "";
		/// <summary>
		/// Holds a character id, a material id, or for gold the number of seconds of total PPS to
		/// grant (3600, 36000 or 360000).
		/// </summary>
		int buyId;
		BigInteger buyPrice;
		BigInteger[] goldPrice;

		/// <summary>
		/// Maps a campaign id to the character id sold as a limited diamond row while that campaign
		/// is current; campaign 9, for example, adds character 5002.
		/// </summary>
		Dictionary<int, int> limitedChara = new Dictionary<int, int> (){ {8, 5001}, {9, 5002}, {10, 5003}, {11, 5006} };



		/// <summary>
		/// Fills the gold price table; entries 1 to 3 are the battle-point prices of the three gold
		/// packs, so pack 2 costs 1000.
		/// </summary>
		public PVPShop (string layoutName) : base(layoutName)
		{
			goldPrice = new BigInteger[]{ new BigInteger ("0"), new BigInteger ("100"), new BigInteger ("1000"), new BigInteger ("10000") };
		}


		/// <summary>
		/// One-shot flag read by OnChangeScenery to open on the battle-point tab instead of the
		/// diamond tab; it is set back to false once read.
		/// </summary>
		public static bool bpTabView = false;

		/// <summary>
		/// One-shot flag read by OnChangeScenery to open on the skill category instead of the
		/// helper category; it is set back to false once read.
		/// </summary>
		public static bool skillCategoryView = false;


		/// <summary>
		/// Must run before SetImages, because SetImages clones the four row templates cached here.
		/// The templates are deactivated so they never show as rows themselves.
		/// </summary>
		public void Initialize ()
		{

			listBaseDia = Find ("Scroll/Helper/DiaItems/ListBase");
			listBaseDia.SetActive (false);
			listBaseBP = Find ("Scroll/Helper/BPItems/ListBase");
			listBaseBP.SetActive (false);
			listBaseLimited = Find ("Scroll/Helper/DiaItems/ListLimitedBase");
			listBaseLimited.SetActive (false);

			listBaseSkill = Find ("Scroll/Skill/ListBase");
			listBaseSkill.SetActive (false);

			// Each handler below is bound once to a fixed object of the layout; most of them just
			// change scene through a blackout transition.
			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Matching_HeaderButtonTop"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PVPTop", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Tab/Shop_TabFarm"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("FarmScene", "FarmShop", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Tab/Shop_TabRaidBoss"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Tab/Shop_TabBattle"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop", false);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			// Opening the enlarged image hides the shared bottom bar, and its back button below
			// shows the bar again; OnChangeScenery also shows it in case the screen was left with
			// the popup open.
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/Shop_image3"),	() => {
				Control.subLayouts["BottomButtons"].SetActive(false);
				this.Show(new string[]{"PopUp_Kakudai"});
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("PopUp_Kakudai/Shop_kakudaiBack"),	() => {
				Control.subLayouts["BottomButtons"].SetActive(true);
				this.Hide(new string[]{"PopUp_Kakudai"});
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/Shop_ButtonMemberEdit"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "MemberEdit", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			//BP一覧
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/BPItems/Tab/Shop_ItemTab_Dia"),	() => {
				// The diamond and battle-point lists share one area, so one is always hidden when
				// the other is shown.
				this.Hide(new string[]{"Scroll/Helper/BPItems"});
				this.Show(new string[]{"Scroll/Helper/DiaItems"});
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			//ダイヤ一覧
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/DiaItems/Tab/Shop_ItemTab_BP"),	() => {
				this.Show(new string[]{"Scroll/Helper/BPItems"});
				this.Hide(new string[]{"Scroll/Helper/DiaItems"});
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			// buyPrice and buyType are set before ClickBPGold because it compares buyPrice against
			// the balance; the argument is the number of seconds of PPS the pack grants.
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/BPItems/Gold/ListGold1/Shop_ButtonBuy"),	() => {
				buyPrice = goldPrice[1];
				buyType = "gold";
				ClickBPGold(3600);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/BPItems/Gold/ListGold2/Shop_ButtonBuy"),	() => {
				buyPrice = goldPrice[2];
				buyType = "gold";
				ClickBPGold(36000);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/BPItems/Gold/ListGold3/Shop_ButtonBuy"),	() => {
				buyPrice = goldPrice[3];
				buyType = "gold";
				ClickBPGold(360000);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			
			ClickEvent.SetOnClickEvent (Find ("PopUp_BPTarinai/PopUp_Peke"),	() => {
				this.Hide(new string[]{"PopUp_BPTarinai"});
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("PopUp_BPTarinai/PopUp_ButtonClose"),	() => {
				this.Hide(new string[]{"PopUp_BPTarinai"});
			},
				UIButtonMessage.Trigger.OnClick
			);


			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninBP/PopUp_Peke"),	() => {
				this.Hide(new string[]{"PopUp_kakuninBP"});
			},
				UIButtonMessage.Trigger.OnClick
			);

			// Applies the pending battle-point purchase; the price is checked again because the
			// balance may have changed since the popup opened.
			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninBP/PopUp_Get"),	() => {
				this.BuyBP();
			},
				UIButtonMessage.Trigger.OnClick
			);


			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninDia/PopUp_Peke"),	() => {
				this.Hide(new string[]{"PopUp_kakuninDia"});
			},
				UIButtonMessage.Trigger.OnClick
			);

			// Applies the pending diamond purchase through BuyDia.
			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninDia/PopUp_Get"),	() => {
				this.BuyDia();
			},
				UIButtonMessage.Trigger.OnClick
			);


			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Shop_ButtonBuyStone"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninDia/PopUp_BuyStone"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Shop_DiaPlus"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/DiaItems/Tab/Shop_DiaPlus"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);

			// These popup buttons are looked up under a shared sub-layout rather than this layout,
			// and they use the overload without a trigger argument.
			ClickEvent.SetOnClickEvent (Control.subLayouts["PopUp_Tarinai"].transform.FindChild ("PopUp_BuyStone"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			});


			//　フリーストーン購読
			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Shop_ButtonFreeStone"),	() => {
				// The pause flag on MainScript is cleared before the external offer wall opens.
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("PopUp_kakuninDia/PopUp_FreeStone"),	() => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Control.subLayouts["PopUp_Tarinai"].transform.FindChild ("PopUp_FreeStone"),	() => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			});

			ClickEvent.SetOnClickEvent (Control.subLayouts["PopUp_Tarinai"].transform.FindChild ("PopUp_Peke"),	() => {
				Control.subLayouts["PopUp_Tarinai"].SetActive(false);
			});


			
			ClickEvent.SetOnClickEvent (Find ("PopUp_SkillInfo/PopUp_Peke"),	() => {
				Hide(new string[]{"PopUp_SkillInfo"});
			},
				UIButtonMessage.Trigger.OnClick
			);

			//バナー
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/campaignBanner2"), () => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/DiaItems/campaignBanner2"), () => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/BPItems/campaignBanner2"), () => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy", false);
			},
				UIButtonMessage.Trigger.OnClick
			);


			//タブ
			ClickEvent.SetOnClickEvent (Find ("Scroll/Helper/Shop_CategorySkill"), () => {
				// Switches between the helper category and the skill material category; the two
				// are never shown together.
				Hide (new string[]{"Scroll/Helper"});
				Show (new string[]{"Scroll/Skill"});
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Skill/Shop_CategoryHelper"), () => {
				Show (new string[]{"Scroll/Helper"});
				Hide (new string[]{"Scroll/Skill"});
			},
				UIButtonMessage.Trigger.OnClick
			);
			
			ClickEvent.SetOnClickEvent (Find ("Scroll/Skill/Shop_ButtonSkill"),	() => {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "MemberList", false);
			},
				UIButtonMessage.Trigger.OnClick
			);
		}
		

		
		/// <summary>
		/// Called when the screen is entered; it resets the state left from the last visit before
		/// the rows are rebuilt.
		/// </summary>
		public void OnChangeScenery (){
			Control.subLayouts["BottomButtons"].SetActive(true);
			Hide(new string[]{"PopUp_kakuninDia"});
			Hide(new string[]{"PopUp_kakuninBP"});
			Hide(new string[]{"PopUp_BPTarinai"});
			Hide(new string[]{"PopUp_SkillInfo"});

			// bpTabView chooses the sub-tab and is then cleared, so a later entry without the flag
			// set opens on the diamond list.
			if(!bpTabView){
				Hide(new string[]{"Scroll/Helper/BPItems"});
				Show(new string[]{"Scroll/Helper/DiaItems"});
			} else {
				Show(new string[]{"Scroll/Helper/BPItems"});
				Hide(new string[]{"Scroll/Helper/DiaItems"});			
			}
			bpTabView = false;

			// skillCategoryView picks the category the same way and is also reset once used.
			if(!skillCategoryView){
				Show (new string[]{"Scroll/Helper"});
				Hide (new string[]{"Scroll/Skill"});
			} else {
				Hide (new string[]{"Scroll/Helper"});
				Show (new string[]{"Scroll/Skill"});
			}
			skillCategoryView = false;

			// Both the panel position and its clip offset are zeroed so the scroll view returns to
			// the top; resetting only one would leave them out of step.
			Find("Scroll").transform.localPosition = new Vector3(0,0,0);
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0,0,0);
			Sound.PVPTop();
			SetImages ();
		}
		
		/// <summary>
		/// Forwards the per-frame update to BattleMemberController.
		/// </summary>
		public void Loop(){
			BattleMemberController.Loop ();
		}





		
		/// <summary>
		/// Rebuilds every list: diamond characters, then the limited campaign character, then
		/// battle-point characters and gold packs, and finally skill materials. Rows are reused by
		/// name, so it can run again after each purchase to refresh prices and levels.
		/// </summary>
		private void SetImages(){
			Find("Scroll/Helper/BPItems/Tab/NowBP").GetComponent<UILabel>().text = "所持バトルPt:" + UserData.GetBattlePoint();
			Find("Scroll/Skill/NowBP").GetComponent<UILabel>().text = "所持バトルPt:" + UserData.GetBattlePoint();

			// The same helper id list feeds both the diamond and battle-point loops; each loop
			// keeps only the entries of its own scout type.
			int[] helpKeyList = PVPSetting.GetHelpCharacterIdList();
			int diaShopCount = 0;
			// Base height of the diamond scroll area before rows are added; each row adds 280.
			int diaHeight = 440;


			foreach (int helpKey in helpKeyList) {
				PVPSetting.RealHelpCharacterData charaData = PVPSetting.GetRealHelpCharacterData (helpKey);
				if(charaData.scoutType != PVPSetting.ScoutType.Dia){
					continue;
				}
				diaShopCount ++;

				GameObject list;
				// Rows are named list_1, list_2 and so on by their position among the rows shown.
				// A missing row is cloned from the hidden template, parented under List and given
				// unit scale; an existing one is reused, so rows are only ever added, never
				// removed.
				if (Control.layouts ["Shop"].transform.Find ("Scroll/Helper/DiaItems/List/list_" + diaShopCount) == null) {
					list = Instantiate (listBaseDia) as GameObject;
					list.transform.parent = Find("Scroll/Helper/DiaItems/List").transform;
					list.name = "list_" + diaShopCount;
					list.transform.localScale = new Vector3(1,1,1);
				} else {
					list = Find ("Scroll/Helper/DiaItems/List/list_" + diaShopCount);
				}

				SetCharaData(list, charaData);

				// The buy label shows the diamond price, or "-" at max level, where SetCharaData
				// also hides the button.
				list.transform.Find ("ButtonBuy/Label").GetComponent<UILabel> ().text = "" + charaData.scoutPrice;
				if(charaData.level == charaData.maxLevel){
					list.transform.Find ("ButtonBuy/Label").GetComponent<UILabel> ().text = "-";
				}

				// Row n sits at -247 - (n-1)*240; three rows land at -247, -487 and -727.
				float listPosY = -247 - ((diaShopCount-1) * 240);
				diaHeight +=280;
				list.transform.localPosition = new Vector3 (0,listPosY,0);



				// The id is copied into a local declared inside the loop body, so each row's
				// handler keeps its own character.
				int charaId_copy = charaData.id;


				//kakunin
				ClickEvent.SetOnClickEvent (list.transform.Find ("ButtonBuy"),	() => {
					// Sets the price and popup text before ClickDiaChara, which reads buyPrice to
					// test the balance.
					buyPrice = charaData.scoutPrice;

					Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text = charaData.name;
					// A level 0 character keeps the plain name; otherwise the name gets MAX or the
					// next level in red, so level 2 shows 3.
					if(charaData.level == 0){
							
					}else if(charaData.level == charaData.maxLevel){
						Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text += " [ff0000]MAX"; 
					} else {
						Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text += " [ff0000]" + (charaData.level + 1); 
					}
					Find("PopUp_kakuninDia/charaIcon").GetComponent<UISprite>().spriteName = charaData.imageFileName + "_Stand";
					buyType = "chara";
					ClickDiaChara(charaId_copy);
				});
				
				
				//Info
				ClickEvent.SetOnClickEvent (list.transform.Find ("Shop_IconHatena"), () => {
					// Every info icon opens the same skill info popup.
					Show (new string[]{"PopUp_SkillInfo"});
				});
				
				list.SetActive (true);
				//数が増えたらスクロールの高さを上げる
			}
			
			// Adds at most one extra row, and only when the current campaign id is a key of
			// limitedChara; it continues the diamond numbering, so after three rows it becomes
			// list_4.
			if(limitedChara.ContainsKey (PVPSetting.currentCampaignId)){
				PVPSetting.RealHelpCharacterData charaData = PVPSetting.GetRealHelpCharacterData (limitedChara[PVPSetting.currentCampaignId]);
				diaShopCount ++;
				
				GameObject list;
				if (Control.layouts ["Shop"].transform.Find ("Scroll/Helper/DiaItems/List/list_" + diaShopCount) == null) {
					list = Instantiate (listBaseLimited) as GameObject;
					list.transform.parent = Find("Scroll/Helper/DiaItems/List").transform;
					list.name = "list_" + diaShopCount;
					list.transform.localScale = new Vector3(1,1,1);
				} else {
					list = Find ("Scroll/Helper/DiaItems/List/list_" + diaShopCount);
				}
				
				SetCharaData(list, charaData);
				// The campaign start and next start are second counts added to 1970-01-01 09:00
				// local time; only the month and day are shown in the period label.
				System.DateTime startTime = new System.DateTime (1970, 1, 1, 9, 0, 0, System.DateTimeKind.Local);
				System.DateTime endTime = new System.DateTime (1970, 1, 1, 9, 0, 0, System.DateTimeKind.Local);
				startTime = startTime.AddSeconds (PVPSetting.currentCampaignStartSec);
				endTime = endTime.AddSeconds (PVPSetting.nextCampaignStartSec);

				list.transform.Find ("Time").GetComponent<UILabel> ().text = "期間限定販売キャラ(" +  startTime.Month + "/" + startTime.Day + "～"+ endTime.Month + "/" + endTime.Day +")";
				list.transform.Find ("ButtonBuy/Label").GetComponent<UILabel> ().text = "" + charaData.scoutPrice;
				if(charaData.level == charaData.maxLevel){
					list.transform.Find ("ButtonBuy/Label").GetComponent<UILabel> ().text = "-";
				}
				
				// Limited rows use an offset of -263 instead of -247 but the same 240 step.
				float listPosY = -263 - ((diaShopCount-1) * 240);
				diaHeight +=280;
				list.transform.localPosition = new Vector3 (0,listPosY,0);				
				
								
				int charaId_copy = charaData.id;

				//kakunin
				ClickEvent.SetOnClickEvent (list.transform.Find ("ButtonBuy"),	() => {
					buyPrice = charaData.scoutPrice;

					Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text = charaData.name;
					if(charaData.level == 0){
							
					}else if(charaData.level == charaData.maxLevel){
						Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text += " [ff0000]MAX"; 
					} else {
						Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text += " [ff0000]" + (charaData.level + 1); 
					}
					Find("PopUp_kakuninDia/charaIcon").GetComponent<UISprite>().spriteName = charaData.imageFileName + "_Stand";
					buyType = "chara";
					ClickDiaChara(charaId_copy);
				});
				
				
				//Info
				ClickEvent.SetOnClickEvent (list.transform.Find ("Shop_IconHatena"), () => {
					Show (new string[]{"PopUp_SkillInfo"});
				});
				
				list.SetActive (true);
				//数が増えたらスクロールの高さを上げる
			}
			
			
			// The Dummy sprite and collider size the scroll area. With three diamond rows
			// diaHeight is 440 + 3*280 = 1280, so the height is 1380, the collider center is -640
			// + 50 = -590, and the banner sits at -1280 + 500 = -780.
			Find("Scroll/Helper/DiaItems/Dummy").GetComponent<UISprite>().height = diaHeight + 100;
			Find("Scroll/Helper/DiaItems/Dummy").GetComponent<BoxCollider>().size = new Vector3(1120, diaHeight + 100, 0);
			Find("Scroll/Helper/DiaItems/Dummy").GetComponent<BoxCollider>().center = new Vector3(0, 0 - diaHeight/2 + 50, 0);
			Find("Scroll/Helper/DiaItems/campaignBanner2").transform.localPosition = new Vector3(0, 0 - diaHeight + 500, 0);





			// The battle-point list is laid out the same way with its own counter, a base height
			// of 1440 and 304 per row.
			int bpShopCount = 0;
			int bpHeight = 1440;
			foreach (int helpKey in helpKeyList) {
				PVPSetting.RealHelpCharacterData charaData = PVPSetting.GetRealHelpCharacterData (helpKey);
				if(charaData.scoutType != PVPSetting.ScoutType.BattlePoint){
					continue;
				}
				bpShopCount ++;
				
				GameObject list;
				if (Control.layouts ["Shop"].transform.Find ("Scroll/Helper/BPItems/List/list_" + bpShopCount) == null) {
					list = Instantiate (listBaseBP) as GameObject;
					list.transform.parent = Find("Scroll/Helper/BPItems/List").transform;
					list.name = "list_" + bpShopCount;
					list.transform.localScale = new Vector3(1,1,1);
				} else {
					list = Find ("Scroll/Helper/BPItems/List/list_" + bpShopCount);
				}
				
				SetCharaData(list, charaData);

				// Battle-point rows show their price in a separate Price label rather than on the
				// button.
				list.transform.Find ("Price").GetComponent<UILabel> ().text = "" + charaData.scoutPrice;
				if(charaData.level == charaData.maxLevel){
					list.transform.Find ("Price").GetComponent<UILabel> ().text = "-";
				}
				
				// Row n sits at -268 - (n-1)*284; two rows land at -268 and -552.
				float listPosY = -268 - ((bpShopCount-1) * 284);
				bpHeight +=304;
				list.transform.localPosition = new Vector3 (0,listPosY,0);			
								
				int charaId_copy = charaData.id;

				//kakunin
				ClickEvent.SetOnClickEvent (list.transform.Find ("ButtonBuy"),	() => {
					// Fills the battle-point confirmation popup; ClickBPChara then checks the
					// balance against this price.
					buyPrice = charaData.scoutPrice;
				
					Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text = charaData.name;
					if(charaData.level == 0){
							
					}else if(charaData.level == charaData.maxLevel){
						Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text += " [ff0000]MAX"; 
					} else {
						Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text += " [ff0000]" + (charaData.level + 1); 
					}
					Find("PopUp_kakuninBP/charaIcon").GetComponent<UISprite>().spriteName = charaData.imageFileName + "_Stand";
					buyType = "chara";
					ClickBPChara(charaId_copy);
				});

				//Info
				ClickEvent.SetOnClickEvent (list.transform.Find ("Shop_IconHatena"), () => {
					Show (new string[]{"PopUp_SkillInfo"});
				});
				
				list.SetActive (true);
				//数が増えたらスクロールの高さを上げる
			}
			
			// With two battle-point rows bpHeight is 1440 + 608 = 2048, giving a height of 2248, a
			// collider center at -1024 + 100 = -924, and the banner at -2048 + 950 = -1098.
			Find("Scroll/Helper/BPItems/Dummy").GetComponent<UISprite>().height = bpHeight + 200;
			Find("Scroll/Helper/BPItems/Dummy").GetComponent<BoxCollider>().size = new Vector3(1120, bpHeight + 200, 0);
			Find("Scroll/Helper/BPItems/Dummy").GetComponent<BoxCollider>().center = new Vector3(0, 0 - bpHeight/2 + 100, 0);
			Find("Scroll/Helper/BPItems/campaignBanner2").transform.localPosition = new Vector3(0, 0 - bpHeight + 950, 0);
			// Gold prices come from goldPrice entries 1 to 3, matching the buy handlers set in
			// Initialize.
			Find("Scroll/Helper/BPItems/Gold/ListGold1/Price").GetComponent<UILabel>().text = "" + goldPrice[1];
			Find("Scroll/Helper/BPItems/Gold/ListGold2/Price").GetComponent<UILabel>().text = "" + goldPrice[2];
			Find("Scroll/Helper/BPItems/Gold/ListGold3/Price").GetComponent<UILabel>().text = "" + goldPrice[3];
			// The amount of each pack is total PPS times its seconds, computed when the rows are
			// built; with a PPS of 5, pack 1 shows 18000 in the counter's format.
			Find("Scroll/Helper/BPItems/Gold/ListGold1/Get").GetComponent<UILabel>().color = Color.white;
			Find("Scroll/Helper/BPItems/Gold/ListGold2/Get").GetComponent<UILabel>().color = Color.white;
			Find("Scroll/Helper/BPItems/Gold/ListGold3/Get").GetComponent<UILabel>().color = Color.white;
			Find("Scroll/Helper/BPItems/Gold/ListGold1/Get").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS () * 3600, 1);
			Find("Scroll/Helper/BPItems/Gold/ListGold2/Get").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS () * 36000, 1);
			Find("Scroll/Helper/BPItems/Gold/ListGold3/Get").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS () * 360000, 1);

			// The gold block follows the last battle-point row: with two rows it sits at -500 -
			// 284 = -784, and with none it sits at -216.
			Find("Scroll/Helper/BPItems/Gold").transform.localPosition = new Vector3(0, -500 - (bpShopCount-1) * 284, 0);


			SetSkillImages ();
		}

		/// <summary>
		/// Fills the fields that diamond, limited and battle-point rows share. It sets the Name
		/// text before measuring its printed width at the end, so the Level label sits right after
		/// the final name.
		/// </summary>
		private static void SetCharaData(GameObject list, PVPSetting.RealHelpCharacterData charaData){
			list.transform.Find ("Name").GetComponent<UILabel> ().text = charaData.name;
			list.transform.Find ("Character").GetComponent<UISprite> ().spriteName = charaData.imageFileName + "_Stand";
			list.transform.Find ("Skill").GetComponent<UILabel> ().text =  charaData.skillNameNextLevel [0];
			// The first skill name is always shown; a second and third are appended on new lines
			// when skillNextLevel has that many entries.
			if(charaData.skillNextLevel.Length >= 2){
				list.transform.Find ("Skill").GetComponent<UILabel> ().text +=  "\n" + charaData.skillNameNextLevel [1];
			}
			if(charaData.skillNextLevel.Length >= 3){
				list.transform.Find ("Skill").GetComponent<UILabel> ().text +=  "\n" + charaData.skillNameNextLevel [2];
			}
			// Both multipliers are formatted with thousands separators, so 12000 shows as 12,000.
			list.transform.Find ("BeforHP").GetComponent<UILabel> ().text = "秒間攻撃力 × " + string.Format ("{0:#,0}", charaData.hpMagnificationNextLevel) + "倍";
			list.transform.Find ("BeforAttack").GetComponent<UILabel> ().text = "秒間攻撃力 × " + string.Format ("{0:#,0}", charaData.attackMagnificationNextLevel) + "倍";
			// Level 0 means not owned yet: there is no level text and the button stays. At max
			// level the button is hidden and the after-values become "-"; other levels stay
			// buyable.
			if(charaData.level == 0){
				list.transform.Find ("Level").gameObject.SetActive(false); 
				list.transform.Find ("ButtonBuy").gameObject.SetActive(true);
			} else if(charaData.level == charaData.maxLevel){
				list.transform.Find ("Name").GetComponent<UILabel> ().text += " [ff6767]MAX";
				list.transform.Find ("Level").GetComponent<UILabel> ().text =  "";
				list.transform.Find ("Level").gameObject.SetActive(true); 
				list.transform.Find ("ButtonBuy").gameObject.SetActive(false);
				list.transform.Find ("AfterHP").GetComponent<UILabel> ().text = "-";
				list.transform.Find ("AfterAttack").GetComponent<UILabel> ().text = "-";
			} else {
				// The name gains "current⇒next", with MAX when the next level is the cap: level 2
				// of 5 shows 2⇒3, and level 4 of 5 shows 4⇒MAX.
				list.transform.Find ("Name").GetComponent<UILabel> ().text += " [ff6767]" + charaData.level + "⇒" +  ((charaData.level + 1) == charaData.maxLevel ? "MAX":"" + (charaData.level + 1));
				list.transform.Find ("Level").GetComponent<UILabel> ().text =  "";
				list.transform.Find ("Level").gameObject.SetActive(true); 
				list.transform.Find ("ButtonBuy").gameObject.SetActive(true);
			}
			// Places Level 10 units right of the name: a name printed 200 wide puts it at x = -160
			// + 200 + 10 = 50, and y and z are kept.
			list.transform.Find ("Level").localPosition = new Vector3(-160 + list.transform.Find ("Name").GetComponent<UILabel>().printedSize.x + 10,list.transform.Find ("Level").localPosition.y,list.transform.Find ("Level").localPosition.z);
		}	



		/// <summary>
		/// Builds the skill material list from PVPSetting, keeping only materials sold for diamonds
		/// or battle points, and reuses rows by name as the character lists do.
		/// </summary>
		private void SetSkillImages (){
			PVPSetting.RealSkillMaterialData[] materialList = PVPSetting.GetMaterialList ();

			// The counter numbers all skill rows, whatever their currency.
			int bpShopCount = 0;
			int skillHeight = 540;
			foreach (PVPSetting.RealSkillMaterialData materialData in materialList) {
				if(materialData.scoutType != PVPSetting.ScoutType.Dia && materialData.scoutType != PVPSetting.ScoutType.BattlePoint){
					continue;
				}

				bpShopCount ++;
				
				GameObject list;
				if (Control.layouts ["Shop"].transform.Find ("Scroll/Skill/List/list_" + bpShopCount) == null) {
					list = Instantiate (listBaseSkill) as GameObject;
					list.transform.parent = Find("Scroll/Skill/List").transform;
					list.name = "list_" + bpShopCount;
					list.transform.localScale = new Vector3(1,1,1);
				} else {
					list = Find ("Scroll/Skill/List/list_" + bpShopCount);
				}


				// Row n sits at -(n-1)*270, and each row adds 300 to a base height of 540.
				float listPosY = 0 - ((bpShopCount-1) * 270);
				skillHeight +=300;
				list.transform.localPosition = new Vector3 (0,listPosY,0);

				// Skill slot 0 is always shown, and slots 1 and 2 are appended only when their id
				// is non-zero.
				list.transform.Find ("Skill").GetComponent<UILabel> ().text = PVPSetting.GetSkillName(materialData.skill[0], materialData.skillStatus[0]);
				if(materialData.skill[1] != 0){
					list.transform.Find ("Skill").GetComponent<UILabel> ().text +=  "\n" + PVPSetting.GetSkillName(materialData.skill[1], materialData.skillStatus[1]);
				}
				if(materialData.skill[2] != 0){
					list.transform.Find ("Skill").GetComponent<UILabel> ().text +=  "\n" + PVPSetting.GetSkillName(materialData.skill[2], materialData.skillStatus[2]);
				}
				list.transform.Find ("Material").GetComponent<UISprite> ().spriteName = materialData.iconImageFileName;

				// A battle-point material shows the yellow button and a price label; the button
				// appears only while the player owns none of it, so each is bought at most once
				// through this row.
				if(materialData.scoutType == PVPSetting.ScoutType.BattlePoint){
					if(UserData.GetSkillMaterialCount(materialData.id) == 0){
						list.transform.Find ("ButtonBuyYellow").gameObject.SetActive(true);
					} else {
						list.transform.Find ("ButtonBuyYellow").gameObject.SetActive(false);
					}
					list.transform.Find ("Shop_SkillListBPBase").gameObject.SetActive(true);
					list.transform.Find ("Price").gameObject.SetActive(true);
					list.transform.Find ("ButtonBuy").gameObject.SetActive(false);
					// The price goes through its string form into a long for thousands separators,
					// so 5000 shows as 5,000; a value outside the long range would make long.Parse
					// throw.
					list.transform.Find ("Price").GetComponent<UILabel> ().text = "" + string.Format("{0:#,0}",(long.Parse(""  +materialData.scoutPrice)));
					

					// Locals copied per row, so the handler uses this material rather than the
					// last one in the loop.
					int materialId_copy = materialData.id;
					BigInteger scoutPrice_copy = materialData.scoutPrice;
					string iconImageFileName_copy = materialData.iconImageFileName;

					ClickEvent.SetOnClickEvent (list.transform.Find ("ButtonBuyYellow"), () => {
						buyPrice = scoutPrice_copy;
					
						// The Name label is cleared afterwards by ClickBPMaterial when the balance
						// is enough.
						Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text += "";
						Find("PopUp_kakuninBP/Material").GetComponent<UISprite>().spriteName = iconImageFileName_copy;
						buyType = "skillMaterial";
						ClickBPMaterial(materialId_copy);
					});
				} else {
					if(UserData.GetSkillMaterialCount(materialData.id) == 0){
						list.transform.Find ("ButtonBuy").gameObject.SetActive(true);
					} else {
						list.transform.Find ("ButtonBuy").gameObject.SetActive(false);
					}
					list.transform.Find ("Shop_SkillListBPBase").gameObject.SetActive(false);
					list.transform.Find ("ButtonBuyYellow").gameObject.SetActive(false);
					list.transform.Find ("Price").gameObject.SetActive(false);
					// A diamond material shows its price on the regular button, and the
					// battle-point base and price label are hidden.
					list.transform.Find ("ButtonBuy/Label").GetComponent<UILabel> ().text = "" + materialData.scoutPrice;

					int materialId_copy = materialData.id;
					BigInteger scoutPrice_copy = materialData.scoutPrice;
					string iconImageFileName_copy = materialData.iconImageFileName;
					
					ClickEvent.SetOnClickEvent (list.transform.Find ("ButtonBuy"), () => {
						buyPrice = scoutPrice_copy;
						
						Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text += "";
						Find("PopUp_kakuninDia/Material").GetComponent<UISprite>().spriteName = iconImageFileName_copy;
						buyType = "skillMaterial";
						ClickDiaMaterial(materialId_copy);
					});
				}
				
				//Info
				ClickEvent.SetOnClickEvent (list.transform.Find ("Shop_IconHatena"), () => {
					Show (new string[]{"PopUp_SkillInfo"});
				});
				
				list.SetActive (true);
				//数が増えたらスクロールの高さを上げる
			}
			
			// The skill scroll area is as tall as skillHeight, with its collider centered half
			// that height down; three rows give 1440 and a center of -720.
			Find("Scroll/Skill/Dummy").GetComponent<UISprite>().height = skillHeight;
			Find("Scroll/Skill/Dummy").GetComponent<BoxCollider>().size = new Vector3(1120, skillHeight, 0);
			Find("Scroll/Skill/Dummy").GetComponent<BoxCollider>().center = new Vector3(0, 0 - skillHeight/2, 0);
		}

		/// <summary>
		/// Checks the diamond balance against buyPrice, which must be set before the call; when
		/// short, only the shared shortage popup opens and buyId stays unchanged.
		/// </summary>
		private void ClickDiaChara(int charaId){
			// buyPrice goes through its string form into an int, so a price above the int range
			// throws here.
			if(!GentlemanStone.IsBuyable (int.Parse(""+buyPrice))){
				Control.subLayouts["PopUp_Tarinai"].SetActive(true);
				return;
			}
			buyId = charaId;
			Find("PopUp_kakuninDia/Price").GetComponent<UILabel>().text = "" + buyPrice + "ダイヤで購入";
			Hide (new string[]{"PopUp_kakuninDia/Material"});
			Show (new string[]{"PopUp_kakuninDia/charaIcon"});

			Show(new string[]{"PopUp_kakuninDia"});
		}

		/// <summary>
		/// When the battle-point balance is below buyPrice it shows the shortage popup; otherwise
		/// it stores the id and opens the confirmation popup with character art.
		/// </summary>
		private void ClickBPChara(int charaId){
			if(UserData.GetBattlePoint () < buyPrice){
				Show(new string[]{"PopUp_BPTarinai"});
				return;
			}
			buyId = charaId;
			// Price and current balance are written into the popup; the name and icon were set by
			// the row handler just before.
			Find("PopUp_kakuninBP/Price").GetComponent<UILabel>().text = "" + buyPrice;
			Find("PopUp_kakuninBP/NowBP").GetComponent<UILabel>().text = "" + UserData.GetBattlePoint();
			Hide (new string[]{"PopUp_kakuninBP/Material"});
			Show (new string[]{"PopUp_kakuninBP/charaIcon"});
			// The gold image may remain from an earlier gold confirmation, so it is hidden here.
			Hide (new string[]{"PopUp_kakuninBP/ShopPopUpGold"});

			Show(new string[]{"PopUp_kakuninBP"});
		}

		/// <summary>
		/// Reuses the battle-point confirmation popup for gold; buyId holds the seconds, so BuyBP
		/// grants total PPS times this count.
		/// </summary>
		private void ClickBPGold(int goldCount){
			if(UserData.GetBattlePoint () < buyPrice){
				Show(new string[]{"PopUp_BPTarinai"});
				return;
			}
			// For pack 1 buyId becomes 3600, and the name label shows 3600 followed by the gold
			// wording.
			buyId = goldCount;
			Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text = "" + goldCount + "秒分のゴールド";
			Find("PopUp_kakuninBP/Price").GetComponent<UILabel>().text = "" + buyPrice;
			Find("PopUp_kakuninBP/NowBP").GetComponent<UILabel>().text = "" + UserData.GetBattlePoint();
			Hide(new string[]{"PopUp_kakuninBP/Material"});
			Hide(new string[]{"PopUp_kakuninBP/charaIcon"});
			Hide(new string[]{"PopUp_kakuninBP/Level"});
			Show(new string[]{"PopUp_kakuninBP/ShopPopUpGold"});
			
			Show(new string[]{"PopUp_kakuninBP"});
		}
		/// <summary>
		/// Diamond counterpart of ClickBPMaterial; it clears the name and shows the material icon
		/// in place of character art.
		/// </summary>
		private void ClickDiaMaterial(int materialId){
			if(!GentlemanStone.IsBuyable (int.Parse(""+buyPrice))){
				Control.subLayouts["PopUp_Tarinai"].SetActive(true);
				return;
			}
			buyId = materialId;
			Find("PopUp_kakuninDia/Price").GetComponent<UILabel>().text = "" + buyPrice + "ダイヤで購入";
			Find("PopUp_kakuninDia/Name").GetComponent<UILabel>().text = "";
			Show(new string[]{"PopUp_kakuninDia/Material"});
			Hide(new string[]{"PopUp_kakuninDia/charaIcon"});
			
			Show(new string[]{"PopUp_kakuninDia"});
		}
		
		/// <summary>
		/// Shows the material icon and hides the character, level and gold elements that earlier
		/// battle-point confirmations may have left visible.
		/// </summary>
		private void ClickBPMaterial(int materialId){
			if(UserData.GetBattlePoint () < buyPrice){
				Show(new string[]{"PopUp_BPTarinai"});
				return;
			}
			buyId = materialId;
			Find("PopUp_kakuninBP/Name").GetComponent<UILabel>().text = "";
			Find("PopUp_kakuninBP/Price").GetComponent<UILabel>().text = "" + buyPrice;
			Find("PopUp_kakuninBP/NowBP").GetComponent<UILabel>().text = "" + UserData.GetBattlePoint();
			Show(new string[]{"PopUp_kakuninBP/Material"});
			Hide(new string[]{"PopUp_kakuninBP/charaIcon"});
			Hide(new string[]{"PopUp_kakuninBP/Level"});
			Hide(new string[]{"PopUp_kakuninBP/ShopPopUpGold"});
			
			Show(new string[]{"PopUp_kakuninBP"});
		}


		/// <summary>
		/// The popup is hidden first, and the balance check is repeated so a stale confirmation
		/// cannot spend more points than the player holds.
		/// </summary>
		void BuyBP(){
			this.Hide (new string[]{"PopUp_kakuninBP"});
			if(UserData.GetBattlePoint () < buyPrice){
				Show(new string[]{"PopUp_BPTarinai"});
				return;
			}
			
					// Points are taken before the reward is applied; the reward depends on
					// buyType.
					UserData.SetBattlePoint (UserData.GetBattlePoint() - buyPrice);
					if(buyType == "chara"){
						UserData.SetHeplCharacterLevel (buyId, UserData.GetHeplCharacterLevel (buyId) + 1);
						// A bought character joins the first empty slot from 9 to 11 unless it
						// already sits in one. With slot 9 holding 3 and the others empty, buying
						// 7 fills slot 10; buying 3 again fills none.
						for (int i = 9; i <= 11; i++) {
							if(UserData.GetPartyMember(i) == 0 && UserData.GetPartyMember (9) != buyId && UserData.GetPartyMember (10) != buyId && UserData.GetPartyMember (11) != buyId){
								UserData.SetPartyMember (i, buyId);
								break;
							}
						}

						Sound.BuyExCharacter ();

					} else if (buyType == "gold"){
						// buyId holds seconds here, so pack 1 with a PPS of 5 adds 18000 to the
						// total.
						Counter.AddTotalPoint (BattleMemberController.GetTotalPPS () * buyId);
						
						Sound.BuyItem ();
					} else if (buyType == "skillMaterial"){
						// A material purchase raises the owned count by one, which also hides its
						// buy button when the rows are rebuilt.
						UserData.SetSkillMaterialCount (buyId, UserData.GetSkillMaterialCount (buyId) + 1);
						Sound.BuyItem ();
					}
					
					// Rebuilds all rows so levels, prices and the balance labels show the new
					// state.
					SetImages ();
				
	}

	/// <summary>
	/// Spends diamonds through GentlemanStone.UseStone, passing the amount, a label made from the
	/// purchase kind and id, a success callback that applies the reward, and a failure callback
	/// that shows the error popup.
	/// </summary>
	void BuyDia (){
		this.Hide (new string[]{"PopUp_kakuninDia"});
		// The balance is checked again as in BuyBP; when short, the shared shortage popup opens
		// instead.
		if(!GentlemanStone.IsBuyable (int.Parse(""+buyPrice))){
			Control.subLayouts["PopUp_Tarinai"].SetActive(true);
			return;
		}
		
		// The id is copied for the callback, because a later click could change the buyId field
		// before the callback runs.
		int buyId_copy = buyId;
		if(buyType == "chara"){
			// The level rise, the party slot and the refresh happen only in the success callback,
			// so a failed spend changes nothing.
			GentlemanStone.UseStone(int.Parse(""+buyPrice),"PVP_HelpCharacter" + buyId_copy,
				() =>{
					UserData.SetHeplCharacterLevel (buyId_copy, UserData.GetHeplCharacterLevel (buyId_copy) + 1);

					SetImages();
					GentlemanStone.SetGentlemanStoneImages();

					for (int i = 9; i <= 11; i++) {
						if(UserData.GetPartyMember(i) == 0 && UserData.GetPartyMember (9) != buyId_copy && UserData.GetPartyMember (10) != buyId_copy && UserData.GetPartyMember (11) != buyId_copy){
							UserData.SetPartyMember (i, buyId_copy);
							break;
						}
					}


					Sound.BuyExCharacter ();
				},
				() =>{
					// On failure only the shared error popup opens; no reward is granted.
					Control.subLayouts["PopUp_Error"].SetActive(true);
				});
		} else if (buyType == "skillMaterial"){
			GentlemanStone.UseStone(int.Parse(""+buyPrice),"PVP_SkillMaterial" + buyId_copy,
				() =>{
					UserData.SetSkillMaterialCount (buyId_copy, UserData.GetSkillMaterialCount (buyId_copy) + 1);
					SetImages();
					GentlemanStone.SetGentlemanStoneImages();
					Sound.BuyItem ();
				},
				() =>{
					Control.subLayouts["PopUp_Error"].SetActive(true);
				});
		}

		SetImages ();
	}
		
	
		/// <summary>
		/// Static so outside code can update the diamond count; it does nothing unless the Shop
		/// layout is registered, and it writes the same text to the three labels that show the
		/// balance.
		/// </summary>
		static public void SetGentlemanStoneImage(int stoneCount){
			if(!Control.layouts.ContainsKey("Shop")){
				return;
			}
			Control.layouts ["Shop"].transform.Find ("Scroll/Info/NowStone").GetComponent<UILabel> ().text = "[000000]現在：" + stoneCount + "ダイヤ";
			Control.layouts ["Shop"].transform.Find ("Scroll/Helper/DiaItems/Tab/NowStone").GetComponent<UILabel> ().text = "[000000]現在：" + stoneCount + "ダイヤ";
			Control.layouts ["Shop"].transform.Find ("PopUp_kakuninDia/NowStone").GetComponent<UILabel> ().text = "[000000]現在：" + stoneCount + "ダイヤ";
		}

		
		/// <summary>
		/// Writes a red offline notice to the same three balance labels, and does nothing when the
		/// Shop layout is not registered.
		/// </summary>
		static public void SetGentlemanStoneErrorImage (){
			if(!Control.layouts.ContainsKey("Shop")){
				return;
			}
			Control.layouts ["Shop"].transform.Find ("Scroll/Info/NowStone").GetComponent<UILabel> ().text = "[ff0000]インターネットに\n接続されていません";
			Control.layouts ["Shop"].transform.Find ("Scroll/Helper/DiaItems/Tab/NowStone").GetComponent<UILabel> ().text = "[ff0000]インターネットに\n接続されていません";
			Control.layouts ["Shop"].transform.Find ("PopUp_kakuninDia/NowStone").GetComponent<UILabel> ().text = "[ff0000]インターネットに\n接続されていません";
		}
	}
}
