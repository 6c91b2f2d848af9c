/*
 * Drives the raid boss top screen. Initialize registers every click handler once for the scroll
 * view, its popups and the shared sub-layouts. OnChangeScenery resets the screen on each entry,
 * hides all popups and, once a user name exists, starts the server login that fetches the player's
 * boss data. Loop counts down the stamina and own-boss timers every frame and re-fetches data when
 * either runs out. The static SetListImage rebuilds the visible state from RaidBossSetting,
 * selfBoss and the request list. Static fields carry state between these steps: the boss picked
 * for an attack, the prize dictionary for the collect-all button, the countdown timers and a
 * double-tap guard.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;
using System;
using System.Collections.Generic;
using net.talvira.cs.game.UnityHandyModules.StatusManagement;
using net.talvira.cs.game.LuckySphere;
using ScottGarland;

namespace RaidBossScene
{
	/// <summary>
	/// Nearly all state is static, so selfBoss, the timers and the prize dictionary persist across
	/// visits to this screen. They are reset explicitly in OnChangeScenery and SetListImage rather
	/// than by creating a new instance.
	/// </summary>
	public class RaidBossTopScript : SceneryBase, ISceneryBase {  //何でもいいけど何かシーンを構成するスクリプトにはSceneryBaseを継承させるのが良い
		public RaidBossTopScript (string layoutName) : base(layoutName) {                    //このレイアウトがどの名前のLayoutをゲームオブジェクトとして保持しているのか知らせる。
		}

		/// <summary>
		/// Snapshot of the boss chosen in OpenAttackPopup. The attack confirm button sends these
		/// fields, so they must be filled before PopUp_AttackKakunin is shown.
		/// </summary>
		private static int attackingBossId = 0;
		private static BigInteger attackingBossHp = BigInteger.ZERO;
		private static BigInteger attackingBossMaxHp = BigInteger.ZERO;
		private static int attackingBossLevel = 0;
		/// <summary>
		/// Set true by the own-boss battle button and false by a request row's attack button. It is
		/// forwarded to RaidBoss.Attack so the same confirm popup serves both cases.
		/// </summary>
		private static bool attackingBossIsSelf = false;
		private static int attackingBossSelfAttackCount = 0;
		/// <summary>
		/// The player's own boss. Null means there is none, a positive bossHp means it is alive,
		/// and anything else means it was defeated; SetListImage renders one of these three states.
		/// </summary>
		public static RaidBoss.RaidBossInformationBase selfBoss;
		/// <summary>
		/// Replaced on every SetListImage call by RaidBoss.GetRequestBossList and then iterated to
		/// build the request rows.
		/// </summary>
		public static RaidBoss.RaidBossInformationBase[] requestBoss;
		/// <summary>
		/// Maps a prizeId to gacha points for the collect-all button. Keys are prize ids, so a
		/// repeated id keeps only the last value written.
		/// </summary>
		private static Dictionary<int,int> allPrizeList = new Dictionary<int, int>();
		/// <summary>
		/// True only when SetListImage added the player's own defeated boss to allPrizeList; this
		/// is sent with the collect-all request.
		/// </summary>
		private static bool selfBossInAllPrizeListFlag = false;
		/// <summary>
		/// Seconds left until the next stamina point, decreased each frame in Loop. Zero or below
		/// stops the countdown.
		/// </summary>
		private static  float staminaRestoreTime_forAnimation = 0;
		/// <summary>
		/// Seconds the own boss has left. It is armed only for a living own boss, so a value of 0
		/// also makes the battle and musou buttons ignore taps.
		/// </summary>
		private static  float selfBossRestTime_forAnimation = 0;
		/// <summary>
		/// Set on the first tap of an attack or musou confirm button so that a second tap cannot
		/// send the request twice. It is cleared only in OnChangeScenery and OpenAttackPopup.
		/// </summary>
		private static bool antiDoubleTap = false;

		/// <summary>
		/// Filled by the RaidBoss.IsRankingPrize callback and later sent by the Top_GetRankingPrize
		/// button.
		/// </summary>
		public static int rankingPrizeIndex = 0;
		public static int rankingPrizeRank = 0;
		public static int rankingPrizeCampaignId = 0;

		/// <summary>
		/// Registers the handlers once. Each closure reads the static fields at tap time, not at
		/// registration, so later SetListImage calls change what the buttons send.
		/// </summary>
		public void Initialize() {
			GentlemanStone.Initialize();
			BattleMemberController.Initialize();
			BottomButtons.Initialize (Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);


			ClickEvent.SetOnClickEvent(Find("Scroll/Stamina/Top_StaminaCharge"),
			                           () => {OpenStaminaBuyPopup();}
			);

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle"),
			                           () => {

				// A timer of 0 or less means the boss has expired or no living boss was rendered,
				// so the tap does nothing.
				if(selfBossRestTime_forAnimation <= 0){
					return;
				}

				// The flags are set before the popup opens because the confirm handler reads
				// attackingBossIsSelf, and the prize script reads selfBossFlag later.
				attackingBossIsSelf = true;
				RaidBossPrizeGetScript.selfBossFlag = true;
				OpenAttackPopup(RaidBossSetting.raidBossInformation);

			}

			);

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest"),
			                           () => {

				// Asks for help on the boss in RaidBossSetting.raidBossInformation. The result
				// popup and sound play only from the completion callback.
				RaidBoss.HelpRequest(RaidBossSetting.raidBossInformation.id,RaidBossSetting.raidBossInformation.bossLevel,() => {
					Show("PopUp_RequestResult");
					Sound.RaidBoss_Request();
				});

			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonMusou"),
			                           () => {

				if(selfBossRestTime_forAnimation <= 0){
					return;
				}

				OpenMusouPopup();

			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonOniMusou"),
			                           () => {
				
				if(selfBossRestTime_forAnimation <= 0){
					return;
				}
				
				OpenOniMusouPopup();
				
			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize"),
			                           () => {

				// The final argument is true for the own boss; request rows pass false for the
				// same call.
				RaidBoss.PrizeGet(selfBoss.prizeId,selfBoss.prizeGachaPoint,selfBoss.bossLevel,true);


			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonHistory"),
			                           () => {


				// The history scene reads its boss from this static field, so it must be assigned
				// before the scene change.
				RaidBossHistoryScript.bossData = selfBoss;
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossHistory",false);

			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Header/Top_HeaderButtonHelp"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossHowTo",false);

			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Header/Top_HeaderButtonRanking"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossPrize",false);

			}); 
			ClickEvent.SetOnClickEvent(Find("Scroll/Stamina/Top_GetRankingPrize"),
			                           () => {
				// The ranking scene receives the index before the prize request is sent.
				RaidBossRankingScript.rankingIndex = rankingPrizeIndex;
				RaidBoss.RankingPrizeGet(rankingPrizeCampaignId,rankingPrizeRank);
			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonRaidBossShop"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);
				
			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonRanking"),
			                           () => {

				RaidBossRankingScript.rankingIndex = 0;
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossRanking",false);


			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonGacha"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossGacha",false);

			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_BannerBig"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_BannerBig2"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_BannerBig3"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			}); 

			ClickEvent.SetOnClickEvent(Find("Scroll/RequestList/Top_HelpListButtonPrizeAllGet"),
			                           () => {

				// The boss level falls back to 0 when there is no own boss. The field is then
				// replaced with a new dictionary, so the one passed to AllPrizeGet is not changed
				// afterwards, and a second tap before the next SetListImage sends an empty list.
				RaidBoss.AllPrizeGet(allPrizeList,selfBoss != null ? selfBoss.bossLevel : 0,selfBossInAllPrizeListFlag);
				allPrizeList = new Dictionary<int, int>();

			}); 


			ClickEvent.SetOnClickEvent(Find("PopUp_NameInput/PopUp_ButtonOK"),
			                           () => {

				// Removes newlines, half-width spaces and full-width (U+3000) spaces before the
				// length checks. For example, "ab cd" becomes "abcd", which is 4 characters and
				// passes.
				string name = Find("PopUp_NameInput/Input/Label").GetComponent<UILabel>().text;
				name = name.Replace("\n", string.Empty);
				name = name.Replace(" ", string.Empty);
				name = name.Replace("　", string.Empty);

				// A name that is empty after stripping is ignored, and the popup stays open.
				if(name.Length == 0){
					return;
				}

				// A name over 12 characters swaps the hint text from Text1 to Text3 and keeps the
				// input popup open.
				if(name.Length > 12){
					Hide ("PopUp_NameInput/Text1");
					Show ("PopUp_NameInput/Text3");
					return;
				}


				// The confirmation popup shows the cleaned name, not the raw label text.
				Find ("PopUp_NameInputKakunin/Text3").GetComponent<UILabel> ().text = "ニックネーム\n" + name;

				Hide ("PopUp_NameInput");
				Show ("PopUp_NameInputKakunin");

			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_NameInputKakunin/PopUp_ButtonBack"),
			                           () => {

				Show ("PopUp_NameInput");
				Hide ("PopUp_NameInputKakunin");

			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_NameInputKakunin/PopUp_ButtonOK"),
			                           () => {
				
				// Reads the same input label again and repeats the validation rather than relying
				// on the first step. An over-long name here returns silently.
				string name = Find("PopUp_NameInput/Input/Label").GetComponent<UILabel>().text;
				name = name.Replace("\n", string.Empty);
				name = name.Replace(" ", string.Empty);
				name = name.Replace("　", string.Empty);

				if(name.Length == 0){
					return;
				}

				if(name.Length > 12){
					return;
				}

				// After saving, the scene is reloaded so that OnChangeScenery runs again with a
				// non-empty name and continues into the server login.
				UserData.saveUserName (name);

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossTop",false);
				
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonAttack"),
			                           () => {

				// Ignores repeated taps until antiDoubleTap is cleared by OnChangeScenery or
				// OpenAttackPopup.
				if(antiDoubleTap){
					return;
				}

				antiDoubleTap = true;

				// The prize script receives the attacked boss's level before the request goes out.
				RaidBossPrizeGetScript.selfBossLevel = attackingBossLevel;

				Sound.RaidBoss_BattleStart();
				// Sends the snapshot taken by OpenAttackPopup, not the current selfBoss or list
				// data.
				RaidBoss.Attack(attackingBossId,attackingBossHp,attackingBossMaxHp,attackingBossLevel,attackingBossIsSelf);
				
			}); 


			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonYameru"),
			                           () => {
				Hide ("PopUp_AttackKakunin");
				
			}); 
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Top_BannerBig"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);

				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Top_BannerBig2"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);

				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Top_BannerBig3"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			}); 


			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Popup_ButtonMusou"),
			                           () => {

				//無双は行動を消費する
				if(RaidBossSetting.stamina <3 ){
					Hide ("PopUp_MusouKakunin");
					Show ("PopUp_StaminaTarinai");
					return;
				}

				if(antiDoubleTap){
					return;
				}

				antiDoubleTap = true;

				// The boss level before musou is stored so the result screen has the starting
				// level.
				MusouResult.beforMusouBossLevel = selfBoss.bossLevel;
				// Musou always targets selfBoss directly, not the attack snapshot fields.
				RaidBoss.Musou(selfBoss.id,selfBoss.bossHp,selfBoss.bossMaxHp,selfBoss.bossLevel,true);
				
			}); 


			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Popup_ButtonYameru"),
			                           () => {
				Hide ("PopUp_MusouKakunin");
				
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Popup_MusouImage1"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossHowTo",false);

				
			});

			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Top_BannerBig"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);
				
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Top_BannerBig2"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);
				
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_MusouKakunin/Top_BannerBig3"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			}); 


			// Same flow as plain musou: a 3-stamina check, the double-tap guard, the level
			// recorded, then RaidBoss.OniMusou on selfBoss.
			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/Top_BossDataButtonOniMusou"),
			                           () => {
				
				//無双は行動を消費する
				if(RaidBossSetting.stamina <3 ){
					Hide ("PopUp_OniMusouKakunin");
					Show ("PopUp_StaminaTarinai");
					return;
				}
				
				if(antiDoubleTap){
					return;
				}
				
				antiDoubleTap = true;
				
				MusouResult.beforMusouBossLevel = selfBoss.bossLevel;
				RaidBoss.OniMusou(selfBoss.id,selfBoss.bossHp,selfBoss.bossMaxHp,selfBoss.bossLevel,true);
				
			}); 

			
			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/Popup_ButtonYameru"),
			                           () => {
				Hide ("PopUp_OniMusouKakunin");
				
			}); 

			// Tapping the oni musou image leads to the raid boss shop rather than the how-to page.
			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/OniMusouPopUpImage1"),
			                           () => {

				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);

				
			});

			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/Top_BannerBig"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);
				
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/Top_BannerBig2"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);
				
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_OniMusouKakunin/Top_BannerBig3"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/Popup_ButtonLookRequest"),
			                           () => {
				RaidBossHistoryScript.bossData  = selfBoss;
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossHistory",false);
				
			});

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/PopUp_ButtonClose"),
			                           () => {
				Hide ("PopUp_RequestResult");
				
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/Top_BannerBig"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);
				
				
			});

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/Top_BannerBig2"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossShop",false);
				
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/Top_BannerBig3"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonStaminaRepair"),
			                           () => {
				// The shortage popup closes before the buy popup opens, so the two are never shown
				// together.
				Hide ("PopUp_StaminaTarinai");

				OpenStaminaBuyPopup();

			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonYameru"),
			                           () => {
				Hide ("PopUp_StaminaTarinai");
			}); 


			//ストーン購入

			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_Peke"),
			                           () => {
				Hide ("PopUp_StaminaBuy");
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_Get"),
			                           () => {

				// A full refill costs 100 stones. If the player cannot afford it, the shared
				// PopUp_Tarinai sub-layout opens instead; StaminaMax is not given the price.
				int price = 100;
				if(!GentlemanStone.IsBuyable(price)){
					Hide ("PopUp_StaminaBuy");
					Control.subLayouts["PopUp_Tarinai"].SetActive(true);
					return;
				}
				RaidBoss.StaminaMax();
				
				Hide ("PopUp_StaminaBuy");
				

			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_BuyStone"),
			                           () => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_FreeStone"),
			                           () => {
				
				// Clears onPauseFinishMode on MainScript before the offer wall opens outside the
				// app.
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;

				AppSetting.launchOfferWall_metaps();
				
			}); 

			//アプバ
			ClickEvent.SetOnClickEvent(Find("PopUp_VersionUp/PopUp_Peke"),
			                           () => {
				Hide ("PopUp_VersionUp");
			}); 

			ClickEvent.SetOnClickEvent(Find("PopUp_VersionUp/PopUp_ButtonClose"),
			                           () => {
				Hide ("PopUp_VersionUp");
			}); 
			
			ClickEvent.SetOnClickEvent(Find("PopUp_VersionUp/Button_Shop"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "Shop",false);
				
			}); 

			// These handlers are attached to shared sub-layouts in Control.subLayouts rather than
			// to this layout's own children.
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_Error"].transform.Find("PopUp_Peke"),
			                           () => {
				Control.subLayouts["PopUp_Error"].SetActive(false);
			});

			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_Peke"),
			                           () => {
				Control.subLayouts["PopUp_Tarinai"].SetActive(false);
			});

			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_BuyStone"),
			                           () => {
				SceneControl.ChangeSceneWithBlackOut ("ShopScene", "StoneBuy",false);
				
			});


			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_FreeStone"),
			                           () => {
				
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;

				AppSetting.launchOfferWall_metaps();
				
				
			}); 
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("PopUp_ButtonOK"),
			                           () => {
				
				// OK on a server error leaves for the top scene, while Retry reloads this scene
				// from the beginning.
				SceneControl.ChangeSceneWithBlackOut ("TopScene","Top");
				
				
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("Button_Retry"),
			                           () => {
				
				SceneControl.ChangeSceneWithBlackOut ("RaidBossScene","RaidBossTop");

				
				
			}); 

			ClickEvent.SetOnClickEvent(Find ("Scroll/errorReport"),
			                           () => {

				// Opens the error report page in the browser, with the device UUID and the app id
				// as query parameters.
				Application.OpenURL ("http://errors.example/error_report/index.html?uuid=" + Globals.UUID +"&app_id=" + Globals.dornetroAppId);

			});


		}
		
		/// <summary>
		/// Runs each time the screen is entered. It resets the view, and if a name is set it starts
		/// the login and data fetch whose results fill the screen.
		/// </summary>
		public void OnChangeScenery() {
			// The icon ad is requested only when the ad-off flag is not set.
			if (!UserData.GetOffAdFlag()) {
				var adManager = AdManager.GetInstance();
				adManager.ShowSelect("IMobileIconAd_top");
			}

			// Installs this screen's server error handler, replacing whatever was set before. Any
			// server error then opens PopUp_ServerError.
			RaidBossSetting.ServerErrorAction = () => {

				Debug.Log("server error");
				Control.subLayouts["PopUp_ServerError"].SetActive(true);
			};

			// Both the panel position and its clipOffset are zeroed so the scroll view starts at
			// the top on every visit.
			Find ("Scroll").transform.localPosition = new Vector3 (0, 0, 0);
			Find ("Scroll").GetComponent<UIPanel> ().clipOffset = new Vector3 (0, 0, 0);


			Sequencer.ResetAll ();

			Sound.attackSeEnable = true;
			// Cleared here so a guard left set by a previous visit does not block the confirm
			// buttons.
			antiDoubleTap = false;

			Sound.RaidBossBGM ();

			Control.subLayouts["BottomButtons"].SetActive(true);
			Control.subLayouts["HeaderCounter"].SetActive(true);


			//広告表示をバナー毎にランダムに変更
			int random = UnityEngine.Random.Range(0, 3);

			if(random == 0){

				//広告１
				Show ("Scroll/Banner/Top_BannerBig");
				Hide ("Scroll/Banner/Top_BannerBig2");
				Hide ("Scroll/Banner/Top_BannerBig3");

				//広告ポップアップ１
				Show ("PopUp_MusouKakunin/Top_BannerBig");
				Hide ("PopUp_MusouKakunin/Top_BannerBig2");
				Hide ("PopUp_MusouKakunin/Top_BannerBig3");
				
				//広告ポップアップ２
				Show ("PopUp_AttackKakunin/Top_BannerBig");
				Hide ("PopUp_AttackKakunin/Top_BannerBig2");
				Hide ("PopUp_AttackKakunin/Top_BannerBig3");

				//広告ポップアップ３
				Show ("PopUp_OniMusouKakunin/Top_BannerBig");
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig2");
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig3");

				//広告ポップアップ４
				Show ("PopUp_RequestResult/Top_BannerBig");
				Hide ("PopUp_RequestResult/Top_BannerBig2");
				Hide ("PopUp_RequestResult/Top_BannerBig3");
			}

			if(random == 1){
				
				//広告２
				Hide ("Scroll/Banner/Top_BannerBig");
				Show ("Scroll/Banner/Top_BannerBig2");
				Hide ("Scroll/Banner/Top_BannerBig3");

				//広告ポップアップ１
				Hide ("PopUp_MusouKakunin/Top_BannerBig");
				Show ("PopUp_MusouKakunin/Top_BannerBig2");
				Hide ("PopUp_MusouKakunin/Top_BannerBig3");
				
				//広告ポップアップ２
				Hide ("PopUp_AttackKakunin/Top_BannerBig");
				Show ("PopUp_AttackKakunin/Top_BannerBig2");
				Hide ("PopUp_AttackKakunin/Top_BannerBig3");

				//広告ポップアップ３
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig");
				Show ("PopUp_OniMusouKakunin/Top_BannerBig2");
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig3");

				//広告ポップアップ４
				Hide ("PopUp_RequestResult/Top_BannerBig");
				Show ("PopUp_RequestResult/Top_BannerBig2");
				Hide ("PopUp_RequestResult/Top_BannerBig3");
			}

			if(random == 2){
				
				//広告３
				Hide ("Scroll/Banner/Top_BannerBig");
				Hide ("Scroll/Banner/Top_BannerBig2");
				Show ("Scroll/Banner/Top_BannerBig3");

				//広告ポップアップ１
				Hide ("PopUp_MusouKakunin/Top_BannerBig");
				Hide ("PopUp_MusouKakunin/Top_BannerBig2");
				Show ("PopUp_MusouKakunin/Top_BannerBig3");
				
				//広告ポップアップ２
				Hide ("PopUp_AttackKakunin/Top_BannerBig");
				Hide ("PopUp_AttackKakunin/Top_BannerBig2");
				Show ("PopUp_AttackKakunin/Top_BannerBig3");

				//広告ポップアップ３
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig");
				Hide ("PopUp_OniMusouKakunin/Top_BannerBig2");
				Show ("PopUp_OniMusouKakunin/Top_BannerBig3");

				//広告ポップアップ４
				Hide ("PopUp_RequestResult/Top_BannerBig");
				Hide ("PopUp_RequestResult/Top_BannerBig2");
				Show ("PopUp_RequestResult/Top_BannerBig3");
			}

			// All popups start hidden; only the name input may be shown again below.
			Hide ("PopUp_NameInput");
			Hide ("PopUp_NameInputKakunin");
			Hide ("PopUp_AttackKakunin");
			Hide ("PopUp_RequestResult");
			Hide ("PopUp_StaminaTarinai");
			Hide ("PopUp_StaminaBuy");
			Hide ("PopUp_MusouKakunin");
			Hide ("PopUp_OniMusouKakunin");
			Hide ("PopUp_VersionUp");

			// Stays hidden unless the IsRankingPrize callback reports a prize.
			Hide ("Scroll/Stamina/Top_GetRankingPrize");

			// With no saved name, only the name input is shown and the method returns before the
			// login, so no boss data is loaded. Loop also returns early in this state.
			if (UserData.getUserName () ==  string.Empty) {
				Hide ("PopUp_NameInputKakunin");
				Hide ("PopUp_NameInput/Text3");
				Show ("PopUp_NameInput/Text1");
				Show ("PopUp_NameInput");
				
				return;
			}

			// Clears the previous data so an earlier visit's boss is not shown while the login is
			// pending.
			selfBoss = null;
			RaidBossSetting.raidBossInformation  = null;
			RaidBossSetting.requestBossInformation = null;


			//表示の知らせ
			RaidBoss.ServerLogin(()=>{

				RaidBoss.GetSelfBossData();

			},true);

			// The callback stores the index, rank and campaign id that the Top_GetRankingPrize
			// handler sends, then reveals that button.
			RaidBoss.IsRankingPrize(
				(int rankingIndex,int rank,int campaignId) => {
					rankingPrizeIndex = rankingIndex;
					rankingPrizeRank = rank;
					rankingPrizeCampaignId = campaignId;

					Show("Scroll/Stamina/Top_GetRankingPrize");
				}
			);

			// Both own-boss panels stay hidden until SetListImage chooses one of them.
			Hide ("Scroll/SelfBoss/BossIs");
			Hide ("Scroll/SelfBoss/BossIsNot");

			RaidBoss.AddPlayerRecord();
		}

		/// <summary>
		/// Called every frame. It drives the two countdowns and re-fetches server data when either
		/// reaches zero.
		/// </summary>
		public void Loop() {
			// BattleMemberController keeps updating even while the name input is blocking the rest
			// of the screen.
			BattleMemberController.Loop ();

			if (UserData.getUserName () ==  string.Empty) {
				return;
			}

			Sequencer.Update (Time.time);


			// Captured before the login so the callback compares against the stamina from before
			// the refresh.
			int stamina_copy = RaidBossSetting.stamina;

			// Stamina 3 is full, so no countdown runs then. When the timer crosses below zero,
			// data is fetched again. If the captured stamina was not 2, the timer is re-armed: a
			// rest time over 120 seconds gives rest+0.5 (300 → 300.5), otherwise 0.9 seconds, so
			// the data is polled again shortly. When the captured stamina was 2, the timer stays
			// negative and the countdown stops.
			if (RaidBossSetting.stamina != 3 && staminaRestoreTime_forAnimation > 0) {
				staminaRestoreTime_forAnimation-=Time.deltaTime;
				if(staminaRestoreTime_forAnimation < 0){

					RaidBoss.ServerLogin(()=>{

						RaidBoss.GetSelfBossData();


						if(stamina_copy != 2) {
							
							if(RaidBossSetting.staminaRestoreRestTime > 120){
								staminaRestoreTime_forAnimation = RaidBossSetting.staminaRestoreRestTime + 0.5f;
							}
							else{
								staminaRestoreTime_forAnimation = 0.9f;
							}
						}
					},true);

				}

				// The timer's whole seconds are split into minutes and seconds. For example, 754.5
				// shows as 12:34.
				Find("Scroll/Stamina/Time").GetComponent<UILabel>().text = string.Empty + (int)staminaRestoreTime_forAnimation/60 + ":" + (int)staminaRestoreTime_forAnimation%60;
			}

			if (selfBossRestTime_forAnimation > 0) {
				selfBossRestTime_forAnimation-=Time.deltaTime;
				// The timer is clamped to 0 before the re-fetch. This also makes the battle and
				// musou handlers ignore taps until a new time is rendered.
				if(selfBossRestTime_forAnimation < 0){

					selfBossRestTime_forAnimation = 0;

					RaidBoss.ServerLogin(()=>{

						RaidBoss.GetSelfBossData();


					},false);

				}

				// The timer's whole seconds are split into hours and minutes. For example, 5430
				// seconds fills the hour slot with 1 and the minute slot with 30.
				Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "あと" + (int)selfBossRestTime_forAnimation/3600 + "時間" + (int)selfBossRestTime_forAnimation%3600/60 + "分";
			}




		}

		/// <summary>
		/// Returns early when the RaidBossTop layout is not registered, so it can be called while
		/// another screen is active. Otherwise it writes the stone count into the stamina buy
		/// popup.
		/// </summary>
		public static void SetGentlemanStoneImage(int stoneCount){

			if(!Control.layouts.ContainsKey("RaidBossTop")){
				return;
			}
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
		}

		/// <summary>
		/// Shows a red connection message in the same label that SetGentlemanStoneImage writes to.
		/// </summary>
		public static void SetGentlemanStoneErrorImage() {
			if(!Control.layouts.ContainsKey("RaidBossTop")){
				return;
			}
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
		}


		/// <summary>
		/// Rebuilds the whole screen from RaidBossSetting, selfBoss and the request list. Unlike
		/// the stone-label methods, it does not check that the RaidBossTop layout is registered, so
		/// that layout must already exist when this is called.
		/// </summary>
		public static void SetListImage(){
			// Both countdowns are stopped here. The stamina timer is re-armed below every time,
			// but the boss timer only when a living own boss is rendered.
			staminaRestoreTime_forAnimation = 0;
			selfBossRestTime_forAnimation = 0;

			RaidBossSetting.noCheckNoticeSelfBoss = false;
			RaidBossSetting.noCheckNoticeRequest = false;

			BottomButtons.SetRaidBossNotice(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);

			// The prize dictionary and its own-boss flag are rebuilt from scratch during this
			// call.
			allPrizeList = new Dictionary<int, int>();
			selfBossInAllPrizeListFlag = false;

			//レイドボス期間テキストをセット
			string timeText = "出現期間：";

			// Adding nine hours to the Unix epoch makes Month and Day read as a UTC+9 calendar
			// date. For example, a campaignStartTime of 86400 gives 2 January at 09:00, which is
			// month 1, day 2.
			DateTime startTime = new System.DateTime(1970,1,1,9,0,0,DateTimeKind.Utc);
			DateTime endTime = new System.DateTime(1970,1,1,9,0,0,DateTimeKind.Utc);

			startTime = startTime.AddSeconds(RaidBossSetting.campaignStartTime);
			endTime = endTime.AddSeconds(RaidBossSetting.campaignEndTime);

			timeText = timeText + startTime.Month + "月";
			timeText = timeText + startTime.Day + "日～";
			timeText = timeText + endTime.Month + "月";
			timeText = timeText + endTime.Day + "日4:00まで";  

			Control.layouts["RaidBossTop"].transform.Find("Scroll/Header/Time").GetComponent<UILabel>().text = timeText;



			//スタミナ作成
			for(int i=1;i<=3;i++){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/Stamina/Top_StaminaStar" + i).gameObject.SetActive(i <= RaidBossSetting.stamina);
				Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/StaminaStar" + i).gameObject.SetActive(i <= RaidBossSetting.stamina);
				Control.layouts["RaidBossTop"].transform.Find("PopUp_MusouKakunin/StaminaStar" + i).gameObject.SetActive(i <= RaidBossSetting.stamina);
				Control.layouts["RaidBossTop"].transform.Find("PopUp_OniMusouKakunin/StaminaStar" + i).gameObject.SetActive(i <= RaidBossSetting.stamina);
			}
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Stamina/Time").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.staminaRestoreRestTime/60 + ":" + RaidBossSetting.staminaRestoreRestTime%60;
			// The extra half second keeps the Loop countdown from reaching zero before the
			// displayed time has run out.
			staminaRestoreTime_forAnimation = RaidBossSetting.staminaRestoreRestTime+0.5f;

			//ガチャポイント作成
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaPoint").GetComponent<UILabel>().text = string.Empty+UserData.GetRaidBossStatusInt("gachaPoint");

			// The notice appears at 100 or more gacha points, and its text is the number of whole
			// 100-point units. For example, 250 points shows 2.
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNotice").gameObject.SetActive(UserData.GetRaidBossStatusInt("gachaPoint") >=100);
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNoticeText").gameObject.SetActive(UserData.GetRaidBossStatusInt("gachaPoint") >=100);
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNoticeText").GetComponent<UILabel>().text = string.Empty + (UserData.GetRaidBossStatusInt("gachaPoint")/100);
			

			// There are three states: no own boss, a living boss with its action buttons, or a
			// defeated boss with only the prize button.
			if(selfBoss == null){

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(true);
			}
			else if(selfBoss.bossHp > BigInteger.ZERO){

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(false);


				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonMusou").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(selfBoss.ownerName);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(selfBoss.bossHp,1);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossLevel").GetComponent<UILabel>().text = "LV" + selfBoss.bossLevel + "出現中";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "あと" + selfBoss.restTime/3600 + "時間" + selfBoss.restTime%3600/60 + "分";
				// The meter's x scale is the HP fraction, so the bar shrinks as the boss loses HP.
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataMeter").transform.localScale = new Vector3(selfBoss.bossHpPercent,1,1);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(selfBoss.campaignId);

				// An oniMusouLevel of 0 shows the plain musou button; any other level shows the
				// oni musou button instead. This keeps OpenOniMusouPopup's array lookup off level
				// 0.
				if(UserData.GetRaidBossStatusInt("oniMusouLevel") == 0){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonOniMusou").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonMusou").gameObject.SetActive(true);
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonOniMusou").gameObject.SetActive(true);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonMusou").gameObject.SetActive(false);
				}

				// A boss with no helper list shows the normal request button, and otherwise the _h
				// variant.
				if(selfBoss.helper == null){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(true);
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(true);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(false);
				}


				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle_h").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(true);

				// Marks this boss's notice as seen, per boss id.
				UserData.SetRaidBossStatusBool("noticeCheckedSelfBoss_" + selfBoss.id,true);


				// Arms the Loop countdown and re-enables the battle and musou handlers, which
				// ignore taps while this is 0 or less.
				selfBossRestTime_forAnimation = selfBoss.restTime; 

				// Above level 100 the speech bubble is hidden. From 51 to 100 it points at the
				// level-100 reward, and at 50 or below at the level-50 reward.
				if(selfBoss.bossLevel > 100){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataFukidashi").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").gameObject.SetActive(false);
				}
				else if(selfBoss.bossLevel > 50){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV100ボス撃破で\n豪華報酬！";
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV50ボス撃破で\n豪華報酬！";
				}
			}
			else{

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(false);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(selfBoss.campaignId);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonMusou").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonOniMusou").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle_h").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(selfBoss.ownerName);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossHp").GetComponent<UILabel>().text = "[000000]終了";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossLevel").GetComponent<UILabel>().text = "LV" + selfBoss.bossLevel + "撃破";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "終了";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataMeter").transform.localScale = new Vector3(selfBoss.bossHpPercent,1,1);

				// Queues the defeated own boss's prize for collect-all and records that it is
				// included.
				allPrizeList[selfBoss.prizeId] = selfBoss.prizeGachaPoint;
				selfBossInAllPrizeListFlag = true;


				if(selfBoss.bossLevel > 100){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataFukidashi").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").gameObject.SetActive(false);
				}
				else if(selfBoss.bossLevel > 50){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV100ボス撃破で\n豪華報酬！";
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV50ボス撃破で\n豪華報酬！";
				}

			}

			//ボスリスト
			float diff = 0;
			GameObject listSample = Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/RequestListBase").gameObject;
			// The template row stays hidden; visible rows are clones of it, or earlier clones
			// reused by name.
			listSample.SetActive(false);
			requestBoss = RaidBoss.GetRequestBossList ();

			// Every existing row is deactivated first, so rows left over from a longer earlier
			// list do not stay visible.
			Control.SetChildrenActive(Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/List").gameObject,false);
			// Collects the prizes of defeated request bosses over the whole list, including bosses
			// past the tenth displayed row. A positive prizeId adds the full points; otherwise it
			// adds half, rounded down, so 15 becomes 7.
			for (int j = 0; j < requestBoss.Length; j++) {
				
				if (requestBoss[j].bossHp == BigInteger.ZERO) {
					
					if (requestBoss [j].prizeId > 0) {
						allPrizeList [requestBoss[j].prizeId] = requestBoss[j].prizeGachaPoint;
					} else {
						allPrizeList [requestBoss[j].prizeId] = requestBoss[j].prizeGachaPoint / 2;
					}
				}
			}
		
			// Counts displayed rows, starting at -1, so after the loop it is the index of the last
			// row or -1 when there are none.
			int addCount = -1;
			for (int i = 0; i < requestBoss.Length; i++) {
				// Every request is marked as seen, including the expired ones deleted just below.
				UserData.SetRaidBossStatusBool("noticeCheckedRequest_" + requestBoss[i].id,true);
		
				//期限切れの場合はその場でデータを削除
				if(requestBoss[i].type == RaidBoss.FriendType.Air && requestBoss[i].bossHp != BigInteger.ZERO && requestBoss[i].finishTime < Utils.GetUnixTime_JP()){
					//リストから削除
					UserData.DeleteAirRequest(requestBoss[i].id);
					continue;
				}
				addCount++;
		
				GameObject listObject;
				// Reuses the child named list_N if it exists; otherwise the template is cloned and
				// the scale reset to 1 after reparenting.
				if (Control.layouts["RaidBossTop"].transform.Find ("Scroll/RequestList/List/list_" + addCount) == null) {
					listObject = GameObject.Instantiate (listSample)as GameObject;
					listObject.transform.parent = Control.layouts["RaidBossTop"].transform.Find ("Scroll/RequestList/List");
					listObject.name = "list_" + addCount;
					listObject.transform.localScale = new Vector3 (1, 1, 1); 
				} else {
					listObject = Control.layouts["RaidBossTop"].transform.Find ("Scroll/RequestList/List/list_" + addCount).gameObject;
				}
		
				// Rows are spaced 176 units apart starting at -590. For example, row 0 sits at
				// -590 and row 2 at -942.
				float listPosY = -590 - 176 * addCount;
				diff = listPosY;
				listObject.transform.localPosition = new Vector3 (0, listPosY, 0);
		
				// The displayed attack count is the owner's attacks plus the sum of every helper's
				// attacks.
				int attackCount = requestBoss[i].ownerAttackCount;
		
				foreach(RaidBoss.HelperBase helper in requestBoss[i].helper){
					attackCount += helper.attackCount;
				}
				listObject.transform.Find("BossIcon").GetComponent<UISprite>().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(requestBoss[i].campaignId);
				listObject.transform.Find("OwnerName").GetComponent<UILabel> ().text = RaidBossSetting.CheckNGWord(requestBoss[i].ownerName);
				listObject.transform.Find ("AttackCount").GetComponent<UILabel> ().text = string.Empty + attackCount;
				listObject.transform.Find ("Top_HelpListMeter").transform.localScale = new Vector3 (requestBoss[i].bossHpPercent, 1, 1);
				listObject.transform.Find ("BossHp").GetComponent<UILabel> ().text = Counter.BigIntNumberFormat(requestBoss[i].bossHp,1);
		
				// Copied to a local because the lambda would otherwise capture i, which is shared
				// across iterations and would hold its final value by the time of the tap.
				RaidBoss.RaidBossInformationBase requestBoss_copy = requestBoss[i];
		
				ClickEvent.SetOnClickEvent(listObject.transform.Find ("Top_HelpListButtonHistory"),
				                           () => {
					RaidBossHistoryScript.bossData  = requestBoss_copy;
					SceneControl.ChangeSceneWithBlackOut ("RaidBossScene", "RaidBossHistory",false);
		
				});
		
				if (requestBoss[i].bossHp == BigInteger.ZERO) {
					listObject.transform.Find ("RestTime").GetComponent<UILabel> ().text = "終了";
					listObject.transform.Find ("Top_HelpListButtonGetPrize").gameObject.SetActive (true);
					listObject.transform.Find ("Top_HelpListButtonAttack").gameObject.SetActive (false);
					listObject.transform.Find ("Top_HelpListFukidashi").gameObject.SetActive (false);
					listObject.transform.Find ("BossLevel").GetComponent<UILabel> ().text = "LV" + requestBoss[i].bossLevel + "撃破";
		
					// Values copied for the same capture reason; false marks this as someone
					// else's boss.
					int prizeId_copy = requestBoss[i].prizeId;
					int prizeGachaPoint_copy = requestBoss[i].prizeGachaPoint;
					int bossLevel_copy = requestBoss[i].bossLevel;
		
					ClickEvent.SetOnClickEvent(listObject.transform.Find ("Top_HelpListButtonGetPrize"),
					                           ()=>{
						RaidBoss.PrizeGet(prizeId_copy,prizeGachaPoint_copy,bossLevel_copy,false);
					});
				}
				else{
					listObject.transform.Find ("RestTime").GetComponent<UILabel> ().text = "あと" + requestBoss[i].restTime/3600 + "時間" + requestBoss[i].restTime%3600/60 + "分";
					listObject.transform.Find ("Top_HelpListButtonGetPrize").gameObject.SetActive (false);
					listObject.transform.Find ("Top_HelpListButtonAttack").gameObject.SetActive (true);
					// The bubble appears only while the player has not yet attacked this boss.
					listObject.transform.Find ("Top_HelpListFukidashi").gameObject.SetActive (requestBoss[i].selfAttackCount == 0);
					listObject.transform.Find ("BossLevel").GetComponent<UILabel> ().text = "LV" + requestBoss[i].bossLevel + "出現中";
					
					RaidBoss.RaidBossInformationBase bossData_copy = requestBoss[i];
					
					ClickEvent.SetOnClickEvent(listObject.transform.Find ("Top_HelpListButtonAttack"),
					                           () =>{
						// A request row attack sends isSelf false and records the player's attack
						// count before opening the shared confirm popup.
						attackingBossIsSelf = false;
						attackingBossSelfAttackCount = bossData_copy.selfAttackCount;
						RaidBossPrizeGetScript.selfBossFlag = false;
						OpenAttackPopup(bossData_copy);
					});
					
				}
				
				listObject.SetActive (true);
		
				// The loop stops once 10 rows are shown, when addCount reaches 9. Later entries
				// are neither rendered nor checked for expiry.
				int max = 10;
				if (addCount >= max - 1) {
		
					break;
				}
			}
		
			// With no displayed rows, the whole request section is hidden.
			if(addCount == -1){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList").gameObject.SetActive(false);
			}
			else{
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList").gameObject.SetActive(true);
			}
		

			// The error report link sits 132 units below the last row, and the dummy row one row
			// pitch (176) below it. With no rows, diff stays 0 and both keep their layout
			// positions.
			if (diff != 0) {
				Control.layouts["RaidBossTop"].transform.Find ("Scroll/errorReport").transform.localPosition = new Vector3 (0, diff - 132, 0);
			}
		
			//ダミーリストを表示
			if (diff != 0) {
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/dummy").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find ("Scroll/RequestList/dummy").localPosition = new Vector3 (0, diff - 176, 0);
			}
			else{
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/dummy").gameObject.SetActive(false);
			}
		
			// Collect-all is offered only when some prize was queued, whether from the own boss or
			// from the request list.
			if(allPrizeList.Count == 0){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/Top_HelpListButtonPrizeAllGet").gameObject.SetActive(false);
			}
			else{
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/Top_HelpListButtonPrizeAllGet").gameObject.SetActive(true);
			}
		
		
		}


		/// <summary>
		/// Stores the boss for the confirm button and clears the double-tap guard, so each new
		/// popup can be confirmed once. It then opens either the stamina shortage popup or the
		/// attack confirm popup.
		/// </summary>
		public static void OpenAttackPopup(RaidBoss.RaidBossInformationBase raidbossData){
			attackingBossId = raidbossData.id;
			attackingBossHp = raidbossData.bossHp;
			attackingBossMaxHp = raidbossData.bossMaxHp;
			attackingBossLevel = raidbossData.bossLevel;

			antiDoubleTap = false;




			// With stamina 0 or less, the shortage popup opens for a boss whose owner differs from
			// RaidBossSetting.playerId and that the player has already attacked, and also for a
			// boss owned by Globals.UUID. Every other case reaches the confirm popup. For example,
			// stamina 0 on another player's boss with selfAttackCount 0 falls through to the
			// confirm popup.
			if(RaidBossSetting.stamina <= 0 && raidbossData.ownerUUID != RaidBossSetting.playerId + string.Empty && raidbossData.selfAttackCount != 0){
				Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaTarinai").gameObject.SetActive(true);
			}
			else if(RaidBossSetting.stamina <= 0 && raidbossData.ownerUUID == Globals.UUID + string.Empty){
				Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaTarinai").gameObject.SetActive(true);
			}
			else{
				// The note differs for a first attack on another player's boss compared with every
				// other attack.
				if(raidbossData.ownerUUID != Globals.UUID + string.Empty && raidbossData.selfAttackCount == 0){

					Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = "※初回攻撃は行動力の消費はありません";

				}
				else{
					
					Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = "※戦うと行動力が1つ減ります";
				}
				Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin").gameObject.SetActive(true);
			}
		}

		public static void OpenStaminaBuyPopup(){
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy").gameObject.SetActive(true);
		}

		public static void OpenMusouPopup(){
			Control.layouts["RaidBossTop"].transform.Find("PopUp_MusouKakunin").gameObject.SetActive(true);
		}

		/// <summary>
		/// Both arrays are indexed by the stored oniMusouLevel, so that level must be a valid index
		/// into each. Square-bracket hex tags switch the label colour between red and black.
		/// </summary>
		public static void OpenOniMusouPopup(){

			string damageText = string.Empty;

			damageText = "[ff0000]" + RaidBossSetting.oniMusouDamageCount[UserData.GetRaidBossStatusInt("oniMusouLevel")] + "回攻撃[000000]で、[ff0000]最大"+ RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]+ "匹[000000]のレイドボスをなぎ倒します";

			Control.layouts["RaidBossTop"].transform.Find("PopUp_OniMusouKakunin/Text3").GetComponent<UILabel>().text = damageText;
			Control.layouts["RaidBossTop"].transform.Find("PopUp_OniMusouKakunin").gameObject.SetActive(true);
		}



	}
}
