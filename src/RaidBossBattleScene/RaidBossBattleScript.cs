/*
 * Plays the raid boss battle as a chain of timed animations: a start banner, an optional summon
 * strike, optional bomb blasts, then a timed attack phase by the party's characters, ending in a
 * win or lose screen. The static effectSetting carries the boss HP and each phase's damage, and
 * every phase subtracts from its nowHp. Each phase queues AnimationController entries whose
 * completion callbacks start the next phase, so control moves from callback to callback rather
 * than through direct calls. Initialize wires the result-screen buttons, and OnChangeScenery
 * resets all state and starts the chain. Loop must run every frame, because it drives the
 * sequencer, the countdown, the aura activation and the win confetti.
 */
using UnityEngine;

using ScottGarland;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;

namespace RaidBossBattleScene{
	public class RaidBossBattleScript : SceneryBase , ISceneryBase {
		/// <summary>
		/// When set, OnChangeScenery shortens the attack phase and its minimum to 0.1 s. BattleEnd
		/// clears it, so it only applies to the next battle.
		/// </summary>
		public static bool effectCut = false;
		
		/// <summary>
		/// A non-zero id makes the win-screen tap call RaidBoss.PrizeGet with these three values
		/// instead of returning to the RaidBoss top scene.
		/// </summary>
		public static int directPrizeId = 0;
		public static int directPrizePoint = 0;
		public static int directPrizeBossLevel = 0;
		
		/// <summary>
		/// Static battle data. If it is still null when the scene opens, OnChangeScenery fills it
		/// with GetTestEffectData.
		/// </summary>
		public static EffectSetting effectSetting;
		
		/// <summary>
		/// Full length of the attack countdown in seconds. OnChangeScenery resets it to 8 or 0.1
		/// depending on effectCut.
		/// </summary>
		private float totalAnimationTime = 8.0f;
		/// <summary>
		/// Elapsed time that must pass before HP falling below zero can end the attack phase early.
		/// </summary>
		private float minAnimationTime = 1.0f;
		/// <summary>
		/// Seconds left in the countdown. Loop decreases it, and it also sets the time meter and
		/// the rest-time label.
		/// </summary>
		private float animationTime;
		/// <summary>
		/// Seconds since the countdown started. It is compared with minAnimationTime for the early
		/// win.
		/// </summary>
		private float progressAnimationTime;
		
		private bool enableTimeCountDown;
		private bool effectEnd;
		
		private bool enableKamiFubuki;
		
		/// <summary>
		/// HP captured when the attack phase starts. Loop derives the current HP from it together
		/// with the elapsed fraction of the countdown.
		/// </summary>
		private BigInteger hpBeforGirlsAttack;
		
		/// <summary>
		/// Cleared when the countdown ends, so queued character attack callbacks return early and
		/// stop switching animations.
		/// </summary>
		private bool enableGirlAttack = true;
		
		/// <summary>
		/// Countdown to the next 180-degree flip of Win/BigFlash. The first flip comes after 0.2 s,
		/// and Loop resets it to 0.1 s after each flip.
		/// </summary>
		private float bigFlashAnimationWait = 0.2f;
		
		/// <summary>
		/// Resting positions for Bomb1..Bomb6. Index 0 is unused, so each index matches the number
		/// in the object name.
		/// </summary>
		public Vector3[] bombPosition = {new Vector3(0f,0f,0f),
										 new Vector3(133f,53f,0f),
			                             new Vector3(58f,11f,0f),
			                             new Vector3(-62f,31f,0f),
			                             new Vector3(-27f,-4f,0f),
			                             new Vector3(78f,-33f,0f),
			                             new Vector3(169f,-4f,0f)
		                                };
		
		/// <summary>
		/// Positions of the explosion sprites Bomb1Effect..Bomb6Effect. Index 0 is unused.
		/// </summary>
		public Vector3[] bombEffectPosition = {new Vector3(0f,0f,0f),
			                             	   new Vector3(133f,-4f,0f),
			                                   new Vector3(58f,67f,0f),
			                                   new Vector3(-62f,67f,0f),
			                                   new Vector3(-27f,-70f,0f),
			                                   new Vector3(78f,22f,0f),
			                                   new Vector3(169f,32f,0f)
		                                      };
		
		/// <summary>
		/// The four arrays below are indexed by party slot 1..26. SetImageInitialize fills them,
		/// and AttackEffect reads them.
		/// </summary>
		private string[] attackEffectFileName = new string[27];
		private int[] attackEffectFrameCount = new int[27];
		private int[] attackEffectCount = new int[27];
		private string[] attackEffectSoundFileName = new string[27];
		
		/// <summary>
		/// Aura objects for slots 1..26, looked up once and kept in a static so later Initialize
		/// calls skip the lookup.
		/// </summary>
		public static GameObject[] auraGameObject = new GameObject[27];
		/// <summary>
		/// Set by SetImageInitialize for slots that have an aura. On the next Loop the matching
		/// object is activated and the flag is cleared.
		/// </summary>
		public static bool[] auraTrueFlag = new bool[27];
		
		/// <summary>
		/// "Union", "Dragon" or "Slime", chosen in SummonAnimation. It selects the cut-in objects
		/// and the attack sound.
		/// </summary>
		private string targetSummon = string.Empty;
		
		public RaidBossBattleScript (string layoutName) : base(layoutName)
		{
			
		}
		/// <summary>
		/// Static guard that lets the win-screen tap act only once per battle. OnChangeScenery
		/// clears it.
		/// </summary>
		private static bool antiDoubleTap = false;
		
		/// <summary>
		/// Sets up the member controller, caches aura objects and registers handlers for the win
		/// tap area and the lose-screen buttons and banners.
		/// </summary>
		public void Initialize () {
			BattleMemberController.Initialize();
			// Slot 1 being null stands for the whole cache being empty, so all 26 objects are
			// looked up together.
			if(auraGameObject[1] == null) {
				for(int I=1;I<=26;I++) {
					auraGameObject[I] = Find("Aura/Aura" + I);
				}
			}
			ClickEvent.SetOnClickEvent(Find("Win/dummy") , () => {
				if(antiDoubleTap) return;
				antiDoubleTap = true;
				if(directPrizeId==0) {
					SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossTop");	
				} else {
					RaidBoss.PrizeGet(directPrizeId,directPrizePoint,directPrizeBossLevel,RaidBossScene.RaidBossPrizeGetScript.selfBossFlag);
					
				}
			} , UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Lose/Button_Back") , () => {
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossTop");
			} , UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Lose/banner") , () => {
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossShop");
			} , UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Lose/banner2") , () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene" , "Shop");
			} , UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Lose/campaignBanner2") , () => {
				SceneControl.ChangeSceneWithBlackOut("ShopScene" , "StoneBuy");
			} , UIButtonMessage.Trigger.OnClick);
		}
		
		/// <summary>
		/// Entry point each time the scene is shown. It resets timing and flags, lays out sprites,
		/// chooses a lose banner and starts the opening animation.
		/// </summary>
		public void OnChangeScenery () {
			if(effectSetting == null) {
				effectSetting = GetTestEffectData();
			}
			
			// Any server error during the battle returns to the RaidBoss top scene.
			RaidBossSetting.ServerErrorAction = () => {
				Debug.Log("server error");
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossTop");
			};
			
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
			com.dornetro.unityLibraries.LS.Sound.Initialize();
			// The timing fields are reassigned on every entry, so an earlier effectCut run cannot
			// carry its short times into a normal battle.
			if(effectCut) {
				totalAnimationTime = 0.1f;
				minAnimationTime = 0.1f;
			} else {
				totalAnimationTime = 8.0f;
				minAnimationTime = 1.0f;
			}
			Find("BackGround").GetComponent<UITexture>().mainTexture = Asset.Load("reidboss") as Texture2D;
			// HP must be reset before SetImageInitialize, which sizes the HP meter from nowHp.
			effectSetting.nowHp = effectSetting.startHp;
			enableTimeCountDown = false;
			enableGirlAttack = true;
			enableKamiFubuki = false;
			effectEnd = false;
			antiDoubleTap = false;
			progressAnimationTime = 0f;
			SetImageInitialize();
			Hide("Win");
			Hide("Lose");
			// Unity's int Random.Range excludes the upper bound, so rand is 0, 1 or 2 and exactly
			// one of the three lose banners is shown.
			int rand = Random.Range(0,3);
			if(rand==0) {
				Show("Lose/banner");
				Hide("Lose/banner2");
				Hide("Lose/campaignBanner2");
			} else if(rand==1) {
				Hide("Lose/banner");
				Show("Lose/banner2");
				Hide("Lose/campaignBanner2");
			} else {
				Hide("Lose/banner");
				Hide("Lose/banner2");
				Show("Lose/campaignBanner2");
			}
			// Set after the effectCut branch so the countdown starts from the chosen length.
			animationTime = totalAnimationTime;
			AnimationStart();
		}
		
		/// <summary>
		/// Per-frame update. It advances the sequencer, activates flagged auras, animates the win
		/// confetti and the flash, and runs the attack countdown.
		/// </summary>
		public void Loop () {
			net.talvira.cs.game.IndependentModules.Sequencer.Update(Time.time);
			
			// Auras were deactivated while being set up. Activating them here, one frame later,
			// uses the flags set by SetImageInitialize.
			for(int I=1;I<=26;I++) {
				if(auraTrueFlag[I]) {
					auraTrueFlag[I]=false;
					auraGameObject[I].SetActive(true);
				}
			}
			
			
			if(enableKamiFubuki) {
				// Reset x positions for Storm1..Storm6 when they wrap around. Index 0 is unused.
				float[] xList = { 0f , -560f , 550f , -550f , 550f , -550f , 550f};
				for(int I=1;I<=6;I++) {
					// Each storm layer drifts left at I*40 px/s and falls at 300 px/s. For
					// example, Storm3 moves 120 px/s to the left.
					Find("Win/Storm"+I).transform.localPosition = new Vector3(Find("Win/Storm"+I).transform.localPosition.x - I*40*Time.deltaTime, Find("Win/Storm"+I).transform.localPosition.y - 300f * Time.deltaTime, Find("Win/Storm"+I).transform.localPosition.z);
					// Below y = -720 the layer jumps back to y = 720 at its xList x, so the
					// confetti keeps falling.
					if(Find("Win/Storm"+I).transform.localPosition.y < -720f) {
						Find("Win/Storm"+I).transform.localPosition = new Vector3(xList[I],720f, Find("Win/Storm"+I).transform.localPosition.z);
					}
					// The loop assumes every storm layer has at least 70 children. Child J spins
					// at 5*J degrees per second, so child 0 stays still.
					for(int J=0;J<70;J++) {
						Find("Win/Storm"+I).transform.GetChild(J).Rotate(0,0,Time.deltaTime * 5f * J);
					}
				}
			}
			
			bigFlashAnimationWait -= Time.deltaTime;
			if(bigFlashAnimationWait < 0) {
				bigFlashAnimationWait = 0.1f;
				Find("Win/BigFlash").transform.Rotate(0,0,180);
			}
			// Runs only during the attack phase and before the battle has ended.
			if(enableTimeCountDown && !effectEnd) {
				animationTime -= Time.deltaTime;
				progressAnimationTime += Time.deltaTime;
				
				// Time is up. The full girlsDamage is applied rather than the last fraction, so
				// the final HP does not depend on frame timing. BattleEnd then picks win or lose.
				if(animationTime < 0f) {
					Find("Time/Meter").transform.localScale = new Vector3(0f,1f,1f);
					enableTimeCountDown = false;
					enableGirlAttack = false;
					effectSetting.nowHp = hpBeforGirlsAttack - effectSetting.girlsDamage;
					if(effectSetting.nowHp<0) effectSetting.nowHp = 0;
					Find("EnemyData/Meter").transform.localScale = new Vector3(GetPercent(effectSetting.nowHp,effectSetting.maxHp),1f,1f);
					Find("EnemyData/RestTime").GetComponent<UILabel>().text = "0";
					BattleEnd();
					return;
				}
				
				// Elapsed fraction in hundredths of a percent, from 0 to 10000. With total 8 s and
				// 2 s elapsed: 2*100/8*100 = 2500.
				int rate = (int)((totalAnimationTime - animationTime) * 100 / totalAnimationTime * 100);
				
				// BigInteger division truncates. With girlsDamage 100000 and rate 2500, 25000 is
				// subtracted from the captured HP.
				effectSetting.nowHp = hpBeforGirlsAttack - ((effectSetting.girlsDamage * rate)/10000);
				
				// Early win needs HP strictly below zero and more than minAnimationTime elapsed.
				// Before that, a negative nowHp is left as it is, and GetPercent draws the meter
				// at 0.
				if(effectSetting.nowHp<0 && progressAnimationTime > minAnimationTime) {
					effectSetting.nowHp = 0;
					enableGirlAttack = false;
					BattleEnd();
					return;
				}
				
				Find("EnemyData/Meter").transform.localScale = new Vector3(GetPercent(effectSetting.nowHp,effectSetting.maxHp),1f,1f);
				Find("Time/Meter").transform.localScale = new Vector3(animationTime/totalAnimationTime,1f,1f);
				// Rounds the remaining time up for display: 7.3 s shows 8, and 0.2 s shows 1.
				Find("EnemyData/RestTime").GetComponent<UILabel>().text = string.Empty + ((int)animationTime + 1);
			}
		}
		
		
		/// <summary>
		/// Lays out the boss, bombs, characters, auras and effect sprites for a new battle, and
		/// sets effectSetting.enableBomb from the bomb damages.
		/// </summary>
		public void SetImageInitialize () {
			if(effectSetting.bossType == RaidBossSetting.BossType.Dragon) {
				Find("Boss/Boss").GetComponent<UISprite>().spriteName = "RaidBossBattle_BossDragon";
			} else {
				Find("Boss/Boss").GetComponent<UISprite>().spriteName = "RaidBossBattle_BossSlime";
			}
			
			Find("EnemyData/Meter").transform.localScale = new Vector3(GetPercent(effectSetting.nowHp,effectSetting.maxHp),1f,1f);
			
			Hide("Summon");
			Hide("SummonEffect");
			
			for(int I=1;I<=6;I++) {
				// A bomb appears only if its damage is non-zero.
				Find("Bomb/Bomb"+I).SetActive(effectSetting.bombDamage[I]!=0);
				Find("Bomb/Bomb"+I).transform.localPosition = bombPosition[I];
				Hide("Bomb/Bomb"+I+"Effect");
				Find("Bomb/Bomb"+I).GetComponent<UISprite>().color = new Color(1f,1f,1f);
				Find("Bomb/Bomb"+I+"Effect").transform.localPosition = bombEffectPosition[I];
				
				// Sets enableBomb when any bomb has damage. This method never clears it.
				if(effectSetting.bombDamage[I] != 0) {
					effectSetting.enableBomb = true;
				}
			}
			for(int I=1;I<=26;I++) {
				// Slots beyond the party size are hidden, and their auras are turned off.
				if(I > BattleMemberController.Count) {
					
					Hide("SSChara/Chara"+I);
					auraGameObject[I].SetActive(false);
					
				} else {
					
					//girls set position
					Find("SSChara/Chara"+I).transform.localPosition = TopScene.CharacterPosition.positionList[BattleMemberController.Count][I-1];
					// positionList and layerList are indexed first by party size and then by the
					// zero-based slot, so each party size has its own layout.
					Find("SSChara/Chara" + I).layer = TopScene.CharacterPosition.layerList[BattleMemberController.Count][I-1];
					
					BattleMemberController.SetCharacterObject(I , Find("SSChara/Chara"+I));
					
					//set effect
					string effectName = BattleMemberController.GetBattleMemberRealGirlData(I).attackEffectName;
					// The character's attackEffectName is the key into
					// AttackEffectSetting.effectSetting. Its atlas is found in the scene by
					// atlasName, and its frames are named effectName_1, effectName_2 and so on.
					AttackEffectSetting.EffectSettingBase effectBase = AttackEffectSetting.effectSetting[effectName];
					Find("attackEffect/Effect_"+I).GetComponent<UISprite>().atlas = GameObject.Find(effectBase.atlasName).GetComponent<UIAtlas>();
					Find("attackEffect/Effect_"+I).GetComponent<UISprite>().spriteName = effectName + "_1";
					Find("attackEffect/Effect_"+I).GetComponent<UISprite>().MakePixelPerfect();
					Find("attackEffect/Effect_"+I).transform.localScale = new Vector3(1.5f,1.5f,1.5f);
					
					attackEffectFileName[I] = effectName;
					attackEffectFrameCount[I] = effectBase.frameCount;
					attackEffectSoundFileName[I] = effectBase.soundFileName;
					attackEffectCount[I] = BattleMemberController.GetBattleMemberRealGirlData(I).attackCount;
					
					//set aura
					if(BattleMemberController.GetBattleMemberRealGirlData(I).auraNumber != -1) {
						// The aura is placed 110 units below the character, on the layer one lower
						// than the character's, and moved under the matching Aura_Layer object.
						// Loop activates it later.
						auraGameObject[I].SetActive(false);
						auraTrueFlag[I]=true;
						auraGameObject[I].GetComponent<UISprite>().spriteName = BattleMemberController.GetBattleMemberRealGirlData(I).uniqueName+"_aura_" + BattleMemberController.GetBattleMemberRealGirlData(I).auraNumber;
						auraGameObject[I].transform.localPosition = new Vector3(
							TopScene.CharacterPosition.positionList[BattleMemberController.Count][I-1].x , 
			                TopScene.CharacterPosition.positionList[BattleMemberController.Count][I-1].y - 110 ,
			                TopScene.CharacterPosition.positionList[BattleMemberController.Count][I-1].z);
						auraGameObject[I].GetComponent<UISprite>().depth = 1;
						auraGameObject[I].layer = TopScene.CharacterPosition.layerList[BattleMemberController.Count][I-1]-1;
						
						auraGameObject[I].transform.parent = Find("Aura_Layer" + (TopScene.CharacterPosition.layerList[BattleMemberController.Count][I-1]-1)).transform;
					}else {
						auraGameObject[I].SetActive(false);
					}
					//effect
					Find("SSChara/Chara"+I).GetComponent<SsSprite>().Animation = (Asset.Load(BattleMemberController.GetBattleMemberRealGirlData(I).SSFileName + "_wait_ssa" , typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
				}
			}
			
			
			// Damage and attack effect sprites start hidden for all 26 slots, whatever the party
			// size.
			for(int I=1;I<=26;I++) {
				Hide("DamageEffect/Damage_"+I);
				Hide("attackEffect/Effect_"+I);
			}
			
			Hide("CuiIn");
			
			// The start banner begins on an opaque gray backdrop with the banner text invisible.
			// AnimationStart fades these.
			Find("BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1f;
			Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 0f;
			Show("BattleStart");

			Find("EnemyData/RestTime").GetComponent<UILabel>().text = string.Empty + ((int)totalAnimationTime + 1);
		}
		
		/// <summary>
		/// Returns now/max as a float clamped to 0..1 with four decimal places. The ratio is scaled
		/// to 10000 in BigInteger, so huge HP values never need to fit a float. For example,
		/// 800000/1000000 gives 8000, so 0.8 is returned.
		/// </summary>
		public float GetPercent(BigInteger now , BigInteger max) {
			float result = 1f;
			// A zero max returns 0 instead of dividing by zero.
			if(max == 0) {
				return 0;
			}
			BigInteger number = now*10000/max;
			
			// If the scaled value cannot be parsed as a float, the exception is logged and 0 is
			// returned.
			try {
				result = (float.Parse(number.ToString()));
			} catch(System.Exception e) {
				Debug.Log(e);
				return 0;
			}
			result = result / 10000f;
			if(result < 0) result = 0;
			if(result > 1) result = 1;
			
			return result;
		}
		
		/// <summary>
		/// Queues the two-part start banner. Its final completion callback chooses the first battle
		/// phase.
		/// </summary>
		private void AnimationStart () {
			// Text grows vertically from 0 to full height over 0.5 s. When it finishes, a BGMStop
			// entry stops the background music.
			AnimationController.Add("BattleStart" , 0.5f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 0f , 1f , () => {
				Find("BattleStart/BattleStart").transform.localScale = new Vector3(1f,0f,1f);
				Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1f;
				Show("BattleStart");
			} , (float r) => {
				Find("BattleStart/BattleStart").transform.localScale = new Vector3(1f,r,1f);
			} , () => {
				
				AnimationController.Add("BGMStop" , 0.2f , net.talvira.cs.game.IndependentModules.Easing.QuadraticIn , 
				                        0.0f , 0f , 1f , () => {
					com.dornetro.unityLibraries.LS.Sound.StopBGM();
				} , (float r) => {
				} , () => {
				});
				
				
			});
			
			// Text and backdrop fade out while the text scales up to 101x. Summon comes first if
			// either summon flag is set, otherwise bombs if any, otherwise the attack phase.
			AnimationController.Add("BattleStart" , 0.6f , net.talvira.cs.game.IndependentModules.Easing.QuadraticIn , 
			                        0.5f , 0f , 1f , () => {
				Sound.RaidBossBattle();
			} , (float r) => {
				Find("BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1f-r;
				Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1f-r;
				Find("BattleStart/BattleStart").transform.localScale = new Vector3(1f+(r*100),1f+(r*100),1f+(r*100));
			} , () => {
				if(effectSetting.enableCommonDragon || effectSetting.enableCommonSlime) {
					SummonAnimation();
				} else if(effectSetting.enableBomb){
					BombAnimation();
				} else {
					GirlsAnimation();
				}
			});
		}
		
		/// <summary>
		/// Picks the summon, fades its sprite in from black, then starts the cut-in.
		/// </summary>
		private void SummonAnimation () {
			if(effectSetting.enableCommonDragon && effectSetting.enableCommonSlime) {
				targetSummon = "Union";
			} else if(effectSetting.enableCommonDragon || !effectSetting.enableCommonSlime) {
				targetSummon = "Dragon";
			} else {
				targetSummon = "Slime";
			}
			
			Find("Summon/Summon").GetComponent<UISprite>().spriteName = "summon" + targetSummon;
			Find("Summon/Summon").GetComponent<UISprite>().color = new Color(0f,0f,0f);
			Find("Summon/Summon").GetComponent<UISprite>().alpha = 0f;
			Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = 0f;
			Show("Summon");
			
			// The backdrop fades to opaque over 0.5 s, while the summon sprite fades in over 1 s,
			// brightens from black to white over 0.5 s and pauses 0.3 s before the cut-in.
			AnimationController.Add("SummonBackAlpha" , 0.5f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        1f , 0f , 1f , () => {
			} , (float r) => {
				Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = r;
			} , () => {
			});
			
			AnimationController.Add("SummonIn" , 1.0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 0f , 1f , () => {
			} , (float r) => {
				Find("Summon/Summon").GetComponent<UISprite>().alpha = r;
			} , () => {
			});
			AnimationController.Add("SummonIn" , 0.0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 0f , 1f , () => {
			} , (float r) => {
				Find("Summon/Summon").GetComponent<UISprite>().color = new Color(r,r,r);
			} , () => {
			});
			
			AnimationController.Add("SummonIn" , 0.3f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0f , 0f , 1f , () => {
			} , (float r) => {
			} , () => {
				SummonCuiIn();
			});
		}
		
		/// <summary>
		/// Plays the cut-in slide, then SummonAttack. Each part slides to center and then off the
		/// far side in two 0.5 s moves.
		/// </summary>
		public void SummonCuiIn () {
			Hide("CuiIn/Slime");
			Hide("CuiIn/Union");
			Hide("CuiIn/Dragon");
			
			// Single summon: the backdrop goes 2240 → 0 → -2240 and the character goes -1400 → 0 →
			// 1400.
			if(targetSummon != "Union") {
				Find("CuiIn/"+targetSummon+"/Back").transform.localPosition = new Vector3(2240f,0f,0f);
				Find("CuiIn/"+targetSummon+"/Chara").transform.localPosition = new Vector3(-1400f,0f,0f);
				
				Show("CuiIn/"+targetSummon);
				Show("CuiIn");
				
				AnimationController.Add("SummonBack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2Out , 
				                        0.5f , 2240f , 0f , () => {
				} , (float r) => {
					Find("CuiIn/"+targetSummon+"/Back").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonBack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2In , 
				                        0.5f , 0f , -2240f , () => {
				} , (float r) => {
					Find("CuiIn/"+targetSummon+"/Back").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonChara" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2Out , 
				                        0.5f , -1400f , 0f , () => {
				} , (float r) => {
					Find("CuiIn/"+targetSummon+"/Chara").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonChara" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2In , 
				                        0.5f , 0f , 1400f , () => {
				} , (float r) => {
					Find("CuiIn/"+targetSummon+"/Chara").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
					SummonAttack();
				});
			} else {
				// Union: the dragon and slime parts use the same interpolated values, but the
				// dragon ones are negated, so each pair enters from opposite sides.
				Find("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(-2240f,0f,0f);
				Find("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(2240f,0f,0f);
				
				Find("CuiIn/Union/Dragon").transform.localPosition = new Vector3(1400f,0f,0f);
				Find("CuiIn/Union/Slime").transform.localPosition = new Vector3(-1400f,0f,0f);
				
				Show("CuiIn/Union");
				Show("CuiIn");
				
				AnimationController.Add("SummonBack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2Out , 
				                        0.5f , 2240f , 0f , () => {
				} , (float r) => {
					Find("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(r*-1,0f,0f);
					Find("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonBack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2In , 
				                        0.5f , 0f , -2240f , () => {
				} , (float r) => {
					Find("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(r*-1,0f,0f);
					Find("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonChara" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2Out , 
				                        0.5f , -1400f , 0f , () => {
				} , (float r) => {
					Find("CuiIn/Union/Dragon").transform.localPosition = new Vector3(r*-1,0f,0f);
					Find("CuiIn/Union/Slime").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
				});
				
				AnimationController.Add("SummonChara" , 0f , net.talvira.cs.game.IndependentModules.Easing.Exponential2In , 
				                        0.5f , 0f , 1400f , () => {
				} , (float r) => {
					Find("CuiIn/Union/Dragon").transform.localPosition = new Vector3(r*-1,0f,0f);
					Find("CuiIn/Union/Slime").transform.localPosition = new Vector3(r,0f,0f);
				} , () => {
					SummonAttack();
					Hide("CuiIn");

				});
			}
			
		}
		
		/// <summary>
		/// The summon lunges 420 units right and back. The hit is applied between the two moves,
		/// and the bomb phase and summon fade-out follow.
		/// </summary>
		public void SummonAttack () {
			System.Action SEFunction = () => {
				
			};
			// Union keeps the empty action, so it plays no lunge sound.
			if(targetSummon == "Slime") {
				SEFunction = () => {
					Sound.SummonSlimeAttackSE();
				};
			}else if(targetSummon == "Dragon") {
				SEFunction = () => {
					Sound.SummonDragonAttackSE();
				};
			}
			
			AnimationController.Add("SummonAttack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.15f , 0f , 420f , () => {
			SEFunction();
			}, (float r) => {
				Find("Summon/Summon").transform.localPosition = new Vector3(r,0f,0f);
			} , () => {
				SummonAttackEffect();
				// If SommonDamage takes HP below zero, HP is clamped and BattleEnd runs. The later
				// BombAnimation call then reaches GirlsAnimation, which does nothing once the
				// battle has ended.
				effectSetting.nowHp -= effectSetting.SommonDamage;
				
				if(effectSetting.nowHp<0) {
					effectSetting.nowHp = 0;
					BattleEnd();
				} else {
					Find("EnemyData/Meter").transform.localScale = new Vector3(GetPercent(effectSetting.nowHp,effectSetting.maxHp),1f,1f);
					EnemyVibration();
				}
			});
			AnimationController.Add("SummonAttack" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.2f , 420f , 0f , () => {
			} , (float r) => {
				Find("Summon/Summon").transform.localPosition = new Vector3(r,0f,0f);
			} , () => {
				// BombAnimation starts the attack phase itself when no bomb has damage.
				BombAnimation();
				SummonOut();

			});
		}
		
		public void SummonOut () {
			AnimationController.Add("SummonOut" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 1f , 0f , () => {
			} , (float r) => {
				Find("Summon/Summon").GetComponent<UISprite>().alpha = r;
				Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = r;
			} , () => {
				Hide("Summon");
			});
			
		}
		
		/// <summary>
		/// Plays the summon hit flipbook. The type is chosen from the two flags again rather than
		/// from targetSummon: Union has 9 frames, Dragon and Slime have 8.
		/// </summary>
		public void SummonAttackEffect () {
			string effectName = string.Empty;
			int count = 0;
			System.Action SEFunction = () => {
				
			};
			if(effectSetting.enableCommonDragon && effectSetting.enableCommonSlime) {
				effectName = "Union_";
				count = 9;
				SEFunction = () => {
					Sound.SummonUnionAttackEffectSE();
				};
				Find("SummonEffect/Effect").transform.localPosition = new Vector3(Find("SummonEffect/Effect").transform.localPosition.x , 0f , 0f);
			} else if(effectSetting.enableCommonDragon && !effectSetting.enableCommonSlime) {
				effectName = "Dragon_";
				count = 8;
				SEFunction = () => {
					Sound.SummonDragonAttackEffectSE();
				};
				Find("SummonEffect/Effect").transform.localPosition = new Vector3(Find("SummonEffect/Effect").transform.localPosition.x , 0f , 0f);
			} else {
				effectName = "Slime_";
				count = 8;
				SEFunction = () => {
					Sound.SummonSlimeAttackEffectSE();
				};
				Find("SummonEffect/Effect").transform.localPosition = new Vector3(Find("SummonEffect/Effect").transform.localPosition.x , 0f , 0f);
			}
			// r runs from 1 to count+0.99 over 0.07 s per frame, and (int)r picks the frame. For
			// Union that is frames 1..9 over 0.63 s, with the last frame shown for its full share.
			AnimationController.Add("SummonAttackEffect" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.07f*count , 1f , 0.99f + count, () => {
				Find("SummonEffect/Effect").GetComponent<UISprite>().spriteName = effectName + 1;
				Show("SummonEffect");
				SEFunction();
			}, (float r) => {
				Find("SummonEffect/Effect").GetComponent<UISprite>().spriteName = effectName + (int)r;
			} , () => {
				Hide("SummonEffect");
			});
		}
		
		/// <summary>
		/// Plays every bomb with non-zero damage. The first bomb to finish starts the attack phase.
		/// </summary>
		private void BombAnimation () {
			if(!effectSetting.enableBomb) {
				GirlsAnimation();
				return;
			}
			// Captured by all the bomb closures, so only the first completed explosion calls
			// GirlsAnimation.
			bool girlAnimationStartFlag = false;
			
			for(int I=1;I<=6;I++) {
				if(effectSetting.bombDamage[I] == 0) continue;
				int i_copy = I;
				// After a random 0–0.3 s delay, the bomb turns from white to red over 0.6 s while
				// its x jitters by -5..4 units.
				AnimationController.Add("bomb"+i_copy , Random.Range(0f,0.3f) , net.talvira.cs.game.IndependentModules.Easing.Linear , 
										0.6f , 1f , 0f , () => {
										Show("Bomb/Bomb"+i_copy);
						Hide("Bomb/Bomb"+i_copy+"Effect");
				} , (float r) => {
					Find("Bomb/Bomb"+i_copy).GetComponent<UISprite>().color = new Color(1,r,r);
					Find("Bomb/Bomb"+i_copy).transform.localPosition = new Vector3(bombPosition[i_copy].x + Random.Range(-5,5),bombPosition[i_copy].y,0);
				} , () => {
				});
				// Explosion flipbook: r goes from 1 to 9.9, so frames 1..9 of
				// RaidBossBattle_Bomb{i}Effect are shown over 0.6 s.
				AnimationController.Add("bomb"+i_copy , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
										0.6f , 1f , 9.9f , () => {
					
					// Only slots 2, 3, 5 and 6 subtract their bombDamage. Slots 1 and 4 explode
					// without changing HP.
					if(i_copy == 2 || i_copy==3 || i_copy == 5 || i_copy == 6) {
						effectSetting.nowHp -= effectSetting.bombDamage[i_copy];
					}
					if(effectSetting.nowHp<0) {
						effectSetting.nowHp = 0;
						BattleEnd();
					} else {
						Find("EnemyData/Meter").transform.localScale = new Vector3(GetPercent(effectSetting.nowHp,effectSetting.maxHp),1f,1f);
						EnemyVibration();
						Hide("Bomb/Bomb"+i_copy);
						Show("Bomb/Bomb"+i_copy+"Effect");
						
						// Picks one of three sounds by slot: i%3+1, so slot 5 plays bomb3_ and
						// slot 3 plays bomb1_.
						com.dornetro.unityLibraries.LS.Sound.PlaySE("Common/Sound/RaidBoss/bomb" + (i_copy%3 + 1) + "_" , 1 , 0.7f);
					}
				} , (float r) => {
					Find("Bomb/Bomb"+i_copy+"Effect").GetComponent<UISprite>().spriteName = "RaidBossBattle_Bomb" + i_copy + "Effect" + (int)r;
				} , () => {
					Hide("Bomb/Bomb"+i_copy+"Effect");
					if(!girlAnimationStartFlag) {
						GirlsAnimation();
						girlAnimationStartFlag = true;
					}
				});

			}
		}
		
		/// <summary>
		/// Starts the timed attack phase. HP during this phase follows the countdown in Loop, not
		/// these visual attacks, which only switch animations and play effects.
		/// </summary>
		private void GirlsAnimation () {
			if(effectEnd) return;
			// Per-slot random start delays of 0.2–3 s and pauses of 1–5 s between attacks, indexed
			// 1..party size.
			float[] waitTime = new float[27];
			float[] attackWait = new float[27];
			
			for(int I=1;I<=BattleMemberController.Count;I++) {
				waitTime[I] = Random.Range(0.2f,3.0f);
				attackWait[I] = Random.Range(1f,5f);
			}
			// Slot 1 always starts attacking after 0.2 s.
			waitTime[1] = 0.2f;
			
			// HP is captured before the countdown starts, so Loop subtracts girlsDamage from the
			// HP left after the summon and bombs.
			hpBeforGirlsAttack = effectSetting.nowHp;
			enableTimeCountDown = true;
			for(int I=1;I<=BattleMemberController.Count;I++) {
				int i_copy = I;
				// Each character's steps are queued under its own name, "girl"+slot. This first
				// entry is the start delay.
				AnimationController.Add("girl"+i_copy , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
										waitTime[i_copy] , 1f , 0f , () => {
				} , (float r) => {
				} , () => {
				});
			}
			// Five attack cycles per character: attack01, then attack02 with its effect, then
			// attack03 after attackCount*0.2 s, then the wait pose, then the slot's pause.
			for(int I=1;I<=5;I++) {
				
				for(int J=1; J<=BattleMemberController.Count; J++) {
					int i_copy = J;
					AnimationController.Add("girl"+i_copy , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
											0.2f , 1f , 0f , () => {
						if(!enableGirlAttack) return;
						Find("SSChara/Chara"+i_copy).GetComponent<SsSprite>().Animation = (Asset.Load(BattleMemberController.GetBattleMemberRealGirlData(i_copy).SSFileName + "_attack01_ssa" , typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
					} , (float r) => {
					} , () => {
						if(!enableGirlAttack) return;
						Find("SSChara/Chara"+i_copy).GetComponent<SsSprite>().Animation = (Asset.Load(BattleMemberController.GetBattleMemberRealGirlData(i_copy).SSFileName + "_attack02_f6_ssa" , typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
						AttackEffect(i_copy);
					});
					AnimationController.Add("girl"+i_copy , BattleMemberController.GetBattleMemberRealGirlData(i_copy).attackCount*0.2f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
											 0.2f , 1f , 0f , () => {
					} , (float r) => {
					} , () => {
						if(!enableGirlAttack) return;
						Find("SSChara/Chara"+i_copy).GetComponent<SsSprite>().Animation = (Asset.Load(BattleMemberController.GetBattleMemberRealGirlData(i_copy).SSFileName + "_attack03_ssa" , typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
					});
					AnimationController.Add("girl"+i_copy , 0.2f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
											 0f , 1f , 0f , () => {
					} , (float r) => {
					} , () => {
						// This return to the wait pose is not gated by enableGirlAttack, so
						// characters settle into idle after the countdown ends.
						Find("SSChara/Chara"+i_copy).GetComponent<SsSprite>().Animation = (Asset.Load(BattleMemberController.GetBattleMemberRealGirlData(i_copy).SSFileName + "_wait_ssa" , typeof(GameObject)) as GameObject).GetComponent<SsSprite>().Animation;
					});
					// The same random pause is used for all five cycles of a slot.
					AnimationController.Add("girl"+i_copy , attackWait[J] , net.talvira.cs.game.IndependentModules.Easing.Linear , 
											 0.0f , 1f , 0f , () => {
					} , (float r) => {
					} , () => {
					});
				}
				
			}
			
		}
		
		/// <summary>
		/// Plays the slot's effect flipbook attackCount times. Each run shows frames 1..frameCount
		/// at a random position, shakes the boss and plays the slot's sound.
		/// </summary>
		public void AttackEffect (int number) {
			for(int I=1;I<=attackEffectCount[number];I++) {
				AnimationController.Add("attackEffect"+number , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
										attackEffectFrameCount[number]*AttackEffectSetting.frameTime , 1f , attackEffectFrameCount[number]+0.9f, () => {
					Find("attackEffect/Effect_"+number).transform.localPosition = AttackEffectSetting.GetRandomPosition();
					Show("attackEffect/Effect_"+number);
					EnemyVibration();
					Sound.AttackEffectSE(attackEffectSoundFileName[number]);
				}, (float r) => {
					Find("attackEffect/Effect_"+number).GetComponent<UISprite>().spriteName = attackEffectFileName[number] + "_" + (int)r;
				} , () => {
					Hide("attackEffect/Effect_"+number);
				});
			}
		}
		
		/// <summary>
		/// Shakes the boss horizontally around x = 610 by -10..9 units for 0.1 s, then puts it back
		/// at 610.
		/// </summary>
		private void EnemyVibration () {
			AnimationController.Add("EnemyVibration" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
									0.1f , 1f , 0f , () => {
									
				} , (float r) => {
					Find("Boss/Boss").transform.localPosition = new Vector3(610 + Random.Range(-10 ,10) ,0, 0) ;
				} , () => {
					Find("Boss/Boss").transform.localPosition = new Vector3(610,0,0);
					
				});
		}
		
		/// <summary>
		/// Several phases can end the battle. Because of the effectEnd guard, only the first call
		/// decides the outcome.
		/// </summary>
		private void BattleEnd () {
			if(effectEnd) return;
			effectEnd = true;
			// Drops pending shakes so the boss stays at rest on the result screen.
			net.talvira.cs.game.IndependentModules.Sequencer.Reset("EnemyVibration");
			effectCut = false;
			
			// A win requires HP exactly 0. Every ending path clamps HP below zero to 0, and any HP
			// left is a loss.
			if(effectSetting.nowHp == 0){
				WinAnimation();
			} else {
				LoseAnimation();
			}
		}
		
		/// <summary>
		/// Shows the win screen: the boss turns red and fades, the backdrop darkens, then the
		/// confetti, flashes and tap area appear with the fanfare.
		/// </summary>
		private void WinAnimation () {
			Find("EnemyData/Meter").transform.localScale = new Vector3(0f,1f,1f);
			Hide("Win/BigKirakira");
			Hide("Win/BigFlash");
			Hide("Win/Storm1");
			Hide("Win/Storm2");
			Hide("Win/Storm3");
			Hide("Win/Storm4");
			Hide("Win/Storm5");
			Hide("Win/Storm6");
			
			Find("Win/alpha_gray").GetComponent<UISprite>().alpha = 0f;
			
			Find("Win/Text_Win1").GetComponent<UISprite>().alpha = 0f;
			Find("Win/Text_Win2").GetComponent<UISprite>().alpha = 0f;
			Find("Win/Text_Win3").GetComponent<UISprite>().alpha = 0f;
			Find("Win/Text_Win4").GetComponent<UISprite>().alpha = 0f;
			Find("Win/Text_Win1").transform.localScale = new Vector3(5f,5f,5f);
			Find("Win/Text_Win2").transform.localScale = new Vector3(5f,5f,5f);
			Find("Win/Text_Win3").transform.localScale = new Vector3(5f,5f,5f);
			Find("Win/Text_Win4").transform.localScale = new Vector3(5f,5f,5f);
			Show("Win");
			AnimationController.Add("BossDead" , 0.1f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 1f , 0f , () => {
				Find("Boss/Boss").GetComponent<UISprite>().color = Color.red;
			} , (float r) => {
				Find("Boss/Boss").GetComponent<UISprite>().alpha = r;
			} , () => {
			});
			
			AnimationController.Add("winAlphaGlay" , 0.6f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0.5f , 0f , 1f , () => {
			} , (float r) => {
				Find("Win/alpha_gray").GetComponent<UISprite>().alpha = r;
			} , () => {
			});
			
			Find("Win/Text_Win1").transform.localScale = new Vector3(1f,1f,1f);
			Find("Win/Text_Win2").transform.localScale = new Vector3(1f,1f,1f);
			Find("Win/Text_Win3").transform.localScale = new Vector3(1f,1f,1f);
			Find("Win/Text_Win4").transform.localScale = new Vector3(1f,1f,1f);
			Find("Win/Text_Win1").GetComponent<UISprite>().alpha = 1f;
			Find("Win/Text_Win2").GetComponent<UISprite>().alpha = 1f;
			Find("Win/Text_Win3").GetComponent<UISprite>().alpha = 1f;
			Find("Win/Text_Win4").GetComponent<UISprite>().alpha = 1f;
			
			// Zero-length entry whose completion reveals the effects. It also shows Win/dummy, the
			// tap target registered in Initialize, and enables the confetti motion in Loop.
			AnimationController.Add("kamihubuki" , 0f , net.talvira.cs.game.IndependentModules.Easing.Linear , 
			                        0f , 0f , 1f , () => {
			} , (float r) => {
			} , () => {
				Show("Win/Storm1");
				Show("Win/Storm2");
				Show("Win/Storm3");
				Show("Win/Storm4");
				Show("Win/Storm5");
				Show("Win/Storm6");
				Show("Win/BigKirakira");
				Show("Win/BigFlash");
				Show("Win/dummy");
				Sound.Fanfare();
				Sound.RaidBoss_WinSE();
				enableKamiFubuki = true;
			});
			
		}
		
		/// <summary>
		/// Shows the lose screen, with its backdrop, time-up text and back button fully visible at
		/// once.
		/// </summary>
		private void LoseAnimation () {
			Find("Lose/alpha_gray").GetComponent<UISprite>().alpha = 0f;
			Find("Lose/Text_TimeUp").GetComponent<UISprite>().alpha = 0f;
			
			Find("Lose/Text_TimeUp").transform.localPosition = new Vector3(0,140,0);
			
			Hide("Lose/Button_Back");
			
			Show("Lose");
			
			Find("Lose/Text_TimeUp").transform.localPosition = new Vector3(0,130,0);
			
			
			Find("Lose/alpha_gray").GetComponent<UISprite>().alpha = 1f;
			Find("Lose/Text_TimeUp").GetComponent<UISprite>().alpha = 1f;
			Show("Lose/Button_Back");
		}
		
		/// <summary>
		/// Battle values shared by all phases. startHp is copied to nowHp on entry, and each phase
		/// subtracts from nowHp.
		/// </summary>
		public class EffectSetting {
			public BigInteger maxHp;
			public BigInteger startHp;
			
			public BigInteger nowHp;
			
			public BigInteger SommonDamage = new BigInteger("0");
			/// <summary>
			/// Indexed 1..6 to match Bomb1..Bomb6. Index 0 is unused. Slots left at zero are hidden
			/// and skipped.
			/// </summary>
			public BigInteger[] bombDamage = { new BigInteger("0") , new BigInteger("0") , new BigInteger("0") , new BigInteger("0") , new BigInteger("0") , new BigInteger("0") , new BigInteger("0") };
			/// <summary>
			/// Derived by SetImageInitialize from the bomb damages.
			/// </summary>
			public bool enableBomb = false;
			public BigInteger girlsDamage;
			
			public bool enableCommonDragon;
			public bool enableCommonSlime;
			public RaidBossSetting.BossType bossType;
		}
		
		/// <summary>
		/// Fallback data used when no setting was supplied. Traced: 800000 minus 10000 (Union
		/// summon) is 790000, bombs 2, 3, 5 and 6 take 16000 more to 774000, and the attack phase
		/// takes 100000 to 674000, so the battle ends in a loss.
		/// </summary>
		private EffectSetting GetTestEffectData () {
			EffectSetting effectSetting = new EffectSetting();
			effectSetting.maxHp = new BigInteger("1000000");
			effectSetting.startHp = new BigInteger("800000");
			effectSetting.SommonDamage = new BigInteger("10000");
			effectSetting.bombDamage[1] = new BigInteger("1000");
			effectSetting.bombDamage[2] = new BigInteger("2000");
			effectSetting.bombDamage[3] = new BigInteger("3000");
			effectSetting.bombDamage[4] = new BigInteger("4000");
			effectSetting.bombDamage[5] = new BigInteger("5000");
			effectSetting.bombDamage[6] = new BigInteger("6000");
			effectSetting.girlsDamage = new BigInteger("100000");
			
			effectSetting.enableCommonDragon = true;
			effectSetting.enableCommonSlime = true;
			effectSetting.bossType = RaidBossSetting.BossType.Dragon;
			
			return effectSetting;
		}
		
	}
}
