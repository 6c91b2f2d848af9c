/*
 * Runs one player-versus-player battle screen: it lays out up to eleven characters per side, plays
 * a start banner, counts down a time limit, watches for a side to be wiped out, and then shows a
 * win, prize, character-get or lose panel. Initialize wires the button handlers. OnChangeScenery
 * resets the screen's state and calls SetImage, which places and initializes the characters and
 * then runs SetStartAnimation. Loop runs each frame: it advances the sequencer, drains the timer
 * once the intro has finished, and calls FinishCheck until a result is set. The static setting,
 * isPremiumBattle and PVPSetting.roomId are read as prepared elsewhere, and a null setting
 * switches to a local test battle.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;
using net.talvira.cs.unityUtil;
using System;

namespace PVPScene
{
	/// <summary>
	/// Scene controller built on the scenery base; every UI object is reached through Find, Show
	/// and Hide by hierarchy path strings.
	/// </summary>
	public class PVPBattle : SceneryBase, ISceneryBase
	{

		/// <summary>
		/// Number of occupied enemy slots, recounted from zero in SetImage; a count of exactly one
		/// switches slot 1 to the large single-enemy layout.
		/// </summary>
		public static int enemyCount;

		/// <summary>
		/// Battle length in seconds; TimeLimitDecrease divides the remaining time by it to size the
		/// bar, so it must stay above zero.
		/// </summary>
		private float timeLimit = 30.0f;
		/// <summary>
		/// Seconds still on the clock, reset to timeLimit in OnChangeScenery and clamped at zero;
		/// FinishCheck ends the battle once it is no longer above zero.
		/// </summary>
		private float timeLimitLeft;
		/// <summary>
		/// Static; it is switched on only when the second start animation completes and off when
		/// FinishCheck decides a result, so the clock does not run during the intro or after the
		/// result.
		/// </summary>
		public static bool timeLimitMoving = false;

		/// <summary>
		/// Names and per-slot character data for both sides; the arrays are read from index 1, slot
		/// 0 is never used, and null entries or slots past the array end count as empty.
		/// </summary>
		public class BattleSetting
		{
			public string playerName;
			public string enemyName;
			public PVPSetting.RealHelpCharacterData[] playerCharacters;
			public PVPSetting.RealHelpCharacterData[] enemyCharacters;
		}
		/// <summary>
		/// Battle data read by SetImage and FinishCheck; when it is null on entry, OnChangeScenery
		/// fills it from GetTestData and turns on test mode.
		/// </summary>
		public static BattleSetting setting;

		/// <summary>
		/// Left-side character positions by slot, index 0 unused; the right side uses the same
		/// values with X negated, so the teams mirror each other around the centre. Slots 1 to 8
		/// are drawn at scale 0.26 and slots 9 to 11 at 0.47.
		/// </summary>
		private float[] basePositionX = new float[] { 0f, -175f, -223f, -223f, -175f, -283f, -338f, -338f, -290f, -486f, -418f, -429f };
		private float[] basePositionY = new float[] { 0f, 141f, 40f, -87f, -203f, 187f, 55f, -102f, -251f, -14f, 147f, -189f };
		/// <summary>
		/// Positions for the Meter objects by slot, mirrored the same way; they equal basePosition
		/// except for slots 9 to 11, whose meters sit higher, e.g. slot 9 at Y 45 instead of the
		/// character's -14.
		/// </summary>
		private float[] auraObjectPositionX = new float[] { 0f, -175f, -223f, -223f, -175f, -283f, -338f, -338f, -290f, -475f, -412f, -415f };
		private float[] auraObjectPositionY = new float[] { 0f, 141f, 40f, -87f, -203f, 187f, 55f, -102f, -251f, 45f, 207f, -135f };

		/// <summary>
		/// Set by FinishCheck once a result is decided; Loop stops calling FinishCheck after that,
		/// so the result panels are shown once.
		/// </summary>
		private bool isFinished = false;

		/// <summary>
		/// True when the battle runs on GetTestData; the win-panel and lose handlers then only log
		/// instead of going on to the prize panels or the server.
		/// </summary>
		private bool testMode = false;
		
		/// <summary>
		/// Guards the rematch buttons: set when a matching request starts, cleared in OpenTryPopup
		/// and OnChangeScenery, so repeated taps send one request.
		/// </summary>
		private bool antiDoubleClickA;
		/// <summary>
		/// Guards the battle-start button in the confirmation popup; it is cleared only in
		/// OnChangeScenery.
		/// </summary>
		private bool antiDoubleClickB;
		/// <summary>
		/// Room of the current battle, copied from PVPSetting.roomId; -1 marks auto matching,
		/// otherwise it indexes PVPSetting.rooms and roomGetGold, and the rematch buttons treat 1
		/// and 10 as the ends of the room range.
		/// </summary>
		private int nowRoomId = 1;

		/// <summary>
		/// When true, a win shows the obtained enemy character instead of the prize panel, the
		/// rematch buttons are hidden, and the premium battle BGM plays.
		/// </summary>
		public static bool isPremiumBattle = false;

		public PVPBattle(string layoutName) : base(layoutName)
		{

		}

		/// <summary>
		/// Registers the click handlers on the layout; each handler reads nowRoomId,
		/// isPremiumBattle and setting at click time, so it uses the values set by the latest
		/// OnChangeScenery.
		/// </summary>
		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Front/Win/alpha_gray"), () =>
																		{
																			Hide("Front/Win");
																			Show("Front/Prize");
																		});
			// Win-panel tap: outside test mode it hides the win panel and shows either the reward
			// panel for a normal battle or the character-get panel for a premium battle, then
			// plays the prize sound.
			ClickEvent.SetOnClickEvent(Find("Front/Win/alpha_gray"), () =>
                                                                     {
                                                                         if (testMode)
                                                                         {
                                                                             Debug.Log("Win");
                                                                             return;
                                                                         }

                                                                         Hide("Front/Win");

	                                                                     if (!isPremiumBattle)
	                                                                     {
		                                                                     // Auto matching has no room entry, so it shows a
		                                                                     // fixed 100 battle points and gold of 360 times
		                                                                     // GetTotalPPS; e.g. a total of 50 gives 18000 G.
		                                                                     if (nowRoomId == -1)
		                                                                     {
			                                                                     Find("Front/Prize/BP").GetComponent<UILabel>().text = "獲得バトルPt：100 Pt";
			                                                                     Find("Front/Prize/Gold").GetComponent<UILabel>().text = "[000000]獲得ゴールド " +
			                                                                                                             Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * 360) + " G";
		                                                                     }
		                                                                     else
		                                                                     {
			                                                                     // Room battles look up the points and the gold
			                                                                     // multiplier by room id, so nowRoomId must be a
			                                                                     // valid index into both arrays.
			                                                                     Find("Front/Prize/BP").GetComponent<UILabel>().text = "獲得バトルPt：" + PVPSetting.rooms[nowRoomId] + " Pt";
			                                                                     Find("Front/Prize/Gold").GetComponent<UILabel>().text = "[000000]獲得ゴールド " +
			                                                                                                             Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() *
			                                                                                                             PVPSetting.roomGetGold[nowRoomId]) + " G";
		                                                                     }

		                                                                     // Reset to the origin because the lose path in
		                                                                     // FinishCheck moves these buttons up to Y 70.
		                                                                     Find("Front/AgainButtons").transform.localPosition = new Vector3(0, 0, 0);

		                                                                     Show("Front/Prize");
		                                                                     Show("Front/AgainButtons");
	                                                                     }
	                                                                     else
	                                                                     {
		                                                                     // The reward character is the one in enemy slot 1,
		                                                                     // fetched again with GetRealHelpCharacterData; its
		                                                                     // name, stand sprite, multipliers and skill names
		                                                                     // fill the panel.
		                                                                     PVPSetting.RealHelpCharacterData realEnemy = PVPSetting.GetRealHelpCharacterData(setting.enemyCharacters[1].id, 1);
		                                                                     Find("Front/CharaGet/Name").GetComponent<UILabel>().text = "[ff85f2]" + realEnemy.name + " [fff000]GET!";
		                                                                     Find("Front/CharaGet/Character").GetComponent<UISprite>().spriteName = realEnemy.imageFileName + "_Stand";
		                                                                     Find("Front/CharaGet/BeforHP").GetComponent<UILabel>().text = "秒間攻撃力 × " + realEnemy.hpMagnification + "倍";
		                                                                     Find("Front/CharaGet/BeforAttack").GetComponent<UILabel>().text = "秒間攻撃力 × " + realEnemy.attackMagnification + "倍";
		                                                                     Find("Front/CharaGet/Skill").GetComponent<UILabel>().text = realEnemy.skillNameNextLevel[0];
		                                                                     // The first skill name is always shown; the second
		                                                                     // and third are appended on new lines only when the
		                                                                     // skill array is long enough, so a three-skill
		                                                                     // character lists three lines.
		                                                                     if (realEnemy.skill.Length >= 2)
		                                                                     {
			                                                                     Find("Front/CharaGet/Skill").GetComponent<UILabel>().text += "\n" + realEnemy.skillNameNextLevel[1];
		                                                                     }
		                                                                     if (realEnemy.skill.Length >= 3)
		                                                                     {
			                                                                     Find("Front/CharaGet/Skill").GetComponent<UILabel>().text += "\n" + realEnemy.skillNameNextLevel[2];
		                                                                     }

		                                                                     Show("Front/CharaGet");
	                                                                     }
                                                                         Sound.RaidBoss_PrizeGet();
                                                                     });
			// Tapping the reward panel returns to the matching screen.
			ClickEvent.SetOnClickEvent(Find("Front/Prize/alpha_gray"), () =>
                                                                       {
                                                                           SceneControl.ChangeSceneWithBlackOut("PVPScene", "Matching", false);
                                                                       });

			// Closing the character-get panel returns to the PVP top screen.
			ClickEvent.SetOnClickEvent(Find("Front/CharaGet/Popup_ButtonClose2"), () =>
			                                                                        {
			                                                                          SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			                                                                        });

			// Lose back button: replaces the server error action and the error popup's retry
			// handler with empty ones, then reports the loss unless in test mode.
			ClickEvent.SetOnClickEvent(Find("Front/Lose/BattleResult_ButtonBack"), () =>
			                                                                         {
				                                                                       PVPSetting.ServerErrorAction = () =>
				                                                                                                      {
				                                                                                                      };
			                                                                         ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("Button_Retry"), () =>
				                                                                                                           {
				                                                                                                           });
				                                                                       if (testMode)
					                                                                       {
						                                                                       Debug.Log("Lose");
						                                                                       return;
					                                                                       }
				                                                                       PVP.BattleLose();
			                                                                         });

			// Shop banners on the lose panel; which of them are visible is chosen at random in
			// OnChangeScenery.
			ClickEvent.SetOnClickEvent(Find("Front/Lose/campaignBanner2"), () => SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false));
			ClickEvent.SetOnClickEvent(Find("Front/Lose/Top_BannerBig"), () => SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false));
			ClickEvent.SetOnClickEvent(Find("Front/Lose/BigBanner_1"), () => SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false));

			// Mini banner 1 opens the PVP shop on its battle-point tab through a static flag read
			// by PVPShop; mini banner 3 does the same for the skill category, and mini banner 2
			// opens the shop as it is.
			ClickEvent.SetOnClickEvent(Find("Front/Prize/Battle_MiniBanner1"), () =>
			                                                                     {
				                                                                   PVPShop.bpTabView = true;
				                                                                   SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			                                                                     });
			ClickEvent.SetOnClickEvent(Find("Front/Prize/Battle_MiniBanner2"), () => SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false));
			ClickEvent.SetOnClickEvent(Find("Front/Prize/Battle_MiniBanner3"), () =>
			                                                                     {
				                                                                       PVPShop.skillCategoryView = true;
				                                                                       SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			                                                                     });
			ClickEvent.SetOnClickEvent(Find("Front/Lose/Battle_MiniBanner1"), () =>
			                                                                    {
				                                                                  PVPShop.bpTabView = true;
				                                                                  SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			                                                                    });
			ClickEvent.SetOnClickEvent(Find("Front/Lose/Battle_MiniBanner2"), () => SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false));
			ClickEvent.SetOnClickEvent(Find("Front/Lose/Battle_MiniBanner3"), () =>
			                                                                    {
				                                                                  PVPShop.skillCategoryView = true;
				                                                                  SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			                                                                    });

			// Rematch through auto matching, shown only when nowRoomId is -1; on success
			// OpenTryPopup opens the confirmation popup and releases the guard.
			ClickEvent.SetOnClickEvent(Find("Front/AgainButtons/AgainAuto"), () =>
			                                                                   {
				                                                                 if (antiDoubleClickA)
				                                                                 {
					                                                                 return;
				                                                                 }
				                                                                 antiDoubleClickA = true;
				                                                                 PVPSetting.API_AutoMatching(() =>
				                                                                                            {
					                                                                                            OpenTryPopup();
				                                                                                            }, 0.5f, 3);
			                                                                   });
			// The left, centre and right rematch buttons request the room below, the same room and
			// the room above; SetImage hides the left one at room 1 and the right one at room 10.
			ClickEvent.SetOnClickEvent(Find("Front/AgainButtons/AgainLeft"), () =>
			                                                                   {
				                                                                 if (antiDoubleClickA)
				                                                                 {
					                                                                 return;
				                                                                 }
				                                                                 antiDoubleClickA = true;
				                                                                 PVPSetting.API_RoomMatching(nowRoomId - 1, () =>
				                                                                                                    {
					                                                                                                    OpenTryPopup();
				                                                                                                    }, 0.5f, 3);
			                                                                   });
			ClickEvent.SetOnClickEvent(Find("Front/AgainButtons/AgainCenter"), () =>
			                                                                     {
				                                                                   if (antiDoubleClickA)
				                                                                   {
					                                                                   return;
				                                                                   }
				                                                                   antiDoubleClickA = true;
				                                                                   PVPSetting.API_RoomMatching(nowRoomId, () =>
				                                                                                              {
					                                                                                              OpenTryPopup();
				                                                                                              }, 0.5f, 3);
			                                                                     });
			ClickEvent.SetOnClickEvent(Find("Front/AgainButtons/AgainRight"), () =>
			                                                                    {
				                                                                  if (antiDoubleClickA)
				                                                                  {
					                                                                  return;
				                                                                  }
				                                                                  antiDoubleClickA = true;
				                                                                  PVPSetting.API_RoomMatching(nowRoomId + 1, () =>
				                                                                                                     {
					                                                                                                     OpenTryPopup();
				                                                                                                     }, 0.5f, 3);
			                                                                    });
			// Confirms the rematch: starts the battle on the server and, on success, stores the
			// room as the previous one, plays the start sound and hands off to PVPMatching.
			ClickEvent.SetOnClickEvent(Find("Front/PopUp_AttackKakunin/Popup_ButtonTry"), () =>
			                                                                             {
				                                                                           if (antiDoubleClickB)
				                                                                           {
					                                                                           return;
				                                                                           }
				                                                                           antiDoubleClickB = true;
				                                                                           PVPSetting.API_BattleStart(() =>
				                                                                                                      {
					                                                                                                      UserData.SetBeforRoomId(PVPSetting.roomId);

                                                                                                                          Sound.BossBattleStart();
					                                                                                                      PVPMatching.NormalBattleStart();
				                                                                                                      }, 0.5f, 3);
			                                                                             });
			// Cancel only closes the confirmation popup; antiDoubleClickA was already released by
			// OpenTryPopup, so another rematch can be requested.
			ClickEvent.SetOnClickEvent(Find("Front/PopUp_AttackKakunin/Popup_ButtonCancel2"), () =>
			                                                                                 {
				                                                                               Hide("Front/PopUp_AttackKakunin");
			                                                                                 });
			// The out-of-stamina popup sends the player back to matching.
			ClickEvent.SetOnClickEvent(Find("Front/PopUp_StaminaTarinai/MemberEdit_ButtonBack"), () =>
			                                                                                     {
				                                                                                   SceneControl.ChangeSceneWithBlackOut("PVPScene", "Matching", false);
			                                                                                     });
			ClickEvent.SetOnClickEvent(Find("Front/PopUp_AttackKakunin/BigBanner_1"), () =>
			                                                                            {
				                                                                          SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			                                                                            });

			ClickEvent.SetOnClickEvent(Find("Front/Prize/campaignBanner2"), () => SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false));
			ClickEvent.SetOnClickEvent(Find("Front/Prize/Top_BannerBig"), () => SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false));
			ClickEvent.SetOnClickEvent(Find("Front/Prize/BigBanner_1"), () => SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false));
		}

		/// <summary>
		/// Entry point each time the scenery is shown: it resets panels, guards, timer and room,
		/// builds the field through SetImage, then picks which advertisement banners to show.
		/// </summary>
		public void OnChangeScenery()
		{
			// Clears pending sequences from the previous battle before new animations are queued.
			Sequencer.ResetAll();

			// Default server error reaction for this screen; FinishCheck replaces it on a win.
			PVPSetting.ServerErrorAction = () =>
			                               {
				                             UnityEngine.Debug.Log("server error");
				                             Control.subLayouts["PopUp_ServerError"].SetActive(true);
			                               };

			Sound.attackSeEnable = true;

			// A null setting means no battle was prepared, so a local test battle is used.
			if (setting == null)
			{
				testMode = true;
				setting = GetTestData();
			}

			// Must be cleared so Loop resumes calling FinishCheck for the new battle.
			isFinished = false;

			Hide("Front/Win");
			Hide("Front/Lose");
			Hide("Front/Prize");

			Hide("Front/BattleStart");

			Hide("Front/CharaGet");

			Hide("Front/AgainButtons");

			Hide("Front/PopUp_AttackKakunin");
			Hide("Front/PopUp_StaminaTarinai");

			Hide("Front/");

			// Both click guards are released for the new battle.
			antiDoubleClickA = false;
			antiDoubleClickB = false;

			// The clock starts full; it only drains once the intro animation sets timeLimitMoving.
			timeLimitLeft = timeLimit;

			// Read before SetImage, which uses it to label the rematch buttons and later for the
			// prize text.
			nowRoomId = PVPSetting.roomId;

			SetImage();

			// Random.Range with ints excludes the upper bound, so this is a coin flip: half the
			// time one big banner is shown (each of the three with chance 1/6) and the mini
			// banners are hidden; otherwise mini banner 2 plus either banner 1 or banner 3 appear,
			// each pair with chance 1/4. The Lose and Prize panels always get the same choice.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				int rand2 = UnityEngine.Random.Range(0, 3);
				if (rand2 == 0)
				{
					Show("Front/Lose/campaignBanner2");
					Hide("Front/Lose/BigBanner_1");
					Hide("Front/Lose/Top_BannerBig");

					Show("Front/Prize/campaignBanner2");
					Hide("Front/Prize/BigBanner_1");
					Hide("Front/Prize/Top_BannerBig");
				}
				else if (rand2 == 1)
				{
					Hide("Front/Lose/campaignBanner2");
					Show("Front/Lose/BigBanner_1");
					Hide("Front/Lose/Top_BannerBig");

					Hide("Front/Prize/campaignBanner2");
					Show("Front/Prize/BigBanner_1");
					Hide("Front/Prize/Top_BannerBig");
				}
				else
				{
					Hide("Front/Lose/campaignBanner2");
					Hide("Front/Lose/BigBanner_1");
					Show("Front/Lose/Top_BannerBig");

					Hide("Front/Prize/campaignBanner2");
					Hide("Front/Prize/BigBanner_1");
					Show("Front/Prize/Top_BannerBig");
				}

				Hide("Front/Lose/Battle_MiniBanner1");
				Hide("Front/Lose/Battle_MiniBanner2");
				Hide("Front/Lose/Battle_MiniBanner3");

				Hide("Front/Prize/Battle_MiniBanner1");
				Hide("Front/Prize/Battle_MiniBanner2");
				Hide("Front/Prize/Battle_MiniBanner3");
			}
			else
			{
				Hide("Front/Lose/campaignBanner2");
				Hide("Front/Lose/BigBanner_1");
				Hide("Front/Lose/Top_BannerBig");

				// All three mini banners are shown first, then one of banners 1 and 3 is hidden
				// below.
				Show("Front/Lose/Battle_MiniBanner1");
				Show("Front/Lose/Battle_MiniBanner2");
				Show("Front/Lose/Battle_MiniBanner3");

				Hide("Front/Prize/campaignBanner2");
				Hide("Front/Prize/BigBanner_1");
				Hide("Front/Prize/Top_BannerBig");

				Show("Front/Prize/Battle_MiniBanner1");
				Show("Front/Prize/Battle_MiniBanner2");
				Show("Front/Prize/Battle_MiniBanner3");

				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					Show("Front/Lose/Battle_MiniBanner1");
					Hide("Front/Lose/Battle_MiniBanner3");

					Show("Front/Prize/Battle_MiniBanner1");
					Hide("Front/Prize/Battle_MiniBanner3");
				}
				else
				{
					Hide("Front/Lose/Battle_MiniBanner1");
					Show("Front/Lose/Battle_MiniBanner3");

					Hide("Front/Prize/Battle_MiniBanner1");
					Show("Front/Prize/Battle_MiniBanner3");
				}
			}
		}

		/// <summary>
		/// Per-frame update: the sequencer and the timer keep running after the battle ends, but
		/// FinishCheck is skipped once isFinished is set.
		/// </summary>
		public void Loop()
		{
			Sequencer.Update(Time.time);

			if (timeLimitMoving)
			{
				TimeLimitDecrease();
			}

			if (isFinished)
			{
				return;
			}

			FinishCheck();
		}

		/// <summary>
		/// Builds the field from setting: lays out all eleven slots on both sides, shows and
		/// initializes only the occupied ones, runs their skill and debug setup, adjusts the
		/// single-enemy layout, resets the time bar, starts the intro animation and configures the
		/// rematch buttons.
		/// </summary>
		public void SetImage()
		{
			Find("Names/PlayerName").GetComponent<UILabel>().text = setting.playerName;
			Find("Names/EnemyName").GetComponent<UILabel>().text = setting.enemyName;

			enemyCount = 0;

			// The first pass places every slot, empty ones included, so hidden objects still sit
			// in a known place.
			for (int a = 1; a <= 11; a++)
			{
				Find("SSChara/LeftChara" + a).transform.localPosition = new Vector3(basePositionX[a], basePositionY[a], Find("SSChara/LeftChara" + a).transform.localPosition.z);
				Find("SSChara/RightChara" + a).transform.localPosition = new Vector3(-basePositionX[a], basePositionY[a], Find("SSChara/RightChara" + a).transform.localPosition.z);

				// Left characters are turned 180 degrees about Y so both teams face the centre.
				Find("SSChara/LeftChara" + a).transform.eulerAngles = new Vector3(0, 180, 0);
				Find("SSChara/RightChara" + a).transform.eulerAngles = new Vector3(0, 0, 0);

				Find("Meter/Left" + a).transform.localPosition =
					new Vector3(auraObjectPositionX[a], auraObjectPositionY[a], 0);
				Find("Meter/Right" + a).transform.localPosition =
					new Vector3(-auraObjectPositionX[a], auraObjectPositionY[a], 0);

				// Aura objects follow the character position, while Meter objects use the separate
				// meter tables.
				Find("Aura/Left" + a).transform.localPosition = Find("SSChara/LeftChara" + a).transform.localPosition;
				Find("Aura/Right" + a).transform.localPosition = Find("SSChara/RightChara" + a).transform.localPosition;

				// Attack effects sit 65 units toward the opponent: right of left characters, left
				// of right characters; e.g. left slot 1 at X -175 puts its effect at X -110, and
				// right slot 1 at X 175 puts it at X 110.
				Find("AttackEffect/Left" + a).transform.localPosition = new Vector3(Find("SSChara/LeftChara" + a).transform.localPosition.x + 65,
				                                                                    Find("SSChara/LeftChara" + a).transform.localPosition.y, 0);
				Find("AttackEffect/Right" + a).transform.localPosition = new Vector3(Find("SSChara/RightChara" + a).transform.localPosition.x - 65,
				                                                                    Find("SSChara/RightChara" + a).transform.localPosition.y, 0);

				if (a <= 8)
				{
					Find("SSChara/LeftChara" + a).transform.localScale = new Vector3(0.26f, 0.26f, 0.26f);
					Find("SSChara/RightChara" + a).transform.localScale = new Vector3(0.26f, 0.26f, 0.26f);
				}
				else
				{
					Find("SSChara/LeftChara" + a).transform.localScale = new Vector3(0.47f, 0.47f, 0.47f);
					Find("SSChara/RightChara" + a).transform.localScale = new Vector3(0.47f, 0.47f, 0.47f);
				}
			}

			for (int a = 1; a <= 11; a++)
			{
				// A slot is empty when the array is too short or holds null; the length test comes
				// first so the index is never past the end.
				if (a >= setting.playerCharacters.Length || setting.playerCharacters[a] == null)
				{
					Hide("SSChara/LeftChara" + a);
					Hide("Meter/Left" + a);
					Hide("Aura/Left" + a);
				}
				else
				{
					Show("SSChara/LeftChara" + a);
					Show("Meter/Left" + a);
					Show("Aura/Left" + a);

					// Each character receives its slot number, its data, its meter, aura and debug
					// objects, and the name of the side it faces.
					Find("SSChara/LeftChara" + a).GetComponent<PVPCharacter>().Initialize(a, setting.playerCharacters[a],
					                                                                      Find("Meter/Left" + a), "Right", Find("Aura/Left" + a), Find("Debug/Left" + a));
				}
				Hide("AttackEffect/Left" + a);
			}

			for (int a = 1; a <= 11; a++)
			{
				if (a >= setting.enemyCharacters.Length || setting.enemyCharacters[a] == null)
				{
					Hide("SSChara/RightChara" + a);
					Hide("Meter/Right" + a);
					Hide("Aura/Right" + a);
				}
				else
				{
					// Only occupied enemy slots are counted, so enemyCount is the number of
					// enemies actually on the field.
					enemyCount++;

					Show("SSChara/RightChara" + a);
					Show("Meter/Right" + a);
					Show("Aura/Right" + a);

					Find("SSChara/RightChara" + a).GetComponent<PVPCharacter>().Initialize(a, setting.enemyCharacters[a],
					                                                                       Find("Meter/Right" + a), "Left", Find("Aura/Right" + a), Find("Debug/Right" + a));
				}
				Hide("AttackEffect/Right" + a);
			}

			// AfterSkill runs only after every character on both sides has been initialized, so it
			// sees the full field; DebugData follows in the same player-then-enemy order.
			for (int idx = 1; idx <= 11; idx++)
			{
				if (idx >= setting.playerCharacters.Length || setting.playerCharacters[idx] == null)
				{
					continue;
				}
				Find("SSChara/LeftChara" + idx).GetComponent<PVPCharacter>().AfterSkill();
			}

			for (int idx = 1; idx <= 11; idx++)
			{
				if (idx >= setting.enemyCharacters.Length || setting.enemyCharacters[idx] == null)
				{
					continue;
				}
				Find("SSChara/RightChara" + idx).GetComponent<PVPCharacter>().AfterSkill();
			}

			for (int idx = 1; idx <= 11; idx++)
			{
				if (idx >= setting.playerCharacters.Length || setting.playerCharacters[idx] == null)
				{
					continue;
				}
				Find("SSChara/LeftChara" + idx).GetComponent<PVPCharacter>().DebugData();
			}

			for (int idx = 1; idx <= 11; idx++)
			{
				if (idx >= setting.enemyCharacters.Length || setting.enemyCharacters[idx] == null)
				{
					continue;
				}
				Find("SSChara/RightChara" + idx).GetComponent<PVPCharacter>().DebugData();
			}

			// A lone enemy is drawn large near the centre right with its aura hidden and its meter
			// moved above it; these changes apply to slot 1's objects.
			if (enemyCount == 1)
			{
				Find("SSChara/RightChara1").transform.localPosition = new Vector3(323, 3, -3);
				Find("SSChara/RightChara1").transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

				Find("Aura/Right1").transform.localPosition = new Vector3(323, 3, -3);
				Find("Aura/Right1").transform.localScale = new Vector3(2.7f, 2.7f, 2.7f);
				Hide("Aura/Right1");

				Find("Meter/Right1").transform.localPosition = new Vector3(310, 132, 0);
			}
			else
			{
				// Otherwise slot 1 is put back to its normal mirrored place (175, 141) and size,
				// undoing a single-enemy layout from an earlier battle.
				Find("SSChara/RightChara1").transform.localPosition = new Vector3(175, 141, -3);
				Find("SSChara/RightChara1").transform.localScale = new Vector3(0.26f, 0.26f, 0.26f);

				Find("Aura/Right1").transform.localPosition = new Vector3(175, 141, -3);
				Find("Aura/Right1").transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

				Find("Meter/Right1").transform.localPosition = new Vector3(175, 141, 0);
			}

			// Full bar; TimeLimitDecrease shrinks its X scale from here.
			Find("TimeLimit/Bar").transform.localScale = new Vector3(1, 1, 1);

			SetStartAnimation();

			// Auto-matched battles offer only the auto rematch button.
			if (nowRoomId == -1)
			{
				Hide("Front/AgainButtons/AgainCenter");
				Hide("Front/AgainButtons/AgainLeft");
				Hide("Front/AgainButtons/AgainRight");
				Show("Front/AgainButtons/AgainAuto");
			}
			else
			{
				// Sprite names are built from the room number, e.g. room 3 uses Matching_Button3
				// and Matching_Button3_h for the pressed state.
				Find("Front/AgainButtons/AgainCenter").GetComponent<UIImageButton>().normalSprite = "Matching_Button" + nowRoomId;
				Find("Front/AgainButtons/AgainCenter").GetComponent<UIImageButton>().hoverSprite = "Matching_Button" + nowRoomId;
				Find("Front/AgainButtons/AgainCenter").GetComponent<UIImageButton>().pressedSprite = "Matching_Button" + nowRoomId + "_h";
				Find("Front/AgainButtons/AgainCenter").GetComponent<UIImageButton>().disabledSprite = "Matching_Button" + nowRoomId;
				Find("Front/AgainButtons/AgainCenter/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[nowRoomId];
				Show("Front/AgainButtons/AgainCenter");

				Hide("Front/AgainButtons/AgainAuto");

				// Room 1 has no lower neighbour, so its left button is hidden.
				if (nowRoomId != 1)
				{
					Find("Front/AgainButtons/AgainLeft").GetComponent<UIImageButton>().normalSprite = "Matching_Button" + (nowRoomId - 1);
					Find("Front/AgainButtons/AgainLeft").GetComponent<UIImageButton>().hoverSprite = "Matching_Button" + (nowRoomId - 1);
					Find("Front/AgainButtons/AgainLeft").GetComponent<UIImageButton>().pressedSprite = "Matching_Button" + (nowRoomId - 1) + "_h";
					Find("Front/AgainButtons/AgainLeft").GetComponent<UIImageButton>().disabledSprite = "Matching_Button" + (nowRoomId - 1);
					Find("Front/AgainButtons/AgainLeft/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[nowRoomId - 1];
					Show("Front/AgainButtons/AgainLeft");
				}
				else
				{
					Hide("Front/AgainButtons/AgainLeft");
				}

				// Room 10 has no higher neighbour, so its right button is hidden.
				if (nowRoomId != 10)
				{
					Find("Front/AgainButtons/AgainRight").GetComponent<UIImageButton>().normalSprite = "Matching_Button" + (nowRoomId + 1);
					Find("Front/AgainButtons/AgainRight").GetComponent<UIImageButton>().hoverSprite = "Matching_Button" + (nowRoomId + 1);
					Find("Front/AgainButtons/AgainRight").GetComponent<UIImageButton>().pressedSprite = "Matching_Button" + (nowRoomId + 1) + "_h";
					Find("Front/AgainButtons/AgainRight").GetComponent<UIImageButton>().disabledSprite = "Matching_Button" + (nowRoomId + 1);
					Find("Front/AgainButtons/AgainRight/Label").GetComponent<UILabel>().text = "[ff0000]" + PVPSetting.rooms[nowRoomId + 1];
					Show("Front/AgainButtons/AgainRight");
				}
				else
				{
					Hide("Front/AgainButtons/AgainRight");
				}
			}
		}

		/// <summary>
		/// Decides the result each frame: a side is finished when every occupied slot's character
		/// object is inactive, and a side with no characters counts as finished. The battle
		/// continues only while both sides still have an active character and time remains.
		/// </summary>
		public void FinishCheck()
		{
			bool playerFinished = true;
			bool enemyFinished = true;
			
			for (int a = 1; a <= 11; a++)
			{
				if (a >= setting.playerCharacters.Length || setting.playerCharacters[a] == null)
				{
					continue;
				}
				// Only the object's own active flag is tested, not its parents'.
				if (Find("SSChara/LeftChara" + a).activeSelf)
				{
					playerFinished = false;
				}
			}

			for (int a = 1; a <= 11; a++)
			{
				if (a >= setting.enemyCharacters.Length || setting.enemyCharacters[a] == null)
				{
					continue;
				}
				if (Find("SSChara/RightChara" + a).activeSelf)
				{
					enemyFinished = false;
				}
			}

			// E.g. time runs out with characters left on both sides: enemyFinished stays false and
			// the battle ends as a loss.
			if (playerFinished == false && enemyFinished == false && timeLimitLeft > 0)
			{
				return;
			}

			// Every occupied character gets BattleFinish, including ones whose objects are already
			// inactive.
			for (int a = 1; a <= 11; a++)
			{
				if (a >= setting.playerCharacters.Length || setting.playerCharacters[a] == null)
				{
					continue;
				}
				Find("SSChara/LeftChara" + a).GetComponent<PVPCharacter>().BattleFinish();
			}

			for (int a = 1; a <= 11; a++)
			{
				if (a >= setting.enemyCharacters.Length || setting.enemyCharacters[a] == null)
				{
					continue;
				}
				Find("SSChara/RightChara" + a).GetComponent<PVPCharacter>().BattleFinish();
			}

			// Stops characters acting, stops Loop from checking again and freezes the timer bar.
			PVPCharacter.enableAction = false;
			isFinished = true;
			timeLimitMoving = false;

			// A wiped-out enemy side counts as a win even when the player side is also wiped out
			// in the same frame.
			if (enemyFinished == true)
			{
				Sound.Fanfare();
				Sound.RaidBoss_WinSE();
				// Only a normal battle shows the second error popup, whose retry button hides it
				// and calls BattleWin again.
				if (!isPremiumBattle)
				{
					PVPSetting.ServerErrorAction = () =>
					                               {
						                             UnityEngine.Debug.Log("server error");
						                             Control.subLayouts["PopUp_ServerError2"].SetActive(true);
					                               };
				}
				else
				{
					PVPSetting.ServerErrorAction = () =>
					                               {
						                             UnityEngine.Debug.Log("server error");
					                               };
				}
				ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError2"].transform.Find("Button_Retry"), () =>
				                                                                                                    {
				                                                                                                      Control.subLayouts["PopUp_ServerError2"].SetActive(false);
					                                                                                                  PVP.BattleWin();
				                                                                                                    });
				
				// Test mode shows the win panel directly instead of reporting to the server.
				if (!testMode)
				{
					PVP.BattleWin();
				}
				else
				{
					Show("Front/Win");
					Hide("Front/Lose");
					Hide("Front/Prize");
				}
			}
			else
			{
				// Lifts the rematch buttons to Y 70 so they sit with the lose panel; the win-panel
				// handler moves them back to 0.
				Find("Front/AgainButtons").transform.localPosition = new Vector3(0, 70, 0);

				Hide("Front/Win");
				Show("Front/Lose");
				Show("Front/AgainButtons");
				Hide("Front/Prize");

				com.dornetro.unityLibraries.LS.Sound.StopBGM();
                Sound.PVPBattleLose();
			}

			// Premium battles never offer a rematch, so the buttons are hidden after either
			// result.
			if (isPremiumBattle)
			{
				Hide("Front/AgainButtons");
			}

			// The front layer holds every result panel, so it is shown last, after the panels have
			// been set.
			Show("Front");
		}

		/// <summary>
		/// Hides the result panels, shows the start banner fully opaque with zero height, enables
		/// character actions, and queues two animations: one grows the banner height with the
		/// progress r, the other fades it and scales it by 1 + 100r while starting the battle BGM.
		/// </summary>
		private void SetStartAnimation()
		{
			Hide("Front/Win");
			Hide("Front/Lose");
			Hide("Front/Prize");

			Show("Front/BattleStart");
			Find("Front/BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1;
			Find("Front/BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1;
			Find("Front/BattleStart/BattleStart").transform.localScale = new Vector3(1, 0, 1);

			Show("Front");

			PVPCharacter.enableAction = true;

			AnimationController.Add("BattleStart", 0.5f, Easing.Linear, 0.5f, 0f, 1f, () =>
			{
			}, (float r) =>
			{
				Find("Front/BattleStart/BattleStart").transform.localScale = new Vector3(1, r, 1);
			}, () =>
			{
				// When the height animation completes it queues a short one whose start callback
				// stops the BGM.
				AnimationController.Add("BGMStop", 0.2f, Easing.QuadraticIn, 0.0f, 0f, 1f, () =>
				                                                       {
					                                                     com.dornetro.unityLibraries.LS.Sound.StopBGM();
				                                                       }, (float r) =>
				                                                          {
				                                                          }, () =>
				                                                             {
				                                                             });
			});

			AnimationController.Add("BattleStart", 0.6f, Easing.QuadraticIn, 0.5f, 0f, 1f, () =>
			{
				// Premium battles play their own battle BGM.
				if (!isPremiumBattle)
				{
					Sound.PVPBattle();
				}
				else
				{
					Sound.PVPPremium();
				}
			}, (float r) =>
			{
				Find("Front/BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1f - r;
				Find("Front/BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1f - r;
				Find("Front/BattleStart/BattleStart").transform.localScale = new Vector3(1 + (r) * 100, 1 + (r) * 100, 1 + (r) * 100);
			}, () =>
			{
				// The time limit starts only here, after the intro has finished.
				timeLimitMoving = true;
			});
		}

		/// <summary>
		/// Subtracts the frame time, clamps at zero, and scales the bar by the remaining fraction;
		/// e.g. 12 of 30 seconds left gives an X scale of 0.4.
		/// </summary>
		private void TimeLimitDecrease()
		{
			timeLimitLeft -= Time.deltaTime;
			if (timeLimitLeft < 0)
			{
				timeLimitLeft = 0;
			}
			float rate = timeLimitLeft / timeLimit;

			Find("TimeLimit/Bar").transform.localScale = new Vector3(rate, 1, 1);
		}

		/// <summary>
		/// Builds a one-on-one battle for running the scenery without server data: slot 0 is null,
		/// slot 1 holds one character per side with overridden id, HP, attack, skills and action
		/// cycle, and each character's hp starts at maxHp. It also forces a normal, non-premium
		/// battle.
		/// </summary>
		public BattleSetting GetTestData()
		{
			isPremiumBattle = false;

			BattleSetting battleSetting = new BattleSetting();

			battleSetting.playerName = "テストプレイヤー";
			battleSetting.enemyName = "テストエネミー";
			battleSetting.playerCharacters = new[] { null, PVPSetting.GetRealHelpCharacterData(3001, -1)};
			battleSetting.playerCharacters[1].id = 1;
			battleSetting.playerCharacters[1].maxHp = new ScottGarland.BigInteger("10000000");
			battleSetting.playerCharacters[1].attack = new ScottGarland.BigInteger("1");
			battleSetting.playerCharacters[1].skill = new int[3];
			battleSetting.playerCharacters[1].skillStatus = new int[3];
			battleSetting.playerCharacters[1].actionCycle = 5;
			battleSetting.enemyCharacters = new[] { null, PVPSetting.GetRealHelpCharacterData(5005, -1)};
			battleSetting.enemyCharacters[1].id = 3003;
			battleSetting.enemyCharacters[1].maxHp = new ScottGarland.BigInteger("100000000000000");
			battleSetting.enemyCharacters[1].attack = new ScottGarland.BigInteger("1");
			battleSetting.enemyCharacters[1].skill = new[] {1700, 0, 0};
			battleSetting.enemyCharacters[1].skillStatus = new[] { 50, 0, 0 };
			battleSetting.enemyCharacters[1].actionCycle = 3.2f;

			for (int a = 1; a < battleSetting.playerCharacters.Length; a++)
			{
				if (battleSetting.playerCharacters[a] == null)
				{
					continue;
				}
				battleSetting.playerCharacters[a].hp = battleSetting.playerCharacters[a].maxHp;
			}
			for (int a = 1; a < battleSetting.enemyCharacters.Length; a++)
			{
				if (battleSetting.enemyCharacters[a] == null)
				{
					continue;
				}
				battleSetting.enemyCharacters[a].hp = battleSetting.enemyCharacters[a].maxHp;
			}

			return battleSetting;
		}

		/// <summary>
		/// Called from the matching success callbacks: releases the rematch guard, then shows the
		/// stamina popup when stamina is 0, or otherwise the confirmation popup with the room's
		/// battle points and the opponent's name.
		/// </summary>
		private void OpenTryPopup()
		{
			if (PVPTop.stamina == 0)
			{
				antiDoubleClickA = false;
				Show("Front/PopUp_StaminaTarinai");
			}
			else
			{
				antiDoubleClickA = false;

				Find("Front/PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text = "勝利バトルPt ";
				// Reads PVPSetting.roomId here rather than nowRoomId; room -1 shows a fixed 100,
				// as the prize panel does.
				if (PVPSetting.roomId == -1)
				{
					Find("Front/PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text += 100;
				}
				else
				{
					Find("Front/PopUp_AttackKakunin/Text1").GetComponent<UILabel>().text += PVPSetting.rooms[PVPSetting.roomId];
				}
				Find("Front/PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = PVPSetting.targetPlayerName;
				Show("Front/PopUp_AttackKakunin");
			}
		}
	}
}
