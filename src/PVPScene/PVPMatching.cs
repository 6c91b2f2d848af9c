/*
 * Runs the PVP matching screen. The player picks automatic matching, one of ten rooms or the last
 * room played, the server call returns an opponent, and a confirmation popup leads to the battle
 * scene. Two flags drop repeat taps: one for matching requests, one for the battle-start request.
 * Stamina, up to three swords, lives in static PVPTop fields; Loop counts down its restore timer
 * and redraws it. SetImages refills labels, recommendation ribbons and a randomly chosen banner on
 * each entry.
 */
using static com.dornetro.unityLibraries.LS;
using equipment;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;
using System.Collections.Generic;
using UnityEngine;

namespace PVPScene {
	public class PVPMatching : SceneryBase, ISceneryBase {
		/// <summary>
		/// Set by the auto, numbered-room and previous-room buttons before their matching call, and
		/// cleared only in OpenTryPopup and OnChangeScenery, so taps are ignored while a request is
		/// pending.
		/// </summary>
		private bool antiDoubleClickA = false;
		/// <summary>
		/// Guards the Try button's battle-start call; only OnChangeScenery clears it, so one battle
		/// request is sent per visit to this scene.
		/// </summary>
		private bool antiDoubleClickB = false;
		/// <summary>
		/// Rooms given a ribbon by SetImages; OpenTryPopup adjusts enemy status only when the
		/// matched room is in this list.
		/// </summary>
		private List<int> osusumeRooms = new List<int>();

		public PVPMatching(string layoutName) : base(layoutName) { }

		public void Initialize() {
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/Matching_HeaderButtonTop"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Auto/Matching_ButtonAuto"), () => {
				if (antiDoubleClickA == true) {
					return;
				}
				
				antiDoubleClickA = true;
				
				PVPSetting.API_AutoMatching(() => {
					OpenTryPopup();
				});
			});
			
			for (var i = 1; i <= 10; i++) {
				Find("Scroll/Select/Button" + i).GetComponent<UIImageButton>().normalSprite = "Matching_Button" + i;
				Find("Scroll/Select/Button" + i).GetComponent<UIImageButton>().hoverSprite = "Matching_Button" + i;
				Find("Scroll/Select/Button" + i).GetComponent<UIImageButton>().pressedSprite = "Matching_Button" + i + "_h";
				Find("Scroll/Select/Button" + i).GetComponent<UIImageButton>().disabledSprite = "Matching_Button" + i;
				
				// Each lambda needs its own copy, because all of them would otherwise share the
				// loop variable and see its final value, 11.
				int i_copy = i;
					
				ClickEvent.SetOnClickEvent(Find("Scroll/Select/Button" + i), () => {
					if (antiDoubleClickA == true) {
						return;
					}
					
					antiDoubleClickA = true;
					
					PVPSetting.API_RoomMatching(i_copy, () => {
						OpenTryPopup();
					});
				});
			}
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Select/Befor"), () => {
				if (antiDoubleClickA == true) {
					return;
				}
				
				antiDoubleClickA = true;
				
				// A stored previous room of 0 means none yet, so room 1 is requested instead.
				PVPSetting.API_RoomMatching(UserData.GetBeforRoomId() != 0 ? UserData.GetBeforRoomId() : 1, () => {
					OpenTryPopup();
				});
			});
			
			Find("Scroll/Select/Befor").GetComponent<UIImageButton>().normalSprite = "Matching_Button" + UserData.GetBeforRoomId();
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonCancel2"), () => {
				Hide("PopUp_AttackKakunin");
			});

			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonTry"), () => {
				if (antiDoubleClickB == true) {
					return;
				}
				
				antiDoubleClickB = true;
				
				// The room is stored as the previous room inside the success callback, before the
				// battle settings are built.
				PVPSetting.API_BattleStart(() => {
					UserData.SetBeforRoomId(PVPSetting.roomId);
					
					Sound.BossBattleStart();
					
					NormalBattleStart();
				});
			});
			
			ClickEvent.SetOnClickEvent(Find("Scroll/campaignBanner2"), () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Top_BannerBig"), () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("Scroll/BigBanner_1"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/campaignBanner2"), () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Top_BannerBig"), () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/BigBanner_1"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			});
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Info/Top_StaminaRepairButton"), () => {
				Control.subLayouts["PopUp_StaminaBuy"].SetActive(true);
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonYameru"), () => {
				Hide("PopUp_StaminaTarinai");
			});
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonStaminaRepair"), () => {
				Control.subLayouts["PopUp_StaminaBuy"].SetActive(true);
				Hide("PopUp_StaminaTarinai");
			});
		}

		public void OnChangeScenery() {
			Sequencer.ResetAll();
			
			Control.subLayouts["BottomButtons"].SetActive(true);
			
			// Server errors from PVPSetting calls open the shared error popup, whose Retry button
			// reloads this Matching layout from the start.
			PVPSetting.ServerErrorAction = () => {
				Debug.Log ("server error");
				Control.subLayouts["PopUp_ServerError"].SetActive(true);
			};
			
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("Button_Retry"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Matching", false);
			});

			Sound.PVPTop();

			// Clearing both guards on entry lets the buttons work again even if an earlier request
			// never reached its callback.
			antiDoubleClickA = false;
			antiDoubleClickB = false;
			
			Hide("PopUp_AttackKakunin");
			Hide("PopUp_StaminaTarinai");
			
			SetImages();
			
			// Both the panel's position and its clip offset are zeroed so the scroll view returns
			// to its top with the clipping aligned to it.
			Find("Scroll").transform.localPosition = new Vector3(0f, 0f, 0f);
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0f, 0f, 0f);
			
			// A successful stamina purchase closes the popup, refreshes the stone images and sets
			// stamina straight to the maximum of 3.
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_StaminaBuy"].transform.Find("PopUp_Get"), () => {
				PVP.StaminaRepair(() => {
					Control.subLayouts["PopUp_StaminaBuy"].SetActive(false);
					
					GentlemanStone.SetGentlemanStoneImages();
					
					PVPTop.stamina = 3;
					
					SetStaminaImage();
				});
			});
		}

		public void Loop() {
			Sequencer.Update(Time.time);
			
			StaminaRepair();
			BattleMemberController.Loop();
		}
		
		private void SetImages() {
			SetStaminaImage();
			
			Find("Scroll/Info/BattlePoint").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.selfBattlePoint + " [000000]Pt";
			
			// A positive previous room id selects that room's label and sprites; otherwise room
			// 1's are shown, matching the room-1 fallback in the Befor click handler.
			if (UserData.GetBeforRoomId() > 0) {
				Find("Scroll/Select/Befor/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[UserData.GetBeforRoomId()];
				Find("Scroll/Select/Befor/Background").GetComponent<UISprite>().spriteName = "Matching_Button" + UserData.GetBeforRoomId();
				
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().normalSprite = "Matching_Button" + UserData.GetBeforRoomId();
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().hoverSprite = "Matching_Button" + UserData.GetBeforRoomId();
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().pressedSprite = "Matching_Button" + UserData.GetBeforRoomId() + "_h";
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().disabledSprite = "Matching_Button" + UserData.GetBeforRoomId();
			} else {
				Find("Scroll/Select/Befor/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[1];
				
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().normalSprite = "Matching_Button1";
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().hoverSprite = "Matching_Button1";
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().pressedSprite = "Matching_Button1_h";
				Find("Scroll/Select/Befor").GetComponent<UIImageButton>().disabledSprite = "Matching_Button1";
			}
			
			var month = string.Empty;
			
			// Both times start from the Unix epoch plus nine hours, so the added campaign seconds
			// give dates nine hours ahead of UTC; the label reads start month/day to next-campaign
			// month/day with a fixed 5:00 suffix.
			var currentTime = new System.DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc);
			var nextTime = new System.DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc);
			
			currentTime = currentTime.AddSeconds(PVPSetting.currentCampaignStartSec);
			nextTime = nextTime.AddSeconds(PVPSetting.nextCampaignStartSec);
			
			month += currentTime.Month + "/";
			month += currentTime.Day + "～";
			month += nextTime.Month + "/";
			month += nextTime.Day + " 5:00まで";
			
			Find("Scroll/Info/TimeText").GetComponent<UILabel>().text = month;
			
			for (var i = 1; i <= 10; i ++) {
				Find("Scroll/Select/Button" + i + "/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[i];
			}
			
			// The recommended room is the first of 1 to 10 whose roomOsusumeKeta entry is at least
			// the length of the total attack's string form, or room 10 if none is. For example, a
			// 6-digit total with entries 4, 5 and 6 for rooms 1 to 3 picks room 3.
			var pretyTotalAttack = PVP.GetPretyTotalAttack();
			var osusumeRoom = 10;
			
			osusumeRooms = new List<int>();
			
			for (var i = 1; i <= 10; i ++) {
				if (pretyTotalAttack.ToString().Length <= PVPSetting.roomOsusumeKeta[i]) {
					osusumeRoom = i;
					break;
				}
			}
			
			// Ribbons go on the recommended room and the one below it; when room 1 is recommended
			// only it gets one, since room 0 is outside the loop.
			for (var i = 1; i <= 10; i ++) {
				if (i == osusumeRoom || i == osusumeRoom - 1) {
					Show("Scroll/Select/Button" + i + "/Ribon");
					osusumeRooms.Add(i);
				} else {
					Hide("Scroll/Select/Button" + i + "/Ribon");
				}
			}
			
			// The integer Random.Range excludes its upper bound, so one of three banners is shown
			// with equal chance, and the confirmation popup shows the same one as the scroll.
			var randomNum = Random.Range(0, 3);
			
			if (randomNum == 0) {
				Show("Scroll/campaignBanner2");
				Hide("Scroll/Top_BannerBig");
				Hide("Scroll/BigBanner_1");
				
				Show("PopUp_AttackKakunin/campaignBanner2");
				Hide("PopUp_AttackKakunin/Top_BannerBig");
				Hide("PopUp_AttackKakunin/BigBanner_1");
			} else if (randomNum == 1) {
				Hide("Scroll/campaignBanner2");
				Show("Scroll/Top_BannerBig");
				Hide("Scroll/BigBanner_1");
				
				Hide("PopUp_AttackKakunin/campaignBanner2");
				Show("PopUp_AttackKakunin/Top_BannerBig");
				Hide("PopUp_AttackKakunin/BigBanner_1");
			} else {
				Hide("Scroll/campaignBanner2");
				Hide("Scroll/Top_BannerBig");
				Show("Scroll/BigBanner_1");
				
				Hide("PopUp_AttackKakunin/campaignBanner2");
				Hide("PopUp_AttackKakunin/Top_BannerBig");
				Show("PopUp_AttackKakunin/BigBanner_1");
			}
		}
		
		/// <summary>
		/// Adds one stamina each time the countdown reaches zero, only while a player id is set and
		/// stamina is below 3. The timer restarts from the full base value instead of carrying over
		/// the overshoot.
		/// </summary>
		private void StaminaRepair () {
			if (PVPSetting.playerId == -1) {
				return;
			}
			
			if (PVPTop.stamina >= 3) {
				return;
			}
			
			PVPTop.staminaRestoreRestTime -= Time.deltaTime;
			
			if (PVPTop.staminaRestoreRestTime <= 0) {
				PVPTop.stamina ++;
				
				PVPTop.staminaRestoreRestTime = PVPSetting.staminaRestoreTimeBase;
			}
			
			SetStaminaImage();
		}
		
		/// <summary>
		/// Shows one sword per stamina point and the remaining time as minutes:seconds without zero
		/// padding, so 125.7 seconds becomes 2:5; full stamina reads 0:0.
		/// </summary>
		private void SetStaminaImage () {
			if (PVPSetting.playerId == -1) {
				return;
			}
			
			for (var i = 1; i <= 3; i ++) {
				if (i <= PVPTop.stamina) {
					Show("Scroll/Info/Sword_" + i);
				} else {
					Hide("Scroll/Info/Sword_" + i);
				}
			}
			
			if (PVPTop.stamina == 3) {
				Find("Scroll/Info/StaminaLeftTime").GetComponent<UILabel>().text = "0" + ":" + "0";
			} else {
				Find("Scroll/Info/StaminaLeftTime").GetComponent<UILabel>().text = string.Empty + ((int)PVPTop.staminaRestoreRestTime / 60) + ":" + ((int)PVPTop.staminaRestoreRestTime % 60);
			}
		}
		
		/// <summary>
		/// Runs after a matching request succeeds and releases the matching guard in both branches;
		/// with no stamina left it shows the shortage popup instead of the battle confirmation.
		/// </summary>
		private void OpenTryPopup () {
			if (PVPTop.stamina == 0) {
				antiDoubleClickA = false;
				
				Show("PopUp_StaminaTarinai");
				
			} else {
				antiDoubleClickA = false;
				
				if (osusumeRooms.IndexOf(PVPSetting.roomId) != -1) {
					PVPSetting.AdjustEnemyStatus();
				}
				
				Find("PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text = "勝利バトルPt ";
				
				// A room id of -1 is the case NormalBattleStart labels auto, and it shows a fixed
				// 100 instead of a room entry.
				if (PVPSetting.roomId == -1) {
					Find("PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text += 100;
				} else {
					Find("PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text += PVPSetting.rooms[PVPSetting.roomId];
				}
				
				Find("PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = PVPSetting.targetPlayerName;
				
				Show("PopUp_AttackKakunin");
			}
		}
		
		/// <summary>
		/// Builds PVPBattle.setting from the PVPSetting parties and the target player's data,
		/// spends one stamina and switches to the Battle layout.
		/// </summary>
		public static void NormalBattleStart () {
			PVPBattle.setting = new PVPBattle.BattleSetting();
			
			PVPBattle.setting.playerName = UserData.getUserName();
			PVPBattle.setting.enemyName = PVPSetting.targetPlayerName;
			
			// 自分のパーティ情報
			PVPBattle.setting.playerCharacters = PVPSetting.playerParty;
			
			// Party slots run from 1 to 8, and each one passes through SetVisualChange and then
			// SetMaterialSkill.
			for (var i = 1; i <= 8; i ++) {
				PVPBattle.setting.playerCharacters[i] = PVPSetting.SetVisualChange(i, PVPBattle.setting.playerCharacters[i]);
				PVPBattle.setting.playerCharacters[i] = PVPSetting.SetMaterialSkill(i, PVPBattle.setting.playerCharacters[i]);
			}
			
			// 敵のパーティ情報
			PVPBattle.setting.enemyCharacters = PVPSetting.StringToPlayerParty(PVPSetting.targetPlayerCharacterJson);
			
			// Stamina only restores while it is below 3, so spending from full starts a new
			// countdown, while spending from 2 or less keeps the timer already running.
			if (PVPTop.stamina == 3) {
				PVPTop.staminaRestoreRestTime = PVPSetting.staminaRestoreTimeBase;
			}
			
			PVPTop.stamina --;
			
			var roomName = string.Empty;
			
			if (PVPSetting.roomId == -1) {
				roomName = "auto";
			} else {
				roomName = string.Empty + PVPSetting.rooms[PVPSetting.roomId];
			}
			
			UserData.SetLoseCountUp();
			
			PVPBattle.isPremiumBattle = false;
		
			SceneControl.ChangeSceneWithBlackOut("PVPScene", "Battle", false);
		}
	}
}
