/*
 * Splits a gold amount across idle coin objects under the farm layout's Coin node and starts each
 * one flying from the given position. If no coin is idle, the gold goes straight to the display
 * counter.
 */
using System.Collections.Generic;
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// 牧場で飛ぶコインの置き場。FarmScriptが "Coin/Coin1" を複製して Coin2..Coin(maxCoinCount) を作る。
/// CoinUp はゴールドを空いている（非アクティブな）コインに分けて飛ばし、着いたコインが GetGoldAnimation に足す。
/// </summary>
public class CoinAnimation2
{
	// 一度に飛べるコインの数。1回の収穫で一番多いのは真珠工場の100枚
	public static int maxCoinCount = 100;

	/// <summary>startPos は牧場レイアウト上の位置。coinCount 枚（空きがなければ空いている分だけ）で gold を運ぶ</summary>
	public static void CoinUp(Vector3 startPos, BigInteger gold, int coinCount)
	{
		List<CoinAnimation> coins = new List<CoinAnimation>();
		// Children are scanned in order, and only inactive coins are taken until coinCount is
		// reached.
		foreach (Transform coin in Control.layouts["Farm"].transform.Find("Coin"))
		{
			if (coins.Count >= coinCount)
			{
				break;
			}
			if (!coin.gameObject.activeSelf)
			{
				coins.Add(coin.GetComponent<CoinAnimation>());
			}
		}
		// 運ぶコインがなければ、すぐ着いたことにする
		if (coins.Count == 0)
		{
			GetGoldAnimation.AddGetGold(gold);
			return;
		}
		// 同じ額ずつ分け、割り切れない端数は1枚目に乗せる（合計はいつも gold）
		BigInteger share = gold / coins.Count;
		coins[0].StartAnimation(startPos, gold - share * (coins.Count - 1));
		for (int i = 1; i < coins.Count; i++)
		{
			coins[i].StartAnimation(startPos, share);
		}
	}
}
