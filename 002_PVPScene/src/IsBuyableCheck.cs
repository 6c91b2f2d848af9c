using ScottGarland;
using UnityEngine;

public class IsBuyableCheck : MonoBehaviour
{
	public BigInteger price;
}
