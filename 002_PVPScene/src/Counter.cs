using ScottGarland;
using UnityEngine;

public class Counter
{
	public static BigInteger GetTotalPoint() { return 0; }
	public static void AddTotalPoint(BigInteger point) { }
	public static bool IsBuyable(BigInteger price) { return false; }
	public static void UseTotalPoint(BigInteger price, bool save) { }
	public static string BigIntNumberFormat(BigInteger value, int mode = 0) { return ""; }
	public static string BigIntNumberFormat(string value, int mode = 0) { return ""; }
	public static int IsketaOver() { return 0; }
	public static void ForceSave() { }
	public static void SetPPSImage(GameObject headerCounter) { }
	public static void SetTotalPointImage(GameObject headerCounter, bool force) { }
}
