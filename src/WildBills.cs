/*
 * Each bill reads its size and due time from UserData by the number in its object name, and Update
 * shows or hides it by comparing that time with the Japan Unix clock. Click pays only while the
 * bill is grown. It saves the next size and due time before paying, then hands the gold to Counter
 * and CoinAnimation2.
 */
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// 牧場に生える野良の札束（Field/Sizer/wildBills/wildBills_1..12）。UserData に大きさ（1〜3）と出る時刻がある。
/// 時刻を過ぎると見え、タップすると大きさ×300秒分の秒間攻撃力のゴールドが入り、次の大きさを決めて
/// 大きさごとの時間のあとにまた出る（初回の値は FarmScript.OnChangeScenery が入れる）。
/// </summary>
public class WildBills : MonoBehaviour
{
	// 大きさ1つ分のゴールド（秒間攻撃力の秒数）
	private const int goldSecondsPerSize = 300;
	// 大きさごとの次に出るまでの秒数（初回の値と同じく、大きさ1は1時間、3は4時間）
	private static int[] respawnSeconds = { 0, 3600, 7200, 14400 };

	void Update()
	{
		// 出ている札束だけ見せ、大きさで拡大する
		if (IsGrown())
		{
			// Size 1 shows at scale 0.75 and size 3 at 1.25.
			float scale = 0.5f + 0.25f * UserData.GetWildBillsSize(BillsId());
			transform.localScale = new Vector3(scale, scale, scale);
			GetComponent<UISprite>().alpha = 1f;
		}
		else
		{
			GetComponent<UISprite>().alpha = 0f;
		}
	}

	public void Click()
	{
		if (!IsGrown())
		{
			return;
		}
		int size = UserData.GetWildBillsSize(BillsId());
		// Size 2 pays 600 seconds of total per-second attack, with 10 coins.
		BigInteger gold = BattleMemberController.GetTotalPPS() * (size * goldSecondsPerSize);
		// Random.Range with ints excludes the upper end, so the size is 1, 2 or 3 and indexes
		// respawnSeconds directly.
		int nextSize = Random.Range(1, 4);
		UserData.SetWildBillsData(BillsId(), nextSize, Utils.GetUnixTime_JP() + respawnSeconds[nextSize]);
		GetComponent<UISprite>().alpha = 0f;

		// 収穫と同じく、表示はコインが着くまで止めてカウントアップする
		if (!GetGoldAnimation.stopCounterFlag)
		{
			GetGoldAnimation.stopCounterFlag = true;
			GetGoldAnimation.counterValue = Counter.GetTotalPoint();
		}
		Counter.AddTotalPoint(gold);
		Transform field = Control.layouts["Farm"].transform.Find("Field");
		Transform sizer = field.Find("Sizer");
		CoinAnimation2.CoinUp(new Vector3(field.localPosition.x + transform.localPosition.x * sizer.localScale.x, field.localPosition.y + transform.localPosition.y * sizer.localScale.y, 0f), gold, size * 5);
		Sound.FarmHarvest("02_gold_");
	}

	private bool IsGrown()
	{
		return Utils.GetUnixTime_JP() >= UserData.GetWildBillsTime(BillsId());
	}

	// 名前 "wildBills_N" の N
	private int BillsId()
	{
		return int.Parse(name.Substring(name.LastIndexOf('_') + 1));
	}
}
