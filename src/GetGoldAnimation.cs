/*
 * Runs a separate display value for the farm gold label, so coins in flight can count up while the
 * real total is already credited. Coins add their share through AddGetGold, and when no coin is
 * still active, the display snaps to the real total and releases the flag.
 */
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// 牧場の所持ゴールド表示（Front/Total）のカウントアップ。
/// 収穫の時、Factoryが stopCounterFlag を立てて counterValue に収穫前の所持ゴールドを入れる。ゴールドそのものは
/// すぐ Counter に入るが、表示はコインが着くたびにその分だけ増え、飛んでいるコインがなくなったら所持ゴールドに
/// 合わせてフラグを下ろす（その間 FarmScript.Loop は表示を書き換えない）。
/// </summary>
public class GetGoldAnimation
{
	public static bool stopCounterFlag = false;
	public static BigInteger counterValue = new BigInteger("0");
	private static UILabel label;

	/// <summary>
	/// FarmScript が牧場に入るたびに入れる。そのとき飛んでいたコインは片付けられている（FarmScript.SetImages）ので、
	/// 止めていた表示もここで戻す（牧場を出る前に着かなかったコインでフラグが立ったままにならないように）
	/// </summary>
	public static UILabel counterLabel
	{
		get { return label; }
		set
		{
			label = value;
			stopCounterFlag = false;
		}
	}

	/// <summary>着いたコイン1枚分のゴールドを表示に足す（CoinAnimation.Step3）</summary>
	public static void AddGetGold(BigInteger gold)
	{
		// Example: a harvest starting from 1000 with coins of 40 and 30 shows 1040, then 1070; at
		// the last landing it switches to the real total.
		counterValue = counterValue + gold;
		// 最後のコインが着いたら、待っている間に増えた分も含めて所持ゴールドの表示に戻す
		if (!IsCoinFlying())
		{
			counterValue = Counter.GetTotalPoint();
			stopCounterFlag = false;
			Sound.FarmCoinUpEndToTotalCounter();
		}
		// The label is assigned by the counterLabel setter, which must run before any coin lands.
		label.text = Counter.BigIntNumberFormat(counterValue, 0);
	}

	// 着いたコインは自分を非アクティブにしてから AddGetGold を呼ぶ
	private static bool IsCoinFlying()
	{
		// Counts as flying while any child of the farm's Coin node is active.
		foreach (Transform coin in Control.layouts["Farm"].transform.Find("Coin"))
		{
			if (coin.gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}
}
