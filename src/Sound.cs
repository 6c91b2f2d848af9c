/*
 * Maps game events to sound playback through the shared LSSound helper; every method is static,
 * and the only state is a throttle timer and an on/off flag for attack effects. Music goes through
 * PlayBGM with a boolean and a float, passing either an AudioClip from Asset.Load by short name or
 * a resource path string. Effects go through PlaySE with an explicit integer, or through
 * PlaySEAutoChannel, using paths built from a folder prefix plus a file name. Many effect methods
 * pick that file name at random from a small array.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;
using LSSound = com.dornetro.unityLibraries.LS.Sound;

public class Sound {

	/// <summary>
	/// Seconds left before ContinuationPowerUp may play its voice again; shared by every caller and
	/// counted down only inside that method.
	/// </summary>
	static float continuationPowerUpWait = 0;

	/// <summary>
	/// Public switch read by AttackEffectSE; setting it to false silences attack effects without
	/// affecting other sounds.
	/// </summary>
	static public bool attackSeEnable = true;

	static public void TestBGM() {
		// The Asset.Load result is cast to AudioClip, so the named asset must load as an audio
		// clip; the boolean is true for these tracks and false only in Fanfare and GameOver.
		LSSound.PlayBGM((AudioClip)Asset.Load( "normal" ), true, 0.5f);
	}

	static public void BossBGM() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "boss2" ), true, 0.35f);
	}

	static public void StoryBGM() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "story" ), true, 0.5f);
	}

	static public void Fanfare() {
		// Path-string form of PlayBGM, unlike the Asset.Load form used by the tracks above.
		LSSound.PlayBGM (
			"Common/Sound/SE/fanfare",
			false,
			0.4f
		);
	}

	static public void GameOver() {
		LSSound.PlayBGM (
			"Common/Sound/TestBGM/gameover",
			false,
			0.7f
		);
	}

	static public void AdventureBGM() {
		LSSound.PlayBGM("Common/Sound/TestBGM/Window_Shopping_9696100001_", true, 0.3f);
	}

	static public void RaidBossBGM() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "RaidBoss" ), true, 0.4f);
	}

	static public void RaidBossBattle() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "RaidBossBattle" ), true, 0.4f);
	}

	static public void GachaBGM() {
		LSSound.PlayBGM("Common/Sound/TestBGM/Gacha", true, 0.5f);
	}

	static public void FarmBGM() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "Farm_16k" ), true, 0.35f);
	}

	static public void PVPTop() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "PVPTop" ), true, 0.6f);
	}

	static public void PVPBattle() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "PVPBattle" ), true, 0.6f);
	}

	static public void PVPPremium() {
		LSSound.PlayBGM((AudioClip)Asset.Load( "PVPPremium" ), true, 0.6f);
	}

	static public void LevelUp( int listNumber ) {
		string[] fileName = new string[] { "LevelUp_" };

		// Random.Range with integer bounds excludes the upper bound, so with a one-name array the
		// index is always 0 and the same file plays every time.
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );

		LSSound.PlaySE(
			"Common/Sound/Voice/" + fileName[ fileIndex ],
			1
		);
	}

	static public void ContinuationPowerUp() {

		// The coin effect plays on every call; only the voice below is throttled.
		FarmCoin();

		// The timer drops only by the frame time of frames on which this is called: called every
		// frame at 60 fps, the first call plays (0 minus 0.0167 is not above 0), then about 24
		// calls pass before the 0.4 s wait runs out.
		continuationPowerUpWait -= Time.deltaTime;
		if( continuationPowerUpWait > 0 ) {
			return;
		}
		continuationPowerUpWait = 0.4f;

		LSSound.PlaySE(
			"Common/Sound/Voice/" + "LevelUp_",
			3
		);
	}

	static public void BossWarning() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/SE/mecha13_d",
			0.4f
		);
	}

	static public void AttackEffectSE( string fileName ) {
		// Returns before any path is built when attack effects are switched off.
		if( !attackSeEnable ) return;

		LSSound.PlaySEAutoChannel(
			"Common/Sound/AttackEffect/" + fileName,
			0.45f
		);
	}

	static public void OpenTreasureBox() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/SE/treasureBoxOpen",
			0.6f
		);
	}

	static public void BuyExCharacter() {		
		string[] fileName = new string[] { "BuyExCharacter1_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void ExCharacterLimitOver() {		
		string[] fileName = new string[] { "a6_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void BuyItem() {		
		string[] fileName = new string[] { "BuyItem_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}


	static public void TapAttack() {
	}

	static public void LimitOver() {		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/limitOver"
		);
	}

	static public void BuyCharacter() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/BuyCharacter_"
		);
	}

	static public void GetBooster() {
		string[] fileName = new string[] { "getBooster" };

		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );

		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void GoAdventure() {
		// The index is 0 or 1, so each variant plays with equal chance.
		string[] fileName = new string[] { "GoAdventure1_","GoAdventure2_" };

		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );

		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void AdventureForceFinish() {
		string[] fileName = new string[] { "AdventureForceFinish_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void AdventureFinish() {
		string[] fileName = new string[] { "AdventureFinish1_","AdventureFinish2_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}
	
	static public void BossBattleStart() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "BossBattleStart_"
		);
	}

	static public void StageClear() {
		string[] fileName = new string[] { "StageClear1_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void TapAttackBomb() {
		LSSound.PlaySEAutoChannel (
			"Common/Sound/SE/bomb",
			0.4f
		);
	}

	static public void Keta_Cho() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "g07_"
		);
	}

	static public void Keta_Jo() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "g08_"
		);
	}

	static public void Keta_Kou() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "g09_"
		);
	}

	static public void Keta_Goku() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "g10_"
		);
	}

	static public void Keta_Muryoutaisuu() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "g11_"
		);
	}

	static public void GachaResult_ItemGet() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "itemGet_"
			);
	}

	static public void RaidBoss_WinSE() {
		string[] fileName = new string[] { "win" };

		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );

		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void RaidBoss_StaminaMax() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "yossya_"
		);
	}

	static public void RaidBoss_Congratulations() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "congratulations_"
		);
	}

	static public void RaidBoss_Request() {
		string[] fileName = new string[] { "a20_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void RaidBoss_PrizeGet() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "a18_"
		);
	}

	static public void RaidBoss_LVPrizeGet() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "LVPrizeGet_"
		);
	}

	static public void RaidBoss_BuySummon() {
		string[] fileName = new string[] { "a10_" };

		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + fileName[ fileIndex ]
		);
	}

	static public void RaidBoss_BuyItem() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "a7_"
		);
	}

	static public void RaidBoss_BattleStart() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/Voice/" + "RaidBoss_BattleStart"
		);
	}

	static public void SummonInSE() {
		// Summon and bomb effects load from the RaidBoss folder rather than from Voice or SE.
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "summon_in_"
		);
	}

	static public void SummonUnionAttackEffectSE() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "summonUnionEffect_"
			
		);
	}

	static public void SummonDragonAttackEffectSE() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "summonDragonEffect_"

		);
	}

	static public void SummonSlimeAttackEffectSE() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "summonSlimeEffect_"
			
		);
	}

	static public void SummonDragonAttackSE() {
	}

	static public void SummonSlimeAttackSE() {
	}

	static public void Bomb1() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "bomb1_"
			);
	}

	static public void Bomb2() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "bomb2_"
			);
	}

	static public void Bomb3() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/RaidBoss/" + "bomb3_"
			);
	}

	static public void GetGirlByGachaPoint() {
		LSSound.PlaySEAutoChannel(
			"Common/Sound/SE/" + "button82_"
			);
	}


	static public void FarmLevelUp() {
		// Farm sounds use PlaySE with an explicit integer and 0.75 rather than the auto-channel
		// form used by most voice lines.
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/farmLvUp",
			1,
			0.75f
		);
	}

	static public void ExFactory() {
		// Plays exactly the same sounds as BuyFactory.
		BuyFactory ();
	}

	static public void BuyFactory() {

		// Both arrays are read with one shared index, so the files at the same position in each
		// array always play together, with integer arguments 1 and 2.
		string[] fileName = new string[] { "c34_", "c36_", "c37_" };
		string[] fileName2= new string[] { "k34_", "k36_", "k37_" };

		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );

		LSSound.PlaySE(
			"Common/Sound/SE/Farm/" + fileName[ fileIndex ],
			1,
			0.75f
		);
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/" + fileName2[ fileIndex ],
			2,
			0.75f
		);
	}

	static public void BuyPlant() {
		
		// Uses the same paired pick as BuyFactory.
		string[] fileName = new string[] { "c34_", "c36_", "c37_" };
		string[] fileName2= new string[] { "k34_", "k36_", "k37_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );
		
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/" + fileName[ fileIndex ],
			1,
			0.75f
		);
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/" + fileName2[ fileIndex ],
			2,
			0.75f
		);
	}

	static public void FarmCoin() {
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/Coin",
			1,
			0.75f
		);
	}

	static public void FarmHarvest( string fileName ) {

		// Empty and null names return early, so no path ending in the bare folder is passed on;
		// string equality handles null, so the order of the two checks does not matter.
		if( fileName == string.Empty ) return;
		if( fileName == null ) return;

		LSSound.PlaySE(
			"Common/Sound/SE/Farm/" + fileName,
			2,
			0.75f
		);
	}

	static public void FarmOpenPresentBox() {
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/11_se_",
			2,
			0.75f
		);
	}

	static public void FarmCoinUpEndToTotalCounter() {
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/regi_",
			2,
			0.75f
		);
	}


	static public void FarmClickGirl() {
	}

	static public void FarmComboBonus() {
		// Two clips start together, with integer arguments 3 and 4.
		LSSound.PlaySE(
			"Common/Sound/SE/Farm/comboBonus",
			3,
			0.75f
		);

		LSSound.PlaySE(
			"Common/Sound/SE/Farm/comboBonus2",
			4,
			0.75f
		);
	}

	static public void PVPTry() {
		// PVP effects use PlaySE with their own integer and float pairs.
		LSSound.PlaySE(
			"Common/Sound/PVP/84_",
			3,
			0.5f
		);
	}

	static public void PVPBattleDead() {
		LSSound.PlaySE (
			"Common/Sound/PVP/pui",
			5,
			0.8f
		);
	}

	static public void PVPBattleLose() {
		// Each of the three names has a one-in-three chance; this call passes no float, unlike the
		// other PlaySE calls with an integer.
		string[] fileName = new string[] { "k51_", "k52_", "k53_" };
		
		int fileIndex = UnityEngine.Random.Range(0,fileName.Length );		

		LSSound.PlaySE(
			"Common/Sound/PVP/" + fileName[ fileIndex ],
			2
			);
	}

	static public void PVPMemberEdit_Select() {
		LSSound.PlaySEAutoChannel( "Common/Sound/PVP/c44" );
	}
}
