/*
 * Entry point for the raid boss scene. On Start it sets up the LS layout and app settings and
 * sends the player back to the top scene when the required asset is missing. Otherwise it
 * registers every scenery layout and its script under a name in Control, then starts LS. Update
 * then drives LS.Loop each frame, and a pause saves PlayerPrefs and may quit the app.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;

namespace RaidBossScene {
    public class MainScript : MonoBehaviour {

        /// <summary>
        /// While true, going to the background quits the app. Resuming always sets it back to true,
        /// so clearing it spares only the next pause.
        /// </summary>
        public bool onPauseFinishMode = true;

        private void Start() {

            LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
            LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());

            AppSetting.Initialize();
            AdSetting.Initialize();
            
            LS.RefreshAllLSStatics();
            dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));
            // Without the downloaded asset the scene cannot be built, so control returns before
            // any layout is registered or LS starts.
            if (!Asset.IsDownLoaded("moneyPigFarmAsset01")) {
                SceneControl.ChangeSceneWithBlackOut("TopScene", "Top", true);
                return;
            }

            Effect.InstantBlackOut();

            Control.SetChildrenActive(GameObject.Find("Camera"), true);

            // Each layout and its script are stored under the same key, and that key is the name
            // used to switch to the scenery.
            Control.layouts["RaidBossTop"] = GameObject.Find("Layout_Top");
            Control.scripts["RaidBossTop"] = new RaidBossTopScript("Layout_Top");
            Control.layouts["RaidBossHistory"] = GameObject.Find("Layout_History");
            Control.scripts["RaidBossHistory"] = new RaidBossHistoryScript("Layout_History");
            Control.layouts["RaidBossRanking"] = GameObject.Find("Layout_Ranking");
            Control.scripts["RaidBossRanking"] = new RaidBossRankingScript("Layout_Ranking");
            Control.layouts["RaidBossShop"] = GameObject.Find("Layout_Shop");
            Control.scripts["RaidBossShop"] = new RaidBossShopScript("Layout_Shop");
            Control.layouts["RaidBossGacha"] = GameObject.Find("Layout_Gacha");
            Control.scripts["RaidBossGacha"] = new RaidBossGachaScript("Layout_Gacha");
            Control.layouts["RaidBossGachaResult"] = GameObject.Find("Layout_GachaResult");
            Control.scripts["RaidBossGachaResult"] = new RaidBossGachaResultScript("Layout_GachaResult");
            Control.layouts["RaidBossGachaEffect"] = GameObject.Find("Layout_GachaEffect");
            Control.scripts["RaidBossGachaEffect"] = new RaidBossGachaEffectScript("Layout_GachaEffect");
            Control.layouts["RaidBossPrizeGet"] = GameObject.Find("Layout_PrizeGet");
            Control.scripts["RaidBossPrizeGet"] = new RaidBossPrizeGetScript("Layout_PrizeGet");
            Control.layouts["RaidBossHowTo"] = GameObject.Find("Layout_HowTo");
            Control.scripts["RaidBossHowTo"] = new RaidBossHowToScript("Layout_HowTo");
            Control.layouts["RaidBossPrize"] = GameObject.Find("Layout_Prize");
            Control.scripts["RaidBossPrize"] = new RaidBossPrizeScript("Layout_Prize");
            Control.layouts["RaidBossRankingPrize"] = GameObject.Find("Layout_RankingPrizeGet");
            Control.scripts["RaidBossRankingPrize"] = new RaidBossRankingPrizeScript("Layout_RankingPrizeGet");
            Control.layouts["MusouResult"] = GameObject.Find("Layout_MusouResult");
            Control.scripts["MusouResult"] = new MusouResult("Layout_MusouResult");

            // Sub layouts are overlays looked up by key, separate from the sceneries, e.g.
            // BottomButtons.
            Control.subLayouts["PopUp_Error"] = GameObject.Find("PopUp_Error");
            Control.subLayouts["PopUp_Tarinai"] = GameObject.Find("PopUp_Tarinai");
            Control.subLayouts["PopUp_ServerError"] = GameObject.Find("PopUp_ServerError");
            Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
            Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");

            // Starts on the scenery a caller asked for through SceneControl.targetSceneryName, or
            // on RaidBossTop when it is empty.
            Control.gameFirstSencery = SceneControl.targetSceneryName == string.Empty ? "RaidBossTop" : SceneControl.targetSceneryName;
            LS.debugMode = true;
            LS.GameStart();

        }

        private void Update() {
            LS.Loop();
        }

        public static void GameQuit() {
            AppFinishTimeConfirmAd.Run();
        }

        public void OnApplicationPause(bool pauseStatus) {
            if (pauseStatus) {//back
                // Prefs are saved before any quit, so values written during play are kept.
                PlayerPrefs.Save();
                if (onPauseFinishMode) {
                    Application.Quit();
                }
            } else {//come back
                onPauseFinishMode = true;
            }
        }
    }
}
