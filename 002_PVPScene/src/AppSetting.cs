public class AppSetting
{
	public static bool iOS_AdSwitchByServer = false;
	public static void Initialize() { }
	public static void launchOfferWall_metaps() { }
}
