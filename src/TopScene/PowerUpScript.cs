/*
 * Runs the power-up screen, where the player buys characters, levels them up, applies limit over
 * and runs a batched continuation purchase. Initialize clones one row per non-ex character and
 * wires the press, release and popup handlers. OnChangeScenery must run before any tap or Loop
 * call, because only it (through SetListImage) fills girlDataCache, which the handlers and the
 * per-frame code index. Loop runs each frame. While a continuation run is active it advances that
 * run and returns early; otherwise it drives hold-to-repeat tapping through ListTapping, restores
 * level-up sprites, refreshes the header counter and row overlays, and updates the FPS label.
 * Static fields carry tap, popup and continuation state between the click delegates and Loop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ScottGarland;
using ClickEvent = com.dornetro.unityLibraries.LS.ClickEvent;

namespace TopScene{
	/// <summary>
	/// Almost all state is static, so it is shared across instances and persists between visits;
	/// OnChangeScenery resets only part of it.
	/// </summary>
	public class PowerUpScript : com.dornetro.unityLibraries.LS.SceneryBase , com.dornetro.unityLibraries.LS.ISceneryBase
	{
		/// <summary>
		/// Rows in display order: key 1 holds the character with the lowest sort value.
		/// SetListImage rebuilds it, and SetSingleListImage replaces single entries.
		/// </summary>
		static Dictionary<int, GirlSetting.RealGirlData> girlDataCache;
		/// <summary>
		/// Row objects are cloned in Initialize, keyed by the non-ex ids from 1 to maxId. Other
		/// methods index them with the same numbers they use as girlDataCache positions.
		/// </summary>
		static Dictionary<int, GameObject> girlList = new Dictionary<int, GameObject> ();
		#region 処理速度軽くするための変数
		int FPS_frame = 0;
		float FPS_time = 0f;
		/// <summary>
		/// SetListBuyable subtracts frame time from setListBuyableWait and only does its work once
		/// the wait drops to 0 or below, so it runs at most once per 0.15 s unless forced.
		/// </summary>
		static float setListBuyableCycle = 0.15f;
		static float setListBuyableWait = 0f;
		/// <summary>
		/// Character id for the buy popup and for the continuation run. OnClickListBuyButton or
		/// OnClickContinuationBuyButton sets it before the matching popup is shown.
		/// </summary>
		static int buyingGirlId = 0;
		static int LimitOveringGirlId = 0;
		/// <summary>
		/// True while a press on a row is being tracked; Loop calls ListTapping only while it is
		/// set.
		/// </summary>
		static bool listTappingFlag = false;
		static int tappingListNumber = 0;
		static float tappingWait = 0f;
		/// <summary>
		/// Hold timing: 0.2 s before the first action, 0.8 s before the second, then one action
		/// every 0.1 s.
		/// </summary>
		static float tappingFirstWait = 0.2f;
		static float tappingSecondWait = 0.8f;
		static float tappingThirdWait = 0.1f;
		static int tappingStep = 0;
		static bool openBuyWindowflag = false;
		static bool openLimitOverWindowflag = false;
		/// <summary>
		/// Set by a row's release event. ListTapping checks it after each repeated action to end
		/// the hold.
		/// </summary>
		static bool tappingCancelFlag = false;
		static Vector3 tapPosition;
		static bool[] animating = new bool[100];
		/// <summary>
		/// Per-row countdown for the level-up sprite swap. Loop reads indexes 1 to 20, which is why
		/// the array has 21 slots.
		/// </summary>
		static float[] attackAnimationLeftTime = new float[21];
		/// <summary>
		/// Minimum gap between header refreshes in Loop while the power-up effect is turned off.
		/// </summary>
		static float loopLimitTimeCycle = 0.05f;
		static float loopLimitTime = loopLimitTimeCycle;

		/// <summary>
		/// Continuation run state. The level and limit-over count advance in memory during Loop and
		/// are written to UserData only when the run ends or the popup is closed.
		/// </summary>
		static bool continuationBuyingFlag = false;
		static int continuationBuyingLevel = 0;
		static int continuationBuyingLimitOver = 0;
		#endregion
		
		public PowerUpScript(string layoutName) : base(layoutName)
		{
			
		}
		/// <summary>
		/// Builds the scrolling list and registers every handler once. The rows carry no character
		/// data yet; SetListImage fills them later.
		/// </summary>
		public void Initialize()
		{
			BattleMemberController.Initialize ();

			BottomButtons.Initialize (com.dornetro.unityLibraries.LS.Control.subLayouts ["BottomButtons"].transform.Find ("BottomButton").gameObject);

			ClickEvent.SetOnClickEvent( Find("Scroll/PowerUp_Kakunin") 
			                           , delegate(){
				LibraryScene.LibraryScript.viewIngPage = "ranking";
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("LibraryScene", "Library",false);
			}
			, UIButtonMessage.Trigger.OnClick);

			float listHeight = 0;
			// Rows are laid out top to bottom, 203 units apart. Ex characters get no row, but
			// their ids still take a slot in the spacing.
			for(int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++ ){
				if( GirlSetting.IsExCharacter(girlId) ) continue;
				girlList[girlId] = GameObject.Instantiate(this.Find("Scroll/CharaBase")) as GameObject;
				girlList[girlId].transform.parent = this.Find("Scroll").transform;
				girlList[girlId].name = "girl_" + girlId;
				girlList[girlId].transform.localScale = new Vector3(1f,1f,1f);
				// Worked example: id 1 sits at y 20, id 2 at -183 and id 3 at -386. listHeight
				// ends at the y of the last non-ex id.
				float firstLocationY = 20 - (girlId-1)*203;
				listHeight = firstLocationY;
				girlList[girlId].transform.localPosition = new Vector3(0,firstLocationY,0);
				girlList[girlId].transform.Find ("Attack").GetComponent<UILabel> ().color = Color.white;
				girlList[girlId].transform.Find ("Cost").GetComponent<UILabel> ().color = Color.white;
				girlList[girlId].transform.Find ("NowPPS").GetComponent<UILabel> ().color = Color.white;
				// Each later row's portrait is drawn one depth higher, so overlapping images stack
				// in list order.
				girlList[girlId].transform.Find ("CharacterImage").GetComponent<UISprite> ().depth = 5 + girlId;
				// タップ時
				int listNumber_copy = girlId;
				ClickEvent.SetOnPressEvent( girlList[girlId].transform.Find("PowerUp_ListBase") 
				                           , delegate(){
					// Clears any earlier release so that a new hold can repeat.
					tappingCancelFlag = false;
					OnClickGirlList(listNumber_copy);
				});
				ClickEvent.SetOnReleaseEvent( girlList[girlId].transform.Find("PowerUp_ListBase") 
				                     , delegate(){
					tappingCancelFlag = true;
				});
				// 継続強化ボタンタップ時
				ClickEvent.SetOnClickEvent( girlList[girlId].transform.Find("PowerUp_ContinuationBuy") 
				                     , delegate(){
					OnClickContinuationBuyButton(listNumber_copy);
				});
			}

			// Places the banner 170 units below the last row and the error-report link 260 units
			// below it.
			Find ("Scroll/Banner").transform.localPosition = new Vector3(0, listHeight - 170,0 );
			ClickEvent.SetOnClickEvent( this.Find("Scroll/Banner/Texture"),
			                           delegate(){
				Application.OpenURL("http://banner.example/");
			}
			, UIButtonMessage.Trigger.OnClick);

			Find ("Scroll/errorReport").transform.localPosition = new Vector3(0, listHeight - 260,0 );

			ClickEvent.SetOnClickEvent( this.Find("Scroll/errorReport"),
			                           delegate(){
				// Adds the device UUID and the app id to the report page as query parameters.
				Application.OpenURL("http://errorreport.example/error_report/index.html?uuid="+com.dornetro.unityLibraries.LS.Globals.UUID+"&app_id="+com.dornetro.unityLibraries.LS.Globals.dornetroAppId);
			}
			, UIButtonMessage.Trigger.OnClick);


			ClickEvent.SetOnClickEvent( Find("PopUp_Buy/PopUp_Peke"), delegate(){
				Hide(new string[]{"PopUp_Buy"});
			}, UIButtonMessage.Trigger.OnClick );
			
			// Confirms the purchase prepared by OnClickListBuyButton, which has already checked
			// that firstCost is affordable. The new girl is recorded and the battle data reloaded
			// before the header and list are redrawn.
			ClickEvent.SetOnClickEvent( Find("PopUp_Buy/PopUp_Buy"), delegate(){
				
				GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData(buyingGirlId, false);
				Counter.UseTotalPoint( girlData.firstCost, true );
				UserData.BuyNewGirl( girlData.id );
				BattleMemberController.ReloadAllGirlData();

				Counter.SetPPSImage( com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject );
				Hide(new string[]{"PopUp_Buy"});

				Sound.BuyCharacter();
				
				// A full rebuild is used because an owned girl changes her portrait, buy button
				// and list base, and SetSingleListImage does not touch those.
				SetListImage();
			}, UIButtonMessage.Trigger.OnClick );

			
			ClickEvent.SetOnClickEvent( Find("PopUp_LimitOver/PopUp_Peke"), delegate(){
				Hide(new string[]{"PopUp_LimitOver"});
			}, UIButtonMessage.Trigger.OnClick );
			
			// The popup can open with the greyed button variant, so both conditions are checked
			// again before any points are spent.
			ClickEvent.SetOnClickEvent( Find("PopUp_LimitOver/PopUp_LimitOver"), delegate(){
				
				GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData(LimitOveringGirlId, false);
				if( !girlData.enableLimitOver ) {
					return;
				}
				if( !Counter.IsBuyable( girlData.limitOverCost ) ){
					return;
				}
				Counter.UseTotalPoint( girlData.limitOverCost, true );
				UserData.SetGirlLimitOver( girlData.id );
				BattleMemberController.ReloadGirlData(girlData.id);
				
				Counter.SetPPSImage( com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject );
				Hide(new string[]{"PopUp_LimitOver"});

				Sound.LimitOver();
				
				SetSingleListImage(girlData.id);
			}, UIButtonMessage.Trigger.OnClick );
			
			
			// Closing the popup mid-run keeps the levels already reached: the in-memory level is
			// written back and the row is redrawn.
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/PopUp_Peke"), delegate(){
				continuationBuyingFlag = false;
				UserData.SetGirlLevelAt( buyingGirlId, continuationBuyingLevel );
				BattleMemberController.ReloadGirlData( buyingGirlId );
				SetSingleListImage(buyingGirlId);
				Hide(new string[]{"PopUp_ContinuationBuy"});
			}, UIButtonMessage.Trigger.OnClick );
			
			// Tapping the grey backdrop does the same as the close button.
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/alpha_gray"), delegate(){
				continuationBuyingFlag = false;
				UserData.SetGirlLevelAt( buyingGirlId, continuationBuyingLevel );
				BattleMemberController.ReloadGirlData( buyingGirlId );
				SetSingleListImage(buyingGirlId);
				Hide(new string[]{"PopUp_ContinuationBuy"});
			}, UIButtonMessage.Trigger.OnClick );
			
			// Starts the run. From the next frame Loop spends points step by step, and the start
			// button gives way to the progress labels.
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/PopUp_ContinuationBuy"), delegate(){
				continuationBuyingFlag = true;
				Hide(new string[]{"PopUp_ContinuationBuy/PopUp_ContinuationBuy"});
				Show(new string[]{"PopUp_ContinuationBuy/text1"});
				Show(new string[]{"PopUp_ContinuationBuy/text2"});
				Show(new string[]{"PopUp_ContinuationBuy/limitOverCount"});
				Show(new string[]{"PopUp_ContinuationBuy/PopUp_Image2"});
				Show(new string[]{"PopUp_ContinuationBuy/UppingLV"});
				Show(new string[]{"PopUp_ContinuationBuy/BeforLV"});
				Sound.ContinuationPowerUp();
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/Top_BannerBig"), delegate(){
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop",false);
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/Top_BannerBig2"), delegate(){
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop",false);		
			}, UIButtonMessage.Trigger.OnClick );
			ClickEvent.SetOnClickEvent( Find("PopUp_ContinuationBuy/Top_BannerBig3"), delegate(){
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy",false);		
			}, UIButtonMessage.Trigger.OnClick );

			// Hides the template row after all clones are made from it.
			Hide(new string[]{ "Scroll/CharaBase" });
			
			// Records the effect setting. OnChangeScenery uses it to pick which toggle to show,
			// Loop uses it to choose the header refresh mode, and OnClickGirlList uses it to
			// decide on the sprite swap.
			ClickEvent.SetOnClickEvent( Find("Scroll/PowerUp_Effect"), delegate(){
				UserData.SetPowerUpEffectEnable(false);
				Hide(new string[]{"Scroll/PowerUp_Effect"});
				Show(new string[]{"Scroll/PowerUp_Effect_off"});	
			}, UIButtonMessage.Trigger.OnClick );
			
			ClickEvent.SetOnClickEvent( Find("Scroll/PowerUp_Effect_off"), delegate(){
				UserData.SetPowerUpEffectEnable(true);
				Show(new string[]{"Scroll/PowerUp_Effect"});	
				Hide(new string[]{"Scroll/PowerUp_Effect_off"});
			}, UIButtonMessage.Trigger.OnClick );
		}

		/// <summary>
		/// Runs on every entry to the screen. It resets transient state, rebuilds the list from
		/// current data and starts the raid boss check.
		/// </summary>
		public void OnChangeScenery()
		{
			if( !UserData.GetOffAdFlag() ){
				com.dornetro.unityLibraries.LS.AdManager adManager = com.dornetro.unityLibraries.LS.AdManager.GetInstance();
				adManager.ShowSelect( new string[]{"IMobileIconAd_top"} );
			}
			UserData.SetLookedTutorial(0);
			Sound.attackSeEnable =false;
			continuationBuyingFlag = false;
			listTappingFlag = false;
			// Discards pending sprite restores from a previous visit.
			attackAnimationLeftTime = new float[21];
			com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);
			com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].SetActive(true);
			
			Hide(new string[]{"PopUp_Buy"});
			Hide(new string[]{"PopUp_LimitOver"});
			Hide(new string[]{"PopUp_ContinuationBuy"});
			com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost").gameObject.SetActive(false);

			EnemyController.enemyDeathEnable = false;

			// リストの全アイコンにリストデータを注入
			SetListImage();
			SetListBuyable();

			// BGM設定
			if( EnemyController.IsBoss ){
				Sound.BossBGM();
			}else{
				Sound.TestBGM();
			}

			if( UserData.IsPowerUpEffectEnable() ){
				Show(new string[]{"Scroll/PowerUp_Effect"});
				Hide(new string[]{"Scroll/PowerUp_Effect_off"});
			}else{
				Hide(new string[]{"Scroll/PowerUp_Effect"});
				Show(new string[]{"Scroll/PowerUp_Effect_off"});
			}

			StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
			Find("BackGround").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load(stageData.background) as Texture2D;
			
			// The auto-attack time is divided by 3600 for the hours label; for example, 7200 shows
			// as 2.
			Find("Scroll/AutoText").GetComponent<UILabel>().text =  "私たち、アプリ終了後も" + UserData.GetAutoAttackTime() /3600f +"時間戦い続けます！";
			
			Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,true);
			Counter.SetPPSImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
			
			// A raid server error is only logged on this screen.
			RaidBossSetting.ServerErrorAction = delegate(){
				Debug.Log("server error");
			};
			
			// After login, the boss check callback turns the two bottom-bar notice markers on or
			// off from the flags it leaves in RaidBossSetting.
			RaidBoss.ServerLogin( delegate(){
				RaidBoss.CheckBossData( delegate(){
					com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossIs").gameObject.SetActive( 
					                                      RaidBossSetting.noCheckNoticeSelfBoss );
					com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossRequest").gameObject.SetActive( 
					                                      RaidBossSetting.noCheckNoticeRequest );
				});
			}, 
			false
			);

			//UI Rootの下の子要素Arura,SSを除外
			GameObject.Find("UI Root").transform.Find("CameraLayer9_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer11_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer13_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer15_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer17_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer19_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer21_Aura").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer10_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer12_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer14_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer16_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer18_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer20_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer22_SS").gameObject.SetActive(false);
			GameObject.Find("UI Root").transform.Find("CameraLayer26_Event").gameObject.SetActive(false);

			RaidBoss.PayCharaCheck();
		}
		/// <summary>
		/// Per-frame update. A continuation run takes the whole frame; otherwise the method handles
		/// tapping, sprite restores, header, battle and overlay updates.
		/// </summary>
		public void Loop(){
			// Cleared at the start of each frame. SetSingleListImage sets it again, so the
			// throttled header refresh below is skipped in any frame that redrew a row.
			BattleMemberController.antiGirlActionFlagByPowerUp = false;
			
			if( continuationBuyingFlag ){
				bool isBuyableFlag = false;
				// At most 31 purchase steps per frame, so a long run advances visibly over several
				// frames.
				for( int i = 1 ; i <= 31 ; i++ ){
					GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData(buyingGirlId, false);
					// The cost comes from the in-memory level and limit-over count, not the stored
					// level, which is written only at max level or at the end.
					BigInteger nextLevelCost = GirlSetting.GetNextLevelCost(buyingGirlId, continuationBuyingLevel, continuationBuyingLimitOver);
					
					// At max level, the level is stored first and the data re-read, so
					// enableLimitOver and limitOverCost match the state just reached.
					if( continuationBuyingLevel == girlData.maxLevel ){
						UserData.SetGirlLevelAt( buyingGirlId, continuationBuyingLevel );
						girlData = GirlSetting.GetRealGirlData( buyingGirlId, false);
						// 限界突破する場合
						if( !girlData.enableLimitOver ){
							// isBuyableFlag set to true means the run is over: here, because limit
							// over is unavailable or cannot be paid for.
							isBuyableFlag = true;
							break;
						}
						if( !Counter.IsBuyable( girlData.limitOverCost ) ){
							isBuyableFlag = true;
							break;
						}
						Counter.UseTotalPoint( girlData.limitOverCost, false );
						UserData.SetGirlLimitOver( girlData.id );
						// 限界突破すると同時にレベルを１にして継続強化を続ける
						Find ("PopUp_ContinuationBuy/BeforLV").GetComponent<UILabel>().text = "1" ;
						// Worked example: at level 10 of 10 with 0 limit overs, a paid limit over
						// gives limit over 1 and level 1, and the next step prices level 1 → 2 at
						// that tier.
						continuationBuyingLimitOver += 1;
						continuationBuyingLevel = 1;
						Sound.ContinuationPowerUp();
						
					}else{
						// An unaffordable next level ends the run without spending.
						if( !Counter.IsBuyable( nextLevelCost ) ){
							isBuyableFlag = true;
							break;
						}
						Counter.UseTotalPoint( nextLevelCost, false );
						continuationBuyingLevel += 1;
					}
				}
				// Shows the limit-over count plus one; for example, 0 limit overs displays "1".
				Find("PopUp_ContinuationBuy/limitOverCount").GetComponent<UILabel>().text =  "" + (continuationBuyingLimitOver + 1);
				Find ("PopUp_ContinuationBuy/UppingLV").GetComponent<UILabel>().text = "" + continuationBuyingLevel;
				
				Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,true);
				
				// On finishing, the level is stored, battle data reloaded, points saved and the
				// row redrawn. Clearing the flag returns Loop to normal work next frame.
				if( isBuyableFlag ){
					UserData.SetGirlLevelAt( buyingGirlId, continuationBuyingLevel );
					BattleMemberController.ReloadGirlData
						( buyingGirlId );
					Counter.ForceSave();
					SetSingleListImage( buyingGirlId );	
					continuationBuyingFlag = false;
				}
				// Skips tapping, animation, battle and overlay updates while a run is active.
				return;
			}
			
			// オートタップして連続で行うボタン操作
			if( listTappingFlag ){
				ListTapping();
			}
			// Counts each active sprite swap down. In the frame it drops below zero the normal
			// "_a" sprite comes back, using the girl cached at that list position.
			for( int i = 1 ; i <= 20 ; i++ ){
				if( attackAnimationLeftTime[i] > 0f ){
					attackAnimationLeftTime[i] -= Time.deltaTime;
					if( attackAnimationLeftTime[i] < 0f ){
						girlList[i].transform.Find ("CharacterImage").GetComponent<UISprite>().spriteName = girlDataCache[i].uniqueName + "_a";
					}
				}
			}

			// With the effect off, the header is redrawn at most every 0.05 s, and not in a frame
			// where a row was refreshed.
			if( !UserData.IsPowerUpEffectEnable() ){
				// loop内で元々やっている処理（SetTotalPointImage）を極力減らすための限定処理
				loopLimitTime -= Time.deltaTime;

				if( loopLimitTime < 0f && !BattleMemberController.antiGirlActionFlagByPowerUp ){
					Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,true);
					loopLimitTime = loopLimitTimeCycle;
				}
			}else{
				// With the effect on, the header is redrawn every frame, with false as the second
				// argument.
				Counter.SetTotalPointImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,false);
			}


			BattleMemberController.Loop();
			SetListBuyable();
			
			#region FPS表示
			// Counts frames until at least one second has passed, shows the count, then starts
			// over.
			FPS_frame ++;
			FPS_time += Time.deltaTime;
			if( FPS_time >= 1f ){		
				Find("FPS").GetComponent<UILabel>().text = "" + FPS_frame + "FPS";
				FPS_time = 0f;
				FPS_frame = 0;
			}
			#endregion
		}
		/// <summary>
		/// Hold-to-repeat state machine for a pressed row. Worked example: a press at t=0 starts
		/// tracking. At 0.2 s one action runs, at 1.0 s the second, then one every 0.1 s, until
		/// release or until OnClickGirlList clears listTappingFlag. A quick tap still acts once at
		/// 0.2 s.
		/// </summary>
		private void ListTapping(){
			// リストのタップ途中でマウスを座標外に移動したら抜ける
			if( tappingStep == 0 ){
				Vector3 activeMousePosition = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
				if( activeMousePosition.y + 10f < tapPosition.y || activeMousePosition.y - 10f >tapPosition.y ){
					listTappingFlag = false;
					openBuyWindowflag = false;
					openLimitOverWindowflag = false;
					return;
				}
			}
			tappingWait = tappingWait - Time.deltaTime;
			if( tappingWait < 0f ){
				// For an unowned or limit-over row, the first expiry opens the popup once instead
				// of repeating.
				if( openBuyWindowflag ){
					OnClickListBuyButton( tappingListNumber );
					listTappingFlag = false;
					return;
				}else if( openLimitOverWindowflag ){
					Show(new string[]{"PopUp_LimitOver"});
					listTappingFlag = false;
					openLimitOverWindowflag = false;
					return;
				}
				// Step 1 waits 0.8 s before the next action; every later step waits 0.1 s.
				tappingStep++;
				if( tappingStep == 1 ){
					tappingWait = tappingSecondWait;
				}else{
					tappingWait = tappingThirdWait;
				}
				// With listTappingFlag still set, this call buys one level rather than starting a
				// new hold.
				OnClickGirlList( tappingListNumber );
				// Checked after the action, so a release still lets the current level-up complete.
				if( tappingCancelFlag ){
					listTappingFlag = false;
					return;
				}
			}
		}
		/// <summary>
		/// Rebuilds girlDataCache in display order and rewrites every row from it. The call is
		/// needed whenever ownership or sort order may change.
		/// </summary>
		private void SetListImage(){
			#region キャラの表示順を決める処理
			girlDataCache = new Dictionary<int, GirlSetting.RealGirlData>();
			List< GirlSetting.RealGirlData > girlRealList = new List<GirlSetting.RealGirlData>();
			for(int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++ ){
				if( GirlSetting.IsExCharacter(girlId) )continue;
				girlRealList.Add( GirlSetting.GetRealGirlData(girlId, false) );
			}
			Dictionary<int, GirlSetting.RealGirlData> girlSortArray = new Dictionary<int, GirlSetting.RealGirlData>();
			int girlRealListCount = girlRealList.Count;
			// Selection by lowest sort value. Worked example: sorts 30, 10 and 20 for ids 1, 2 and
			// 3 give positions 1→id 2, 2→id 3, 3→id 1.
			for(int key = 1; key <= girlRealListCount; key++ ){
				GirlSetting.RealGirlData maxSortGirlData = new GirlSetting.RealGirlData();
				maxSortGirlData.sort = 100000000;
				foreach( GirlSetting.RealGirlData girlData in girlRealList ){
					// The strict comparison keeps the first character found, in id order, when
					// sort values are equal.
					if( maxSortGirlData.sort > girlData.sort ){
						maxSortGirlData = girlData;
					}
				}
				girlRealList.Remove(maxSortGirlData);
				girlSortArray[key] = maxSortGirlData;
			}
			girlDataCache = girlSortArray;
			#endregion
			
			// girlId here works as a list position: each row shows the girl cached at that
			// position.
			for( int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++ ){
				if( GirlSetting.IsExCharacter(girlId) ) continue;
				GirlSetting.RealGirlData girlData = girlDataCache[girlId];
				// 名前
				if( girlData.level != 0 ){
					if( girlData.enableLimitOver ){
						// The limit-over level is shown plus one once it is at least 1; for
						// example, limitOverLevel 2 shows "3" and 0 shows nothing. Characters
						// without limit over show "MAX".
						girlList[ girlId ].transform.Find ("Name").GetComponent<UILabel>().text = "[000000]" + girlData.name + " [f33c81]"+ ( girlData.limitOverLevel >= 1 ? "" + (girlData.limitOverLevel+1) : "" );
					}else{
						girlList[ girlId ].transform.Find ("Name").GetComponent<UILabel>().text = "[000000]" + girlData.name + " [f33c81]MAX" ;
					}
				}else{
					girlList[ girlId ].transform.Find ("Name").GetComponent<UILabel>().text = "[000000]？？？？";
				}
				
				// 未購入の場合は立ち絵ではなく画像を置き換える
				if( girlData.level != 0 ){
					girlList[ girlId ].transform.Find ("CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_a";
				}else{
					girlList[ girlId ].transform.Find ("CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_silhouette";
				}
				// 位置リセット
				girlList[ girlId ].transform.Find ("CharacterImage").transform.localPosition = new Vector3(-445f,0,0);
				// レベル情報
				if( girlData.level == 0 ){
					girlList[ girlId ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "";
					girlList[ girlId ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "";
				}else if( girlData.level < girlData.maxLevel ){
					girlList[ girlId ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "/" + girlData.maxLevel;
					girlList[ girlId ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "" + UserData.GetGirlLevel(girlData.id);
					// Places NowLevel left of the right-aligned max label; for example, a printed
					// width of 60 puts it at x 430.
					float nowX = 490 - girlList[ girlId ].transform.Find ("MaxLevel").GetComponent<UILabel>().printedSize.x;
					girlList[ girlId ].transform.Find ("NowLevel").localPosition = new Vector3(nowX,22,0);
				}else{
					girlList[ girlId ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "";
					girlList[ girlId ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "MAX";
					girlList[ girlId ].transform.Find ("NowLevel").localPosition = new Vector3(430+60,22,0);
				}
				// ダメージ
				if( girlData.level != 0 ){
					girlList[ girlId ].transform.Find ("NowPPS").GetComponent<UILabel>().text = "[000000]" + Counter.BigIntNumberFormat(girlData.attackPerSecond, 1) + "[000000]/秒";
				}else{
					girlList[ girlId ].transform.Find ("NowPPS").GetComponent<UILabel>().text = "";
				}
				// アップするダメージ
				if( girlData.level != 0 ){
					// Gain is raised by itemAttackEffective percent. Worked example: upAttack 200
					// and effective 50 give 200 + 200*100*50/10000 = 300.
					girlList[ girlId ].transform.Find ("Attack").GetComponent<UILabel>().text = 
						"[000000]+" + Counter.BigIntNumberFormat( girlData.upAttack + girlData.upAttack * 100 * girlData.itemAttackEffective / 10000, 1 ) + "[000000]/秒";
				}else{
					girlList[ girlId ].transform.Find ("Attack").GetComponent<UILabel>().text = "";
				}
				// レベルアップ費用
				if( girlData.level >= girlData.maxLevel ){
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().text = "[000000]-";
					girlList[ girlId ].transform.Find("Cost").localPosition = new Vector3(430 + 19f,-58f,0);
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().width = 810;
				}else if( girlData.level != 0 ){
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(girlData.nextLevelCost, 1);
					girlList[ girlId ].transform.Find("Cost").localPosition = new Vector3(430 + 19f,-58f,0);
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().width = 635 + 175;
				}else{
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(girlData.firstCost, 1);
					girlList[ girlId ].transform.Find("Cost").localPosition = new Vector3(262f,-42f,0);
					girlList[ girlId ].transform.Find("Cost").GetComponent<UILabel>().width = 635;
				}
				
				// 右側の背景
				if( girlData.level >= girlData.maxLevel && girlData.enableLimitOver ){
					girlList[ girlId ].transform.Find("PowerUp_LimitOver").gameObject.SetActive(true);
					girlList[ girlId ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(false);
				}else{
					girlList[ girlId ].transform.Find("PowerUp_LimitOver").gameObject.SetActive(false);
					if( girlData.enableLimitOver || girlData.level < girlData.maxLevel ){
						girlList[ girlId ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(true);
					}else{
						girlList[ girlId ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(false);
					}
				}
				// 購入ボタン関連
				if( girlData.level == 0 ){
					girlList[ girlId ].transform.Find("PowerUp_Buy").gameObject.SetActive(true);
					girlList[ girlId ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(false);
					if( Counter.IsBuyable( girlData.firstCost ) ){
						girlList[ girlId ].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase3";
					}else{
						girlList[ girlId ].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase2";
					}
				}else{
					girlList[ girlId ].transform.Find("PowerUp_Buy").gameObject.SetActive(false);
					girlList[ girlId ].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase1";
				}

				// The PVP badge needs membership, a user name, and either stage 4 cleared or
				// tutorial 5 seen.
				if( BattleMemberController.IsPVPMember(girlData.id)
				    && UserData.getUserName() != string.Empty
				    && ( UserData.GetClearStageId() >= 4 || UserData.IsLookedTutorial(5) )
				    ){
					girlList[ girlId ].transform.Find("PowerUp_PVPMember").gameObject.SetActive(true);
				}else{
					girlList[ girlId ].transform.Find("PowerUp_PVPMember").gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Redraws one character's labels and right-side buttons after a change that keeps her
		/// owned. It leaves the portrait, buy button, list base and PVP badge unchanged.
		/// </summary>
		private void SetSingleListImage( int girlNumber ){

			GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData(girlNumber,false);
			// girlNumber is a girl id; it is turned into the list position whose cache entry holds
			// that girl, and the cache entry and row at that position are updated.
			foreach( KeyValuePair<int, GirlSetting.RealGirlData> pair in girlDataCache ){
				if( pair.Value.id == girlNumber ){
					girlNumber = pair.Key;
					break;
				}
			}
			girlDataCache[girlNumber] = girlData;
			
			// Tells Loop that a row was redrawn this frame, so the throttled header refresh is
			// skipped.
			BattleMemberController.antiGirlActionFlagByPowerUp = true;
			// 名前
			
			if( girlData.level != 0 ){
				if( girlData.enableLimitOver ){
					girlList[ girlNumber ].transform.Find ("Name").GetComponent<UILabel>().text = 
						"[000000]" + girlData.name + " [f33c81]"+ ( girlData.limitOverLevel >= 1 ? "" + (girlData.limitOverLevel+1) : "" );
				}else{
					girlList[ girlNumber ].transform.Find ("Name").GetComponent<UILabel>().text = "[000000]" + girlData.name + " [f33c81]MAX" ;
				}
			}else{
				girlList[ girlNumber ].transform.Find ("Name").GetComponent<UILabel>().text = "[000000]？？？？";
			}

			// レベル情報
			if( girlData.level == 0 ){
				girlList[ girlNumber ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "";
				girlList[ girlNumber ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "";
			}else if( girlData.level < girlData.maxLevel ){
				girlList[ girlNumber ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "/" + girlData.maxLevel;
				girlList[ girlNumber ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "" + UserData.GetGirlLevel(girlData.id);
				float nowX = 490 - girlList[ girlNumber ].transform.Find ("MaxLevel").GetComponent<UILabel>().printedSize.x;
				girlList[ girlNumber ].transform.Find ("NowLevel").localPosition = new Vector3(nowX,22,0);
			}else{
				girlList[ girlNumber ].transform.Find ("MaxLevel").GetComponent<UILabel>().text = "";
				girlList[ girlNumber ].transform.Find ("NowLevel").GetComponent<UILabel>().text = "MAX";
				girlList[ girlNumber ].transform.Find ("NowLevel").localPosition = new Vector3(490,22,0);
			}
			// ダメージ
			if( girlData.level != 0 ){
				girlList[ girlNumber ].transform.Find ("Attack").GetComponent<UILabel>().text = 
					"[000000]+" + Counter.BigIntNumberFormat( girlData.upAttack + girlData.upAttack * 100 * girlData.itemAttackEffective / 10000, 1 ) + "[000000]/秒";
			}else{
				girlList[ girlNumber ].transform.Find ("Attack").GetComponent<UILabel>().text = "";
			}
			// 貢献度
			if( girlData.level != 0 ){
				girlList[ girlNumber ].transform.Find ("NowPPS").GetComponent<UILabel>().text = "[000000]" + Counter.BigIntNumberFormat(girlData.attackPerSecond, 1) + "[000000]/秒";
			}else{
				girlList[ girlNumber ].transform.Find ("NowPPS").GetComponent<UILabel>().text = "";
			}
			// レベルアップ費用
			if( girlData.level >= girlData.maxLevel ){
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().text = "[000000]-";
				girlList[ girlNumber ].transform.Find("Cost").localPosition = new Vector3(449,-42 - 16f ,0);
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().width = 810;
			}else if( girlData.level != 0 ){
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(girlData.nextLevelCost, 1);
				girlList[ girlNumber ].transform.Find("Cost").localPosition = new Vector3(449,-42 - 16f ,0);
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().width = 810;
			}else{
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(girlData.firstCost, 1);
				girlList[ girlNumber ].transform.Find("Cost").localPosition = new Vector3(262,-42,0);
				girlList[ girlNumber ].transform.Find("Cost").GetComponent<UILabel>().width = 635;
			}

			// 右側の背景
			if( girlData.level >= girlData.maxLevel && girlData.enableLimitOver ){
				girlList[ girlNumber ].transform.Find("PowerUp_LimitOver").gameObject.SetActive(true);
				girlList[ girlNumber ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(false);
			}else{
				girlList[ girlNumber ].transform.Find("PowerUp_LimitOver").gameObject.SetActive(false);
				if( girlData.enableLimitOver || girlData.level < girlData.maxLevel ){
					girlList[ girlNumber ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(true);
				}else{
					girlList[ girlNumber ].transform.Find("PowerUp_ContinuationBuy").gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Updates the darkening overlays and the unowned base sprites from current points, then
		/// deactivates rows scrolled past the top. Pass true to bypass the 0.15 s throttle.
		/// </summary>
		private void SetListBuyable( bool force = false ){
			if( force == false ){
				setListBuyableWait -= Time.deltaTime;
				if( setListBuyableWait > 0f ){
					return;
				}
			}
			setListBuyableWait = setListBuyableCycle;
			
			for( int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++ ){
				if( GirlSetting.IsExCharacter(girlId) ) continue;

				GirlSetting.RealGirlData girlData = girlDataCache[girlId];

				// Owned rows are darkened when the next level is unaffordable; unowned rows when
				// firstCost is.
				if( girlData.level != 0 ){
					if( Counter.IsBuyable( girlData.nextLevelCost ) ){
						girlList[ girlId ].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive( false );
					}else{
						girlList[ girlId ].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive( true );
					}
				}else{
					if( Counter.IsBuyable( girlData.firstCost ) ){
						girlList[ girlId ].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive( false );
					}else{
						girlList[ girlId ].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive( true );
					}

					// 未購入
					if( Counter.IsBuyable( girlData.firstCost ) ){
						girlList[ girlId ].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase3";
					}else{
						girlList[ girlId ].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase2";
					}
					
				}
			}
			for( int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++ ){
				if( GirlSetting.IsExCharacter(girlId) ) continue;
				// 画面外はListの非表示
				float girlPositionY = girlList[ girlId ].transform.localPosition.y;
				float listPositionY = Find("Scroll").transform.localPosition.y;
				
				// Worked example: a row at y -183 with the scroll at y 900 sums to 717, which is
				// over 700, so it is deactivated. Rows below the view stay active.
				if( listPositionY + girlPositionY > 700 ){
					girlList[ girlId ].SetActive(false);
				}else{
					girlList[ girlId ].SetActive(true);
				}
			}
		}
		/// <summary>
		/// Handles both a fresh press and each repeat from ListTapping. listNumber is a list
		/// position, and the outcome depends on the cached level.
		/// </summary>
		private void OnClickGirlList( int listNumber ){
			
			GirlSetting.RealGirlData girlData = girlDataCache[listNumber];
			// Unowned: arms the buy popup, which opens after the first wait if the pointer stays
			// put.
			if( girlData.level == 0 ){
				openBuyWindowflag = true;
				openLimitOverWindowflag = false;
				listTappingFlag = true;
				tappingListNumber = listNumber;
				tappingWait = tappingFirstWait;
				tappingStep = 0;
				tapPosition = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
			}else if( girlData.level >= girlData.maxLevel ){
				// 限界突破ボタンタップ時
				if( girlData.enableLimitOver ){
					LimitOveringGirlId = girlData.id;
					Find( "PopUp_LimitOver/CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_a";
					Find( "PopUp_LimitOver/Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat( girlData.limitOverCost, 1 );
					if( Counter.IsBuyable( girlData.limitOverCost ) ){
						Show (new string[]{"PopUp_LimitOver/PopUp_LimitOver"});
						Hide (new string[]{"PopUp_LimitOver/PopUp_LimitOver_g"});
					}else{
						Hide (new string[]{"PopUp_LimitOver/PopUp_LimitOver"});
						Show (new string[]{"PopUp_LimitOver/PopUp_LimitOver_g"});
					}
					listTappingFlag = true;
					tappingWait = tappingFirstWait;
					openLimitOverWindowflag = true;
					openBuyWindowflag = false;
					tappingStep = 0;
					tapPosition = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
				}
			}else{
				
				// 購入できない場合はリストのタップを回せない
				if( !Counter.IsBuyable( girlData.nextLevelCost ) ){
					listTappingFlag = false;
					return;
				}
				
				// A fresh press only arms tracking; ListTapping's later call with the flag set
				// performs the purchase.
				if( listTappingFlag == false ){
					openBuyWindowflag = false;
					listTappingFlag = true;
					tappingListNumber = listNumber;
					tappingWait = tappingFirstWait;
					tappingStep = 0;
					tapPosition = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
				}else{
					// One level-up: points are spent, the level stored, battle data reloaded, and
					// the header and row redrawn.
					Counter.UseTotalPoint( girlData.nextLevelCost, true );
					UserData.SetGirlLevelUp( girlData.id );
					BattleMemberController.ReloadGirlData( girlData.id );
					Counter.SetPPSImage(com.dornetro.unityLibraries.LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
					SetSingleListImage( girlData.id );
					// With the effect on, the "_b" sprite is shown for 0.5 s; Loop restores the
					// normal one.
					if( !animating[listNumber] && UserData.IsPowerUpEffectEnable() ){
						attackAnimationLeftTime[listNumber] = 0.5f;
						girlList[ listNumber ].transform.Find ("CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_b";
					}
					// Forced, so the darkening reflects the points just spent without waiting for
					// the throttle.
					SetListBuyable( true );
					Sound.LevelUp( listNumber );
					// girlData holds the level before this purchase; for example, level 9 of 10
					// becomes 10 here, so repeating stops.
					if( girlData.level + 1 >= girlData.maxLevel ){
						listTappingFlag = false;
					}
				}
			}
		}
		/// <summary>
		/// Prepares and shows the buy popup. It does nothing when firstCost is unaffordable, which
		/// also makes a repeat from ListTapping harmless.
		/// </summary>
		private void OnClickListBuyButton( int listNumber ){
			GirlSetting.RealGirlData girlData = girlDataCache[listNumber];
			if( !Counter.IsBuyable( girlData.firstCost ) ){
				return;
			}
			// Read later by the popup's confirm handler.
			buyingGirlId = girlData.id;
			Find("PopUp_Buy/CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_silhouette";
			Find("PopUp_Buy/Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(girlData.firstCost, 1);
			Find("PopUp_Buy/Attack").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat( girlData.firstAttack, 1 ) + "[000000]/秒";
			Show(new string[]{"PopUp_Buy"});
			
		}
		/// <summary>
		/// Seeds the continuation run from the cached level and limit-over count, then opens the
		/// popup with only the start button visible. Loop does nothing until the start handler sets
		/// the flag.
		/// </summary>
		private void OnClickContinuationBuyButton( int listNumber){
			GirlSetting.RealGirlData girlData = girlDataCache[listNumber];
			buyingGirlId = girlData.id;
			continuationBuyingLevel = girlData.level;
			continuationBuyingLimitOver = girlData.limitOverLevel;
			
			Find("PopUp_ContinuationBuy/CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName+"_a";
			Find ("PopUp_ContinuationBuy/BeforLV").GetComponent<UILabel>().text = "" + girlData.level;
			// The progress labels stay hidden until the run is started.
			Show(new string[]{"PopUp_ContinuationBuy/PopUp_ContinuationBuy"});
			Hide(new string[]{"PopUp_ContinuationBuy/text1"});
			Hide(new string[]{"PopUp_ContinuationBuy/text2"});
			Hide(new string[]{"PopUp_ContinuationBuy/limitOverCount"});
			Hide(new string[]{"PopUp_ContinuationBuy/PopUp_Image2"});
			Hide(new string[]{"PopUp_ContinuationBuy/UppingLV"});
			Hide(new string[]{"PopUp_ContinuationBuy/BeforLV"});
			
			// Range(0,3) returns 0, 1 or 2, and each value shows exactly one of the three banners.
			int randomAd = UnityEngine.Random.Range(0,3);
			if( randomAd == 0 ){
				Show ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig"} );
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig2"} );
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig3"} );
			}else if( randomAd == 1 ){
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig"} );
				Show ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig2"} );
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig3"} );
			}else{
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig"} );
				Hide ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig2"} );
				Show ( new string[]{"PopUp_ContinuationBuy/Top_BannerBig3"} );
			}
			
			
			Show(new string[]{"PopUp_ContinuationBuy"});
		}

	}
}
