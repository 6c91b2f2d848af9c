/*
 * Keeps the owned girls as an ordered member list and, on every Loop call, counts down each one's
 * attack timer and turns each due attack into gold, stored enemy damage and a per-girl damage
 * total. The list loads lazily through Members, and SetExAttack recomputes the EX attacks and
 * totalPPS whenever member data is rebuilt or replaced. Scene scripts call Initialize first, then
 * bind their character, effect and damage-label objects by slot. Only slots with a bound character
 * object hit the enemy, play the attack animation and show effects. Slots run 1..Count, so index 0
 * of every per-slot array is unused.
 */
using System.Collections.Generic;
using ScottGarland;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using static com.dornetro.unityLibraries.LS.Globals;

/// <summary>
/// バトルメンバー: 持っている女の子（レベル1以上）全員を id 順に slot 1..Count（最大26人、
/// CharacterPosition の並びの数）。各自 attackCycle 秒ごとに realAttack の攻撃をし、同じ額の
/// ゴールドとダメージが入る（どの画面でも Loop が回る間）。キャラが置かれた画面（Top と PowerUp）
/// だけ敵に当てて攻撃の演出をする。
/// EXキャラ（設定上の攻撃は0）は「通常キャラ全員分の攻撃力」× exAttackMagnification
/// （ShopScript の EXキャラの説明）。
/// </summary>
public class BattleMemberController
{
	/// <summary>
	/// Loop consumes this flag: one true value skips one whole frame, timer countdowns included,
	/// and then clears it.
	/// </summary>
	public static bool antiGirlActionFlagByPowerUp = false;

	// slot i のメンバーは members[i-1]。null なら次に使うとき UserData から読む
	static List<GirlSetting.RealGirlData> members;
	/// <summary>
	/// Sum of the normal girls' attackPerSecond plus each EX girl's derived value; it changes only
	/// in SetExAttack, so it lags until the next reload.
	/// </summary>
	static BigInteger totalPPS = new BigInteger(0);

	/// <summary>
	/// Indexed by slot, so 27 entries hold slots 1..26; Initialize replaces these three arrays,
	/// while attackWait and effectTime keep their values across scenes.
	/// </summary>
	static GameObject[] characterObject = new GameObject[27];
	static GameObject[] attackEffectObject = new GameObject[27];
	static GameObject[] damageEffectObject = new GameObject[27];
	// 次の攻撃までの秒数と、攻撃演出の経過秒数（演出中でなければ -1）
	static float[] attackWait = new float[27];
	static float[] effectTime = new float[27];

	// UserData.GetGirlTotalDamage が読む、女の子ごとの累計ダメージ
	static SavableString girlTotalDamage = SavableString.GetInstance("girlTotalDamage");

	public static int Count
	{
		get { return Members.Count; }
	}

	/// <summary>
	/// Every public entry that reads members goes through this or through Count, so the list is
	/// built on first use.
	/// </summary>
	static List<GirlSetting.RealGirlData> Members
	{
		get
		{
			if (members == null)
			{
				ReloadAllGirlData();
			}
			return members;
		}
	}

	/// <summary>
	/// シーンの始めに。前のシーンのキャラとの結びつきを捨て、メンバーを読み直し、最初の攻撃をずらす。
	/// 起動して最初の画面では、アプリを閉じていた間に戦った分も稼ぐ（UserData.GetApplicationDownPoint は起動ごとに一度だけ）。
	/// </summary>
	public static void Initialize()
	{
		// Fresh arrays drop the objects bound by the previous scene, so Attack and StopEffect only
		// touch objects the new scene binds.
		characterObject = new GameObject[27];
		attackEffectObject = new GameObject[27];
		damageEffectObject = new GameObject[27];
		ReloadAllGirlData();
		for (int slot = 1; slot <= Count; slot++)
		{
			// Spreads the first attacks across one cycle: with Count 4 and attackCycle 1.0, slots
			// 1..4 wait 0.25, 0.5, 0.75 and 1.0 seconds.
			attackWait[slot] = members[slot - 1].attackCycle * slot / Count;
			effectTime[slot] = -1f;
		}
		UserData.GetApplicationDownPoint();
	}

	public static void ReloadAllGirlData()
	{
		// The old count is taken before the list is rebuilt, so only slots past it get new timers
		// and existing slots keep their countdowns.
		int oldCount = members == null ? 0 : members.Count;
		members = new List<GirlSetting.RealGirlData>();
		// Ids are scanned in ascending order and only girls with level above 0 are kept, so slot
		// order follows id order.
		for (int girlId = 1; girlId <= GirlSetting.GirlId.maxId; girlId++)
		{
			if (UserData.GetGirlLevel(girlId) > 0)
			{
				members.Add(GirlSetting.GetRealGirlData(girlId));
			}
		}
		// 新しく入った子は1周期後に最初の攻撃
		for (int slot = oldCount + 1; slot <= members.Count; slot++)
		{
			attackWait[slot] = members[slot - 1].attackCycle;
			effectTime[slot] = -1f;
		}
		// Must run after the list is complete, because EX attacks depend on the sum over every
		// normal girl.
		SetExAttack();
	}

	/// <summary>レベルアップ・限界突破の後に。メンバーが変わるとき（購入など）は全部読み直す。</summary>
	public static void ReloadGirlData(int girlId)
	{
		for (int i = 0; i < Members.Count; i++)
		{
			// A girl who is still owned is replaced in place; if she is not in the list or her
			// level is 0, the full reload below handles newly bought or removed girls.
			if (members[i].id == girlId && UserData.GetGirlLevel(girlId) > 0)
			{
				members[i] = GirlSetting.GetRealGirlData(girlId);
				// A changed normal girl changes the normal total, so EX attacks and totalPPS are
				// recomputed.
				SetExAttack();
				return;
			}
		}
		ReloadAllGirlData();
	}

	// EXキャラの攻撃を通常キャラの合計から決め、全員の毎秒ゴールドを出す
	static void SetExAttack()
	{
		// Example: normal girls at 20 and 100 per second give normalPPS 120; an EX girl with
		// magnification 2 gets 240, and totalPPS becomes 360.
		BigInteger normalPPS = 0;
		foreach (GirlSetting.RealGirlData girl in members)
		{
			if (!girl.exCharacter)
			{
				// Only non-EX girls are summed, so EX girls never raise one another's attack.
				normalPPS += girl.attackPerSecond;
			}
		}
		totalPPS = normalPPS;
		foreach (GirlSetting.RealGirlData girl in members)
		{
			if (girl.exCharacter)
			{
				girl.attackPerSecond = normalPPS * girl.exAttackMagnification;
				// GetRealGirlData と同じく realAttack = attackPerSecond × attackCycle（小数1桁）
				girl.realAttack = girl.attackPerSecond * 10 * (int)(girl.attackCycle * 10f) / 100;
				totalPPS += girl.attackPerSecond;
			}
		}
	}

	/// <summary>メンバー全員の毎秒ゴールド（ブースター・レイドの強化込み）。</summary>
	public static BigInteger GetTotalPPS()
	{
		if (members == null)
		{
			ReloadAllGirlData();
		}
		return totalPPS;
	}

	/// <summary>slot は 1 から。Count より後は null。</summary>
	public static GirlSetting.RealGirlData GetBattleMemberRealGirlData(int slot)
	{
		// Count loads the list if needed, so this also works before Initialize; out-of-range slots
		// return null.
		if (slot < 1 || slot > Count)
		{
			return null;
		}
		return members[slot - 1];
	}

	public static void SetCharacterObject(int slot, GameObject obj)
	{
		// SetAnimation reads members[slot - 1], so the slot being bound must already be a member.
		characterObject[slot] = obj;
		SetAnimation(slot, "_wait_ssa");
	}

	public static void SetAttackEffectObject(int slot, GameObject obj)
	{
		attackEffectObject[slot] = obj;
	}

	public static void SetDamageEffectObject(int slot, GameObject obj)
	{
		damageEffectObject[slot] = obj;
	}

	/// <summary>画面に入ったとき、前の攻撃の数字や演出だけが残って出ないように消す。</summary>
	public static void SetAntiOnlyDamageNumber()
	{
		StopEffects();
	}

	/// <summary>新しい敵が出るとき、途中の攻撃演出を消す。</summary>
	public static void CancelTapEffect()
	{
		StopEffects();
	}

	public static void Loop()
	{
		// パワーアップ画面で強化した直後のフレームは動かさない（PowerUpScript の Loop が毎回戻す）
		if (antiGirlActionFlagByPowerUp)
		{
			antiGirlActionFlagByPowerUp = false;
			return;
		}
		// The effect advances before the timer, so an attack started in this frame begins its
		// effect in the next frame.
		for (int slot = 1; slot <= Count; slot++)
		{
			if (effectTime[slot] >= 0f)
			{
				PlayEffect(slot);
			}
			attackWait[slot] -= Time.deltaTime;
			if (attackWait[slot] <= 0f)
			{
				// Adding the cycle rather than resetting keeps the overshoot: a wait of 0.05 with
				// deltaTime 0.1 becomes -0.05, then 0.95; at most one attack fires per slot per
				// frame.
				attackWait[slot] += members[slot - 1].attackCycle;
				Attack(slot);
			}
		}
	}

	static void Attack(int slot)
	{
		GirlSetting.RealGirlData girl = members[slot - 1];
		BigInteger damage = girl.realAttack;
		// Gold, stored damage and the girl's total are booked before the check for a bound
		// character, so they accrue on every screen.
		Counter.AddTotalPoint(damage);
		UserData.SetDamage(damage);
		// The per-girl total is kept as a decimal string keyed by girl id.
		girlTotalDamage[girl.id] = (UserData.GetGirlTotalDamage(girl.id) + damage).ToString();
		Sound.TapAttack();

		// キャラのいない画面では敵に当てない（溜まったダメージは Top に戻ったとき TopScript が処理する）
		if (characterObject[slot] == null)
		{
			return;
		}
		EnemyController.AddDamage(damage);
		EnemyController.SetDamageAction();
		SetAnimation(slot, "_attack01_ssa");
		// The timer starts even when effects are turned off, so PlayEffect still runs out
		// attackCount loops and StopEffect returns the character to the wait animation.
		effectTime[slot] = 0f;
		if (!UserData.IsTopEffectEnable())
		{
			return;
		}
		AttackEffectSetting.EffectSettingBase effect = AttackEffectSetting.effectSetting[girl.attackEffectName];
		// The effect sprite and the damage number share one random position.
		Vector3 position = AttackEffectSetting.GetRandomPosition();
		if (attackEffectObject[slot] != null)
		{
			UISprite sprite = attackEffectObject[slot].GetComponent<UISprite>();
			sprite.atlas = GameObject.Find(effect.atlasName).GetComponent<UIAtlas>();
			// Frames are named attackEffectName + "_" + n from 1; the first frame is shown right
			// away.
			sprite.spriteName = girl.attackEffectName + "_1";
			sprite.MakePixelPerfect();
			attackEffectObject[slot].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			attackEffectObject[slot].transform.localPosition = position;
			attackEffectObject[slot].SetActive(true);
		}
		if (damageEffectObject[slot] != null)
		{
			// A non-zero mode keeps only the top two four-digit groups.
			damageEffectObject[slot].GetComponent<UILabel>().text = Counter.BigIntNumberFormat(damage, 99);
			damageEffectObject[slot].transform.localPosition = position;
			damageEffectObject[slot].SetActive(true);
		}
		Sound.AttackEffectSE(effect.soundFileName);
	}

	// 攻撃演出: エフェクトの絵を frameTime ごとに送り、attackCount 回まわしたら消して待機に戻す
	static void PlayEffect(int slot)
	{
		GirlSetting.RealGirlData girl = members[slot - 1];
		AttackEffectSetting.EffectSettingBase effect = AttackEffectSetting.effectSetting[girl.attackEffectName];
		// Example: 5 frames at a frameTime of 0.1 make a 0.5 s loop; with attackCount 3 the effect
		// stops after 1.5 s.
		float loopTime = effect.frameCount * AttackEffectSetting.frameTime;
		// The loop index before the advance is kept so that a newly entered loop can be detected
		// below.
		int oldLoop = (int)(effectTime[slot] / loopTime);
		effectTime[slot] += Time.deltaTime;
		int loop = (int)(effectTime[slot] / loopTime);
		if (loop >= girl.attackCount)
		{
			StopEffect(slot);
			return;
		}
		// Without a visible effect sprite only the timing runs, so the end-of-effect reset still
		// happens.
		if (attackEffectObject[slot] == null || !attackEffectObject[slot].activeSelf)
		{
			return;
		}
		// Example: effectTime 0.73 with loopTime 0.5 is loop 1, and 0.23 / 0.1 gives 2, so frame 3
		// is shown.
		int frame = (int)((effectTime[slot] - loop * loopTime) / AttackEffectSetting.frameTime) + 1;
		attackEffectObject[slot].GetComponent<UISprite>().spriteName = girl.attackEffectName + "_" + frame;
		// Each new loop moves the effect to a new random spot and plays its sound again.
		if (loop != oldLoop)
		{
			attackEffectObject[slot].transform.localPosition = AttackEffectSetting.GetRandomPosition();
			Sound.AttackEffectSE(effect.soundFileName);
		}
	}

	static void StopEffects()
	{
		// All 26 slots are cleared, not only slots up to Count.
		for (int slot = 1; slot <= 26; slot++)
		{
			StopEffect(slot);
		}
	}

	static void StopEffect(int slot)
	{
		if (attackEffectObject[slot] != null)
		{
			attackEffectObject[slot].SetActive(false);
		}
		if (damageEffectObject[slot] != null)
		{
			damageEffectObject[slot].SetActive(false);
		}
		// The wait animation is restored only for a running effect on a bound slot that is still a
		// member, because SetAnimation reads members.
		if (effectTime[slot] >= 0f && characterObject[slot] != null && slot <= Count)
		{
			SetAnimation(slot, "_wait_ssa");
		}
		effectTime[slot] = -1f;
	}

	static void SetAnimation(int slot, string animationName)
	{
		// Loads the prefab named by the girl's SSFileName plus the suffix and copies its SsSprite
		// animation onto the bound character.
		GameObject animation = Asset.Load(members[slot - 1].SSFileName + animationName, typeof(GameObject)) as GameObject;
		characterObject[slot].GetComponent<SsSprite>().Animation = animation.GetComponent<SsSprite>().Animation;
	}

	/// <summary>PVP の8人: メンバーから毎秒の攻撃が高い順（同じなら slot 順）に最大8人、0 から。</summary>
	public static GirlSetting.RealGirlData[] GetBest8Member()
	{
		// Works on a copy so that removing picks leaves the member list intact; with fewer than 8
		// members all are returned.
		List<GirlSetting.RealGirlData> rest = new List<GirlSetting.RealGirlData>(Members);
		List<GirlSetting.RealGirlData> best = new List<GirlSetting.RealGirlData>();
		while (best.Count < 8 && rest.Count > 0)
		{
			GirlSetting.RealGirlData top = rest[0];
			foreach (GirlSetting.RealGirlData girl in rest)
			{
				// The strict comparison keeps the earlier slot on ties.
				if (girl.attackPerSecond > top.attackPerSecond)
				{
					top = girl;
				}
			}
			rest.Remove(top);
			best.Add(top);
		}
		return best.ToArray();
	}

	public static BigInteger GetBest8MemberAttack()
	{
		BigInteger attack = 0;
		// The best 8 are picked again on every call, so the sum follows current member data.
		foreach (GirlSetting.RealGirlData girl in GetBest8Member())
		{
			attack += girl.attackPerSecond;
		}
		return attack;
	}

	public static bool IsPVPMember(int girlId)
	{
		foreach (GirlSetting.RealGirlData girl in GetBest8Member())
		{
			if (girl.id == girlId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>PVPの memberSlot 番目（1 から、GetBest8Member の並び）の女の子。見た目の変更は入れない。</summary>
	public static GirlSetting.RealGirlData GetPersonalPVPMemberData(int memberSlot)
	{
		// Indexes follow GetBest8Member at call time, so memberSlot 1 is the highest attack per
		// second.
		GirlSetting.RealGirlData[] best8 = GetBest8Member();
		if (memberSlot < 1 || memberSlot > best8.Length)
		{
			return null;
		}
		return best8[memberSlot - 1];
	}
}
