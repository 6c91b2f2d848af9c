/*
 * The combo count, last tap time and hint timer are static and shared by all walkers. Every
 * walker's Update runs the same expiry and hint checks, and the first to act in a frame moves
 * those values on for the rest. A tap turns seconds of total per-second attack into gold, adds it
 * to Counter and starts CoinAnimation2 at the walker's spot on the Farm layout.
 */
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// 牧場を歩く通行人（Field/Sizer/Human/human_1..3）と、ダイヤで買うセレブ通行人（human_Ex1..4）。
/// 置かれた所から左右に行き来し、タップするたびに秒間攻撃力の何秒分かのゴールドが入る。
/// comboTime 秒以内に続けてタップするとコンボになり（Front/Combo）、2コンボ目からは1タップごとに大岩が
/// 1つ開き（Ooiwa.comboNeed で開通）、10コンボごとにそのタップの額×コンボ数のボーナスが入る（Front/ComboBonus）。
/// しばらくタップされないと、ミニヒント（FarmSetting.miniHint）を出す。
/// </summary>
public class WalkHuman : MonoBehaviour
{
	// 1タップのゴールド（秒間攻撃力の秒数）。[0]は通行人、[1]〜[4]はセレブ通行人（特大、超特大、超超特大、大）
	private static int[] goldSeconds = { 1, 5, 10, 20, 3 };
	private const float comboTime = 1f;
	private const int comboBonusStep = 10;
	private const float walkSpeed = 40f;
	private const float walkRange = 300f;
	// タップされないままこの秒数たつとミニヒントを出し、hintShowTime 秒で消す
	private const float hintWait = 20f;
	private const float hintShowTime = 5f;

	// コンボとヒントは通行人みんなで1つ
	private static int combo = 0;
	/// <summary>
	/// Starts far in the past so the first tap of a run counts as combo 1.
	/// </summary>
	private static float lastTapTime = -100f;
	private static float hintTime = 0f;

	private bool inited = false;
	private float homeX;
	private float direction = 1f;

	void Start()
	{
		// セレブ通行人は Init を呼ばれない
		if (!inited)
		{
			PlaceOnPath();
		}
	}

	void Update()
	{
		if (!UserData.GetFarmLightMode())
		{
			Walk();
		}

		// コンボが切れたら表示を消す
		if (combo > 0 && Time.time - lastTapTime > comboTime)
		{
			combo = 0;
			fFind("Front/comboImage1").GetComponent<UISprite>().alpha = 0f;
			fFind("Front/Combo").GetComponent<UILabel>().text = "";
			fFind("Front/ComboBonus").GetComponent<UILabel>().text = "";
			fFind("Front/comboFukidashi").GetComponent<UISprite>().alpha = 0f;
		}

		// Hint and pause alternate: a hint shown at 40 s is hidden at 45 s, and the next random
		// one appears at 65 s.
		if (UserData.IsOpeningViewed() && Time.time >= hintTime)
		{
			if (fFind("Front/HintBase").activeSelf)
			{
				fFind("Front/HintBase").SetActive(false);
				hintTime = Time.time + hintWait;
			}
			else
			{
				fFind("Front/HintBase/Hint").GetComponent<UILabel>().text = FarmSetting.miniHint[Random.Range(0, FarmSetting.miniHint.Length)];
				fFind("Front/HintBase").SetActive(true);
				hintTime = Time.time + hintShowTime;
			}
		}
	}

	/// <summary>牧場に入るたびに FarmScript が呼ぶ。コンボとヒントも始めから</summary>
	public void Init()
	{
		PlaceOnPath();
		combo = 0;
		hintTime = Time.time + hintWait;
	}

	public void Click()
	{
		Sound.FarmClickGirl();
		// Taps at 10.0, 10.8 and 11.9 seconds give combo 1, 2 and then 1 again, since the 1.1 s
		// gap exceeds comboTime.
		combo = (Time.time - lastTapTime <= comboTime) ? combo + 1 : 1;
		lastTapTime = Time.time;
		hintTime = Time.time + hintWait;
		fFind("Front/HintBase").SetActive(false);

		BigInteger gold = BattleMemberController.GetTotalPPS() * goldSeconds[ExNumber()];
		if (combo >= 2)
		{
			UserData.AddOoiwaComboCount(1);
			fFind("Front/comboImage1").GetComponent<UISprite>().alpha = 1f;
			fFind("Front/Combo").GetComponent<UILabel>().text = "" + combo;
		}
		int coinCount = 3;
		// At combo 10 the bonus is ten times the tap's gold, so the tap pays eleven times as much,
		// with 10 coins instead of 3.
		if (combo % comboBonusStep == 0)
		{
			BigInteger bonus = gold * combo;
			gold = gold + bonus;
			coinCount = 10;
			fFind("Front/ComboBonus").GetComponent<UILabel>().text = "+" + Counter.BigIntNumberFormat(bonus, 1) + "G";
			fFind("Front/comboFukidashi").GetComponent<UISprite>().alpha = 1f;
			Sound.FarmComboBonus();
		}

		// 収穫と同じく、表示はコインが着くまで止めてカウントアップする
		if (!GetGoldAnimation.stopCounterFlag)
		{
			GetGoldAnimation.stopCounterFlag = true;
			// Keeps the total from before this tap; while the flag stays set, later taps leave the
			// earliest value in place.
			GetGoldAnimation.counterValue = Counter.GetTotalPoint();
		}
		Counter.AddTotalPoint(gold);
		Transform field = fFind("Field").transform;
		Transform sizer = fFind("Field/Sizer").transform;
		// Maps the walker's position inside Sizer to Field's parent: Field at x 20, Sizer scale
		// 0.5 and walker x 100 give x 70.
		CoinAnimation2.CoinUp(new Vector3(field.localPosition.x + transform.localPosition.x * sizer.localScale.x, field.localPosition.y + transform.localPosition.y * sizer.localScale.y, 0f), gold, coinCount);
	}

	// 置かれた位置を歩く範囲の中心にして、範囲のどこかから歩き始める
	private void PlaceOnPath()
	{
		inited = true;
		homeX = transform.localPosition.x;
		direction = (Random.Range(0, 2) == 0) ? -1f : 1f;
		transform.localPosition = new Vector3(homeX + Random.Range(-walkRange, walkRange), transform.localPosition.y, transform.localPosition.z);
	}

	// 左右に行き来する。絵は左向きなので、右へ歩く間はY軸で裏返す
	private void Walk()
	{
		float x = transform.localPosition.x + direction * walkSpeed * Time.deltaTime;
		// Crossing a bound turns the walker and clamps it there: with home 0, x 299 stepping right
		// by 2 gives 301, so x becomes 300 and the walker heads left.
		if (x > homeX + walkRange || x < homeX - walkRange)
		{
			direction = -direction;
			x = (direction > 0f) ? homeX - walkRange : homeX + walkRange;
		}
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		transform.eulerAngles = new Vector3(0f, (direction > 0f) ? 180f : 0f, 0f);
	}

	// human_ExN の N、通行人は 0
	private int ExNumber()
	{
		return name.StartsWith("human_Ex") ? int.Parse(name.Substring("human_Ex".Length)) : 0;
	}

	private GameObject fFind(string path)
	{
		return Control.layouts["Farm"].transform.Find(path).gameObject;
	}
}
