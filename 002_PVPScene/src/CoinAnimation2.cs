using ScottGarland;
using UnityEngine;

public class CoinAnimation2
{
	public static int maxCoinCount = 10;
	public static void CoinUp(Vector3 startPos, BigInteger gold, int coinCount) { }
}
