public class AdSetting
{
	public static void Initialize() { }
}
