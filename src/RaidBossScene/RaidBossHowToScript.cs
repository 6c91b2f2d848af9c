/*
 * Raid-boss help screen. Its buttons lead back to the raid-boss top, the prize list and the gacha
 * shop, to the farm and PVP help scenes, and to an error-report page in the browser. On entry it
 * shows or hides the raid-boss and PVP tabs depending on whether a user name exists.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossHowToScript : SceneryBase , ISceneryBase
	{
		public RaidBossHowToScript(string layoutName) : base(layoutName) {}

		public void Initialize()
		{

			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), delegate() {
				//戻る
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/HowTo_ButtonPrize"), delegate() {
				//大敗報酬一覧へ
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrize", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			// This button opens the RaidBossShop scene.
			ClickEvent.SetOnClickEvent(Find("Scroll/HowTo_ButtonShop"), delegate() {
				//ガチャへ
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/Tab/HowTo_TabFarm"), delegate() {
				//ファームのヒントへ	
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmHint", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/Tab/HowTo_TabPVP"), delegate() {
				//闘技のヒントへ
				
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "HowTo", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			// Opens the error-report page in the external browser, passing Globals.UUID and
			// Globals.dornetroAppId as query values.
			ClickEvent.SetOnClickEvent(Find("Scroll/errorReport"), delegate() {
				//エラー報告
				Application.OpenURL("http://error-report.example/error_report/index.html?uuid=" + Globals.UUID +"&app_id=" + Globals.dornetroAppId);
				
			}, UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			Control.subLayouts["BottomButtons"].SetActive (true);
			// Only an exactly empty user name counts as no name; the tabs are hidden until a name
			// has been set.
			if(UserData.getUserName() == string.Empty){
				//まだユーザー名が作られていなかったら、名前つけるまで大敗報酬とガチャへのタブは表示させない
				
				Hide(new string[]{"Scroll/Tab/HowTo_TabRaidBoss"}); //まだユーザー名が作られていなかったら、名前つけるまで大敗報酬とガチャへのタブは表示させない
				Hide(new string[]{"Scroll/Tab/HowTo_TabPVP"}); //まだユーザー名が作られていなかったら、名前つけるまで大敗報酬とガチャへのタブは表示させない
			}else{
				Show(new string[]{"Scroll/Tab/HowTo_TabRaidBoss"});
				Show(new string[]{"Scroll/Tab/HowTo_TabPVP"});
			}
		}
		
		public void Loop()
		{
		}
		
		/// <summary>
		/// Empty, and not called from this class.
		/// </summary>
		public void SetImage()
		{
		}
	}
}
