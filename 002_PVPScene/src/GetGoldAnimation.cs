using ScottGarland;

public class GetGoldAnimation
{
	public static bool stopCounterFlag = false;
	public static BigInteger counterValue = 0;
	public static UILabel counterLabel;
	public static void AddGetGold(BigInteger gold) { }
}
