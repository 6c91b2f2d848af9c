/*
 * Runs the single on-screen enemy as shared static state. Callers first register the sprite with
 * SetEnemyObject, then load an enemy with SetNewEnemy or SetNewEnemyWidthAnimatin. Hits arrive
 * through AddDamage and SetDamageAction, while Loop drives the hit shake each frame. HP is held as
 * BigInteger and handed to the meter as a 0–1 fraction. When HP reaches zero and deaths are
 * enabled, a normal enemy grants its treasure, raises drop flags and fades out before
 * waitingNextEnemy is set, while a boss clears the stage instead; status and noMoreAttack decide
 * which hits count during entry and death.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;

public class EnemyController {
	/// <summary>
	/// Only Normal accepts damage in AddDamage; FrameIn lasts while an entry tween runs, and Death
	/// lasts from the kill until a reset or a new enemy.
	/// </summary>
	public static EnemyStatus status = EnemyStatus.Normal;
	
	/// <summary>
	/// Starts at zero and is replaced by each enemy load; it is the divisor in GetHpPercent.
	/// </summary>
	private static BigInteger maxHp = new BigInteger("0");
	private static BigInteger leftHp;
	private static StageSetting.EnemySettingBase enemyData;
	private static StageSetting.treasureSetting treasureData;
	
	/// <summary>
	/// Nearly every method here dereferences this, so SetEnemyObject has to run before any of them.
	/// </summary>
	private static GameObject enemyImageObject;
	
	
	/// <summary>
	/// Anchor positions for normal enemies and for bosses; each load copies one of them into
	/// enemyBasePosition.
	/// </summary>
	private static Vector3 enemyPosition = new Vector3(360,-20,0);
	private static Vector3 bossPosition = new Vector3(440,50,0);
	
	/// <summary>
	/// The point the shake jitters around and entry tweens offset from. It is first taken from the
	/// registered object, then set per enemy.
	/// </summary>
	private static Vector3 enemyBasePosition;
	
	public static bool IsBoss = false;
	
	public static bool noMoreAttack = false;
	public static bool waitingNextEnemy = false;
	public static bool waitingStageClear = false;
	
	/// <summary>
	/// Length in seconds of one hit shake; SetDamageAction restarts the countdown at this value.
	/// </summary>
	private static float damageAnimationTime = 0.2f;
	private static float damageAnimationLeftTime = 0f;
	
	public static bool enemyDeathEnable = false;
	/// <summary>
	/// Raised whenever the HP values change; nothing in this class clears it.
	/// </summary>
	public static bool hpMeterRefrashFlag = false;
	
	public static bool dropGoldFlag = false;
	/// <summary>
	/// Slots 1 to 5 match Material1 to Material5; slot 0 is not written here.
	/// </summary>
	public static bool[] dropMaterialFlag = new bool[6];
	
	
	
	/// <summary>
	/// Has to be called every frame for the shake to advance, because the countdown only decreases
	/// inside DamageAnimation.
	/// </summary>
	public static void Loop() {
		if(damageAnimationLeftTime > 0){
			DamageAnimation();
		}
	}
	
	/// <summary>
	/// Restores colour, size and anchor position after a death tint or a shake, and clears the
	/// per-kill drop flags.
	/// </summary>
	public static void ResetAll(){
		IsBoss = false;
		noMoreAttack = false;
		waitingNextEnemy = false;
		waitingStageClear = false;
		status = EnemyStatus.Normal;
		enemyImageObject.GetComponent<UITexture>().color = Color.white;
		
		enemyImageObject.GetComponent<UITexture>().MakePixelPerfect();
		enemyImageObject.transform.localPosition = enemyBasePosition;
		
		dropGoldFlag = false;
		dropMaterialFlag[1] = false;
		dropMaterialFlag[2] = false;
		dropMaterialFlag[3] = false;
		dropMaterialFlag[4] = false;
		dropMaterialFlag[5] = false;
	}
	
	public static void SetNewEnemy(StageSetting.EnemySettingBase data) {
		enemyData = data;
		
		// A max HP saved in PlayerPrefs takes priority over the enemy data; AddDamage clears that
		// key on a kill.
		string maxHpString = PlayerPrefs.GetString("enemyMaxHp",string.Empty);
		if(maxHpString != string.Empty){
			maxHp = new BigInteger(PlayerPrefs.GetString("enemyMaxHp",string.Empty));
		}else{
			maxHp = enemyData.hp;
		}
		
		// Damage stored in UserData is subtracted up front. For example, a max of 1000 with 300
		// stored damage leaves 700.
		leftHp = maxHp - UserData.GetDamage();
		
		enemyImageObject.GetComponent<UITexture>().mainTexture = Asset.Load (enemyData.imageFileName) as Texture2D;
		
		// Bosses get a fixed 700 by 700 size, while normal enemies get the texture's native size.
		if(IsBoss){
			enemyBasePosition = bossPosition;
			enemyImageObject.GetComponent<UITexture>().width = 700;
			enemyImageObject.GetComponent<UITexture>().height = 700;			
		}else{
			enemyBasePosition = enemyPosition;
			enemyImageObject.GetComponent<UITexture>().MakePixelPerfect();
		}
		enemyImageObject.transform.localPosition = enemyBasePosition;
		
		status = EnemyStatus.Normal;
		waitingNextEnemy = false;
	}
	
	public static void SetTreasure(StageSetting.treasureSetting data){
		treasureData = data;
	}
	
	/// <summary>
	/// Unlike SetNewEnemy, this starts at full HP from the data and ignores saved values. The entry
	/// animation it runs keeps damage blocked until that animation finishes.
	/// </summary>
	public static void SetNewEnemyWidthAnimatin(StageSetting.EnemySettingBase data) {
		enemyData = data;
		maxHp = enemyData.hp;
		leftHp = enemyData.hp;
	    hpMeterRefrashFlag = true;
		
		enemyImageObject.GetComponent<UITexture>().mainTexture = Asset.Load (enemyData.imageFileName) as Texture2D;
		
		if(IsBoss){
			enemyBasePosition = bossPosition;
			enemyImageObject.GetComponent<UITexture>().width = 700;
			enemyImageObject.GetComponent<UITexture>().height = 700;			
		}else{
			enemyBasePosition = enemyPosition;
			enemyImageObject.GetComponent<UITexture>().MakePixelPerfect();
		}
		enemyImageObject.transform.localPosition = enemyBasePosition;
		
		waitingNextEnemy = false;
		
		SetFrameInAnimation();
		BattleMemberController.CancelTapEffect();
	}
	
	/// <summary>
	/// Records the sprite and uses its current position as the first anchor.
	/// </summary>
	public static void SetEnemyObject(GameObject GO) {
		enemyImageObject = GO;
		enemyBasePosition = GO.transform.localPosition;
	}
	
	/// <summary>
	/// Hits during entry or after death are dropped, and HP is clamped at zero. The death sequence
	/// starts only when enemyDeathEnable is set; otherwise the enemy stays Normal at zero HP.
	/// </summary>
	public static void AddDamage(BigInteger damage){
		if(status != EnemyStatus.Normal){
			return;
		}
		
		leftHp -= damage;
		if(leftHp < 0){
			leftHp = 0;
		}
		hpMeterRefrashFlag = true;
		
		if(leftHp <= 0 && enemyDeathEnable){
			// Clearing the saved max HP makes the next SetNewEnemy read the new enemy's data.
			PlayerPrefs.SetString("enemyMaxHp",string.Empty);
			SetDeathAnimation();
		}
	}
	
	/// <summary>
	/// Ignored once noMoreAttack is set, so a dying enemy does not shake; each new hit restarts the
	/// full 0.2 s.
	/// </summary>
	public static void SetDamageAction(){
		if(noMoreAttack){
			return;
		}
		damageAnimationLeftTime = damageAnimationTime;
	}
	
	public static void StopDamageAction(){
		damageAnimationLeftTime = 0;
	}
	
	/// <summary>
	/// Scales by 10000 before the integer division to keep four decimals; for example, 2500 left of
	/// 10000 gives 2500, then 0.25. A parse failure reports 0, and the result is clamped to 0–1.
	/// </summary>
	public static float GetHpPercent(){
		float result = 1f;
		BigInteger _temp = leftHp * 10000 / maxHp;

		try {
			result = float.Parse(_temp.ToString());
		} catch (System.Exception ex) {
			Debug.Log(ex);
			return 0f;
		}

		result = result / 10000;
		
		if(result < 0){
			result = 0;
		}
		if(result > 1){
			result = 1;
		}
		return result;
	}
	
	public static BigInteger GetLeftHp(){
		return leftHp;
	}
	
	public static BigInteger GetMaxHp(){
		return maxHp;
	}
	
	
	
	
	/// <summary>
	/// Counts the timer down and moves the sprite to a random x offset from −10 to 9 around the
	/// anchor, since integer Random.Range excludes the max; y stays on the anchor.
	/// </summary>
	private static void DamageAnimation(){
		damageAnimationLeftTime -= Time.deltaTime;
		
		Vector3 newPosition = new Vector3(
			enemyBasePosition.x + Random.Range(-10,10),
			enemyBasePosition.y,
			0
		);
		
		enemyImageObject.transform.localPosition = newPosition;
	}
	
	/// <summary>
	/// The Death guard makes the kill count and rewards happen once per enemy. Bosses branch off
	/// before any treasure is granted.
	/// </summary>
	private static void SetDeathAnimation(){
		if(status == EnemyStatus.Death){
			return;
		}
		UserData.UpClearEnemyCount();
		status = EnemyStatus.Death;
		noMoreAttack = true;
		enemyImageObject.GetComponent<UITexture>().color = Color.red;
		
		if(IsBoss){
			SetDeathAnimation_Boss();
			return;
		}
		// The treasure goes to UserData before the null check, so the flags below only drive the
		// drop display.
		UserData.GetEnemyTreasure(treasureData);
		if(treasureData != null){
			switch (treasureData.type){
				case StageSetting.TreasureType.Gold:{
					dropGoldFlag = true;
					break;
				}
				case StageSetting.TreasureType.Material1:{
					dropMaterialFlag[1] = true;
					break;
				}
				case StageSetting.TreasureType.Material2:{
					dropMaterialFlag[2] = true;
					break;
				}
				case StageSetting.TreasureType.Material3:{
					dropMaterialFlag[3] = true;
					break;
				}
				case StageSetting.TreasureType.Material4:{
					dropMaterialFlag[4] = true;
					break;
				}
				case StageSetting.TreasureType.Material5:{
					dropMaterialFlag[5] = true;
					break;
				}
			}
		}
		
		// Fades alpha from 1 to 0 over 0.5 s; waitingNextEnemy goes true only after the fade.
		AnimUtils.AddTweenTask(tag:"deathAnimation", 
								easingFunc:Easing.QuadraticIn,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
									enemyImageObject.GetComponent<UITexture>().alpha = r;
								},
								finishAction:()=>{
									waitingNextEnemy = true;
								});			
	}
	
	/// <summary>
	/// Places the sprite 400 units right of the anchor in full colour and opacity, then tweens it
	/// in.
	/// </summary>
	private static void SetFrameInAnimation(){
		if(status == EnemyStatus.FrameIn){
			return;
		}
		
		status = EnemyStatus.FrameIn;
		
		enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + 400,enemyBasePosition.y,0);
		enemyImageObject.GetComponent<UITexture>().color = Color.white;
		enemyImageObject.GetComponent<UITexture>().alpha = 1f;
		
		if(IsBoss){
			SetFrameInAnimation_Boss();
			return;
		}
		// An empty 0.5 s tween serves as a delay before the hop. The hop writes only y and the
		// slide below writes only x, and each reads the other axis from the live position, so both
		// can run together.
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
		
									// The QuinticJump value, from 0 to 200, is added to the anchor
									// y.
									AnimUtils.AddTweenTask(tag:"frameInJump", 
															easingFunc:Easing.QuinticJump,
															startTime:Time.time,
															duration:0.6f,
															startValue:0f,
															endValue:200,
															runningAction:(r)=>{
																enemyImageObject.transform.localPosition = new Vector3(enemyImageObject.transform.localPosition.x,enemyBasePosition.y + r,0);
															},
															finishAction:()=>{
															});
								});
	
	
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.6f,
								startValue:400f,
								endValue:0f,
								runningAction:(r)=>{
									enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + r,enemyImageObject.transform.localPosition.y,0);
								},
								finishAction:()=>{
								});
		

		// After 0.2 s the enemy is Normal again and attacks are allowed, before the slide has
		// finished.
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.2f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
									status = EnemyStatus.Normal;
									noMoreAttack = false;
								});
		
		
	}
	
	/// <summary>
	/// Moves the boss from +400 to 0 in four 100-unit steps of 0.3 s each, alongside empty tweens
	/// of 1.0 and 0.5 s. Attacks reopen only in the final step's finish action.
	/// </summary>
	public static void SetFrameInAnimation_Boss(){
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:1.0f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.3f,
								startValue:400f,
								endValue:300f,
								runningAction:(r)=>{
									enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + r,enemyImageObject.transform.localPosition.y,0);
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
								});
		
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.3f,
								startValue:300f,
								endValue:200f,
								runningAction:(r)=>{
									enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + r,enemyImageObject.transform.localPosition.y,0);
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.3f,
								startValue:200f,
								endValue:100f,
								runningAction:(r)=>{
									enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + r,enemyImageObject.transform.localPosition.y,0);
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
								},
								finishAction:()=>{
								});
		
		AnimUtils.AddTweenTask(tag:"frameInAnimation", 
								easingFunc:Easing.Linear,
								startTime:Time.time,
								duration:0.3f,
								startValue:100f,
								endValue:0f,
								runningAction:(r)=>{
									enemyImageObject.transform.localPosition = new Vector3(enemyBasePosition.x + r,enemyImageObject.transform.localPosition.y,0);
								},
								finishAction:()=>{
										// Attacks and boss music resume only when the game-clear
										// count is above 1, or exactly 1 outside stage 31.
										// Otherwise status stays FrameIn, so AddDamage keeps
										// ignoring hits.
										if(UserData.GetGameClearCount() == 1 && UserData.GetPlayingStageId() != 31){
											noMoreAttack = false;
											status = EnemyStatus.Normal;
											Sound.BossBGM();
										}else if(UserData.GetGameClearCount()>1){
											noMoreAttack = false;
											status = EnemyStatus.Normal;
											Sound.BossBGM();
										}
								});		
	}
				
	
	/// <summary>
	/// Grants the stage bonus and clear, turns off the tutorial, and raises waitingStageClear
	/// instead of waitingNextEnemy; the fade has no finish action.
	/// </summary>
	public static void SetDeathAnimation_Boss(){
		UserData.GetStageClearBonus();
		UserData.SetStageClear();
		TopScene.TopScript.tutorialEnable = false;
		waitingStageClear = true;
		AnimUtils.AddTweenTask(tag:"deathAnimation", 
								easingFunc:Easing.QuadraticIn,
								startTime:Time.time,
								duration:0.5f,
								startValue:1f,
								endValue:0f,
								runningAction:(r)=>{
									enemyImageObject.GetComponent<UITexture>().alpha = r;
								},
								finishAction:()=>{
								});
	}
	
	public enum EnemyStatus{Normal, Death, FrameIn}
}
