using ScottGarland;
using UnityEngine;

/// <summary>
/// 購入ボタンにかぶせる灰色のカバー（.../alpha_gray）。値段は FarmShopScript が入れる。
/// 所持ゴールドが値段に届いている間はカバーを消してボタンを点灯させる。カバーを出すかどうか（SetActive）は FarmShopScript が決める。
/// </summary>
public class IsBuyableCheck : MonoBehaviour
{
	public BigInteger price = new BigInteger("0");

	void Update()
	{
		GetComponent<UISprite>().enabled = Counter.GetTotalPoint() < price;
	}
}
