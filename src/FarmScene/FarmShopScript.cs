/*
 * Runs the farm shop screen. Initialize attaches click handlers to the buttons. OnChangeScenery
 * resets the screen on entry and calls SetImages. Loop refreshes the gold total every half second.
 * SetImages builds the farm-level panel and a scrolling list: one row per shop factory with a
 * nonzero next price, then one per special character not yet owned, reusing cloned rows by index.
 * A row's buy button calls ClickBuyButton or ClickBuyExHumanButton; these store the chosen id in
 * buyingFactoryId and open a confirmation popup whose buy button reads that field to run the gold
 * or diamond purchase, and each completed purchase calls SetImages again.
 */
using UnityEngine;
using System.Collections.Generic;/*<- Dictionary用 */
using FarmScene;
using ScottGarland;

namespace FarmScene {
//----------------------------------------------------
// 牧場シーンのショップ部のコントローラ
//----------------------------------------------------
public class FarmShopScript : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase {

	/// <summary>
	/// Hands the layout name straight to the base scenery class; the body is empty, so nothing else
	/// is set up until Initialize runs.
	/// </summary>
	public FarmShopScript(string layoutName) : base(layoutName) {
	}

	//----------------------------------------------------
	// 初期化
	//----------------------------------------------------
	public void Initialize() {

		//牧場ボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopHeaderButton"), () => {
			// Header button that leaves the shop for the farm view of the same scene; the front
			// button below does the same, giving two ways back.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm", false);
		}, UIButtonMessage.Trigger.OnClick);

		//牧場ボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Front/ShopButtonToFarm"), () => {
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm", false);
		}, UIButtonMessage.Trigger.OnClick);

		//ショップタブを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTabImage"), () => {
			// Header tabs switch to other shop screens, each a scene name plus a layout name
			// passed to the blackout transition.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false);
		}, UIButtonMessage.Trigger.OnClick);

		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTabRaidBoss"), () => {
			// Shown only for players with a user name; OnChangeScenery hides this tab and the PVP
			// tab when the name is empty.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop", false);
		}, UIButtonMessage.Trigger.OnClick);

		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopTabPVP"), () => {
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
		}, UIButtonMessage.Trigger.OnClick);

		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ShopDiaPlus"), () => {
			// The diamond plus button and BuyStone both open the stone purchase layout of the shop
			// scene.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
		}, UIButtonMessage.Trigger.OnClick);

		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/BuyStone"), () => {
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
		}, UIButtonMessage.Trigger.OnClick);

		// Clears onPauseFinishMode on the main script before opening the offer wall, so returning
		// from it does not reload the screen.
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/FreeStone"), () => {

			//ポイント受取処理時の画面リロードしない
			GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
			//無料ダイヤ受け取り処理
			AppSetting.launchOfferWall_metaps();
		}, UIButtonMessage.Trigger.OnClick);

		//牧場レベルアップボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("Scroll/FarmLevel/ShopLevelUpButton"), () => {
			// The confirmation popup opens only when the player can afford the next level's gold
			// price, indexed by current farm level plus one; an unaffordable tap does nothing.
			if(Counter.IsBuyable(FarmSetting.factoryLevelPrice[UserData.GetFarmLevel()+1])){
				Show ("PopUp_FarmLvUpKakunin");
			}
		}, UIButtonMessage.Trigger.OnClick);

		//ダイヤ買い
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("Scroll/FarmLevel/ShopListDiaButton"), () => {
			// Opens the shared diamond confirmation popup set up for a farm level-up rather than a
			// factory.
			BuyFarmLevelDia();
		}, UIButtonMessage.Trigger.OnClick);

		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_FactoryBuyKakunin/PopUp_Peke"), () => {
			Hide ("PopUp_FactoryBuyKakunin");
		}, UIButtonMessage.Trigger.OnClick);

		//工場の購入ボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_FactoryBuyKakunin/Button_Buy"), () => {
			// Buys whatever id ClickBuyButton last stored in buyingFactoryId, so that click must
			// come before this popup is shown.
			BuyFactory(buyingFactoryId);
		}, UIButtonMessage.Trigger.OnClick);





		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_FarmLvUpKakunin/PopUp_Peke"), () => {
			Hide ("PopUp_FarmLvUpKakunin");
		}, UIButtonMessage.Trigger.OnClick);

		//牧場レベルアップの購入ボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("PopUp_FarmLvUpKakunin/Button_Buy"), () => {
			// The gold path re-checks the price inside BuyFarmLevelUp; the sound call follows the
			// purchase call here.
			BuyFarmLevelUp(false);
			Sound.FarmLevelUp();
		}, UIButtonMessage.Trigger.OnClick);

		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_FarmLvUpDone/PopUp_Peke"), () => {
			Hide ("PopUp_FarmLvUpDone");
		}, UIButtonMessage.Trigger.OnClick);

		//OKボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_FarmLvUpDone/Button_OK"), () => {
			// The close button and the OK button both just hide the level-up result popup.
			Hide ("PopUp_FarmLvUpDone");
		}, UIButtonMessage.Trigger.OnClick);




		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_DiaKakunin/PopUp_Peke"), () => {
			Hide ("PopUp_DiaKakunin");
		}, UIButtonMessage.Trigger.OnClick);

		//ダイヤでの購入ボタンを押したとき
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_DiaKakunin/PopUp_Get"), () => {
			// The diamond popup serves factories, special characters and the diamond level-up
			// alike; BuyFactoryDia tells them apart by the id stored in buyingFactoryId.
			BuyFactoryDia(buyingFactoryId);
		}, UIButtonMessage.Trigger.OnClick);

		//ダイヤ買う
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_DiaKakunin/PopUp_BuyStone"), () => {
			// The same stone purchase transition as the header button, offered from inside the
			// confirmation popup.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
		}, UIButtonMessage.Trigger.OnClick);

		//無料ダイヤ受け取り
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_DiaKakunin/PopUp_FreeStone"), () => {

			//ポイント受取処理時の画面リロードしない
			GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
			//無料ダイヤ受け取り処理
			AppSetting.launchOfferWall_metaps();
		}, UIButtonMessage.Trigger.OnClick);



		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_Tarinai/PopUp_Peke"), () => {
			// PopUp_Tarinai is the not-enough-diamonds popup that the diamond purchase paths show
			// in place of the confirmation.
			Hide ("PopUp_Tarinai");
		}, UIButtonMessage.Trigger.OnClick);
		//ダイヤ買う
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_Tarinai/PopUp_BuyStone"), () => {
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
		}, UIButtonMessage.Trigger.OnClick);

		//無料ダイヤ受け取り
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_Tarinai/PopUp_FreeStone"), () => {

			//ポイント受取処理時の画面リロードしない
			GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
			//無料ダイヤ受け取り処理
			AppSetting.launchOfferWall_metaps();
		}, UIButtonMessage.Trigger.OnClick);

		//閉じるボタンを押した時
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find ("PopUp_Error/PopUp_Peke"), () => {
			Hide ("PopUp_Error");
		}, UIButtonMessage.Trigger.OnClick);

        //エラー報告画面へ
        com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/errorReport"), () => {
            // Opens an error-report page in the external browser, passing the device UUID and app
            // id as query parameters.
            Application.OpenURL("http://error-report.example/error_report/index.html?uuid=" + com.dornetro.unityLibraries.LS.Globals.UUID + "&app_id=" + com.dornetro.unityLibraries.LS.Globals.dornetroAppId);
		}, UIButtonMessage.Trigger.OnClick);


		//紳士ダイヤ関連のボタンのセット
		GentlemanStone.Initialize();
	}

	//----------------------------------------------------
	// シーン開始
	//----------------------------------------------------
	public void OnChangeScenery() {

		//下部ボタン表示
		com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);

		//戻るキーのセット
		com.dornetro.unityLibraries.LS.Control.SetBackKeyEvent(() => {
			// The device back key returns to the farm, matching the header farm buttons.
			com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm", false);
		});

		//スクロール位置
		Find ("Scroll").transform.localPosition = new Vector3(0,80,1);
		// Moves the panel up by 80 and shifts its clip offset by the opposite 80, which returns
		// the scroll view to its top; the two values must change together or the visible area
		// drifts.
		Find ("Scroll").GetComponent<UIPanel>().clipOffset = new Vector2(0,-80);

		//ポップアップ非表示
		Hide ("PopUp_FarmLvUpKakunin");
		// Hides every popup so none is left open from an earlier visit to this screen.
		Hide ("PopUp_FarmLvUpDone");
		Hide ("PopUp_FactoryBuyKakunin");
		Hide ("PopUp_Error");
		Hide ("PopUp_Tarinai");
		Hide ("PopUp_DiaKakunin");

		//全体表示、非表示関連
		if(UserData.getUserName() == string.Empty){
			// Players with an empty user name do not see the raid boss and PVP tabs.
			Hide ("Scroll/Header/ShopTabRaidBoss");
			Hide ("Scroll/Header/ShopTabPVP");
		}else{
			Show ("Scroll/Header/ShopTabRaidBoss");
			Show ("Scroll/Header/ShopTabPVP");
		}

		//ポイント表示
		Find ("Front/Total").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(Counter.GetTotalPoint(),0);

        //紳士ダイヤ
        GentlemanStone.RetryConsumeAndPointUp(() => {
            //紳士ダイヤ関連のボタンのセット
            GentlemanStone.SetGentlemanStoneImages();
        });

        //画像差し替え
        SetImages();
	}

	//ポイント表示ループ処理制限
	static private float loopLimitTimeCycle = 0.5f;
	/// <summary>
	/// Starts at one full cycle, so the first timed refresh comes half a second after start; being
	/// static, the countdown carries across scene visits.
	/// </summary>
	static private float loopLimitTime = loopLimitTimeCycle;

	//特殊人間の値段
	private int[] exHumanPrice = new int[] {
		0,
		200,
		400,
		500,
		150
	};

	//特殊人間の名前
	private string[] exHumanName = new string[] {
		string.Empty,
		"セレブ通行人♪ 【姫】シャルロット",
		"セレブ通行人♪ 【姫】まなみ",
		"セレブ通行人♪ 【姫】深津京香",
		"セレブ通行猫♪ 隊長"
	};

	//特殊人間の効果
	private string[] exHumanBody = new string[] {
		string.Empty ,
		"ゴールド特大",
		"ゴールド超特大",
		"ゴールド超超特大",
		"ゴールド大"
	};

	//----------------------------------------------------
	// ループ処理
	//----------------------------------------------------
	public void Loop() {
		// Counts down by frame time; when it passes zero the label is rewritten and the timer
		// reset, so at 60 fps the total is rebuilt about once every 30 frames instead of each
		// frame.
		loopLimitTime -= Time.deltaTime;

		if (loopLimitTime < 0) {
			//ポイント表示更新
			Find ("Front/Total").GetComponent<UILabel> ().text = Counter.BigIntNumberFormat(Counter.GetTotalPoint(), 0);


			loopLimitTime = loopLimitTimeCycle;
		}

		// Runs every frame, outside the half-second throttle.
		BattleMemberController.Loop ();
	}

	//----------------------------------------------------
	// 画像の差し替え
	//----------------------------------------------------
	public void SetImages() {

		Find ("Scroll/FarmLevel/NowLevel").GetComponent<UILabel>().text = "牧場\nLV." + UserData.GetFarmLevel();
		// Packs clears and stage into one number: zero clears on stage 5 gives (0+1)*100+5 = 105,
		// two clears on stage 3 gives 303. farmLevelOpenStage uses the same form.
		int nowOperatingStage = (UserData.GetGameClearCount() + 1) * 100 + UserData.GetPlayingStageId();

		// Tested first because at the last price entry there is no next level, and the other
		// branches would read index level+1 past the end of the table.
		if (UserData.GetFarmLevel () >= FarmSetting.factoryLevelPrice.Length - 1) {
			// Max level: no requirement text, no level-up buttons, and only ShopImage5 shown.
			Find ("Scroll/FarmLevel/Price").GetComponent<UILabel> ().text = "[000000]開放条件 -";
			Find ("Scroll/FarmLevel/Price").transform.localPosition = new Vector3 (-320f, -19f, 0f);
			Hide ("Scroll/FarmLevel/ShopLevelUpButton");
			Hide ("Scroll/FarmLevel/ShopImage2");
			Hide ("Scroll/FarmLevel/ShopImage3");
			Show ("Scroll/FarmLevel/ShopImage5");
			Hide ("Scroll/FarmLevel/alpha_gray");
			Hide ("Scroll/FarmLevel/ShopImage6");
			Hide ("Scroll/FarmLevel/ShopLevelUpButton_h");
			Hide ("Scroll/FarmLevel/ShopListDiaButton");
		} else if(FarmSetting.farmLevelOpenStage[UserData.GetFarmLevel () + 1] >= nowOperatingStage){
			// Locked branch, taken while the next level's unlock stage is at or above the current
			// packed stage. Splitting the packed value, 203 gives week 2 and stage 3, shown as
			// "開放条件:バトル2週目ステージ3クリア"; a week of 1 omits the week part, so 105 gives "バトルステージ5クリア".
			int nextLevelOpenWeekIndex = FarmSetting.farmLevelOpenStage[UserData.GetFarmLevel () + 1] / 100;
			int nextLevelOpenStageId = FarmSetting.farmLevelOpenStage[UserData.GetFarmLevel () + 1] % 100;
			string nextLevelOpenText = "[000000]開放条件:バトル";
			if (nextLevelOpenWeekIndex > 1) {
				nextLevelOpenText += string.Empty + nextLevelOpenWeekIndex + "週目";
			}
			nextLevelOpenText += "ステージ" + nextLevelOpenStageId;
			Find ("Scroll/FarmLevel/Price").GetComponent<UILabel> ().text = nextLevelOpenText + "クリア";
			Find ("Scroll/FarmLevel/Price").transform.localPosition = new Vector3 (-320f, -19f, 0f);
			Hide ("Scroll/FarmLevel/ShopLevelUpButton");
			Show ("Scroll/FarmLevel/ShopImage2");
			Show ("Scroll/FarmLevel/ShopImage3");
			Hide ("Scroll/FarmLevel/ShopImage5");
			// The gold price still goes to IsBuyableCheck, but the gray overlay and gold button
			// are hidden; only the diamond level-up button remains.
			Find ("Scroll/FarmLevel/alpha_gray").GetComponent<IsBuyableCheck>().price = FarmSetting.factoryLevelPrice[UserData.GetFarmLevel()+1];
			Hide ("Scroll/FarmLevel/alpha_gray");
			Hide ("Scroll/FarmLevel/ShopImage6");
			Show ("Scroll/FarmLevel/ShopLevelUpButton_h");
			Show ("Scroll/FarmLevel/ShopListDiaButton");
		} else {
			// Unlocked branch: shows the formatted gold price, the gold level-up button and the
			// gray overlay whose IsBuyableCheck receives the same price, and hides the diamond
			// button.
			Find ("Scroll/FarmLevel/Price").GetComponent<UILabel> ().text = Counter.BigIntNumberFormat(FarmSetting.factoryLevelPrice[UserData.GetFarmLevel () + 1],1);
			Find ("Scroll/FarmLevel/Price").transform.localPosition = new Vector3 (-290f, -17f, 0f);
			Show ("Scroll/FarmLevel/ShopLevelUpButton");
			Show ("Scroll/FarmLevel/ShopImage2");
			Show ("Scroll/FarmLevel/ShopImage3");
			Hide ("Scroll/FarmLevel/ShopImage5");
			Find ("Scroll/FarmLevel/alpha_gray").GetComponent<IsBuyableCheck>().price = FarmSetting.factoryLevelPrice[UserData.GetFarmLevel()+1];
			Show ("Scroll/FarmLevel/alpha_gray");
			Show ("Scroll/FarmLevel/ShopImage6");
			Hide ("Scroll/FarmLevel/ShopLevelUpButton_h");
			Hide ("Scroll/FarmLevel/ShopListDiaButton");
		}



		//*******************************
		//工場一覧
		//*******************************

		//工場リスト
		GameObject listBase = Find("Scroll/Factories/ListBase");
		// ListBase is the template that rows are cloned from; it stays inactive so it never shows
		// as a row itself.
		listBase.SetActive (false);
        // Deactivates every existing row first, so rows left over from a longer earlier list stay
        // hidden; only rows filled below are reactivated.
        com.dornetro.unityLibraries.LS.Control.SetChildrenActive(Find("Scroll/Factories/List"), false);

		//工場データ
		var factoryKeys = FarmScript.factoryGO;
		int listIndex = 0;
		// Steps through the factories keyed in FarmScript.factoryGO; listIndex counts only rows
		// actually shown, so skipped factories leave no gaps.
		foreach(KeyValuePair<string, GameObject> i in factoryKeys) {
			FarmSetting.RealFactoryData factoryData = FarmSetting.GetRealFactoryData(i.Key);

			//ショップに出す工場のみ
			if(factoryData.isShop){ 
				//値段が0なら表示しない
				if( factoryData.nextLevelPrice == 0 ){ continue; }

				//工場の数カウント
				listIndex++;

				//在庫が無ければ生成
				GameObject list;
                // Rows are named list_1, list_2 and so on; one is cloned from ListBase only when
                // that name is missing, otherwise the existing row is reused.
                if (com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("Scroll/Factories/List/list_" + listIndex) == null)
                {
					list = Object.Instantiate(listBase) as GameObject;
					// Parents the clone under List, names it so the lookup above finds it next
					// time, and resets its scale to 1.
					list.transform.parent = Find("Scroll/Factories/List").transform;
					list.name = "list_" + listIndex;
					list.transform.localScale = new Vector3(1, 1, 1);
				} else {
                    list = Find("Scroll/Factories/List/list_" + listIndex);
                }

				// Rows sit 190 apart from 15: row 1 at -175, row 2 at -365, row 3 at -555.
				float basePosY = 15 - listIndex * 190;
				list.transform.localPosition = new Vector3(0, basePosY, 0);


				//収穫可能時間
				string effectiveText = string.Empty;
				// Formats the harvest time in seconds. 5400 gives "1時間30分", 3660 gives "1時間01分"
				// through the two-digit pad, 90 gives "1分30秒", 45 gives "45秒". Exactly 3600 is not
				// above 3600, so it falls to the minute branch as "60分"; a whole hour or minute
				// drops the zero remainder.
				if (factoryData.growFinishTime > 60 * 60) {
					effectiveText += (int)(factoryData.growFinishTime/(60*60)) + "時間";
					if(factoryData.growFinishTime%(60*60)/60 != 0) {
						effectiveText += string.Format("{0:D2}", (int)factoryData.growFinishTime%(60*60)/60) + "分";
					}
				} else if (factoryData.growFinishTime > 60) {
					effectiveText += (int)(factoryData.growFinishTime/60) + "分";
					if((int)factoryData.growFinishTime%60 != 0) {
						effectiveText += string.Format("{0:D2}", (int)factoryData.growFinishTime%60) + "秒";
					} 
				} else {
					effectiveText += factoryData.growFinishTime + "秒";
				}

				//文章の後ろのテキストの（収穫か生産か）
				string gameTypeString;
				// Plants read as harvesting, every other type as producing, in the effect line.
				if (factoryData.type == FarmSetting.FactoryType.Plant) {
					gameTypeString = "収穫";
				} else {
					gameTypeString = "生産";
				}

				// Diamond-priced factories show the Dia panel with the raw price; gold ones show
				// the Gold panel with the price formatted.
				if(factoryData.buyType == FarmSetting.BuyType.Dia){
					//結果出力
					list.transform.Find ("Gold").gameObject.SetActive(false);
					list.transform.Find ("Dia").gameObject.SetActive(true);
					list.transform.Find ("Dia/Price").GetComponent<UILabel> ().text = factoryData.nextLevelPrice + string.Empty;
					list.transform.Find ("Dia/Name").GetComponent<UILabel> ().text = factoryData.name;
					list.transform.Find ("Dia/Effective").GetComponent<UILabel> ().text = effectiveText + "で" + gameTypeString + "可能";
					list.transform.Find ("Dia/Effective2").GetComponent<UILabel> ().text = "秒間攻撃力" + factoryData.harvestGoldForShop + "秒分ゴールド";
					com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(list.transform.Find ("Dia/ShopListDiaButton"), () => {
						// factoryData is declared inside the loop, so each button's closure keeps
						// its own factory id.
						ClickBuyButton(factoryData.id);
					});
				}else{
					//所持ゴールドが工場のお値段よりも上回っていたら、ボタンを点灯させるように変更する
					list.transform.Find ("Gold/alpha_gray").GetComponent<IsBuyableCheck>().price = factoryData.nextLevelPrice;

					//結果出力
					list.transform.Find ("Gold").gameObject.SetActive(true);
					// The gold price also goes to IsBuyableCheck on the row's gray overlay.
					list.transform.Find ("Dia").gameObject.SetActive(false);
					list.transform.Find ("Gold/Price").GetComponent<UILabel> ().text = Counter.BigIntNumberFormat(factoryData.nextLevelPrice,1);
					list.transform.Find ("Gold/Name").GetComponent<UILabel> ().text = factoryData.name;
					list.transform.Find ("Gold/Effective").GetComponent<UILabel> ().text = effectiveText + "で" + gameTypeString + "可能";
					list.transform.Find ("Gold/Effective2").GetComponent<UILabel> ().text = "秒間攻撃力" + factoryData.harvestGoldForShop + "秒分ゴールド";

					// Animals get a count suffix from the next level: level 0 shows "1匹目", level 2
					// "3匹目"; the Egg id counts with "羽".
					if(factoryData.type == FarmSetting.FactoryType.Animal){
						string onetwo = "匹";
						if(factoryData.id == "Egg"){
							onetwo = "羽";
						}
						list.transform.Find ("Gold/Name").GetComponent<UILabel> ().text += " " + (factoryData.level+1) + onetwo + "目";
					} else if (factoryData.type == FarmSetting.FactoryType.Factory ) {
						// Factory types other than Panya show the next level, level+1, as "LV";
						// plants get no suffix.
						if(factoryData.id != "Panya"){
							list.transform.Find ("Gold/Name").GetComponent<UILabel> ().text += " LV" + (factoryData.level+1);
						}
					}

					com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(list.transform.Find ("Gold/Button_Buy"), () => {
						// Either button leads to ClickBuyButton, which picks the popup by the
						// factory's buy type.
						ClickBuyButton(factoryData.id);
					});
				}

				//特殊人間用の画像は非表示
				list.transform.Find ("ShopListImage1").gameObject.SetActive(false);

				//アイコン画像
				list.transform.Find ("ShopListIcon").GetComponent<UISprite> ().spriteName = "ShopListIcon_" + factoryData.imageFileName;
				
				//牛・鶏の初回購入時は牧場付きの画像
				if(factoryData.id == "Cow_1" || factoryData.id == "Cow_2" || factoryData.id == "Chicken_1" || factoryData.id == "Chicken_2") {
					// For the first purchase of these cow and chicken ids, the icon switches to
					// the "_2" variant and the name gets "と牧場" appended. ShopListImage1 is turned
					// off just above because reused rows may come from a special-character row,
					// which turns it on.
					if(factoryData.level == 0) {
						list.transform.Find ("ShopListIcon").GetComponent<UISprite> ().spriteName = "ShopListIcon_" + factoryData.imageFileName + "_2";
						list.transform.Find ("Gold/Name").GetComponent<UILabel> ().text += "と牧場";
					}
				}

				// Reactivates the row, including fresh clones, which start inactive because
				// ListBase was deactivated before cloning.
				list.SetActive(true);
			}
		}

		//抜けていない時だけ工場の下に表示する変数
		List<int> exHumanKey = new List<int>() {
			4, 1, 2, 3,
		};

		// Special characters follow the factories in the fixed order 4, 1, 2, 3, and only those
		// whose level is zero or less get a row. listIndex keeps counting from the factory rows,
		// and its final value places the dummy2 and errorReport objects below the list: with 3
		// rows, errorReport lands at -885 and dummy2 at -985.
		foreach(var j in exHumanKey) {
			if(UserData.GetExHumanLevel(j) <= 0) {
				listIndex++;

				//在庫が無ければ生成
				GameObject list;
                if (com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("Scroll/Factories/List/list_" + listIndex) == null)
                {
					list = Object.Instantiate(listBase) as GameObject;
					list.transform.parent = Find("Scroll/Factories/List").transform;
					list.name = "list_" + listIndex;
					list.transform.localScale = new Vector3(1, 1, 1);
				} else {
                    list = Find("Scroll/Factories/List/list_" + listIndex);
                }

				float basePosY = 15 - listIndex * 190;
				list.transform.localPosition = new Vector3(0, basePosY, 0);

				//結果出力
				list.transform.Find ("ShopListIcon").GetComponent<UISprite> ().spriteName = "ShopListIcon_ExHuman" + j;
				list.transform.Find ("Gold").gameObject.SetActive(false);
				list.transform.Find ("Dia").gameObject.SetActive(true);
				// Special-character rows always use the Dia panel and turn on ShopListImage1,
				// which factory rows turn off.
				list.transform.Find ("ShopListImage1").gameObject.SetActive(true);
				list.transform.Find ("Dia/Price").GetComponent<UILabel> ().text = exHumanPrice[j] + string.Empty;
				list.transform.Find ("Dia/Name").GetComponent<UILabel> ().text = "　　　　 " + exHumanName[j];
				list.transform.Find ("Dia/Effective").GetComponent<UILabel> ().text = "タップするたび収穫";
				list.transform.Find ("Dia/Effective2").GetComponent<UILabel> ().text = exHumanBody[j];
				// Gives each closure its own copy of the id, so every button buys its own
				// character rather than the loop's last value.
				int i_copy = j;
				com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(list.transform.Find ("Dia/ShopListDiaButton"), () => {
					ClickBuyExHumanButton(i_copy);
				});

				list.SetActive(true);
			}
		}

		//リストの長さ分底上げする
		Find("Scroll/dummy2").transform.localPosition = new Vector3(0,15 - listIndex * 190 - 430,0);

		//リストの長さ分底上げする
		Find("Scroll/errorReport").transform.localPosition = new Vector3(0,15 - listIndex * 190 - 330,0);

	}




	//******************************************************
	//******************************************************
	// 工場リストを押した時の処理
	//******************************************************
	//******************************************************


	string buyingFactoryId;
	/// <summary>
	/// Stores the id for the popup's buy button before anything else, so both popup paths act on
	/// this factory.
	/// </summary>
	private void ClickBuyButton(string factoryId){

		//中身データ受け取り
		FarmSetting.RealFactoryData factoryData = FarmSetting.GetRealFactoryData(factoryId);
		buyingFactoryId = factoryId;


		//ダイヤで決済する工場なら、ダイヤ確認ポップアップを見せる
		if(factoryData.buyType == FarmSetting.BuyType.Dia) {
			// Diamond factories go to the shared diamond popup, filled with the price, name and
			// icon; the balance check waits until the player confirms.
			Find("PopUp_DiaKakunin/Price").GetComponent<UILabel>().text = factoryData.nextLevelPrice + string.Empty +  "ダイヤで購入";
			Find("PopUp_DiaKakunin/name").GetComponent<UILabel>().text = factoryData.name;
			Find("PopUp_DiaKakunin/Icon").GetComponent<UISprite>().spriteName = "ShopListIcon_" + factoryData.imageFileName;

			Show ("PopUp_DiaKakunin");
			return;
		}

		//ゴールド値段点灯してなかったら避ける
		if(!Counter.IsBuyable(factoryData.nextLevelPrice)) { return; }


		//商品画像のセット
		string gameTypeString;
		// Fills the gold confirmation popup with the same verb choice and time format as the list
		// rows, e.g. 5400 seconds as "1時間30分".
		if (factoryData.type == FarmSetting.FactoryType.Plant) {
			gameTypeString = "収穫";
		} else {
			gameTypeString = "生産";
		}
		Find("PopUp_FactoryBuyKakunin/Icon").GetComponent<UISprite>().spriteName = "ShopListIcon_" + factoryData.imageFileName;
		Find("PopUp_FactoryBuyKakunin/name").GetComponent<UILabel>().text = factoryData.name;

		string effectiveText = string.Empty;
		if (factoryData.growFinishTime > 60 * 60) {
			effectiveText += (int)(factoryData.growFinishTime/(60*60)) + "時間";
			if(factoryData.growFinishTime%(60*60)/60 != 0) {
				effectiveText += string.Format("{0:D2}", (int)factoryData.growFinishTime%(60*60)/60) + "分";
			}
		} else if (factoryData.growFinishTime > 60) {
			effectiveText += (int)(factoryData.growFinishTime/60) + "分";
			if((int)factoryData.growFinishTime%60 != 0) {
				effectiveText += string.Format("{0:D2}", (int)factoryData.growFinishTime%60) + "秒";
			} 
		} else {
			effectiveText += factoryData.growFinishTime + "秒";
		}

		Find("PopUp_FactoryBuyKakunin/effective").GetComponent<UILabel>().text = effectiveText + "で" + gameTypeString + "可能";
		Find("PopUp_FactoryBuyKakunin/price").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(factoryData.nextLevelPrice,1);


		//くりっくしたかくにんせえぇ
		Show ("PopUp_FactoryBuyKakunin");
	}



	//Buy実行
	private void BuyFactory(string factoryId){

		//中身データ受け取り
		FarmSetting.RealFactoryData factoryData = FarmSetting.GetRealFactoryData(factoryId);

		//値段不正の場合は抜ける
		if(!Counter.IsBuyable(factoryData.nextLevelPrice)) { return; }

		//お金減らす
		Counter.UseTotalPoint(factoryData.nextLevelPrice, true);

		//食材、売り場を増やす
		UserData.SetFactoryLevelUp(factoryId);

		//購入音
		if (factoryData.type == FarmSetting.FactoryType.Plant) {
			// Plants and the other types play different purchase sounds.
			Sound.BuyFactory();
		} else {
			Sound.BuyPlant();
		}

		//画像差し替え
		SetImages();

		//ビューを消す
		Hide ("PopUp_FactoryBuyKakunin");

	}

	//Buy実行
	private void BuyFarmLevelUp(bool diaFlag = false){

		//お金が足りない場合は抜ける
		if(!diaFlag) {
			// The price is read at the current level plus one before SetFarmLevelUp runs; taking
			// it afterwards would charge the following level's price. When diaFlag is true the
			// diamonds were already spent, so the gold check and charge are skipped.
			if(!Counter.IsBuyable(FarmSetting.factoryLevelPrice[UserData.GetFarmLevel()+1])) { return; }
			//お金減らす
			Counter.UseTotalPoint(FarmSetting.factoryLevelPrice[UserData.GetFarmLevel()+1], true);
		}

		// レベルアップ
		UserData.SetFarmLevelUp();

		//画像差し替え
		SetImages();


		// Hides all eight bonus slots first, so slots filled for an earlier, larger bonus do not
		// stay visible.
		for (int i = 1; i <= 8; i++) {
			Hide ("PopUp_FarmLvUpDone/Factory" + i);
		}

		//レベルアップ特典の表示
		int ad = 0;
		// Looks up the bonus for the level just reached in farmLvUpFactory; each level reachable
		// here needs an entry there. Slots fill in order from Factory1, one per item.
		foreach(KeyValuePair<string, int> i in farmLvUpFactory [UserData.GetFarmLevel ()]) {
			ad++;

			Find ("PopUp_FarmLvUpDone/Factory" + ad + "/ItemIcon").GetComponent<UISprite> ().spriteName = "ShopListIcon_" + i.Key;
			int goodsATK = i.Value;
			// A value of 100 or more marks the item as new: 104 shows the new badge and "x4", 4
			// shows "x4" without it, and 103 shows the badge with "x3". After the 100 is taken
			// off, 0 leaves the count blank.
			if (goodsATK >= 100) {
				goodsATK -= 100;
				Find ("PopUp_FarmLvUpDone/Factory" + ad + "/ShopListIcon_new").SetActive(true);
			} else {
				Find ("PopUp_FarmLvUpDone/Factory" + ad + "/ShopListIcon_new").SetActive(false);
			}
			if(goodsATK == 0) {
				Find ("PopUp_FarmLvUpDone/Factory" + ad + "/Count").GetComponent<UILabel> ().text = string.Empty;
			} else {
				Find ("PopUp_FarmLvUpDone/Factory" + ad + "/Count").GetComponent<UILabel> ().text = "x" + goodsATK;
			}
			Show ("PopUp_FarmLvUpDone/Factory" + ad);
		}

		// Centers the used slots by count: up to four go in one row at y 14; five or six go in two
		// rows at y 80 and -52. Other counts keep the slots where they were.
		if(ad == 2) {
			Find ("PopUp_FarmLvUpDone/Factory1").transform.localPosition = new Vector3 (-62f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory2").transform.localPosition = new Vector3 (65f, 14f, 0f);
		} else if(ad == 3) {
			Find ("PopUp_FarmLvUpDone/Factory1").transform.localPosition = new Vector3 (-127f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory2").transform.localPosition = new Vector3 (0f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory3").transform.localPosition = new Vector3 (127f, 14f, 0f);
		} else if(ad == 4) {
			Find ("PopUp_FarmLvUpDone/Factory1").transform.localPosition = new Vector3 (-189f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory2").transform.localPosition = new Vector3 (-62f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory3").transform.localPosition = new Vector3 (65f, 14f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory4").transform.localPosition = new Vector3 (192f, 14f, 0f);
		} else if(ad == 5) {
			Find ("PopUp_FarmLvUpDone/Factory1").transform.localPosition = new Vector3 (-127f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory2").transform.localPosition = new Vector3 (0f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory3").transform.localPosition = new Vector3 (127f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory4").transform.localPosition = new Vector3 (-62f, -52f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory5").transform.localPosition = new Vector3 (65f, -52f, 0f);
		} else if(ad == 6) {
			Find ("PopUp_FarmLvUpDone/Factory1").transform.localPosition = new Vector3 (-127f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory2").transform.localPosition = new Vector3 (0f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory3").transform.localPosition = new Vector3 (127f, 80f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory4").transform.localPosition = new Vector3 (-127f, -52f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory5").transform.localPosition = new Vector3 (0f, -52f, 0f);
			Find ("PopUp_FarmLvUpDone/Factory6").transform.localPosition = new Vector3 (127f, -52f, 0f);
		}

		//確認ポップアップをオフに
		Hide ("PopUp_FarmLvUpKakunin");
		//完了ポップアップをオンに
		Show ("PopUp_FarmLvUpDone");
	}

	/// <summary>
	/// Set by ClickBuyExHumanButton and read by BuyExHuman as the diamond amount to charge.
	/// </summary>
	int buyingHumanPrice;

	//Buy実行
	private void BuyFactoryDia(string factoryId){

		//特殊人間項目
		if(factoryId == "exHuman1" || factoryId == "exHuman2" || factoryId == "exHuman3" || factoryId == "exHuman4") {
			// Ids of the form exHumanN come only from ClickBuyExHumanButton.
			BuyExHuman(factoryId);
			return;
		}

		//ダイヤ牧場項目
		if(factoryId == "__FarmLevel") {
			// "__FarmLevel" comes only from BuyFarmLevelDia, so this popup confirms a diamond
			// level-up.
			BuyFarmLevelDia_Done();
			return;
		}

		//データ拾い
		FarmSetting.RealFactoryData factoryData = FarmSetting.GetRealFactoryData(factoryId);

		//いらなそうだけど、試験的に
		if(factoryData.buyType != FarmSetting.BuyType.Dia) { return; }


		//値段などの設定
		int price = BigInteger.ToInt16(factoryData.nextLevelPrice);

		//ダイヤが足りなければ不足ポップアップ
		if(!GentlemanStone.IsBuyable(price)) {
			// Factory path: checks that the diamond balance covers the price, converted from
			// BigInteger to a 16-bit integer, then spends it through UseStone. The level rises and
			// the list refreshes only in the success callback.
			Hide ("PopUp_DiaKakunin");
			Show ("PopUp_Tarinai");
			return;
		}

		//ダイヤを消費する
		FarmSetting.RealFactoryData factoryData_copy = factoryData;	//無名関数用
		GentlemanStone.UseStone(price, "BuyFarm_" + factoryData_copy.id,
			//アイテム付与成功（ヤサシイ）
			() => {

				//食材、売り場を増やす
				UserData.SetFactoryLevelUp(factoryData_copy.id);

				//画像差し替え
				SetImages();
				//紳士ダイヤ関連のボタンのセット
				GentlemanStone.SetGentlemanStoneImages();

				// Runs inside the success callback; the failure callback only swaps the
				// confirmation for the error popup, and nothing is granted.
				Sound.ExFactory();

				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");

			//アイテム付与失敗（ムゴイ）
			},() => {
				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");
				//エラー画面
				Show ("PopUp_Error");
			}
		);
	}



	/// <summary>
	/// Builds the id string BuyFactoryDia matches ("exHuman" + 3 gives "exHuman3") and stores the
	/// price from exHumanPrice at the same index for BuyExHuman.
	/// </summary>
	void ClickBuyExHumanButton(int humanId){
		buyingFactoryId = "exHuman" + humanId;
		buyingHumanPrice = exHumanPrice [humanId];

		Find("PopUp_DiaKakunin/Price").GetComponent<UILabel>().text = buyingHumanPrice + "ダイヤで購入";
		Find("PopUp_DiaKakunin/name").GetComponent<UILabel>().text = exHumanName [humanId];
		Find("PopUp_DiaKakunin/Icon").GetComponent<UISprite>().spriteName = "ShopListIcon_ExHuman" + humanId;

		// Shows the same diamond popup the factories use, with the character's name and icon.
		Show ("PopUp_DiaKakunin");
	}



	//Buy実行
	private void BuyExHuman(string factoryId){

		//現在のエキストラ人間　を
		int humanId = buyingHumanPrice;

		//ダイヤが足りなければ不足ポップアップ
		if(!GentlemanStone.IsBuyable(humanId)) {
			// The amount checked here and spent below is buyingHumanPrice, not an id, so it holds
			// only after ClickBuyExHumanButton has run for this character.
			Hide ("PopUp_DiaKakunin");
			Show ("PopUp_Tarinai");
			return;
		}

		//無名関数用
		string factoryId_copy = factoryId;

		//ダイヤ消費
		GentlemanStone.UseStone(humanId, "BuyFarm_" + factoryId_copy,
			//アイテム付与成功
			() => {

				//商品の指定
				int humanId_sasu = 0;
				// Maps the id string back to its index, e.g. "exHuman2" gives 2; any other string
				// leaves 0.
				if(factoryId_copy == "exHuman1") {
					humanId_sasu = 1;
				}else if(factoryId_copy == "exHuman2") {
					humanId_sasu = 2;
				}else if(factoryId_copy == "exHuman3") {
					humanId_sasu = 3;
				}else if(factoryId_copy == "exHuman4") {
					humanId_sasu = 4;
				}

				//特殊人間を増やす
				UserData.SetExHumanLevel(humanId_sasu);

				//画像差し替え
				SetImages();
				//紳士ダイヤ関連のボタンのセット
				GentlemanStone.SetGentlemanStoneImages();

				// The success callback has granted the character and refreshed the list, which
				// drops its row because the list shows only characters whose level is zero or
				// less.
				Sound.ExFactory();

				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");

			//アイテム付与失敗
			},() => {
				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");
				//エラー画面
				Show ("PopUp_Error");
			}
		);
	}







	//ダイヤで牧場レベルアップ
	void BuyFarmLevelDia() {
		// Marks the diamond popup as a level-up so BuyFactoryDia sends it to BuyFarmLevelDia_Done.
		buyingFactoryId = "__FarmLevel";

		// The 200 in this text must match the amount BuyFarmLevelDia_Done checks and spends.
		Find("PopUp_DiaKakunin/Price").GetComponent<UILabel>().text = "200ダイヤで購入";
		Find("PopUp_DiaKakunin/name").GetComponent<UILabel>().text = "牧場レベルアップ";
		Find("PopUp_DiaKakunin/Icon").GetComponent<UISprite>().spriteName = "ShopListIcon_FarmLevelUp";

		Show ("PopUp_DiaKakunin");
	}
	//ダイヤで牧場レベルアップ実行
	void BuyFarmLevelDia_Done() {

		//200ダイヤ
		int humanId = 200;

		//ダイヤが足りなければ不足ポップアップ
		if(!GentlemanStone.IsBuyable(humanId)) {
			// Same balance check as the other diamond purchases, against the fixed 200. The
			// UseStone tag holds the target level, current plus one, taken before the level rises.
			Hide ("PopUp_DiaKakunin");
			Show ("PopUp_Tarinai");
			return;
		}

		//ダイヤ消費
		GentlemanStone.UseStone(humanId, "BuyFarmLevel_" + (UserData.GetFarmLevel() + 1),
			//アイテム付与成功
			() => {

				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");

				//牧場レベルアップ
				BuyFarmLevelUp(true);

				//紳士ダイヤ関連のボタンのセット
				GentlemanStone.SetGentlemanStoneImages();

				// On success BuyFarmLevelUp(true) skips the gold charge, raises the level,
				// refreshes the list and shows the bonus popup; on failure only the error popup
				// appears.
				Sound.ExFactory();

			//アイテム付与失敗
			},() => {
				//確認ポップアップ消し消し
				Hide ("PopUp_DiaKakunin");
				//エラー画面
				Show ("PopUp_Error");
			}
		);
	}


	//**********
	// 紳士ダイヤ関連
	//**********

	//画像を更新
	public static void SetGentlemanStoneImage(int stoneCount) {
        // Static and guarded by the layout key, so it can be called while the farm shop layout is
        // not loaded; the same balance text goes to the header and to the diamond popup.
        if (!com.dornetro.unityLibraries.LS.Control.layouts.ContainsKey("FarmShop")) { return; }
		com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("Scroll/Header/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
		com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("PopUp_DiaKakunin/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
	}

	//エラー時の画像を更新
	public static void SetGentlemanStoneErrorImage() {
        // Same guard; it puts the red no-connection message in both places the balance normally
        // shows.
        if (!com.dornetro.unityLibraries.LS.Control.layouts.ContainsKey("FarmShop")) { return; }
		com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("Scroll/Header/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
		com.dornetro.unityLibraries.LS.Control.layouts["FarmShop"].transform.Find("PopUp_DiaKakunin/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
	}





	//===================================================================

	//レベルアップ時のちょっとしたオマケ
	static Dictionary<int, Dictionary<string, int>> farmLvUpFactory = new Dictionary<int, Dictionary<string, int>>(){
		{2, new Dictionary<string, int>(){
			{"watermelon", 104}, 
			{"Pig", 105}, 
			{"Peach", 4}, 
		}},
		{3, new Dictionary<string, int>(){
			{"Cookie", 103}, 
			{"Mushroom", 103}, 
			{"Doughnut", 103}, 
			{"Muscat", 104}, 
		}},
		{4, new Dictionary<string, int>(){
			{"Wara", 103}, 
			{"Wood", 103}, 
			{"Brick", 103}, 
		}},
		{5, new Dictionary<string, int>(){
			{"CupCake", 103}, 
			{"Katori", 103}, 
			{"Muscat", 3}, 
		}},
		{6, new Dictionary<string, int>(){
			{"Sheep", 105}, 
			{"Muscat", 4}, 
		}},
		{7, new Dictionary<string, int>(){
			{"milk", 105}, 
			{"Peach", 3}, 
		}},
		{8, new Dictionary<string, int>(){
			{"Sake", 103}, 
			{"Cherry", 4}, 
		}},
		{9, new Dictionary<string, int>(){
			{"RiceCake", 103}, 
			{"Cherry", 104}, 
		}},
		{10, new Dictionary<string, int>(){
			{"stump", 104}, 
			{"strawberry", 104}, 
			{"Peach", 3}, 
		}},
		{11, new Dictionary<string, int>(){
			{"tulip", 104}, 
			{"pumpkin", 104}, 
			{"Muscat", 4}, 
		}},
		{12, new Dictionary<string, int>(){
			{"Pudding", 103}, 
			{"Butaman", 103}, 
			{"KitsuneUdon", 103}, 
			{"TanukiSoba", 103}, 
			{"Cherry", 8}, 
		}},
		{13, new Dictionary<string, int>(){
			{"Ramen", 103}, 
			{"GoldPig", 103}, 
		}},
	};

}
}
