/// <summary>
/// 牧場の大岩。通行人のコンボ（WalkHuman.Click、2コンボ目から1タップで1つ）が UserData の "ooiwaCombo" にたまり、
/// comboNeed に届くと岩が開通して OilField_1 がレベル1になる（UserData.GetFactoryLevel）。
/// </summary>
public class Ooiwa
{
	public static int comboNeed = 100;
}
