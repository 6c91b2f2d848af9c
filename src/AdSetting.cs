/// <summary>
/// 広告設定（各 MainScript の開始時）。広告は各画面が場所の名前で AdManager.ShowSelect を呼び、
/// 広告なし購入（UserData.GetOffAdFlag）もそこで見ているので、ここで準備することは無い。
/// </summary>
public class AdSetting
{
	public static void Initialize()
	{
	}
}
