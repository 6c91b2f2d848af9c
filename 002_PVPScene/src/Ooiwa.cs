public class Ooiwa
{
	public static int comboNeed = 100;
}
