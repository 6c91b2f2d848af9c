using static com.dornetro.unityLibraries.LS;

/// <summary>
/// App設定: 起動時に一度だけ、アセット・ユーザーデータ・各設定表を準備する。
/// Every MainScript calls Initialize before anything else, so it is the one caller of the
/// Initialize methods of AssetList, GirlSetting, StageSetting and UserData.
/// </summary>
public class AppSetting
{
	/// <summary>サーバーによるiOS広告の切り替え。このビルドでは使わない。</summary>
	public static bool iOS_AdSwitchByServer = false;

	static bool initialized = false;

	public static void Initialize()
	{
		if (initialized) return;
		initialized = true;

		AssetList.Initialize();
		GirlSetting.Initialize();
		StageSetting.Initialize();
		UserData.Initialize();
	}

	/// <summary>無料で白金がもらえるオファーウォールを開く</summary>
	public static void launchOfferWall_metaps()
	{
		AdManager.GetInstance().ShowSelect("OfferWall_metaps");
	}
}
