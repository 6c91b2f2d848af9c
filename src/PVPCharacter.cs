/*
 * Drives one fighter in an automatic side-against-side battle. A shared parent holds slots named
 * by side plus "Chara" plus 1 to 11, and each character finds its allies and enemies through those
 * names. Initialize must run before Update does anything; it derives stats from charaData and
 * skill bonuses. Update then runs a timed cycle of wait, pre-attack, attack and after-attack
 * animations. Entering the attack phase calls SetAttackEffect, which picks targets, starts effects
 * and calls SetDamage on them, which in turn drives death, revival and the HP gauge; the static
 * enableAction flag pauses all instances at once.
 */
using UnityEngine;
using ScottGarland;
using com.dornetro.unityLibraries.L2;

public class PVPCharacter : MonoBehaviour
{
	//初期化済みかどうか
	bool inited = false;
	//自分と相手の側かどうか
	string targetSide = "Right";
	/// <summary>
	/// Initialize sets selfSide to Left when targetSide is Right and to Right otherwise; it picks
	/// the fly-off direction on death, the facing after revival and the ally slots AfterSkill
	/// searches.
	/// </summary>
	string selfSide = "Left";

	//動作状態（待機、攻撃、やられ、やられから復帰）
	string actionStatus = "";

	//キャラクターデータ
	public PVPSetting.RealHelpCharacterData charaData = new PVPSetting.RealHelpCharacterData();

	//何番目のキャラクターか(難易度)
	int chacterNumber = 0;

	//ゲージ用のオブジェクト
	GameObject meterObject;

	//総エフェクト数
	public int totalEffectCount;

	//各アニメーションの時間を表すもの
	float waitTime = 0f;
	/// <summary>
	/// Seconds left of the damage animation; it only counts down while actionStatus is "Wait", and
	/// when it expires the wait animation is restored.
	/// </summary>
	float waitTimeForDamage = 0f;
	/// <summary>
	/// Phase durations in seconds; Initialize recomputes attackTime from the effect count and the
	/// effect's frame count.
	/// </summary>
	float preAttackTime = 0.28f;
	float attackTime = 0.45f;
	float afterAttackTime = 0.28f;
	float damageMotionTime = 0.73f;

	//攻撃タイミング
	float attackCycleWait = 0f;

	//キャラクターの最大HP
	public BigInteger maxHp = new BigInteger("100");
	//キャラクターのHP
	public BigInteger hp = new BigInteger("100");
	//キャラクターの攻撃力
	public BigInteger attack = new BigInteger("100");

	//やられ状態フラグ
	bool dead = false;

	//一度だけサウンドを通すフラグ
	bool deadSE = false;

	//キャラの復活待ち時間
	float deadWait = 0.0f;

	//トータル待ち時間
	float deadWaitTotalTime = 1.0f;

	//行動が許可されているかどうか
	public static bool enableAction = false;

	//デバッグモードかどうか
	bool debugMode = true;

	//デバッグオブジェクト
	GameObject debugObject;

	//キャラクターのスケール修正用
	float baseSize = 0.26f;

	//オーラのオブジェクト
	GameObject auraObject;

	//座標の基準
	float basePositionX;
	float basePositionY;

	//残機
	int remainingLife;

	//致命傷を受けたか
	bool remainingFlag;
	/// <summary>
	/// Seconds since revival started; over 0.6 s the horizontal scale grows from 0 back to
	/// baseSize.
	/// </summary>
	float remainingAnimationTime;

	//明鏡止水
	float unrivaledTime;

	void Start()
	{
	}

	//ゲームの処理されるメインループ
	void Update()
	{
		//処理するべきでなければ処理を終了する
		if( inited == false )
			return;

		//行動が許可されてなければ処理を終了する
		if( PVPCharacter.enableAction == false )
			return;

		//明鏡止水用カウント減少
		if( PVPScene.PVPBattle.timeLimitMoving == true && unrivaledTime > 0f )
			unrivaledTime -= Time.deltaTime;

		// Death sequence: for deadWaitTotalTime seconds the body, aura and gauge spin and fly up
		// and outward, then the character revives or is hidden. The early return skips all attack
		// timing while dead.
		if( dead == true )
		{
			int sign;

			deadWait += Time.deltaTime;
			// Left-side characters drift toward negative x (sign -1) and right-side ones toward
			// positive x, both at 700 units/s sideways and 500 units/s upward.
			if( selfSide == "Left" )
			{
				sign = -1;
				transform.Rotate( 0f, 0f, Time.deltaTime *  - 640f );
			}
			else
			{
				sign = 1;
				transform.Rotate( 0f, 0f, 0 - Time.deltaTime * 640f );
			}

			//やられSE
			if( deadSE == false && deadWait > 0.0f )
			{
				deadSE = true;
				Sound.PVPBattleDead();
			}

			float colorAlpha = ( deadWaitTotalTime - deadWait ) / deadWaitTotalTime;
			transform.localPosition = new Vector3( transform.localPosition.x + Time.deltaTime * 700f * sign, transform.localPosition.y + Time.deltaTime * 500f, transform.localPosition.z );
			auraObject.transform.localPosition = new Vector3( auraObject.transform.localPosition.x + Time.deltaTime * 700f * sign, auraObject.transform.localPosition.y + Time.deltaTime * 500f, 1f );
			meterObject.transform.localPosition = new Vector3( meterObject.transform.localPosition.x + Time.deltaTime * 700f * sign, meterObject.transform.localPosition.y + Time.deltaTime * 500f, 1f );

			if( deadWait > deadWaitTotalTime )
			{
				//残機が余っている場合

				if( remainingLife > 0 )
				{
					// Spending a life restores full HP, the base position and facing, and sets x
					// scale to 0 so the remainingFlag branch can widen the sprite back.
					remainingLife--;
					dead = false;
					hp = maxHp;
					transform.localScale = new Vector3( 0f, baseSize, baseSize );
					transform.localPosition = new Vector3( basePositionX, basePositionY, transform.localPosition.z );
					// Left-side characters face the other way through a 180 degree turn about y.
					transform.eulerAngles = new Vector3( 0f, selfSide == "Left" ? 180 : 0 , 0f );
					auraObject.transform.localPosition = new Vector3( basePositionX, basePositionY, 0f );
					meterObject.transform.localPosition = new Vector3( basePositionX, basePositionY, 0f );

					remainingFlag = true;
					remainingAnimationTime = 0f;

					// attackCycleWait is left as it was, so the attack cycle resumes from where it
					// stood before death.
					SetWait();
					SetHpMeterImage();

				}
				else	//普通に死んだ場合
				{
					// With no lives left the character, its gauge and aura are deactivated;
					// SetAttackEffect skips inactive slots when picking targets.
					gameObject.SetActive( false );
					meterObject.SetActive( false );
					auraObject.SetActive( false );
				}
			}

			return;
		}

		//致命傷から復活する時
		if( remainingFlag == true )
		{
			// Example: 0.3 s into revival the x scale is baseSize * 0.5; at 0.6 s or later it
			// snaps to baseSize and the flag clears.
			remainingAnimationTime += Time.deltaTime;
			if( remainingAnimationTime >= 0.6f )
			{
				remainingFlag = false;
				transform.localScale = new Vector3( baseSize, baseSize, baseSize );
			}
			else
			{
				transform.localScale = new Vector3( baseSize * ( remainingAnimationTime /0.6f ), baseSize, baseSize );
			}
		}

		//やられ後の一定時間の処理
		//waitTimeForDamageの時間が経過したら通常モーションに戻す処理
		if( waitTimeForDamage > 0f && actionStatus == "Wait" )
		{
			waitTimeForDamage -= Time.deltaTime;
			// Restores the wait animation once the damage animation time has run out.
			if( waitTimeForDamage <= 0f )
				GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_wait_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
		}

		// The cycle timer is separate from the phase timer: every actionCycle seconds SetPreAttack
		// starts whatever phase is current, and the blue gauge shows progress toward it.
		attackCycleWait -= Time.deltaTime;
		if( attackCycleWait < 0f )
		{
			attackCycleWait = charaData.actionCycle;
			SetPreAttack();
		}

		waitTime -= Time.deltaTime;
		SetWaitMeterImage();

		if( waitTime > 0f )
			return;

		// Only when the phase timer expires does the state advance: PreAttack goes to Attack and
		// fires the effect, Attack to AfterAttack, AfterAttack to Wait; Wait stays until the cycle
		// timer fires.
		switch( actionStatus )
		{
		case "Wait":
			break;
		case "PreAttack":
			SetAttack();
			//攻撃エフェクトの呼び出し
			SetAttackEffect();
			break;
		case "Attack":
			SetAfterAttack();
			break;
		case "AfterAttack":
			SetWait();
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Captures the current scale and position as the base for revival, so the transform must
	/// already be placed before this call.
	/// </summary>
	public void Initialize( int setChacterNumber, PVPSetting.RealHelpCharacterData setCharaData, GameObject setMeterObject, string setTargetSide, GameObject setAuraObject, GameObject setDebugObject )
	{
		chacterNumber = setChacterNumber;
		dead = false;
		charaData = setCharaData;
		meterObject = setMeterObject;
		targetSide = setTargetSide;
		debugObject = setDebugObject;
		auraObject = setAuraObject;

		maxHp = charaData.maxHp;
		attack = charaData.attack;

		//キャラクターのスケール修正用
		baseSize = transform.localScale.x;
		basePositionX = transform.localPosition.x;
		basePositionY = transform.localPosition.y;

		//キャラクターのSSデータがなかった場合、ダミーのファイルに変更する
		if( ! Asset.IsAdded( charaData.SSFileName + "_wait_ssa" ) )
		{
			// When the wait animation asset is missing, a fixed default sprite set and attack
			// effect are used so later Asset.Load calls find data.
			charaData.SSFileName = "sword01_03";
			//武器の表記も他のやつに変更しなきゃならんし…
			charaData.attackEffectName = "sword01";

		}

		//攻撃サイクルが
		attackCycleWait = charaData.actionCycle;

		//エフェクトの最大数を設定を元に求める(攻撃、隙間含めて0.1か0.05で設定されている)
		totalEffectCount = (int)this.charaData.actionCycle;
		// attackTime = whole seconds of actionCycle times the effect's frameCount times 0.045 s;
		// e.g. actionCycle 3.5 and frameCount 10 give 3 * 10 * 0.045 = 1.35 s. An empty effect
		// name falls back to the default key.
		attackTime = totalEffectCount * AttackEffectSetting.effectSetting[ charaData.attackEffectName != string.Empty ? charaData.attackEffectName : "sword01" ].frameCount * 0.045f;

		//ゲージの位置や方向を変更する
		if( setTargetSide == "Right" )
		{
			// Bars grow from the outer edge: a left-side character pivots its bars on the left, a
			// right-side one on the right.
			selfSide = "Left";
			meterObject.transform.Find("Attack").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
			meterObject.transform.Find("HP").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		}
		else
		{
			selfSide = "Right";
			meterObject.transform.Find("Attack").GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;
			meterObject.transform.Find("HP").GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;
		}
		meterObject.transform.Find("Attack").localScale = new Vector3( 0f, 1f, 1f );

		//スキル - ATK,HPバフ(400,500)
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			// Percentage bonuses are always taken from the base charaData values, so several
			// skills stack additively; e.g. base maxHp 1000 with HpUP 20 gives 1200.
			if( charaData.skill[ j ] == PVPSetting.Skill.HpUP )
				maxHp = maxHp + charaData.maxHp * charaData.skillStatus[ j ] / 100;
		}

		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			if( charaData.skill[ j ] == PVPSetting.Skill.AttackUP )
				attack = attack + charaData.attack * charaData.skillStatus[ j ] / 100;
		}

		//スキル - 同族推し(1400)
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			if( charaData.skill[ j ] == PVPSetting.Skill.HpAttackUP )
			{
				// Here skillStatus is a multiplier: a value of 2 adds one more copy of the base
				// value, so 1000 HP becomes 2000 plus any HpUP bonus.
				maxHp = maxHp + charaData.maxHp * ( charaData.skillStatus[ j ] - 1 );
				attack = attack + charaData.attack * ( charaData.skillStatus[ j ] - 1 );
			}
		}

		//スキル - 残機(1300)
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			// If the skill appears more than once the last entry wins; remainingLife counts extra
			// revivals, not total lives.
			if( charaData.skill[ j ] == PVPSetting.Skill.Revival )
				remainingLife = charaData.skillStatus[ j ];
		}

		//スキル - 明鏡止水(1200)
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			// unrivaledTime is in seconds and only decreases while the battle timer runs, as
			// Update shows.
			if( charaData.skill[ j ] == PVPSetting.Skill.Unrivaled )
				unrivaledTime = charaData.skillStatus[ j ];
		}

		//hp初期値
		hp = maxHp;

		//モーションの読み込み
		//やられ
		GetComponent<SsSprite>().Animation = ( Asset.Load( GetDamageMotionFileName(), typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
		//攻撃
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack01_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack02_f6_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack03_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;


		// SetWait starts the wait phase; the HP gauge is then drawn against the boosted maxHp.
		SetWait();
		SetHpMeterImage();

		PVPSetting.SetAuraImage( charaData, auraObject.GetComponent<UISprite>() );

		// Only from here on does Update process this character.
		inited = true;
	}

	//待機状態にセットする関数
	void SetWait()
	{
		// Clearing waitTimeForDamage stops the damage countdown from swapping the animation later.
		waitTimeForDamage = 0f;
		waitTime = charaData.actionCycle;
		actionStatus = "Wait";
		//通常モーション
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_wait_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
	}

	//攻撃溜め状態にセットする関数
	void SetPreAttack()
	{
		waitTime = preAttackTime;
		actionStatus = "PreAttack";
		//ここでアニメーションを設定する
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack01_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
	}

	//攻撃状態にセットする関数
	void SetAttack()
	{
		waitTime = attackTime;
		actionStatus = "Attack";
		//ここでアニメーションを設定する
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack02_f6_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
	}


	//攻撃後状態にセットする関数
	void SetAfterAttack()
	{
		waitTime = afterAttackTime;
		actionStatus = "AfterAttack";
		//ここでアニメーションを設定する
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_attack03_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
	}

	//攻撃エフェクトを設定して呼び出す
	public void SetAttackEffect()
	{
		//生きている人たちをランダムに並び替える
		System.Collections.Generic.List<int> intList = new System.Collections.Generic.List<int>();

		// Candidates are enemy slots 1 to 11 that are active and have HP above zero; every slot
		// name must exist under the parent.
		for( int i = 1; i <= 11; i ++ )
		{
			if( transform.parent.Find( targetSide + "Chara" + i ).gameObject.activeSelf == true )
			{
				if( transform.parent.Find( targetSide + "Chara" + i ).GetComponent<PVPCharacter>().hp > 0 )
					intList.Add( i );
			}
		}

		int[] intArray = intList.ToArray();
		System.Random rng = new System.Random();
		int n = intArray.Length;
		// Fisher–Yates shuffle, so without ordering skills the target order is random.
		while( n > 1 )
		{
			n--;
			int k = rng.Next( n + 1 );
			int tmp = intArray[ k ];
			intArray[ k ] = intArray[ n ];
			intArray[ n ] = tmp;
		}

		foreach( int skillId in charaData.skill )
		{
			//所属有利
			if( skillId == PVPSetting.Skill.AttackerKiller )
			{
				// AttackerKiller rebuilds the order by descending attack: each pass takes the
				// highest-attack slot not yet chosen, with ties going to the earlier entry.
				System.Collections.Generic.List<int> responseList = new System.Collections.Generic.List<int>();

				for( int i = 0; i < intArray.Length; i ++ )
				{
					int maxAttackCharacterId = 0;
					BigInteger maxAttackCount = new BigInteger( "0" );
					foreach( int number in intArray )
					{
						if( maxAttackCount < transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().attack )
						{
							if( responseList.IndexOf( number ) != -1 )
								continue;

							maxAttackCharacterId = number;
							maxAttackCount = transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().attack;
						}
					}

					responseList.Add( maxAttackCharacterId );
				}

				intArray = responseList.ToArray();
			}
		}

		foreach( int skillId in charaData.skill )
		{
			//体力敏感
			if( skillId == PVPSetting.Skill.WeakKiller )
			{
				// WeakKiller orders by ascending current HP, where minHpCount 0 means nothing is
				// chosen yet in this pass. It runs after AttackerKiller, so with both skills the
				// HP order wins.
				System.Collections.Generic.List<int> responseList = new System.Collections.Generic.List<int>();

				for( int i = 0; i < intArray.Length; i ++ )
				{
					int minHpCharacterId = 0;
					BigInteger minHpCount = new BigInteger( "0" );
					foreach( int number in intArray )
					{
						if( minHpCount == 0 || minHpCount > transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().hp )
						{
							if( responseList.IndexOf( number ) != -1 )
								continue;

							minHpCharacterId = number;
							minHpCount = transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().hp;
						}
					}

					responseList.Add( minHpCharacterId );
				}

				intArray = responseList.ToArray();
			}
		}

		// Set when any living target has a charaData.id above 1000; only then does HelperKiller
		// apply.
		bool badAccount = false;
		foreach( int number in intList )
		{
			if( transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().charaData.id > 1000 )
				badAccount = true;
		}

		if( badAccount == true )
		{
			foreach( int skillId in charaData.skill )
			{
				//一斉驚愕
				if( skillId == PVPSetting.Skill.HelperKiller )
				{
					// HelperKiller orders the unshuffled candidate list by descending id,
					// replacing any order set by the earlier skills.
					System.Collections.Generic.List<int> responseList = new System.Collections.Generic.List<int>();

					for( int i = 0; i < intList.Count; i ++ )
					{
						int badAccountId = 0;
						int maxCharaId = 0;
						foreach( int number in intList )
						{
							if( maxCharaId < transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().charaData.id )
							{
								if( responseList.IndexOf( number ) != -1 )
									continue;

								badAccountId = number;
								maxCharaId = transform.parent.Find( targetSide + "Chara" + number ).GetComponent<PVPCharacter>().charaData.id;
							}
						}

						responseList.Add( badAccountId );
					}

					intArray = responseList.ToArray();
				}
			}
		}

		string attackEffectName = charaData.attackEffectName != string.Empty ?  charaData.attackEffectName : "sword01";

		AttackEffectSetting.EffectSettingBase effectSetting = AttackEffectSetting.effectSetting[ attackEffectName ];

		//二重攻撃魔-【超】二重攻撃(ダイアロス超)
		int attackCount = 1;
		// ChainAttack sets how many targets one attack hits; the default is one.
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			if( charaData.skill[ j ] == PVPSetting.Skill.ChainAttack )
				attackCount = charaData.skillStatus[ j ];
		}

		int totalTargetCount = 0;

		// Effects start on the first attackCount targets in order; totalTargetCount ends as the
		// smaller of attackCount and the number of candidates.
		foreach( int willAttackNumber in intArray )
		{
			GameObject targetObject = transform.parent.Find( targetSide + "Chara" + willAttackNumber ).gameObject;
			// Against a single enemy, a left-side attacker uses the effect slot chosen by
			// chacterNumber and moves it to a random position, instead of the target's own slot.
			if( PVPScene.PVPBattle.enemyCount == 1 && selfSide == "Left" )
			{
				transform.parent.parent.Find( "AttackEffect/" + targetSide + chacterNumber + "/effect1" ).GetComponent<PVPAttackEffect>().SetEffectStart( effectSetting.atlasName, attackEffectName, effectSetting.soundFileName, effectSetting.frameCount, targetObject, totalEffectCount );
				transform.parent.parent.Find( "AttackEffect/" + targetSide + chacterNumber ).localPosition = new Vector3( UnityEngine.Random.Range( 173, 360 ), UnityEngine.Random.Range( 237, -221 ), 0f );
			}
			else
			{
				transform.parent.parent.Find( "AttackEffect/" + targetSide + willAttackNumber + "/effect1" ).GetComponent<PVPAttackEffect>().SetEffectStart( effectSetting.atlasName, attackEffectName, effectSetting.soundFileName, effectSetting.frameCount, targetObject, totalEffectCount );
			}

			totalTargetCount ++;
			if( totalTargetCount >= attackCount )
				break;
		}

		//二重攻撃魔-【超】二重攻撃(ダイアロス超)
		for( int i = 0; i < totalTargetCount; i ++ )
		{
			// Damage uses base attack, not the boosted attack field.
			BigInteger bAttack = charaData.attack;
			//バッドアカウント攻撃力補正（+100%）
			if( transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().charaData.id > 1000 )
			{
				//属性反転効:暗(超ダイアロス)
				for( int j = 0; j < charaData.skill.Length; j ++ )
				{
					if( charaData.skill[ j ] == PVPSetting.Skill.HelperAttackUp )
						bAttack = bAttack + charaData.attack * charaData.skillStatus[ j ] / 100;
				}
			}

			// Damage is attack times actionCycle truncated to tenths, split evenly across the
			// targets hit; e.g. attack 100, actionCycle 2.57 and two targets give 100 * 25 / 10 /
			// 2 = 125.
			transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().SetDamage( bAttack * ( int )( charaData.actionCycle * 10 ) / 10 / totalTargetCount );

			//魔封殺のとき、被害者は即死
			for( int j = 0; j < charaData.skill.Length; j ++ )
			{
				if( charaData.skill[ j ] == PVPSetting.Skill.RandomizeOnePunch )
				{
					// Range(0, 100) returns 0 to 99, so skillStatus 30 means a 30% chance of an
					// extra hit equal to the target's maxHp.
					if( Random.Range( 0, 100 ) < charaData.skillStatus[ j ] )
						transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().SetDamage( transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().maxHp );
				}
			}

			//ガラ割り剣
			for( int j = 0; j < charaData.skill.Length; j ++ )
			{
				if( charaData.skill[ j ] == PVPSetting.Skill.PercentDamage )
				{
					 // An extra hit of skillStatus percent of the HP the target has left after the
					 // main hit.
					 transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().SetDamage( transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().hp * charaData.skillStatus[ j ] / 100 );
				}
			}


		}

		//HP回復-【超】HP回復
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			// Heals by a percentage of base attack once per attack, however many targets were hit.
			if( charaData.skill[ j ] == PVPSetting.Skill.Drain )
				Heal( charaData.attack * charaData.skillStatus[ j ] / 100 );
		}

		//ウラミタラタラ-呪い受けたらダメージ
		for( int i = 0; i < totalTargetCount; i ++ )
		{
			// Each hit target with Reflection sends back skillStatus percent of the attacker's
			// undivided base damage; e.g. 250 and 40 give 100.
			PVPSetting.RealHelpCharacterData targetCharaData = transform.parent.Find( targetSide + "Chara" + intArray[ i ] ).GetComponent<PVPCharacter>().charaData;
			for( int j = 0; j < targetCharaData.skill.Length; j ++ )
			{
				if( targetCharaData.skill[ j ] == PVPSetting.Skill.Reflection )
				{
					SetDamage( charaData.attack * (int)( charaData.actionCycle * 10 ) / 10 * targetCharaData.skillStatus[ j ] / 100 );
				}
			}
		}
	}

	//ダメージ処理
	public void SetDamage( BigInteger damage )
	{
		//明鏡止水
		if( unrivaledTime > 0f )
			return;

		//サレテタマルカ
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			// While unrivaledTime is positive every hit is ignored; otherwise each
			// RandomizeNoDamage entry rolls on its own, and any success cancels the hit.
			if( charaData.skill[ j ] == PVPSetting.Skill.RandomizeNoDamage )
			{
				if( Random.Range( 0, 100 ) < charaData.skillStatus[ j ] )
					return;
			}
		}

		// hp may go below zero; SetHpMeterImage clamps the bar at 0.
		hp = hp - damage;


		//やられ
		string ssFileName = charaData.SSFileName;

		// The damage animation only plays between attacks, as SetDamageMotion shows.
		SetDamageMotion();

		//やられ
		if( hp <= 0 )
		{
			// Any hit that leaves HP at zero or below restarts the 1 s death timer and the sound
			// flag.
			dead = true;
			deadSE = false;
			deadWait = 0.0f;
		}

		//hp減少を反映
		SetHpMeterImage();
	}

	//ダメージモーションのみをセットしたい場合の関数
	public void SetDamageMotion()
	{
		//明鏡止水
		if( unrivaledTime > 0f )
			return;

		//waitもしくはdamage中にならモーションを差し替える
		if( actionStatus == "Wait" || actionStatus == "Damage" )
		{
			// Besides the animation, this starts waitTimeForDamage, which Update uses to bring
			// back the wait animation after damageMotionTime.
			GetComponent<SsSprite>().Animation = ( Asset.Load( GetDamageMotionFileName(), typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
			waitTimeForDamage = damageMotionTime;
		}
	}

	//ダメージモーションの名前を取得する
	public string GetDamageMotionFileName()
	{
		string damageName = string.Empty;

		string ssFileName = charaData.SSFileName;

		damageName = ssFileName + "_damages_ssa";

		return damageName;
	}

	//攻撃タイミングゲージ（青）を更新する
	public void SetWaitMeterImage()
	{
		// attackCycleWait counts down from actionCycle, so halfway through the cycle the bar is at
		// 0.5; negative values are clamped to 0.
		float damageRate = 1f - attackCycleWait / charaData.actionCycle;
		if( damageRate < 0f )
			damageRate = 0.0f;
		meterObject.transform.Find("Attack").localScale = new Vector3( damageRate, 1f, 1f );
	}

	//ダメージゲージ（赤）を更新する
	public void SetHpMeterImage()
	{
		// The HP ratio is kept in ten-thousandths as a BigInteger before becoming a float; e.g. hp
		// 37 and maxHp 100 give 3700 and a bar scale of 0.37, clamped to 0..1.
		BigInteger hpTenThousandths = hp * 10000 / maxHp;
		float damageRate2 = float.Parse( hpTenThousandths.ToString() ) / 10000;
		if( damageRate2 > 1.0f )
			damageRate2 = 1.0f;
		if( damageRate2 < 0f )
			damageRate2 = 0f;

		meterObject.transform.Find("HP").localScale = new Vector3( damageRate2, 1f, 1f );

		DebugData();
	}

	//勝利モーションにセットする
	public void BattleFinish()
	{
		// Switches back to the wait animation; the phase timers are left unchanged.
		GetComponent<SsSprite>().Animation = ( Asset.Load( charaData.SSFileName + "_wait_ssa", typeof( GameObject ) ) as GameObject ).GetComponent<SsSprite>().Animation;
	}

	//回復
	public void Heal( BigInteger heal )
	{
		hp = hp + heal;
		if( hp > maxHp )
			hp = maxHp;

		SetHpMeterImage();
	}

	/// <summary>
	/// AllHpUP raises maxHp and hp of each active ally slot, this character included, by
	/// skillStatus percent of that ally's base maxHp. Initialize overwrites maxHp, hp and attack,
	/// so call this after every ally is initialized; it does not redraw gauges.
	/// </summary>
	public void AfterSkill()
	{
		//姓の誉れ-仲間を強化
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			int skillStatus = 0;
			if( charaData.skill[ j ] == PVPSetting.Skill.AllHpUP )
				skillStatus = charaData.skillStatus[ j ];

			if( skillStatus == 0 )
				continue;

			for( int i = 1; i <= 11; i ++ )
			{
				//仲間がいない場合
				if( this.transform.parent.Find( selfSide + "Chara" + i ).gameObject.activeSelf == false )
					continue;

				this.transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().maxHp += transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().charaData.maxHp * skillStatus / 100;
				this.transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().hp += transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().charaData.maxHp * skillStatus / 100;
			}
		}

		//姓の誉れ-仲間を強化(攻撃力のみ)
		for( int j = 0; j < charaData.skill.Length; j ++ )
		{
			int skillStatus = 0;
			if( charaData.skill[ j ] == PVPSetting.Skill.AllAttackUP )
				skillStatus = charaData.skillStatus[ j ];

			if( skillStatus == 0 )
				continue;

			for( int i = 1; i <= 11; i ++ )
			{
				//仲間がいない場合
				if( this.transform.parent.Find( selfSide + "Chara" + i ).gameObject.activeSelf == false )
					continue;

				// The boosted attack field is not used for damage, but AttackerKiller's target
				// ordering reads it.
				this.transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().attack += transform.parent.Find( selfSide + "Chara" + i ).GetComponent<PVPCharacter>().charaData.attack * skillStatus / 100;
			}
		}
	}

	public void DebugData()
	{
		if( debugMode == false )
			return;

	    // Reads skill[0] without a length check, so with debugMode on at least one skill entry is
	    // needed; only the first three skills are listed.
	    debugObject.transform.Find("Text").GetComponent<UILabel>().text = "HP:" + hp + "\nMAX HP:" + maxHp + "\nAttack:" + attack + "\nSkill:\n";
		debugObject.transform.Find("Text").GetComponent<UILabel>().text += "Cycle:" + charaData.actionCycle + "\n";
		debugObject.transform.Find("Text").GetComponent<UILabel>().text += PVPSetting.GetSkillName( charaData.skill[ 0 ], charaData.skillStatus[ 0 ] );
		if( charaData.skill.Length >= 2 )
		{
			debugObject.transform.Find("Text").GetComponent<UILabel>().text += "\n" + PVPSetting.GetSkillName( charaData.skill[ 1 ], charaData.skillStatus[ 1 ] );
		}
		if( charaData.skill.Length >= 3 )
		{
			debugObject.transform.Find("Text").GetComponent<UILabel>().text += "\n" + PVPSetting.GetSkillName( charaData.skill[ 2 ], charaData.skillStatus[ 2 ] );
		}
	}
}
