/*
 * Runs the top battle screen of a tap-to-attack game. Initialize wires the button callbacks,
 * OnChangeScenery rebuilds the screen each time it is entered, and Loop does the per-frame work.
 * Taps and the shared EnemyController, BattleMemberController and UserData state feed damage.
 * EnemyController raises flags that Loop consumes to play drop animations, spawn the next enemy or
 * open the stage-clear screen. Boss stages, the opening and the two endings play scripted dialogue
 * through EventNextLine while attacks are blocked. Initialize must run before OnChangeScenery, and
 * Loop does battle work only after the opening has been viewed.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;
using ScottGarland;
using net.talvira.cs.game.IndependentModules;

namespace TopScene{
	/// <summary>
	/// Scene controller for the battle screen. Instance fields hold per-visit state for the clear
	/// effect, dialogue and FPS display. Static fields keep aura objects and ranking-prize data
	/// alive across instances.
	/// </summary>
	public class TopScript : SceneryBase, ISceneryBase{
		/// <summary>
		/// Countdown to the next BigFlash rotation while the clear effect runs. It is refilled from
		/// clearLightCycle, so the flashes flip 180 degrees every 0.1 seconds.
		/// </summary>
		float clearLightTime = 0.1f;
		float clearLightCycle = 0.1f;

		/// <summary>
		/// Stays false from StageClear until the last treasure-box flash finishes in
		/// StageClearAnimation, so the clear screen cannot be dismissed before the bonus totals are
		/// written.
		/// </summary>
		bool clearEffectClickEnable = false;
		/// <summary>
		/// Counts background taps and is passed to Tutorial.Loop every frame. It is never reset
		/// here.
		/// </summary>
		int clickCount = 0;
		/// <summary>
		/// While true, Loop animates the flashes and storms of the clear effect. StageClear sets
		/// it; dismissing the clear screen, the endings and OnChangeScenery clear it.
		/// </summary>
		bool clearLightFlag = false;
		/// <summary>
		/// EventNextLine tests these three flags in this order to pick the dialogue script and the
		/// end handler. With all three false, it uses the boss talk for the playing stage.
		/// </summary>
		bool eventOpening = false;
		bool eventEnding1 = false;
		bool eventEnding2 = false;
		
		/// <summary>
		/// Frame counter and elapsed time for the FPS label. Loop resets both once a second has
		/// accumulated.
		/// </summary>
		int FPS_frame = 0;
		float FPS_time = 0;
	
		/// <summary>
		/// Index of the next dialogue line in the active script. Each event start resets it to 0,
		/// and EventNextLine advances it.
		/// </summary>
		int eventLine = 0;
		
		/// <summary>
		/// Speaker of the current line and, for one speaker, the face name. Loop uses them to
		/// rebuild the lip sprite name while talking.
		/// </summary>
		string talkingChara = string.Empty;
		bool talkMode = false;
		
		string leftCharaFace = string.Empty;
		
		/// <summary>
		/// Time since the last lip-sprite change. Loop resets it every 0.1 seconds while voice
		/// plays on sound-effect channel 1.
		/// </summary>
		float lipAnimationTime = 0;
		
		public TopScript(string layoutName) : base(layoutName){
		}
		
		public	static	bool	tutorialEnable					=	true;
		public	static	bool	adventurePopUpDisplayed			=	false;
		
		/// <summary>
		/// Indexed 1..26, one slot per battle member position; index 0 is never used. Because the
		/// array is static, the scene objects are looked up only on the first Initialize.
		/// </summary>
		public	static	GameObject[]	auraGameObject			=	new GameObject[27];
		/// <summary>
		/// Set in OnChangeScenery for members that have an aura. Loop consumes each flag on the
		/// next frame to activate that aura, so the aura appears only after it has been
		/// repositioned and reparented.
		/// </summary>
		public	static	bool[]			auraTrueFlag			=	new bool[27];
		
		/// <summary>
		/// Filled by the ranking-prize callback in OnChangeScenery and read when the prize button
		/// is pressed.
		/// </summary>
		public	static	int				rankingPrizeIndex		=	0;
		public	static	int				rankingPrizeRank		=	0;
		public	static	int				rankingPrizeCampaignId	=	0;
		
		
		/// <summary>
		/// Registers every click handler for this screen and hands scene objects to the
		/// controllers. It sets no visibility; OnChangeScenery does that on each visit.
		/// </summary>
		public void Initialize(){
			BattleMemberController.Initialize();
			
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
			
			EnemyController.SetEnemyObject(this.Find("enemy"));
			
			// Only slot 1 is checked: the whole static array is filled together, so a non-null
			// slot 1 means the lookups already ran.
			if(auraGameObject[1] == null){
				for(int i = 1; i <= 26; i++){
					auraGameObject[i]	=	this.Find("Aura/Aura" + i);
				}
			}
			
			// Background tap. Once tutorial 0 is done and its anti-click timer has run out, the
			// first tap also shows the top ad (unless ads are off) and hides the tutorial. Every
			// tap then attacks through TapAttack.
			ClickEvent.SetOnClickEvent(this.Find("BackGround"),
				() => {
					clickCount++;
					if(UserData.IsLookedTutorial(0) && Tutorial.antiClickTime <= 0.0f){
						if(!UserData.GetOffAdFlag()){
							var m_AdManager	=	AdManager.GetInstance();
							m_AdManager.ShowSelect("IMobileIconAd_top");
						}
						this.Hide("Tutorial");
					}
					TapAttack();
				}, UIButtonMessage.Trigger.OnClick);

			// Turns tap effects off, swaps the button to its off state and hides all 26 member
			// attack effects immediately rather than waiting for them to end.
			ClickEvent.SetOnClickEvent(this.Find("ButtonEffect"),
				() => {
					UserData.SetTopEffectEnable(false);
					this.Hide("ButtonEffect");
					this.Show("ButtonEffectOff");
					for(int i = 1; i <= 26; i++){
						this.Hide("attackEffect/Effect_" + i);
					}
				}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(this.Find("ButtonEffectOff"), 
				() => {
					UserData.SetTopEffectEnable(true);
					this.Show("ButtonEffect");
					this.Hide("ButtonEffectOff");
				}, UIButtonMessage.Trigger.OnClick);
				
			ClickEvent.SetOnClickEvent(this.Find("SoundSwitch"),
				() => {
					com.dornetro.unityLibraries.LS.Sound.SoundEnableToggle(this.Find("SoundSwitch"), "ButtonSound", "ButtonSoundOff", false);
				}, UIButtonMessage.Trigger.OnClick);
				
			// Tapping the gray overlay advances dialogue. EventNextLine ignores the tap until
			// talkMode is set, so taps during a title fade do nothing.
			ClickEvent.SetOnClickEvent(this.Find("Event/Title/alpha_gray"),
				() => {
					EventNextLine();
				}, UIButtonMessage.Trigger.OnClick);
			
			
			ClickEvent.SetOnClickEvent(this.Find("PopUpKetaOver/PopUp_ButtonClose"),
				() => {
					Hide("PopUpKetaOver");
	        	}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(this.Find("PopUpOpenFarmLevel/PopUp_Peke"),
				() => {
					Hide("PopUpOpenFarmLevel");
	        	}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUpOpenFarmLevel/PopUp_OpenFarmLevel_Button"),
				() => {
					SceneControl.ChangeSceneWithBlackOut("FarmScene","FarmShop",false);
	        	}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(this.Find("Welcome/PopUp_Peke"),
				() => {
					Hide("Welcome");
	        	}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Welcome/WelcomeButton"),
				() => {
					SceneControl.ChangeSceneWithBlackOut("ShopScene","Shop",false);
	        	}, UIButtonMessage.Trigger.OnClick);
			
			// Dismisses the clear screen. Stages 30 and 31 may branch into endings. Other stages
			// reload the background from the stage now playing, so a new stage's art appears, then
			// spawn its first enemy and stop the clear animation.
			ClickEvent.SetOnClickEvent(this.Find("ClearEffect/alpha_gray"),
                () => {
					if(clearEffectClickEnable == false){
						return;
					}
					
					if(UserData.clearStageNumber == 30){
						ClearStage30();
					} else if(UserData.clearStageNumber == 31){
						ClearStage31();
					} else {
						var stageData	=	StageSetting.GetPlayingStageData();
						this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData.background) as Texture2D;
						SetNextEnemy();
						Hide("ClearEffect");
						
						clearLightFlag = false;
						tutorialEnable = true;
						
						Debuger.DisplayMini(this.Find("debug/Debug_Stage"));
					}
	        }, UIButtonMessage.Trigger.OnClick);
			
			// The boost icon sits in the shared header layout rather than in this scene. Its
			// collider is then enlarged (scale 1.0 by 1.4) to make it easier to tap.
			ClickEvent.SetOnClickEvent(Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost"),
				() => {
					OpenKakusanWindow();
				});
			ClickEvent.ModificationColliderSize(Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost"), 1.0f, 1.4f);
			
			ClickEvent.SetOnClickEvent(this.Find("Kakusan/PopUp_Peke"),
				() => {
					Hide("Kakusan");
	        	}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(this.Find("Kakusan/Kakusan_Button"),
				() => {
					Kakusan_Now();
	        	}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(this.Find("KakusanTreasure/TreasureBox"),
				() => {
					KakusanGet();
	        	}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(this.Find("AdventureEnd/PopUp_Peke"),
				() => {
					Hide("AdventureEnd");
	        	}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("RankingPrize/PopUp_Peke"),
				() => {
					Hide("RankingPrize");
	        	}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("RankingPrize/PopUp_RankingPrizeButton"),
				() => {
					// The ranking index is passed to the ranking scene before the prize is claimed
					// with the campaign id and rank stored by the ranking-prize callback.
					RaidBossScene.RaidBossRankingScript.rankingIndex = rankingPrizeIndex;
					RaidBoss.RankingPrizeGet(rankingPrizeCampaignId,rankingPrizeRank);
	        	}, UIButtonMessage.Trigger.OnClick);
				
			ClickEvent.SetOnClickEvent(this.Find("Adcrops/Button_Adcrops"),
                () => {
					dornetroUnityPlugin2.shoAdcropsListingAd();
				}, UIButtonMessage.Trigger.OnClick);
		}
		
		/// <summary>
		/// Rebuilds the battle screen on every entry. It resets shared controllers and popups, lays
		/// out the battle members, restores the stage and enemy, schedules reminder notifications,
		/// starts the opening for new players and contacts the raid boss server. The order matters:
		/// members are registered before SetStageImage reads total PPS to restore damage.
		/// </summary>
		public void OnChangeScenery()
        {
				if(!UserData.GetOffAdFlag()){
					var m_AdManager	=	AdManager.GetInstance();
					m_AdManager.ShowSelect("IMobileIconAd_top");
					
					this.Hide("Adcrops/Button_Adcrops");
				}else{
					this.Hide("Adcrops/Button_Adcrops");
				}
				
				// Clears pending sequenced animations left from a previous visit before new ones
				// are queued below.
				Sequencer.ResetAll();
				BottomButtons.ResetButtonImages(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
				// On this screen the back key quits the game instead of navigating back.
				Control.SetBackKeyEvent(() => {
					MainScript.GameQuit();
				});
				
				Control.subLayouts["BottomButtons"].SetActive(true);
				Control.subLayouts["HeaderCounter"].SetActive(true);
				
				Sound.attackSeEnable	=	true;
				
				clearLightFlag		=	false;
				EnemyController.enemyDeathEnable =	true;
				Hide("Event");
				talkMode			=	false;
				EnemyController.ResetAll();
				Show("TapEffect");
				Hide("ClearEffect");
				Hide("Welcome");
				Hide("Kakusan");
				Hide("KakusanTreasure");
				Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost").gameObject.SetActive(true);
				Hide("debug/Debug_AllStage");
				Hide("PopUpKetaOver");
				Hide("PopUpOpenFarmLevel");
				Hide("RankingPrize");
				Hide("AdventureEnd");

				// The last argument differs from the click handler (true here, false there). It
				// appears to refresh the sound button to the saved state without toggling it.
				com.dornetro.unityLibraries.LS.Sound.SoundEnableToggle(this.Find("SoundSwitch"), "ButtonSound", "ButtonSoundOff", true);
				
				Hide("Tutorial");
				Control.SetChildrenActive(this.Find("Tutorial"), false);
				tutorialEnable		=	true;
			
			
				// Ten slots are hidden for each effect pool here, although TapAttack uses only the
				// first three bombs and damage labels.
				for(int i = 1; i <= 10; i++){
					Hide("TapEffect/Effect" + i);
					Hide("DamageEffect/Bomb/Bomb" + i);
					Hide("DamageEffect/Damage/Damage" + i);
				}
				// Members 1..Count are shown and the rest hidden. Positions and render layers come
				// from tables indexed first by team size, then by slot. For example, with 4
				// members, slot 2 uses positionList[4][1].
				for(int i = 1; i <= 26; i++){
					if(i > BattleMemberController.Count){
						auraGameObject[i].SetActive(false);
						Hide("SSChara/Chara" + i);
						Hide("attackEffect/Effect_" + i);
						Hide("DamageEffect/Damage_" + i);
					}else{
						this.Show("SSChara/Chara" + i);
						this.Find("SSChara/Chara" + i).transform.localPosition = CharacterPosition.positionList[BattleMemberController.Count][i-1];
						this.Find("SSChara/Chara" + i).layer	=	CharacterPosition.layerList[BattleMemberController.Count][i-1];
						
						// Hands this slot's character, attack effect and damage effect objects to
						// BattleMemberController, which animates them in its own loop.
						BattleMemberController.SetCharacterObject(i,this.Find("SSChara/Chara" + i));
						BattleMemberController.SetAttackEffectObject(i,this.Find("attackEffect/Effect_" + i));
						BattleMemberController.SetDamageEffectObject(i,this.Find("DamageEffect/Damage_" + i));
						
						// An auraNumber of -1 means no aura. Otherwise the sprite is named from
						// the member's unique name plus "_aura_" plus the number. It is placed 110
						// units below the character, moved onto layer 9 under Aura_Layer9 so the
						// aura camera draws it, and left inactive until Loop sees auraTrueFlag.
						if(BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber != -1){
							auraGameObject[i].SetActive(false);
							auraTrueFlag[i]	=	true;
							auraGameObject[i].GetComponent<UISprite>().spriteName	=	BattleMemberController.GetBattleMemberRealGirlData(i).uniqueName + "_aura_" + BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber;
							auraGameObject[i].transform.localPosition	=	new Vector3(CharacterPosition.positionList[BattleMemberController.Count][i-1].x,CharacterPosition.positionList[BattleMemberController.Count][i-1].y-110,CharacterPosition.positionList[BattleMemberController.Count][i-1].z);
							auraGameObject[i].GetComponent<UISprite>().depth	=	1;
							
							auraGameObject[i].layer	=	9;
							auraGameObject[i].transform.parent	=	this.Find("Aura_Layer9").transform;
						}else{
							auraGameObject[i].SetActive(false);
						}
						
					}
				}
				// True here and false in Loop; the flag appears to force a full redraw of the gold
				// counter on entry.
				Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
				Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);

				BattleMemberController.SetAntiOnlyDamageNumber();
				EnemyController.StopDamageAction();
				
				// Stage setup restores the enemy and saved damage. It has to follow member
				// registration because it uses total PPS.
				SetStageImage();
				SetKakusanTreasure();
			
			// If the push-notification object is in the scene, eleven reminders are scheduled, at
			// 1, 3, 6 and then every 3 days up to 30 days (86400 seconds per day). Each reminder
			// has its own key.
			if(GameObject.Find("fello_push") != null){
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400),"dayAfter1");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 3),"dayAfter3");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 6),"dayAfter6");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 9),"dayAfter9");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 12),"dayAfter12");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 15),"dayAfter15");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 18),"dayAfter18");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 21),"dayAfter21");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 24),"dayAfter24");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 27),"dayAfter27");
				GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪",System.DateTime.UtcNow.AddSeconds(86400 * 30),"dayAfter30");
			}
		
			// For a player who has not seen the opening, the story music starts and the opening
			// dialogue runs. Loop then only updates the sequencer until OpeningEnd marks it
			// viewed.
			if(!UserData.IsOpeningViewed()){
				Sound.StoryBGM();
				OpeningEvent();
			}
		
			RaidBossSetting.ServerErrorAction	=	() => {
				Debug.Log("server error");
			};
			// Three nested callbacks: log in, then fetch boss data, then check for a ranking
			// prize. The bottom-bar badges, debug label and prize popup are updated only after the
			// steps before them succeed. Server errors are only logged.
			RaidBoss.ServerLogin(
				() => {
					RaidBoss.CheckBossData(
						() => {
							Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossIs").gameObject.SetActive(RaidBossSetting.noCheckNoticeSelfBoss);
							Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossRequest").gameObject.SetActive(RaidBossSetting.noCheckNoticeRequest);
							
							this.Find("debug/Debug_campaign").GetComponent<UILabel>().text	=	"currentCampaignId "+RaidBossSetting.currentCampaignId;
							
							//ランキング賞品とるやつ
							RaidBoss.IsRankingPrize((int rankingIndex, int rank, int campaignId) => {
												rankingPrizeIndex	=	rankingIndex;
												rankingPrizeRank	=	rank;
												rankingPrizeCampaignId	=	campaignId;
												this.Find("RankingPrize/Text").GetComponent<UILabel>().text = "あなたの順位" + rankingPrizeRank + "位";
												Show("RankingPrize");
								}
							);
						}
					);
				}
				,false
			);
			if(UserData.IsTopEffectEnable())
			{
				Show("ButtonEffect");
				Hide("ButtonEffectOff");
			}else{
				Hide("ButtonEffect");
				Show("ButtonEffectOff");
			}
			
			// IsketaOver returns 0 when the gold unit did not change. Values 1 to 4 name the next
			// Japanese large-number unit, and any other nonzero value falls to the largest one,
			// with a matching voice clip.
			var keta	=	Counter.IsketaOver();
			if(keta != 0)
			{
				var text	=	"ゴールドの単位が\n";
				if(keta == 1)
				{
					text	=	text + "「兆（ちょう）」";
					Sound.Keta_Cho();
				}else if(keta == 2)
				{
					text	=	text + "「矛（じょ）」";
					Sound.Keta_Jo();
				}else if(keta == 3)
				{
					text	=	text + "「溝（こう）」";
					Sound.Keta_Kou();
				}else if(keta == 4)
				{
					text	=	text + "「極（ごく）」";
					Sound.Keta_Goku();
				}else
				{
					text	=	text + "「無量大数（むりょうたいすう）」";
					Sound.Keta_Muryoutaisuu();
				}
				text	=	text + "\nになりました！";
				
				Find("PopUpKetaOver/text").GetComponent<UILabel>().text	=	text;
				Show("PopUpKetaOver");
			}
			
			// Cleared on every entry so that a value left set by the share action does not carry
			// over.
			MainScript.antiOnPauseQuit	=	false;
			
			// Turns on the cameras for the aura layer, the character layers and the event layer.
			// These are the layers used by the members, auras and dialogue on this screen.
			GameObject.Find("UI Root").transform.Find("CameraLayer9_Aura").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer10_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer12_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer14_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer16_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer18_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer20_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer22_SS").gameObject.SetActive(true);
			GameObject.Find("UI Root").transform.Find("CameraLayer26_Event").gameObject.SetActive(true);
			
			Show("debug");
			Hide("debug2");
			
			RaidBoss.PayCharaCheck();
		}
		
		/// <summary>
		/// Called every frame. It animates lips while dialogue voice plays, then handles the
		/// opening or the full battle frame: counters, members, pending auras, the clear effect,
		/// enemy flags, tutorial and tweens. The FPS count runs last.
		/// </summary>
		public void Loop()
		{
			// Lip flapping runs only while channel 1 plays. Every 0.1 seconds there is a 1-in-3
			// chance (Random.Range(0,3) returns 0, 1 or 2) of the closed "C" lip sprite; otherwise
			// the open one is used. Only the charlotte speaker gets a lip sprite change here.
			if(talkMode && com.dornetro.unityLibraries.LS.Sound.IsPlayingSE(1)){
				lipAnimationTime+=Time.deltaTime;
				if(lipAnimationTime > 0.1f){
					lipAnimationTime = 0;
					var rand = Random.Range(0,3) == 0;
					
					if(talkingChara == "sakura"){
					}else if(talkingChara == "charlotte"){
						Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + leftCharaFace + "Lip" + (rand?"C":string.Empty);
					}
				}
			}

			// During the opening only tweens advance, so the dialogue animations play while
			// battle, counters and enemy logic stay frozen.
			if(!UserData.IsOpeningViewed()){
				Sequencer.Update(Time.time);
				return;
			}
			
			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, false);
		
			BattleMemberController.Loop();
			
			AdventureFinishPopUp();
		
			// Activates auras flagged during OnChangeScenery, one frame after they were
			// repositioned. Each flag fires once.
			for(int i = 1; i <= 26; i++){
				if(auraTrueFlag[i]){
					auraTrueFlag[i]	=	false;
					auraGameObject[i].SetActive(true);
				}
			}
			// Clear-screen background animation. The three flashes flip 180 degrees every
			// clearLightCycle, alternating direction.
			if(clearLightFlag)
			{
				clearLightTime-=Time.deltaTime;
				if(clearLightTime < 0)
				{
					clearLightTime = clearLightCycle;
					this.Find("ClearEffect/BigFlash1").transform.Rotate(0,0,180);
					this.Find("ClearEffect/BigFlash2").transform.Rotate(0,0,-180);
					this.Find("ClearEffect/BigFlash3").transform.Rotate(0,0,180);
				}
				
				// Reset x for each storm when it wraps. Index 0 is never used because the storms
				// are numbered 1 to 6.
				var xList = new float[]{0f, -560f, 550f, -550f, 550f, -550f, 550f};
				// Each storm falls 300 units per second and drifts left by i*40 units per second;
				// for example, Storm3 drifts 120 units per second. Once below y -720 it jumps back
				// to y 720 at its xList position, so the storms loop endlessly.
				for(int i = 1; i <= 6; i++)
				{
					this.Find("ClearEffect/Storm" + i).transform.localPosition = 
						new Vector3(this.Find("ClearEffect/Storm" + i).transform.localPosition.x - i * 40 * Time.deltaTime
						, this.Find("ClearEffect/Storm" + i).transform.localPosition.y - 300 * Time.deltaTime
						, this.Find("ClearEffect/Storm" + i).transform.localPosition.z);
					if(this.Find("ClearEffect/Storm" + i).transform.localPosition.y < -720)
					{
						this.Find("ClearEffect/Storm" + i).transform.localPosition = new Vector3(xList[i], 720f  , this.Find("ClearEffect/Storm" + i).transform.localPosition.z);
					}
					
					
					// Each storm is expected to have at least 70 children. Child j spins at 5*j
					// degrees per second, so deeper children spin faster.
					for(int j = 0; j < 70; j++)
					{
						this.Find("ClearEffect/Storm" + i).transform.GetChild(j).Rotate(0,0,Time.deltaTime * 5 * j);
					}
				}
				
			}
		
			// EnemyController only raises these flags. Loop consumes and clears each one so that
			// every drop animates once. Material ids run 1 to 5.
			if(EnemyController.dropGoldFlag){
				EnemyController.dropGoldFlag = false;
				DropGoldAnimation();
			}
			
			for(int id = 1; id <= 5; id++){
				if(EnemyController.dropMaterialFlag[id]){
					EnemyController.dropMaterialFlag[id] = false;
					DropMaterialAnimation(id);
				}
			}
			
			// Refreshes the HP bar only when the enemy signals a change. The bar's x scale is the
			// remaining HP fraction, and the debug label shows remaining and maximum HP.
			if(EnemyController.hpMeterRefrashFlag)
			{
				EnemyController.hpMeterRefrashFlag		=	false;
				this.Find("enemyData/enemyHpMeter").transform.localScale	=	new Vector3(EnemyController.GetHpPercent(), 1, 1);

				this.Find("debug/Debug_enemyHp").GetComponent<UILabel>().text	=	Counter.BigIntNumberFormat(EnemyController.GetLeftHp(),1) + "\n" + Counter.BigIntNumberFormat(EnemyController.GetMaxHp(),1);
			}

			// Deferred transitions requested by EnemyController: a regular kill spawns the next
			// enemy, and a boss kill opens the clear screen. Both are cleared before use so they
			// fire once.
			if(EnemyController.waitingNextEnemy)
			{
				EnemyController.waitingNextEnemy = false;
				SetNextEnemy();
			}
			
			if(EnemyController.waitingStageClear)
			{
				EnemyController.waitingStageClear = false;
				
				StageClear();
			}
			
			
			EnemyController.Loop();

			
			Tutorial.Loop(this.Find("Tutorial"), clickCount, Control.subLayouts["BottomButtons"]);
			
			// Advances the tweens queued through AnimUtils for this frame. Event, drop and clear
			// animations move only while Loop runs.
			Sequencer.Update(Time.time);
			
			//これは最後で
			FPS_frame++;
			FPS_time+=Time.deltaTime;
			// Once at least one second has accumulated, the frames counted in it are written to
			// both debug labels and both counters restart.
			if(FPS_time >= 1)
			{
				this.Find("debug/FPS").GetComponent<UILabel>().text	=	string.Empty + FPS_frame + "FPS";
				this.Find("debug2/FPS").GetComponent<UILabel>().text	=	string.Empty + FPS_frame + "FPS";
				
				FPS_time = 0;
				FPS_frame = 0;
			}
		}
		
		/// <summary>
		/// Handles one tap: it picks a free explosion and damage label for the visual effect, then
		/// applies total PPS times the double-tap multiplier as damage. Taps are ignored while
		/// attacks are blocked during events.
		/// </summary>
		public void TapAttack()
		{
			if(EnemyController.noMoreAttack){
				return;
			}

				// Finds the first of three bomb slots that is inactive. Only Init activates a
				// bomb, so with effects on, a fourth tap during three live explosions returns here
				// and deals no damage. With effects off, slot 1 stays inactive and is always free.
				var bombNumber	=	0;
				for(int i = 1; i <= 3; i++){
					if(!this.Find("DamageEffect/Bomb/Bomb" + i).activeSelf){
						bombNumber	=	i;
						
						if(UserData.IsTopEffectEnable())
						{
							this.Find("DamageEffect/Bomb/Bomb" + i).GetComponent<TapAtackBombAnimation>().Init();
						}
						break;
					}
				}
				
				if(bombNumber == 0){
					return;
				}
				
				// The damage number reuses the chosen bomb's position. Its text is total PPS, with
				// a "×n" line added when the double-tap multiplier is above 1.
				for(int i = 1; i <= 3; i++){
					if(!this.Find("DamageEffect/Damage/Damage" + i).activeSelf){
					
						if(UserData.IsTopEffectEnable())
						{
							this.Find("DamageEffect/Damage/Damage" + i).transform.localPosition = this.Find("DamageEffect/Bomb/Bomb" + bombNumber).transform.localPosition;
							
							var damageString		=	Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS(),99);
							if(UserData.GetDoubleTapEffect() > 1){
								damageString		=	damageString + "\n×\n" + UserData.GetDoubleTapEffect();
							}
							this.Find("DamageEffect/Damage/Damage" + i).GetComponent<UILabel>().text		 =	damageString;

							this.Find("DamageEffect/Damage/Damage" + i).GetComponent<DamageNumberAnimation>().Init();
						}
						break;
					}
				}
			
			// Damage is total PPS times the multiplier; for example, 500 PPS with a multiplier of
			// 2 deals 1000. The same value is added to the gold total, to the saved damage and to
			// the enemy.
			var pps			=	BattleMemberController.GetTotalPPS() * (BigInteger)UserData.GetDoubleTapEffect();
		
			Counter.AddTotalPoint(pps);
			UserData.SetDamage(pps);
			EnemyController.AddDamage(pps);
			if(UserData.IsTopEffectEnable())
			{
				Sound.TapAttackBomb();
			}
			
		}

		/// <summary>
		/// Restores the stage on entry. It rebuilds the stage label, settles saved damage against
		/// the enemy list, which was perhaps earned while away, then spawns the current enemy. The
		/// last entry of stageData.enemy is the boss; every earlier entry is a regular enemy.
		/// </summary>
		public void SetStageImage()
		{
			var stageData = StageSetting.GetPlayingStageData();
			this.Find("BackGround").GetComponent<UITexture>().mainTexture			=	Asset.Load(stageData.background) as Texture2D;
			this.Hide("Drop/Gold","Drop/Material");
			
			
			// Label is "battle:" plus, after at least one full clear, the loop number (clear count
			// + 1), then the stage id. For example, clear count 1 on stage 5 gives the second
			// loop, stage 5.
			var stageCountString			=	"バトル：";
			if(UserData.GetGameClearCount() != 0)
			{
				stageCountString			=	stageCountString + (UserData.GetGameClearCount() + 1) + "週目";
			}
			stageCountString				=	stageCountString + "ステージ" + UserData.GetPlayingStageId();
			
			
			this.Find("enemyData/StageCount").GetComponent<UILabel>().text	=	stageCountString;
			
			
			
			
			// Regular phase: enemies are defeated one by one while the saved damage covers their
			// HP. Each kill grants its treasure, subtracts its HP and clears the saved max HP. The
			// last regular enemy is never killed here; damage is capped at its HP minus 5 seconds
			// of PPS. Example: 3 regulars plus a boss with 100 HP each and 250 damage: two kills
			// leave 50, which is below 100, so the loop stops at enemy 2.
			var currentStage = UserData.GetClearEnemyCount();
			if(currentStage < stageData.enemy.Length - 1)
			{
				for(int z = currentStage; z <= stageData.enemy.Length - 2; z++)
				{
					// Damage and clear count are re-read each pass because the calls below change
					// both.
					var damages		=	UserData.GetDamage();
					var clearCount	=	UserData.GetClearEnemyCount();
					if(stageData.enemy[clearCount].hp > damages)
					{
						break;
					}
					if(clearCount != stageData.enemy.Length -2)
					{
						
						UserData.UpClearEnemyCount();
						UserData.GetEnemyTreasure(stageData.enemyTreasure[clearCount]);
						UserData.SetDamageMinus(stageData.enemy[clearCount].hp);
						PlayerPrefs.SetString("enemyMaxHp",string.Empty);	
					}else{
						UserData.SetDamageFree(stageData.enemy[clearCount].hp - 
							BattleMemberController.GetTotalPPS() * 5
							);	
						break;
					
					}
				}
				Sound.TestBGM();
			}else{
				// Boss phase: the saved max HP, if any, takes precedence over the table HP. An
				// empty saved value is treated as 0, meaning no saved max. Damage at or beyond it
				// is pulled back to HP minus 5 seconds of PPS, so the boss is never killed on
				// load.
				var damages		=	UserData.GetDamage();
				var maxHp		=	new BigInteger(PlayerPrefs.GetString("enemyMaxHp",string.Empty) == string.Empty 
									? "0" 
									: PlayerPrefs.GetString("enemyMaxHp",string.Empty));
				if(maxHp == new BigInteger(0))
				{
					if(stageData.enemy[currentStage].hp <= damages)
					{
						UserData.SetDamageFree(stageData.enemy[currentStage].hp - 
							BattleMemberController.GetTotalPPS() * 5
							);
					}
				}else{
					if(maxHp <= damages)
					{
						UserData.SetDamageFree(maxHp - BattleMemberController.GetTotalPPS() * 5);
					}
				}
				
				Sound.BossBGM();
			}
			
			// Shown at most once: ViewWelcomeWindow sets welcomeGot and zeroes the gold.
			if(!UserData.welcomeGot && UserData.welcomeGold != new BigInteger(0))
			{
				ViewWelcomeWindow();
			}
			
			// Re-read because the catch-up loop above may have advanced the count.
			currentStage = UserData.GetClearEnemyCount();
			
			Debuger.DisplayMini(this.Find("debug/Debug_Stage"));
			if(currentStage < stageData.enemy.Length - 1)
			{
				EnemyController.IsBoss = false;
				
				EnemyController.SetNewEnemy(stageData.enemy[currentStage]);
				// An empty saved max HP means this enemy is fresh rather than resumed, so its
				// treasure is assigned only then. The HP is stored afterward to mark it as
				// started.
				if(PlayerPrefs.GetString("enemyMaxHp",string.Empty) == string.Empty)
				{
					EnemyController.SetTreasure(stageData.enemyTreasure[currentStage]);
				}
				PlayerPrefs.SetString("enemyMaxHp",stageData.enemy[currentStage].hp.ToString());
				
				// Enemies left before the boss, counting the current one; for example, with 4
				// entries and count 1, the label shows 2.
				this.Find("enemyData/LeftCount").GetComponent<UILabel>().text	=	string.Empty + (stageData.enemy.Length -currentStage -1);
				Show("enemyData/LeftCount");
				Show("enemyData/text");
				
				Sound.TestBGM();
			}else{
				if(PlayerPrefs.GetString("enemyMaxHp",string.Empty) == string.Empty)
				{
					PlayerPrefs.SetString("enemyMaxHp",stageData.enemy[currentStage].hp.ToString());
				}
				EnemyController.IsBoss = true;
				EnemyController.SetNewEnemy(stageData.enemy[currentStage]);
				Hide("enemyData/LeftCount");
				Hide("enemyData/text");
				
				Sound.BossBGM();
			}
			
			this.Find("enemyData/enemyHpMeter").transform.localScale	=	new Vector3(EnemyController.GetHpPercent(), 1, 1);
		}
		
		/// <summary>
		/// Spawns the next enemy with animation after a kill or a dismissed screen, and resets the
		/// saved damage to 0. Regular enemies always get their treasure. A boss also loads its
		/// image into the talk panel and starts the boss event. It ends by checking which farm
		/// levels have opened.
		/// </summary>
		public void SetNextEnemy()
		{
			var stageData = StageSetting.GetPlayingStageData();
			
			var stageCountString			=	"バトル：";
			if(UserData.GetGameClearCount() != 0)
			{
				stageCountString			=	stageCountString + (UserData.GetGameClearCount() + 1) + "週目";
			}
			stageCountString				=	stageCountString + "ステージ" + UserData.GetPlayingStageId();
			this.Find("enemyData/StageCount").GetComponent<UILabel>().text	=	stageCountString;
						
			
			Debuger.DisplayMini(this.Find("debug/Debug_Stage"));
			UserData.SetDamageFree(new BigInteger(0));
			var currentStage = UserData.GetClearEnemyCount();
			if(currentStage < stageData.enemy.Length - 1)
			{
				// The saved max HP is written only when empty, so a value already stored for this
				// enemy is kept.
				if(PlayerPrefs.GetString("enemyMaxHp",string.Empty) == string.Empty)
				{
					PlayerPrefs.SetString("enemyMaxHp",stageData.enemy[currentStage].hp.ToString());
				}
				EnemyController.IsBoss = false;
				EnemyController.SetNewEnemyWidthAnimatin(stageData.enemy[currentStage]);
			
				this.Find("enemyData/LeftCount").GetComponent<UILabel>().text	=	string.Empty + (stageData.enemy.Length - currentStage-1);
				Show("enemyData/LeftCount");
				Show("enemyData/text");
				
				EnemyController.SetTreasure(stageData.enemyTreasure[currentStage]);
				
				Sound.TestBGM();
			}else{
				if(PlayerPrefs.GetString("enemyMaxHp",string.Empty) == string.Empty)
				{
					PlayerPrefs.SetString("enemyMaxHp",stageData.enemy[currentStage].hp.ToString());
				}
				EnemyController.IsBoss = true;
				EnemyController.SetNewEnemyWidthAnimatin(stageData.enemy[currentStage]);
				Hide("enemyData/LeftCount");
				Hide("enemyData/text");
				
				// Vertical position of the boss image in the talk panel, indexed by the playing
				// stage id (entries 0 to 31).
				var bossstoryIndex = new float[]{0, 355, 248, 188, 125,163,217,182,135,321
									,-121,151,230,115,-46,121,134,175,213,96
									,-103,39,-8,194,-40,266,178,172,109,308,41,74};
				Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData.enemy[currentStage].imageFileName) as Texture2D;
				Find("Event/Talk/enemy").transform.localPosition			=	new Vector3(345, bossstoryIndex[UserData.GetPlayingStageId()], 0);
				
				EventStart();
			}
			
			//ファームレベル開通ポップアップ
			var wwc	=	(UserData.GetGameClearCount() + 1) * 100 + UserData.GetPlayingStageId();
			for(int i = 1; i <= FarmSetting.farmLevelOpenStage.Length - 1; i++){
				if(FarmSetting.farmLevelOpenStage[i] < wwc && !UserData.IsLookedOpenFarmLevelUpPopUp(i)){
					UserData.SetLookedOpenFarmLevelUpPopUp(i);
					
					Show("PopUpOpenFarmLevel");
				}
			}
		}
		
		/// <summary>
		/// Sets up the clear screen after a boss kill. Counters are reset to 0, and the ten
		/// treasure slots are configured from the cleared stage's bonuses, with unused slots
		/// hidden. It then starts the flash loop and the box-opening animation. Clicks stay
		/// disabled until the animation finishes.
		/// </summary>
		public void StageClear()
		{
			clearLightFlag		=	true;
			
			
			clearEffectClickEnable	=	false;
			
			var stageData = UserData.clearStageData;
			Sound.StageClear();
			this.Find("ClearEffect/Gold").GetComponent<UILabel>().text	=	Counter.BigIntNumberFormat("0",1);
			this.Find("ClearEffect/GetMaterial1").GetComponent<UILabel>().text	=	"0";
			this.Find("ClearEffect/GetMaterial2").GetComponent<UILabel>().text	=	"0";
			this.Find("ClearEffect/GetMaterial3").GetComponent<UILabel>().text	=	"0";
			this.Find("ClearEffect/GetMaterial4").GetComponent<UILabel>().text	=	"0";
			this.Find("ClearEffect/GetMaterial5").GetComponent<UILabel>().text	=	"0";
			for(int i = 0; i < 10; i++)
			{
				Hide("ClearEffect/" + ("flash" + (i + 1)));
				Hide("ClearEffect/" + ("Drop" + (i + 1)));
				
				// Slots at or past the bonus count are hidden. Each used slot gets a box sprite
				// and a drop sprite chosen by the bonus type.
				if(i >= stageData.clearBonus.Length)
				{
					Hide("ClearEffect/" + ("treasureBox" + (i + 1)));
					Hide("ClearEffect/" + ("kirakira" + (i + 1)));
					Hide("ClearEffect/" + ("treasureBoxLight" + (i + 1)));
				}else{
					Show("ClearEffect/treasureBox" + (i + 1));
					Show("ClearEffect/kirakira" + (i + 1));
					Show("ClearEffect/treasureBoxLight" + (i + 1));
					
					this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).transform.localScale	=	new Vector3(1f,1f,1f);
					
					switch(stageData.clearBonus[i].type)
					{
						case StageSetting.TreasureType.Gold:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox3";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Gold";
							break;
						case StageSetting.TreasureType.Material1:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox1";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Material1";
							break;
						case StageSetting.TreasureType.Material2:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox2";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Material2";
							break;
						case StageSetting.TreasureType.Material3:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox3";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Material3";
							break;
						case StageSetting.TreasureType.Material4:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox4";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Material4";
							break;
						case StageSetting.TreasureType.Material5:
							this.Find("ClearEffect/" + ("treasureBox" + (i + 1))).GetComponent<UISprite>().spriteName	=	"treasureBox5";
							this.Find("ClearEffect/" + ("Drop" + (i + 1))).GetComponent<UISprite>().spriteName	=	"Drop_Material5";
							break;
					}
				}
			}
			
			Show("ClearEffect");
			
			
			
			Sound.Fanfare();
			StageClearAnimation();
		}
		
		
		/// <summary>
		/// Shows rewards gathered while the player was away. welcomeGot is set first so the window
		/// shows only once, and the gold is zeroed after display. The text gives auto-attack time
		/// in hours; for example, 7200 seconds shows 2.
		/// </summary>
		private void ViewWelcomeWindow(){
			UserData.welcomeGot	=	true;
			Find("Welcome/Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(UserData.welcomeGold,1);
			Find("Welcome/GetMaterial1").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[1];
			Find("Welcome/GetMaterial2").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[2];
			Find("Welcome/GetMaterial3").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[3];
			Find("Welcome/GetMaterial4").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[4];
			Find("Welcome/GetMaterial5").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[5];
			UserData.welcomeGold	=	new BigInteger(0);
			
			Find("Welcome/text").GetComponent<UILabel>().text = "ご不在の時も" + UserData.GetAutoAttackTime() / 3600f + "時間戦い続けます";
			Show("Welcome");
		}
		
		/// <summary>
		/// Shows the share button when the boost is available, or an explanatory text in its place,
		/// then opens the window.
		/// </summary>
		private void OpenKakusanWindow(){
			if(UserData.IsKakusanEnable()){
				Show("Kakusan/Kakusan_Button");
				Hide("Kakusan/Kakusan_text");
			}else{
				Show("Kakusan/Kakusan_text");
				Hide("Kakusan/Kakusan_Button");
			}
			Show("Kakusan");
		}
		
		/// <summary>
		/// Grants the boost, sets antiOnPauseQuit and hands a share text to the device's share
		/// intent. It then offers the reward box. KakusanGet and OnChangeScenery clear the flag
		/// again.
		/// </summary>
		private void Kakusan_Now(){
			UserData.SetKakusanBoost();
			
			var message	=	"【Android無料アプリ】 札束ぶた牧場☆無量大数を超えるゴールドが収穫できる超爽快♪牧場アプリ https://play.google.com/store/apps/details?id=com.MIVATRA.moneyPigFarm&referrer=utm_source%3DkakusanBoost%26utm_medium%3DkakusanBoost%26utm_content%3DkakusanBoost";
			
			MainScript.antiOnPauseQuit	=	true;
			dornetroUnityPlugin2.sendPlaneTextIntent(message);
			
			Hide("Kakusan");
			
			SetKakusanTreasure();
		}
		
		/// <summary>
		/// Does nothing unless a boost reward is pending. Otherwise it resets the box scale and
		/// gold position left from a previous opening, then shows the box.
		/// </summary>
		private void SetKakusanTreasure(){
			if(!UserData.IsKakusanBoostTreasure()){
				return;
			}
			
			Hide("KakusanTreasure/flash");
			Hide("KakusanTreasure/Gold");
			this.Find("KakusanTreasure/Gold").transform.localPosition	=	new Vector3(0,0,0);
			this.Find("KakusanTreasure/TreasureBox").transform.localScale	=	new Vector3(1f,1f,1f);
			Show("KakusanTreasure/TreasureBox");
			
			Show("KakusanTreasure");
		}
		
		/// <summary>
		/// Claims the reward, clears antiOnPauseQuit and plays the opening animation.
		/// </summary>
		private void KakusanGet(){
			MainScript.antiOnPauseQuit	=	false;
			UserData.GetKakusanBoostTreasure();
			KakusanTreasureBoxAnimation();
		}
		
		/// <summary>
		/// After stage 30, the first loop (clear count 0) plays ending 1. Later loops dismiss the
		/// clear screen and go on to the next enemy.
		/// </summary>
		private void ClearStage30(){
			var stageData = UserData.GetGameClearCount();
			if(stageData == 0)
			{
				Ending1Event();
			}else if(stageData == 1){
				Hide("ClearEffect");
				var stageData2	=	StageSetting.GetPlayingStageData();
				this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData2.background) as Texture2D;
				SetNextEnemy();
			}else{
				Hide("ClearEffect");
				var stageData2	=	StageSetting.GetPlayingStageData();
				this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData2.background) as Texture2D;
				SetNextEnemy();
			}
		}
		/// <summary>
		/// After stage 31, only the third loop (clear count 2) plays ending 2. Otherwise play
		/// continues with the next enemy.
		/// </summary>
		private void ClearStage31(){
			var stageData = UserData.GetGameClearCount();
			
			if(stageData == 2)
			{
				Ending2Event();
			}else{
				Hide("ClearEffect");
				var stageData2	=	StageSetting.GetPlayingStageData();
				this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData2.background) as Texture2D;
				SetNextEnemy();
			}
		}
		
		/// <summary>
		/// Shows the adventure-finished popup once, when an adventure is running and its finish
		/// time is at or before the current Unix time. The static flag is not reset here.
		/// </summary>
		private void AdventureFinishPopUp(){
			if(adventurePopUpDisplayed){
				return;
			}
			
			if(!UserData.IsAdventuring()){
				return;
			}
			
			if(UserData.GetAdventureFinishTime() > Utils.GetUnixTime()){
				return;
			}
			
			adventurePopUpDisplayed	=	true;
			Show("AdventureEnd");

		}
		
		/// <summary>
		/// Boss intro. It plays in the first loop for every boss and in the second loop only on
		/// stage 31; after that it never plays. Attacks are blocked until TalkEnd's animation
		/// re-enables them.
		/// </summary>
		public void EventStart(){
			if(UserData.GetGameClearCount() == 1
			&& UserData.GetPlayingStageId() != 31){
				return;
			}
			if(UserData.GetGameClearCount() > 1){
				return;
			}
			
			EnemyController.noMoreAttack	=	true;
			
			Sound.BossWarning();
			var iMobile	=	AdManager.GetInstance();
			iMobile.HideAll();
			
			
			
			Hide("Tutorial");
			Hide("Event/BattleStart");
			Hide("Event/Talk");
			Hide("Event/Title");
			
			// The title text comes from the event setting for the playing stage id.
			var stageData	=	EventSetting.eventSetting[UserData.GetPlayingStageId()];

			this.Find("Event/Title/Event_Title/title1").GetComponent<UILabel>().text	=	stageData.title1;
			this.Find("Event/Title/Event_Title/title2").GetComponent<UILabel>().text	=	stageData.title2;
			
			
			this.Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha	=	0;
			this.Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha	=	0;
			Show("Event");
			Show("Event/Title");
			Show("Event/Title/Event_Title");
			
			Sound.StoryBGM();
			// These tasks share one name and include steps that change nothing, so they form a
			// timed sequence: gray fades in (0.3 s), pause (0.5 s), title fades in (1 s), hold (2
			// s), title fades out (1 s), pause (0.5 s). After 5.3 seconds the talk panel opens and
			// the first line is shown.
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.3f, 0f, 1f,
				(float r) => {Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha	=	r;},
				() => {}, "default");
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f,
				(float r) => {},
				() => {}, "default");
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 0f, 1f,
				(float r) => {Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha	=	r;},
				() => {}, "default");
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 2f, 0f, 1f,
				(float r) => {},
				() => {}, "default");
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 1f, 0f,
				(float r) => {Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha	=	r;},
				() => {}, "default");
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f,
				(float r) => {},
				() => {
					Hide("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");
					Hide("Event/Talk/textEnemy");
					Hide("Event/Talk/textGirl");
					Hide("Event/Talk/Komado");
					Hide("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Event_Window");
					Show("Event/Talk");
					talkMode = true;
					eventLine = 0;
					
					EventNextLine();
				}, "default");
		}
		
		/// <summary>
		/// Shows one dialogue line or finishes the script. The script is chosen by the event flags.
		/// Each line is comma-separated: speaker, face, voice asset, text size, text. Spaces are
		/// stripped from the first four fields but not from the text. Only field 4 is displayed, so
		/// text after a further comma is not shown.
		/// </summary>
		public void EventNextLine(){
			if(!talkMode){
				return;
			}
			
			var iMobile		=	AdManager.GetInstance();
			iMobile.HideAll();
			
			var stageData	=	new EventSetting.EventSettingBase();
			if(eventOpening)
			{
				stageData	=	EventSetting.opening;
			}else if(eventEnding1)
			{
				stageData	=	EventSetting.ending1;
			}else if(eventEnding2)
			{
				// Ending 2 reloads the stage-31 boss image on every line, because no boss spawn
				// set it up.
				Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture	=	Resources.Load("Scenes/Top/Images/Enemy/boss_31") as Texture2D;
				Find("Event/Talk/enemy").transform.localPosition			=	new Vector3(345, -66, 0);
				
				stageData	=	EventSetting.ending2;
			}else
			{
				stageData	=	EventSetting.eventSetting[UserData.GetPlayingStageId()];
			}
			// Past the last line, the voice channel is stopped and the handler matching the active
			// flag closes the event.
			if(stageData.talk.Length <= eventLine){
				com.dornetro.unityLibraries.LS.Sound.StopSE(1);
				if(eventOpening)
				{
					OpeningEnd();
				}else if(eventEnding1)
				{
					Ending1End();
				}else if(eventEnding2)
				{
					Ending2End();
				}else{
					TalkEnd();
				}
				return;
			}
			
			var talks	=	stageData.talk[eventLine].Split(',');
			switch(talks[0].Replace(" ",string.Empty))
			{
				// The speaker is drawn at full color and the other character dimmed to half
				// brightness. The small window shows the speaker's face, and the girl text box is
				// used. An unknown speaker name leaves the previous layout unchanged.
				case "sakura":
					talkingChara=	"sakura";
					Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName	=	"Event_Sakura_" + talks[1].Replace(" ",string.Empty);
					
					Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color	=	new Color(1,1,1);
					Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color	=	new Color(1,1,1);
					Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color	=	new Color(1,1,1);
					Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color	=	new Color(0.5f,0.5f,0.5f);
					Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color	=	new Color(0.5f,0.5f,0.5f);
					Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color	=	new Color(0.5f,0.5f,0.5f);
					
					Show("Event/Talk/SakuraBase");
					Show("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");

					Find("Event/Talk/Komado/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName	=	"Event_Sakura_" + talks[1].Replace(" ",string.Empty);
					Hide("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Komado/SakuraBase");
					Show("Event/Talk/Komado");
					Hide("Event/Talk/textEnemy");
					Show("Event/Talk/textGirl");
					break;
					
				case "charlotte":
					talkingChara=	"charlotte";
					leftCharaFace	=	talks[1].Replace(" ",string.Empty);
					Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName	=	"Event_Charlotte_" + talks[1].Replace(" ",string.Empty);
					
					Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color	=	new Color(1,1,1);
					Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color	=	new Color(1,1,1);
					Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color	=	new Color(1,1,1);
					
					Show("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");
					
					Find("Event/Talk/Komado/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + talks[1].Replace(" ",string.Empty);
					Find("Event/Talk/Komado/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + talks[1].Replace(" ",string.Empty) + "Lip";
					Show("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Komado");
					Hide("Event/Talk/textEnemy");
					Show("Event/Talk/textGirl");
					break;
				case "enemy":
					Hide("Event/Talk/CharlotteBase");
					Show("Event/Talk/enemy");
					Hide("Event/Talk/Komado");
					
					Show("Event/Talk/textEnemy");
					Hide("Event/Talk/textGirl");
					break;
			}
			// Text size keywords map to font sizes of 90, 70, 50 and 40. Any other value keeps the
			// previous size.
			switch(talks[3].Replace(" ",string.Empty))
			{
				case "big2":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize	=	90;
					Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize	=	90;
					break;
				case "big":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize	=	70;
					Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize	=	70;
					break;
				case "normal":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize	=	50;
					Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize	=	50;
					break;
				case "small":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize	=	40;
					Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize	=	40;
					break;
			}
			// A blank voice field plays nothing. Otherwise the clip plays on channel 1, which also
			// drives the lip animation in Loop.
			if(talks[2].Replace(" ",string.Empty) != string.Empty){
				com.dornetro.unityLibraries.LS.Sound.PlaySE(Asset.Load(talks[2].Replace(" ",string.Empty)) as AudioClip, 1, 0.8f);
			}
			// Both text boxes get the same text; the speaker branch above chooses which one is
			// visible.
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().text	=	talks[4];
			Find("Event/Talk/textGirl").GetComponent<UILabel>().text	=	talks[4];
			
			
			eventLine++;
		}
		/// <summary>
		/// Closes the boss talk and plays the battle-start banner. It unfolds while the gray
		/// overlay fades (0.5 s), holds (0.6 s), then zooms to 101 times its size while fading (0.5
		/// s). Only then are damage reset, attacks re-enabled and the enemy set to normal, so taps
		/// during the banner do nothing.
		/// </summary>
		public void TalkEnd(){
			talkMode	=	false;
			
			Hide("Event/Talk");
			
			Find("Event/BattleStart").transform.localScale	=	new Vector3(1,0,1);
			Find("Event/BattleStart").GetComponent<UISprite>().alpha	=	1;
			
			Show("Event/BattleStart");
			Sound.BossBGM();
			Sound.BossBattleStart();
			
			if(!UserData.GetOffAdFlag()){
				var iMobile		=	AdManager.GetInstance();
				iMobile.HideAll();
			}
			
			
			AnimUtils.AddTweenTask("battleStartAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f,
				(float r) => {
					Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha	=	1-r;
					Find("Event/BattleStart").transform.localScale	=	new Vector3(1,r,1);
				},
				() => {}, "default");
			AnimUtils.AddTweenTask("battleStartAnimation", Easing.Linear, Time.time, 0.6f, 0f, 1f,
				(float r) => {},
				() => {}, "default");
			AnimUtils.AddTweenTask("battleStartAnimation", Easing.QuadraticIn, Time.time, 0.5f, 0f, 1f,
				(float r) => {
					Find("Event/BattleStart").GetComponent<UISprite>().alpha	=	1-r;
					Find("Event/BattleStart").transform.localScale	=	new Vector3(1+r*100,1+r*100,1+r*100);
				},
				() => {
					UserData.SetDamageFree(new BigInteger(0));
					EnemyController.noMoreAttack	=	false;
					EnemyController.status = EnemyController.EnemyStatus.Normal;
				}, "default");
		}
		/// <summary>
		/// After a 2-second pause, every bonus box opens in parallel, each under its own task name.
		/// The box squashes to 60% height (0.3 s), the flash and drop pop in while the box rebounds
		/// (0.1 s), the box hides, and the flash fades (0.1 s). Each box then writes the bonus
		/// totals and enables clicks, so the screen becomes dismissible when the boxes finish.
		/// </summary>
		public void StageClearAnimation(){
			var stageData = UserData.clearStageData;
			AnimUtils.AddTweenTask("StageClearAnimation", Easing.Linear, Time.time, 2f, 0f, 1f,
				(float r) => {},
				() => {
					Sound.OpenTreasureBox();
					for(int i = 1; i <= stageData.clearBonus.Length; i++)
					{
						// A per-iteration copy, so each closure uses its own box number rather
						// than the final loop value.
						var i_copy	=	i;
						this.Find("ClearEffect/" + ("treasureBox" + i_copy)).GetComponent<UISprite>().pivot	=	UIWidget.Pivot.Bottom;
						AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.3f, 1f, 0.6f,
							(float r) => {
								this.Find("ClearEffect/" + ("treasureBox" + i_copy)).transform.localScale	=	new Vector3(1f,r,1f);
							},
							() => {
								this.Find("ClearEffect/" + ("flash" + i_copy)).GetComponent<UISprite>().alpha	=	0;
								this.Find("ClearEffect/" + ("flash" + i_copy)).SetActive(true);

								this.Find("ClearEffect/" + ("Drop" + i_copy)).GetComponent<UISprite>().alpha	=	0;
								this.Find("ClearEffect/" + ("Drop" + i_copy)).SetActive(true);
								
							}, "default");
						AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.1f, 1e-05f, 1f,
							(float r) => {
								if(r < 0.2f)
								{
									this.Find("ClearEffect/" + ("treasureBox" + i_copy)).transform.localScale	=	new Vector3(1f,0.6f+r,1f);
								}
								this.Find("ClearEffect/" + ("flash" + i_copy)).transform.localScale	=	new Vector3(r,r,r);
								this.Find("ClearEffect/" + ("flash" + i_copy)).GetComponent<UISprite>().alpha	=	r;
								
								this.Find("ClearEffect/" + ("Drop" + i_copy)).transform.localScale	=	new Vector3(r,r,r);
								this.Find("ClearEffect/" + ("Drop" + i_copy)).GetComponent<UISprite>().alpha	=	r;
							},
							() => {
								Find("ClearEffect/" + ("treasureBox" + i_copy)).SetActive(false);
								Find("ClearEffect/" + ("treasureBoxLight" + i_copy)).SetActive(false);
							}, "default");
						AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.1f, 1f, 0f,
							(float r) => {
								this.Find("ClearEffect/" + ("flash" + i_copy)).GetComponent<UISprite>().alpha	=	r;
							},
							() => {
								Find("ClearEffect/" + ("flash" + i_copy)).SetActive(false);
								
								Find("ClearEffect/Gold").GetComponent<UILabel>().text	=	"[333333]獲得ゴールド:" + Counter.BigIntNumberFormat(UserData.clearBonusGold,1);
								Find("ClearEffect/GetMaterial1").GetComponent<UILabel>().text	=	string.Empty + UserData.clearBonusmaterial[1];
								Find("ClearEffect/GetMaterial2").GetComponent<UILabel>().text	=	string.Empty + UserData.clearBonusmaterial[2];
								Find("ClearEffect/GetMaterial3").GetComponent<UILabel>().text =	string.Empty + UserData.clearBonusmaterial[3];
								Find("ClearEffect/GetMaterial4").GetComponent<UILabel>().text =	string.Empty + UserData.clearBonusmaterial[4];
								Find("ClearEffect/GetMaterial5").GetComponent<UILabel>().text =	string.Empty + UserData.clearBonusmaterial[5];
								clearEffectClickEnable	=	true;
								
							}, "default");
					}
				}, "default");
		}
		/// <summary>
		/// The gold coin starts at (0,140). It bounces down to y 0 over 1 second while sliding to x
		/// -150, then shoots up to y 420 over 1 second and hides. Its x holds for 0.3 seconds, then
		/// flies from -150 to 150 over 0.7 seconds. Both chains last 2 seconds.
		/// </summary>
		public void DropGoldAnimation(){
			this.Find("Drop/Gold").transform.localPosition	=	new Vector3(0,140,0);
			Show("Drop/Gold");
			AnimUtils.AddTweenTask("DropGold", Easing.OutBounce, Time.time, 1f, 140f, 0f
												,(float r) => {
													this.Find("Drop/Gold").transform.localPosition	=	new Vector3(this.Find("Drop/Gold").transform.localPosition.x,r,0);
													}
												,() => {}, "default");
			AnimUtils.AddTweenTask("DropGoldX", Easing.Linear, Time.time, 1f, 0f, -150f
												,(float r) => {
													this.Find("Drop/Gold").transform.localPosition	=	new Vector3(r,this.Find("Drop/Gold").transform.localPosition.y,0);
													}
												,() => {}, "default");
			
			
			AnimUtils.AddTweenTask("DropGold", Easing.QuinticIn, Time.time, 1f, 0f, 420f
												,(float r) => {
													this.Find("Drop/Gold").transform.localPosition	=	new Vector3(this.Find("Drop/Gold").transform.localPosition.x,r,0);
													}
												,() => {Hide("Drop/Gold");}, "default");
			
			AnimUtils.AddTweenTask("DropGoldX", Easing.ExponentialIn, Time.time, 0.3f, -150f, 150f
												,(float r) => {}
												,() => {}, "default");
			AnimUtils.AddTweenTask("DropGoldX", Easing.ExponentialIn, Time.time, 0.7f, -150f, 150f
												,(float r) => {
													this.Find("Drop/Gold").transform.localPosition	=	new Vector3(r,this.Find("Drop/Gold").transform.localPosition.y,0);
													}
												,() => {}, "default");
			
		}
		/// <summary>
		/// The material sprite is chosen by id (1 to 5). It bounces from y 140 to 0 while sliding
		/// to x -150 (1 s), waits 0.3 seconds, then falls to y -215 over 0.7 seconds and hides.
		/// Meanwhile its x accelerates from -150 to -426 over 1 second.
		/// </summary>
		public void DropMaterialAnimation(int materialId){
			this.Find("Drop/Material").GetComponent<UISprite>().spriteName	=	"Drop_Material" + materialId;
			this.Find("Drop/Material").transform.localPosition	=	new Vector3(0,140,0);
			Show("Drop/Material");
			
			AnimUtils.AddTweenTask("DropMaterial", Easing.OutBounce, Time.time, 1f, 140f, 0f
												,(float r) => {
													this.Find("Drop/Material").transform.localPosition	=	new Vector3(this.Find("Drop/Material").transform.localPosition.x,r,0);
													}
												,() => {}, "default");
			AnimUtils.AddTweenTask("DropMaterialX", Easing.Linear, Time.time, 1f, 0f, -150f
												,(float r) => {
													this.Find("Drop/Material").transform.localPosition	=	new Vector3(r,this.Find("Drop/Material").transform.localPosition.y,0);
													}
												,() => {}, "default");
												
			
			AnimUtils.AddTweenTask("DropMaterial", Easing.QuinticIn, Time.time, 0.3f, 0f, -215f
												,(float r) => {}
												,() => {}, "default");
			AnimUtils.AddTweenTask("DropMaterial", Easing.QuinticIn, Time.time, 0.7f, 0f, -215f
												,(float r) => {
													this.Find("Drop/Material").transform.localPosition	=	new Vector3(this.Find("Drop/Material").transform.localPosition.x,r,0);
													}
												,() => {Hide("Drop/Material");}, "default");
			
			
			AnimUtils.AddTweenTask("DropMaterialX", Easing.ExponentialIn, Time.time, 1f, -150f, -426f
												,(float r) => {
													this.Find("Drop/Material").transform.localPosition	=	new Vector3(r,this.Find("Drop/Material").transform.localPosition.y,0);
													}
												,() => {}, "default");
			
		}
		
		/// <summary>
		/// Places tap effect slot number near the pointer, offset by -50..49 in x and -20..19 in y
		/// because integer Random.Range excludes its maximum. The sprite depends on the double-tap
		/// multiplier. It fades in over 0.6 seconds while rising 70 units in 0.4 seconds; after a
		/// 0.2-second pause on the position chain, it fades out over 0.3 seconds and hides.
		/// </summary>
		public void TotsugekiAnimation(int number){
			var	startPosition	=	new Vector3(com.dornetro.unityLibraries.LS.Input.GetMousePosition().x + Random.Range(-50,50),com.dornetro.unityLibraries.LS.Input.GetMousePosition().y + Random.Range(-20,20),com.dornetro.unityLibraries.LS.Input.GetMousePosition().z);
			this.Find("TapEffect/Effect" + number).transform.localPosition	=	startPosition;
			this.Find("TapEffect/Effect" + number).transform.localScale	=	new Vector3(1,1,1);
			
			this.Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha	=	0;
			this.Find("TapEffect/Effect" + number).GetComponent<UISprite>().spriteName	=	"TapAttack" + UserData.GetDoubleTapEffect();
			this.Find("TapEffect/Effect" + number).GetComponent<UISprite>().MakePixelPerfect();
			
			
			Show("TapEffect/Effect" + number);
			AnimUtils.AddTweenTask("TapEffectAlpha" + number, Easing.QuadraticOut, Time.time, 0.6f, 0f, 1f,
				(float r) => {
					this.Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha	=	r;
				},
				() => {}, "default");
			AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.4f, 0f, 70f,
				(float r) => {
					this.Find("TapEffect/Effect" + number).transform.localPosition	=	new Vector3(startPosition.x , startPosition.y + r, 0);
				},
				() => {}, "default");
			AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.2f, 0f, 70f,
				(float r) => {},
				() => {
				}, "default");
			AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.3f, 1f, 0f,
				(float r) => {
					this.Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha	=	r;
				},
				() => {
					Hide("TapEffect/Effect" + number);
				}, "default");
		}
		
		/// <summary>
		/// Opens the boost reward box the same way as the clear boxes: squash (0.3 s), pop the
		/// flash and gold (0.1 s), hide the box, fade the flash (0.1 s). After a 0.2-second pause,
		/// the gold rises 532 units over 0.8 seconds while swinging left to x -100 and then right
		/// to 220, and is hidden at the end.
		/// </summary>
		public void KakusanTreasureBoxAnimation(){
			this.Find("KakusanTreasure/TreasureBox").transform.localScale	=	new Vector3(1f,1f,1f);
			
					Sound.OpenTreasureBox();
					Find("KakusanTreasure/TreasureBox").GetComponent<UISprite>().pivot	=	UIWidget.Pivot.Bottom;
					AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.3f, 1f, 0.6f,
						(float r) => {
							Find("KakusanTreasure/TreasureBox").transform.localScale	=	new Vector3(1f,r,1f);
						},
						() => {
							Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha	=	0;
							Find("KakusanTreasure/flash").SetActive(true);
							
							Find("KakusanTreasure/Gold").GetComponent<UISprite>().alpha	=	0;
							Find("KakusanTreasure/Gold").SetActive(true);
							
						}, "default");
					AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.1f, 1e-05f, 1f,
						(float r) => {
							if(r < 0.2f)
							{
								Find("KakusanTreasure/TreasureBox").transform.localScale	=	new Vector3(1f,0.6f+r,1f);
							}
							Find("KakusanTreasure/flash").transform.localScale	=	new Vector3(r,r,r);
							Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha	=	r;
							
							Find("KakusanTreasure/Gold").transform.localScale	=	new Vector3(r,r,r);
							Find("KakusanTreasure/Gold").GetComponent<UISprite>().alpha	=	r;
						},
						() => {
							Find("KakusanTreasure/TreasureBox").SetActive(false);
						}, "default");
					AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.1f, 1f, 0f,
						(float r) => {
							Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha	=	r;
						},
						() => {
							Find("KakusanTreasure/flash").SetActive(false);
						}, "default");
					AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.2f, 1f, 0f,
						(float r) => {
						},
						() => {
							AnimUtils.AddTweenTask("openTreasureY", Easing.Linear, Time.time, 0.8f, 0f, 532f,
								(float r) => {
									Find("KakusanTreasure/Gold").transform.localPosition	=	new Vector3(Find("KakusanTreasure/Gold").transform.localPosition.x,r,0);
								},
								() => {}, "default");
							AnimUtils.AddTweenTask("openTreasureX", Easing.QuadraticOut, Time.time, 0.4f, 0f, -100f,
								(float r) => {
									Find("KakusanTreasure/Gold").transform.localPosition	=	new Vector3(r,Find("KakusanTreasure/Gold").transform.localPosition.y,0);
								},
								() => {}, "default");
							AnimUtils.AddTweenTask("openTreasureX", Easing.QuadraticIn, Time.time, 0.4f, -100f, 220f,
								(float r) => {
									Find("KakusanTreasure/Gold").transform.localPosition	=	new Vector3(r,Find("KakusanTreasure/Gold").transform.localPosition.y,0);
								},
								() => {
									Find("KakusanTreasure/Gold").SetActive(false);
								}, "default");
						}, "default");
				}
		
		/////////////////////////
		///	オープニングイベント
		public void OpeningEvent(){
			// Starts the opening dialogue after a 0.1-second step with no title card. The
			// eventOpening flag makes EventNextLine read the opening script and call OpeningEnd at
			// its end.
			var iMobile		=	AdManager.GetInstance();
			iMobile.HideAll();
			
			eventOpening	=	true;
			
			Hide("Event/Title/Event_Title");
			Show("Event");
			Show("Event/Title");
			
			Hide("Event/BattleStart");
			Hide("Event/Talk/Komado");
			
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f,
				(float r) => {},
				() => {
					Hide("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");
					Hide("Event/Talk/textEnemy");
					Hide("Event/Talk/textGirl");
					Hide("Event/Talk/Komado");
					Hide("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Event_Window");
					Show("Event/Talk");
					talkMode = true;
					eventLine = 0;
					
					EventNextLine();
				}, "default");
		}
		/// <summary>
		/// Ends the opening and marks it viewed, which lets Loop run the full battle frame from
		/// then on.
		/// </summary>
		public void OpeningEnd	(){
			talkMode	=	false;
			eventOpening	=	false;
			
			Hide("Event");
			
			Sound.TestBGM();
			if(!UserData.GetOffAdFlag()){
				var iMobile		=	AdManager.GetInstance();
				iMobile.ShowSelect("IMobileIconAd_top");
			}
			
			UserData.SetOpeningViewed();
		}
		
		/////////////////////////
		///	エンディング１イベント
		public void Ending1Event(){
			// Ending 1 starts straight from the clear screen. It stops the clear animation, sets
			// the gray overlay opaque at once because no title fade plays, and opens the talk
			// after 0.1 seconds.
			var iMobile		=	AdManager.GetInstance();
			iMobile.HideAll();
			
			eventEnding1	=	true;
			
			clearLightFlag		=	false;
			
			Hide("ClearEffect");
			Hide("Event/Title/Event_Title");
			Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 1;
			Show("Event");
			Show("Event/Title");
			
			Hide("Event/BattleStart");
			Hide("Event/Talk/Komado");
			
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f,
				(float r) => {},
				() => {
					Hide("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");
					Hide("Event/Talk/textEnemy");
					Hide("Event/Talk/textGirl");
					Hide("Event/Talk/Komado");
					Hide("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Event_Window");
					Show("Event/Talk");
					talkMode = true;
					eventLine = 0;
					
					EventNextLine();
				}, "default");
		}
		/// <summary>
		/// Raises the game clear count before loading stage data, so the background and next enemy
		/// come from the new loop.
		/// </summary>
		public void Ending1End	(){
			talkMode	=	false;
			eventEnding1	=	false;
			
			Hide("Event");
			
			Sound.TestBGM();
			if(!UserData.GetOffAdFlag()){
				var iMobile		=	AdManager.GetInstance();
				iMobile.ShowSelect("IMobileIconAd_top");
			}
			
			UserData.SetGameClearCountUp();
			var stageData	=	StageSetting.GetPlayingStageData();
			this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData.background) as Texture2D;
			SetNextEnemy();
		}
		/////////////////////////
		///	エンディング２イベント
		public void Ending2Event(){
			// Ending 2 mirrors ending 1 and selects its own script and boss image through
			// eventEnding2.
			var iMobile		=	AdManager.GetInstance();
			iMobile.HideAll();
			
			eventEnding2	=	true;
			
			clearLightFlag		=	false;
			
			Hide("ClearEffect");
			Hide("Event/Title/Event_Title");
			Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 1;
			Show("Event");
			Show("Event/Title");
			
			Hide("Event/BattleStart");
			Hide("Event/Talk/Komado");
			
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f,
				(float r) => {},
				() => {
					Hide("Event/Talk/CharlotteBase");
					Hide("Event/Talk/enemy");
					Hide("Event/Talk/textEnemy");
					Hide("Event/Talk/textGirl");
					Hide("Event/Talk/Komado");
					Hide("Event/Talk/Komado/CharlotteBase");
					Show("Event/Talk/Event_Window");
					Show("Event/Talk");
					talkMode = true;
					eventLine = 0;
					
					EventNextLine();
				}, "default");
		}
		/// <summary>
		/// Unlike Ending1End, the clear count is not changed here before play continues with the
		/// next enemy.
		/// </summary>
		public void Ending2End	(){
			talkMode	=	false;
			eventEnding2	=	false;
			
			Hide("Event");
			
			Sound.TestBGM();
			if(!UserData.GetOffAdFlag()){
				var iMobile		=	AdManager.GetInstance();
				iMobile.ShowSelect("IMobileIconAd_top");
			}
			
			var stageData	=	StageSetting.GetPlayingStageData();
			this.Find("BackGround").GetComponent<UITexture>().mainTexture	=	Asset.Load(stageData.background) as Texture2D;
			SetNextEnemy();
		}
	}
}
