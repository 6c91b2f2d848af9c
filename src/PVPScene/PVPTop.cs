/*
 * Drives the PVP top screen. Initialize sets up the subsystems and binds the button handlers.
 * OnChangeScenery runs on each entry: it hides the popups, logs in and loads basic data from the
 * server, then SetImages fills the labels, picks which entry button to show and may open a
 * tutorial or login bonus popup. Loop runs every frame once a user name exists, advancing the
 * sequencer, the stamina countdown and the member controller. The static stamina and
 * staminaRestoreRestTime fields are shared by SetImages (which seeds them from PVPSetting), the
 * per-frame refill and the stamina purchase callback.
 */
using System;
using UnityEngine;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;



namespace PVPScene{
	public class PVPTop : SceneryBase, ISceneryBase {
		/// <summary>
		/// Seconds left until the next stamina point. SetImages seeds it, StaminaRepair counts it
		/// down each frame, and it resets to PVPSetting.staminaRestoreTimeBase whenever a point is
		/// gained.
		/// </summary>
		public static float staminaRestoreRestTime;
		public PVPTop(string layoutName) : base(layoutName){
		}
				
		/// <summary>
		/// Sets up GentlemanStone, the member controller and the bottom buttons, then binds the
		/// click handlers through SetCliclEvent.
		/// </summary>
		public void Initialize () {
			GentlemanStone.Initialize();
			BattleMemberController.Initialize();
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
			
			SetCliclEvent();
		}
		
		/// <summary>
		/// Runs on each entry to the screen. BlackOut is shown and the popups are hidden so nothing
		/// from an earlier visit stays open. Every path through SetImages hides BlackOut again,
		/// including the path where boss data is missing.
		/// </summary>
		public void OnChangeScenery() {
			Control.subLayouts["BottomButtons"].SetActive(true);
			
			Sequencer.ResetAll();
			
			// Any server failure reported through PVPSetting opens the error popup. Its retry
			// button, bound next, reloads this same screen with a blackout.
			PVPSetting.ServerErrorAction = () => {
				Debug.Log("server error");
				Control.subLayouts["PopUp_ServerError"].SetActive(true);
			};
			
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("Button_Retry"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop");
			});
			PVPSetting.SetPlayerStatus();
			
			Sound.PVPTop();
			
			Show(new string[] {"BlackOut"});
			Hide(new string[] {"PopUp_RankingBonus"});
			Hide(new string[] {"PopUp_LoginBonus"});
			Hide(new string[] {"PopUp_PremiumKakunin"});
			Hide(new string[] {"RightColumn/Top_ButtonPrizeGet"});
			Hide(new string[] {"RightColumn/Top_ButtonPremiumBattle"});
			Hide(new string[] {"RightColumn/Top_ButtonInto"});
			
			//チュートリアル
			Hide(new string[] {"PopUp_Tutorial1"});
			Hide(new string[] {"PopUp_Tutorial2"});
			
			//バージョンアップ
			Hide(new string[] {"PopUp_VersionUp"});
			
			// Stamina is set to the three-sword maximum only after PVP.StaminaRepair calls back.
			// The stone count and sword images are then refreshed.
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_StaminaBuy"].transform.Find("PopUp_Get"), () => {
				PVP.StaminaRepair(() => {
					Control.subLayouts["PopUp_StaminaBuy"].SetActive(false);
					GentlemanStone.SetGentlemanStoneImages();
					stamina = 3;
					SetStaminaImage();
				});
			});
			
			// Setup that needs data waits for login and basic data. The previous campaign
			// (currentCampaignId - 1) is checked first, so an open ranking prize or premium battle
			// from it is settled before SetImages chooses the buttons.
			PVP.ServerLogin(() => {
				PVPSetting.API_LoadBasicData(() => {
					//応募や賞の受け取り初回
					if(UserData.GetRankingBonusGot(PVPSetting.currentCampaignId - 1) == 0) {
						PVPSetting.API_SelfOldRank(1, () => {
							if(1 <= PVPSetting.selfRank && PVPSetting.selfRank <= 6000) {
							} else {
								UserData.SetRankingBonusGot(PVPSetting.currentCampaignId - 1, -1);
							}
							SetImages();
						});
					} else if(UserData.GetPremiumBattleResult(PVPSetting.currentCampaignId - 1) == 0) {
						PVPSetting.API_SelfOldRank(1, () => {
							if(1 <= PVPSetting.selfRank && PVPSetting.selfRank <= 100) {
							} else {
								UserData.SetPremiumBattleResult(PVPSetting.currentCampaignId - 1, -1);
							}
							SetImages();
						});
					} else {
						SetImages();
					}
				});
			}, true);
		}
		
		/// <summary>
		/// Returns at once while the user name is empty, so the countdown and member updates stay
		/// idle until a name is set.
		/// </summary>
		public void Loop() {
			if(UserData.getUserName() == string.Empty) {
				return;
			}
			Sequencer.Update(Time.time);
			StaminaRepair();
			BattleMemberController.Loop();
		}
		
		/// <summary>
		/// Reads stamina, campaign times, server time and rank from PVPSetting, so it must run only
		/// after API_LoadBasicData has finished.
		/// </summary>
		private void SetImages() {
			PVPSetting.RealBossData realBossData = PVPSetting.GetBossData(PVPSetting.currentCampaignId);
			// Without boss data for the current campaign, the update popup is shown and the rest
			// of this method is skipped, including SetFirstAccessed.
			if(realBossData == null) {
				Control.subLayouts["PopUp_NeedUpdate"].SetActive(true);
				Hide(new string[] {"BlackOut"});
				return;
			}
			
			// A change of campaign calls ResetPVPHistory before the record label below is built.
			// The new id is then stored, so this runs once per campaign.
			if(UserData.GetPlayingCampaignId() != PVPSetting.currentCampaignId) {
				UserData.ResetPVPHistory();
				UserData.SetPlayingCampaignId(PVPSetting.currentCampaignId);
			}
			
			stamina = PVPSetting.stamina;
			// One second is added to the server's remaining time and the result is capped at the
			// full period. Example: base 1800 and server value 1799.5 give 1800.5, which is
			// clamped to 1800.
			staminaRestoreRestTime = PVPSetting.staminaRestoreRestTime + 1.0f;
			if(staminaRestoreRestTime > PVPSetting.staminaRestoreTimeBase) {
				staminaRestoreRestTime = PVPSetting.staminaRestoreTimeBase;
			}
			SetStaminaImage();
			Find("RightColumn/Name").GetComponent<UILabel>().text = UserData.getUserName();
			Find("RightColumn/BattlePoint").GetComponent<UILabel>().text = "[ff0000]"+PVPSetting.selfBattlePoint+" [000000]Pt";
			Find("RightColumn/History").GetComponent<UILabel>().text = "戦績: "+UserData.GetWinCount()+"勝"+UserData.GetLoseCount()+"敗";
			
			string timeText = string.Empty;
			// Both dates start at the Unix epoch plus nine hours, so adding the server's Unix
			// seconds gives a clock nine hours ahead of UTC. The label shows the start and end as
			// month/day.
			DateTime startTime = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
			DateTime endTime = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
			startTime = startTime.AddSeconds (PVPSetting.currentCampaignStartSec);
			endTime = endTime.AddSeconds (PVPSetting.nextCampaignStartSec);
			timeText += startTime.Month + "/";
			timeText += startTime.Day + "～";
			timeText += endTime.Month + "/";
			timeText += endTime.Day +"\n5:00まで";
			Find("LeftColumn/TimeText").GetComponent<UILabel>().text = timeText;
			
			//いきなり開催中のボスだとわかりにくいので↓こうした
			Show(new string[] {"LeftColumn/Top_LeftFukidashi_1"});
			Show (new string[] {"LeftColumn/TimeText"});
			Show(new string[] {"LeftColumn/Character"});
			Hide(new string[] {"LeftColumn/Top_LeftFukidashi_2"});

			// Exactly one of the three right-column buttons is shown. The prize button wins when
			// the previous ranking bonus is 0 and IsFirstAccessed is true; otherwise the premium
			// button wins under the same test; otherwise the entry button is shown.
			if(UserData.GetRankingBonusGot(PVPSetting.currentCampaignId - 1) == 0 && UserData.IsFirstAccessed()) {
				Show (new string[] {"RightColumn/Top_ButtonPrizeGet"});
				Hide (new string[] {"RightColumn/Top_ButtonPremiumBattle"});
				Hide (new string[] {"RightColumn/Top_ButtonInto"});
			} else {
				if(UserData.GetPremiumBattleResult(PVPSetting.currentCampaignId - 1) == 0 && UserData.IsFirstAccessed()) {
					Hide (new string[] {"RightColumn/Top_ButtonPrizeGet"});
					Show (new string[] {"RightColumn/Top_ButtonPremiumBattle"});
					Hide (new string[] {"RightColumn/Top_ButtonInto"});
				} else {
					Hide (new string[] {"RightColumn/Top_ButtonPrizeGet"});
					Hide (new string[] {"RightColumn/Top_ButtonPremiumBattle"});
					Show (new string[] {"RightColumn/Top_ButtonInto"});
				}
				
			}

			//画像セット
			Find("LeftColumn/Character").GetComponent<UISprite>().spriteName = realBossData.imageFileName+"_Stand";

			//ボーナスイメージとタイムイメージ
			Show (new string[] {"LeftColumn/Character"});
			Show (new string[] {"LeftColumn/TimeText"});
			// In the last hour before the next campaign, the character, the time text and all
			// three entry buttons are hidden and the second speech bubble is shown, overriding the
			// choice above. Example: with the next start at 10000, the normal layout lasts up to
			// server time 6400.
			if(PVPSetting.serverUnixTime <= PVPSetting.nextCampaignStartSec - 3600) {
				Show (new string[] {"LeftColumn/Top_LeftFukidashi_1"});
				Show (new string[] {"LeftColumn/TimeText"});
				Show (new string[] {"LeftColumn/Character"});
				Hide(new string[] {"LeftColumn/Top_LeftFukidashi_2"});
			} else {
				Hide (new string[] {"LeftColumn/Top_LeftFukidashi_1"});
				Hide (new string[] {"LeftColumn/TimeText"});
				Hide (new string[] {"LeftColumn/Character"});
				Show(new string[] {"LeftColumn/Top_LeftFukidashi_2"});
				Hide (new string[] {"RightColumn/Top_ButtonPrizeGet"});
				Hide (new string[] {"RightColumn/Top_ButtonPremiumBattle"});
				Hide (new string[] {"RightColumn/Top_ButtonInto"});
			}
			
			//チュートリアル表示
			if(! UserData.IsLookedPVPTutorial(1)) {
				UserData.SetLookedPVPTutorial(1);
				Show(new string[] {"PopUp_Tutorial1"});
			} else if(! UserData.IsLookedPVPTutorial(2) && UserData.GetBattlePoint() >= (BigInteger)100) {
				UserData.SetLookedPVPTutorial(2);
				Show(new string[] {"PopUp_Tutorial2"});
			} else {
				//基本データ取得完了後のみ使える
				string toDayDate = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Utc).AddSeconds(PVPSetting.serverUnixTime).ToString("yyyyMMdd");
				//ログインボーナス。サーバーから得た日にち情報より、何日目のログインか調べる。初回のみ
				if(UserData.IsLoginBonusGot(toDayDate) == false) {
					// When IsFirstAccessed is false, the day is only recorded and no gold is
					// given.
					if(UserData.IsFirstAccessed() == false) {
						UserData.SetLoginBonusGot(toDayDate);
					} else {
						PVP.SelfRanking(0, () => {
							// Reward seconds depend on the current rank: 1 to 30 gives 11000, up
							// to 100 gives 8000, up to 500 gives 5000, up to 1500 gives 3600, up
							// to 3000 gives 3000, and any other rank, including 0 or below, gives
							// 2000. Example: rank 50 gives 8000.
							int repairSeconds = 2000;
							if(PVPSetting.selfRank <= 0) {
								repairSeconds = 2000;
							} else if(PVPSetting.selfRank <= 30) {
								repairSeconds = 11000;
							} else if(PVPSetting.selfRank <= 100) {
								repairSeconds = 8000;
							} else if(PVPSetting.selfRank <= 500) {
								repairSeconds = 5000;
							} else if(PVPSetting.selfRank <= 1500) {
								repairSeconds = 3600;
							} else if(PVPSetting.selfRank <= 3000) {
								repairSeconds = 3000;
							} else {
								repairSeconds = 2000;
							}
							
							// The gold is total points per second times the reward seconds.
							// Example: 3 per second at rank 50 adds 24000. The same product is
							// computed again for the label.
							Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * (BigInteger)repairSeconds);
							Find("PopUp_LoginBonus/Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * (BigInteger)repairSeconds, 1) + " G";
							Find("PopUp_LoginBonus/GetSecond").GetComponent<UILabel>().text = "" + repairSeconds + "秒分のゴールド";

							// The day is recorded only inside this callback. If the ranking
							// request never calls back, the bonus stays unclaimed for the next
							// visit.
							UserData.SetLoginBonusGot(toDayDate);
							Show(new string[] {"PopUp_LoginBonus"});
						});
					}
				}
			}
			
			// The checks above have already read IsFirstAccessed before this call. The login bonus
			// ranking callback may still finish after it.
			UserData.SetFirstAccessed();
			
			Hide(new string[] {"BlackOut"});
		}
		
		/// <summary>
		/// Current stamina, from 0 to 3. It is shared by SetImages, the purchase callback and the
		/// per-frame refill.
		/// </summary>
		public static int stamina = 0;
		
		/// <summary>
		/// Each frame, while stamina is below three, the frame time is subtracted. When the
		/// countdown reaches zero, one point is added and the countdown restarts from the full base
		/// period.
		/// </summary>
		private void StaminaRepair() {
			if(PVPSetting.playerId == -1) { //スキップが入る危険が有る
				return;
			}
			if(stamina >= 3) {
				return;
			}
			staminaRestoreRestTime -= Time.deltaTime;
			if(staminaRestoreRestTime <= 0){
				++stamina;
				staminaRestoreRestTime = PVPSetting.staminaRestoreTimeBase;
			}
			SetStaminaImage();
		}
		
		/// <summary>
		/// Shows swords 1 through the stamina count and hides the rest. The countdown is printed as
		/// minutes:seconds without zero padding. Example: 125.7 seconds left shows 2:5, and full
		/// stamina shows 0:0.
		/// </summary>
		private void SetStaminaImage() {
			if(PVPSetting.playerId == -1) {
				return;
			}
			for(int i = 1; i <= 3; ++i) {
				if(i <= stamina) {
					Show (new[] {"RightColumn/StaminaSword_" + i});
				} else {
					Hide (new[] {"RightColumn/StaminaSword_" + i});
				}
			}
			if(stamina == 3) {
				Find("RightColumn/StaminaLeftTime").GetComponent<UILabel>().text = "0:0";
			} else {
				Find("RightColumn/StaminaLeftTime").GetComponent<UILabel>().text = "" + ((int)staminaRestoreRestTime / 60) + ":" + ((int)staminaRestoreRestTime % 60);
			}
		}
		
		/// <summary>
		/// Binds the buttons of this screen and its popups. Most buttons leave through
		/// ChangeSceneWithBlackOut. The shop entries first set a PVPShop flag that the Shop screen
		/// reads.
		/// </summary>
		public void SetCliclEvent() {
			ClickEvent.SetOnClickEvent(Find("Header/Top_HeaderButtonHelp"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "HowTo");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("Header/Top_ButtonPrizeList"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PrizeList");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonShop"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonRanking"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Ranking");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonSkill"),() => {
				PVPShop.skillCategoryView = true;
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("LeftColumn/Top_LeftFukidashi_1"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PremiumInfo");
			}, UIButtonMessage.Trigger.OnClick);
			
			//ステータスUPボタン
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonMemberEdit"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberEdit");
			}, UIButtonMessage.Trigger.OnClick);
			
			//バー
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_StaminaRepairButton"),() => {
				// Only opens the purchase popup. Its Get button is bound in OnChangeScenery.
				Control.subLayouts["PopUp_StaminaBuy"].SetActive(true);
			}, UIButtonMessage.Trigger.OnClick);
			
			//メンバーボタン
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonMemberList"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberList");
			}, UIButtonMessage.Trigger.OnClick);
			
			//入室
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonInto"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Matching");
			}, UIButtonMessage.Trigger.OnClick);
			
			
			
			//プレミアムバトル
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonPremiumBattle"),() => {
				// Shows the previous campaign's boss for confirmation. The battle itself starts
				// from that popup's Try button.
				PVPSetting.RealBossData realBossData = PVPSetting.GetBossData(PVPSetting.currentCampaignId - 1);
				Find("PopUp_PremiumKakunin/Name").GetComponent<UILabel>().text = realBossData.name;
				Find("PopUp_PremiumKakunin/CharacterImage").GetComponent<UISprite>().spriteName = realBossData.imageFileName+"_Stand";
				Show(new string[] {"PopUp_PremiumKakunin"});
			}, UIButtonMessage.Trigger.OnClick);
			
			//ランキング賞受け取りボタン
			ClickEvent.SetOnClickEvent(Find("RightColumn/Top_ButtonPrizeGet"),() => {
				// Claims the previous campaign's prize for selfBeforRank and fills the ranking
				// bonus popup. That popup's close button reloads this screen.
				PVP.RankingPrizeGet(PVPSetting.currentCampaignId - 1, PVPSetting.selfBeforRank, Find("PopUp_RankingBonus"));
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("RightColumn/BigBanner_1"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop");
			}, UIButtonMessage.Trigger.OnClick);
			
			//スタミナ回復PopUp
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_StaminaBuy"].transform.Find("PopUp_Peke"),() => {
				Control.subLayouts["PopUp_StaminaBuy"].SetActive(false);
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_StaminaBuy"].transform.Find("PopUp_BuyStone"), () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy");
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_StaminaBuy"].transform.Find("PopUp_FreeStone"), () => {
				//広告を見る
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			});

			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("PopUp_ButtonOK"),() => {
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm");
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError2"].transform.Find("PopUp_ButtonOK"),() => {
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm");
			});
			
			//プレミアム確認
			ClickEvent.SetOnClickEvent(Find("PopUp_PremiumKakunin/Popup_ButtonCancel"),() => {
				Hide (new[] {"PopUp_PremiumKakunin"});
			}, UIButtonMessage.Trigger.OnClick);
			// Sets up a premium battle against the previous campaign's boss. Party slots 1 to 8
			// get visual and skill changes, and the enemy array leaves index 0 null with the boss
			// at index 1. The premium result is set to 2 before the scene changes, so its value is
			// no longer 0.
			ClickEvent.SetOnClickEvent(Find("PopUp_PremiumKakunin/Popup_ButtonTry"),() => {
					PVPBattle.isPremiumBattle = true;
					PVPSetting.RealHelpCharacterData boss = PVPSetting.ConvertFromRealBossData(PVPSetting.GetBossData(PVPSetting.currentCampaignId - 1));
					PVPBattle.setting = new PVPBattle.BattleSetting();
					PVPBattle.setting.playerName = UserData.getUserName();
					PVPBattle.setting.enemyName = boss.name;
					PVPBattle.setting.playerCharacters = PVPSetting.playerParty;
					for(int i = 1; i <= 8; ++i) {
						PVPBattle.setting.playerCharacters[i] = PVPSetting.SetVisualChange(i, PVPBattle.setting.playerCharacters[i]);
						PVPBattle.setting.playerCharacters[i] = PVPSetting.SetMaterialSkill(i, PVPBattle.setting.playerCharacters[i]); 
					}
					PVPBattle.setting.enemyCharacters = new PVPSetting.RealHelpCharacterData[]{null, boss};
					UserData.SetPremiumBattleResult(PVPSetting.currentCampaignId - 1, 2);
					Sound.PVPTry();
					SceneControl.ChangeSceneWithBlackOut("PVPScene", "Battle");
			}, UIButtonMessage.Trigger.OnClick);
			
			//ランキングの賞だけ受けて終了
			ClickEvent.SetOnClickEvent(Find("PopUp_RankingBonus/Popup_ButtonClose2"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_LoginBonus/Popup_ButtonClose"),() => {
				Hide(new[] {"PopUp_LoginBonus"});
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_Error"].transform.Find("PopUp_Peke"),() => {
				Control.subLayouts["PopUp_Error"].SetActive(false);
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_NeedUpdate"].transform.Find("PopUp_Back"),() => {
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm");
			});
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_NeedUpdate"].transform.Find("Button_Update"), () => {
				// Opens the store page for the package named in Globals.androidPackage.
				Application.OpenURL("https://play.google.com/store/apps/details?id=" + Globals.androidPackage);
			});

			//チュートリアル
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial1/PopUp_Peke"),() => {
				Hide (new[] {"PopUp_Tutorial1"});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial1/alpha_gray"),() => {
				Hide (new[] {"PopUp_Tutorial1"});
			}, UIButtonMessage.Trigger.OnClick);
			// The first tutorial can start matching directly, like the entry button.
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial1/Top_ButtonInto"),() => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Matching");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial2/PopUp_Peke"),() => {
				Hide (new[] {"PopUp_Tutorial2"});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial2/alpha_gray"),() => {
				Hide (new[] {"PopUp_Tutorial2"});
			}, UIButtonMessage.Trigger.OnClick);
			// bpTabView is set before the shop opens, in the same way the skill buttons set
			// skillCategoryView.
			ClickEvent.SetOnClickEvent(Find("PopUp_Tutorial2/Tutorial_ButtonShop"),() => {
				PVPShop.bpTabView = true;
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop");
			}, UIButtonMessage.Trigger.OnClick);
			
			//バージョンアップ
			ClickEvent.SetOnClickEvent(Find("PopUp_VersionUp/PopUp_Peke"),() => {
				Hide (new[] {"PopUp_VersionUp"});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_VersionUp/Top_ButtonSkill"),() => {
				PVPShop.skillCategoryView = true;
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop");
			}, UIButtonMessage.Trigger.OnClick);
			
			DebugClickEvent();
		}
		
		/// <summary>
		/// Static, so code outside this screen can call it. It writes the stone count in black into
		/// the purchase popup.
		/// </summary>
		public static void SetGentlemanStoneImage(int stoneCount) {
			if(! Control.subLayouts.ContainsKey("PopUp_StaminaBuy")) {
				return; //メッセージが帰ってくる前にコントロールが死んでる鹿も
			}
			Control.subLayouts["PopUp_StaminaBuy"].transform.Find("NowStone").GetComponent<UILabel>().text = "[000000]" + "現在：" + stoneCount + "ダイヤ";
		}
	
		/// <summary>
		/// Shows a red message in the same stone label of the purchase popup when the count cannot
		/// be fetched.
		/// </summary>
		public static void SetGentlemanStoneErrorImage() {
			if(! Control.subLayouts.ContainsKey("PopUp_StaminaBuy")) {
				return; //メッセージが帰ってくる前にコントロールが死んでる鹿も
			}
			Control.subLayouts["PopUp_StaminaBuy"].transform.Find("NowStone").GetComponent<UILabel>().text = "[ff0000]" + "インターネットに" + "\n" + "接続されていません";
		}
	
		private void DebugClickEvent() {
		}
	}
}
