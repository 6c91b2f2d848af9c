/*
 * Boots the PVP scene by registering the layout object and atlas with LS, initializing the app and
 * ad settings, and fitting the stage to the camera. If the asset download check fails, it asks LS
 * to change to PVPScene with a blackout and stops there. Otherwise it registers each screen's
 * GameObject and script object under the same key in LS.Control.layouts and LS.Control.scripts,
 * and registers the popups in subLayouts. It then picks the first scenery and starts LS. Update
 * hands every frame to LS.Loop.
 */
using com.dornetro.unityLibraries;
using LS = com.dornetro.unityLibraries.LS;
using L2 = com.dornetro.unityLibraries.L2;

namespace PVPScene
{
	public class MainScript : UnityEngine.MonoBehaviour
	{

		/// <summary>
		/// While true, a pause quits the app. It is public so it can be cleared before an expected
		/// pause, and a resume sets it back to true, so a cleared flag covers one pause only.
		/// </summary>
		public bool onPauseFinishMode = true;

		private void Start()
		{
			// Layout アサインデータの設定
			LS.Set_LS_Layout(UnityEngine.GameObject.Find("Layout_LS"));
			LS.Set_LS_AtlasFromHierarchy(UnityEngine.GameObject.Find("Layout_LS").GetComponent<UIAtlas>());

			// User 系初期化
			AppSetting.Initialize();
			AdSetting.Initialize();

			LS.RefreshAllLSStatics();
			dornetroUnityPlugin2.setStageSizeFitBaseSize(UnityEngine.GameObject.Find("Camera"));

			// アセット指定
			if (! L2.Asset.IsDownLoaded("moneyPigFarmAsset01"))
			{
				// This returns before any screen is registered and before LS.GameStart is called.
				LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", string.Empty, true);
				return;
			}
			else
			{
				LS.Effect.InstantBlackOut();
			}

			LS.Control.SetChildrenActive(UnityEngine.GameObject.Find("Camera"), true);

			// Each screen uses one key in both dictionaries, and its script is built from the name
			// of the GameObject it is paired with.
			LS.Control.layouts["PVPTop"] = UnityEngine.GameObject.Find("Layout_Top");
			LS.Control.scripts["PVPTop"] = new PVPTop("Layout_Top");

			LS.Control.layouts["Matching"] = UnityEngine.GameObject.Find("Layout_Matching");
			LS.Control.scripts["Matching"] = new PVPMatching("Layout_Matching");

			LS.Control.layouts["Ranking"] = UnityEngine.GameObject.Find("Layout_Ranking");
			LS.Control.scripts["Ranking"] = new PVPRanking("Layout_Ranking");

			LS.Control.layouts["PremiumInfo"] = UnityEngine.GameObject.Find("Layout_PremiumInfo");
			LS.Control.scripts["PremiumInfo"] = new PVPPremiumInfo("Layout_PremiumInfo");
			
			LS.Control.layouts["HowTo"] = UnityEngine.GameObject.Find("Layout_HowTo");
			LS.Control.scripts["HowTo"] = new PVPHowTo("Layout_HowTo");

			LS.Control.layouts["MemberEdit"] = UnityEngine.GameObject.Find("Layout_MemberEdit");
			LS.Control.scripts["MemberEdit"] = new PVPMemberEdit("Layout_MemberEdit");
			
			LS.Control.layouts["MemberList"] = UnityEngine.GameObject.Find("Layout_MemberList");
			LS.Control.scripts["MemberList"] = new PVPMemberList("Layout_MemberList");

			LS.Control.layouts["VisualEdit"] = UnityEngine.GameObject.Find("Layout_VisualEdit");
			LS.Control.scripts["VisualEdit"] = new PVPVisualEdit("Layout_VisualEdit");
			
			LS.Control.layouts["SkillEdit"] = UnityEngine.GameObject.Find("Layout_SkillEdit");
			LS.Control.scripts["SkillEdit"] = new PVPSkillEdit("Layout_SkillEdit");
			
			LS.Control.layouts["PrizeList"] = UnityEngine.GameObject.Find("Layout_PrizeList");
			LS.Control.scripts["PrizeList"] = new PVPPrizeList("Layout_PrizeList");

			LS.Control.layouts["Shop"] = UnityEngine.GameObject.Find("Layout_Shop");
			LS.Control.scripts["Shop"] = new PVPShop("Layout_Shop");
			
			LS.Control.layouts["Battle"] = UnityEngine.GameObject.Find("Layout_Battle");
			LS.Control.scripts["Battle"] = new PVPBattle("Layout_Battle");

			LS.Control.subLayouts["PopUp_StaminaBuy"] = UnityEngine.GameObject.Find("PopUp_StaminaBuy");
			LS.Control.subLayouts["PopUp_Error"] = UnityEngine.GameObject.Find("PopUp_Error");
			LS.Control.subLayouts["PopUp_Tarinai"] = UnityEngine.GameObject.Find("PopUp_Tarinai");
			LS.Control.subLayouts["PopUp_ServerError"] = UnityEngine.GameObject.Find("PopUp_ServerError");
			LS.Control.subLayouts["PopUp_ServerError2"] = UnityEngine.GameObject.Find("PopUp_ServerError2");
			LS.Control.subLayouts["PopUp_NeedUpdate"] = UnityEngine.GameObject.Find("PopUp_NeedUpdate");
			LS.Control.subLayouts["BottomButtons"] = UnityEngine.GameObject.Find("Sub_BottomButtons");
			
			// An empty target name falls back to "PVPTop". A name such as "Ranking" opens that
			// screen first instead.
			LS.Control.gameFirstSencery = LS.SceneControl.targetSceneryName == string.Empty ? "PVPTop" : LS.SceneControl.targetSceneryName;

			LS.debugMode = true;

			// This runs after every registration above, so the dictionaries and the first scenery
			// are already set.
			LS.GameStart();
		}

		private void Update()
		{
			LS.Loop();
		}
				

		public static void GameQuit()
		{
			LS.AppFinishTimeConfirmAd.Run();
		}
		
		
		public void OnApplicationPause(bool pauseStatus) {
			if (pauseStatus) {
				// Preferences are saved before the optional quit, so they are kept even when the
				// app exits here.
				UnityEngine.PlayerPrefs.Save();
				if (onPauseFinishMode) { UnityEngine.Application.Quit(); }
			} else {
				this.onPauseFinishMode = true;
			}
		}
	}
}
