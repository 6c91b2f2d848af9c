/*
 * Unity entry component for the top scene. Start binds the LS framework to this scene's objects,
 * registers three layouts with their scripts, and then calls LS.GameStart; after that, Update
 * drives LS.Loop once per frame. A failed asset check makes Start leave before any of this
 * registration. Pausing saves preferences and, unless onPauseFinishMode was cleared, quits the
 * app.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;


namespace TopScene
{
    public class MainScript : MonoBehaviour
    {

        public static bool antiOnPauseQuit = false;
        public bool onPauseFinishMode = true;

        void Start()
        {
            LS.Set_LS_Layout(GameObject.Find("Layout_LS"));

            LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());


            // App設定の準備
            AppSetting.Initialize();


            // 広告設定
            AdSetting.Initialize();

            
            // 座標の再計算
            LS.RefreshAllLSStatics();


            // レイアウトを全画面表示と交換する
            dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));


            // アセットがダウンロード済みかチェック
            if (!L2.Asset.IsDownLoaded("moneyPigFarmAsset01"))
            {
                // まだの場合は、ダウンロード用シーンに移動する
                LS.SceneControl.ChangeSceneWithBlackOut("TopScene", "Top", true);
                // Returning here means no layouts are registered and LS.GameStart is not reached
                // from this Start.
                return;
            }


            // 真っ黒にする
            LS.Effect.InstantBlackOut();


            // レイアウトの活性化
            LS.Control.SetChildrenActive(GameObject.Find("Camera"), true);


            // 基底シーン
            LS.Control.layouts["Top"] = GameObject.Find("Layout_Top");
            // "Top" is also the first scenery used when SceneControl passed an empty name.
            LS.Control.scripts["Top"] = new TopScript("Layout_Top");

            LS.Control.layouts["PowerUp"] = GameObject.Find("Layout_PowerUp");
            LS.Control.scripts["PowerUp"] = new PowerUpScript("Layout_PowerUp");

            LS.Control.layouts["Material"] = GameObject.Find("Layout_Material");
            LS.Control.scripts["Material"] = new MaterialScript("Layout_Material");

            
            // サブレイアウト判定しておくオブジェクト名
            LS.Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
            LS.Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");

            
            // 初期シーンの名前
            LS.Control.gameFirstSencery = LS.SceneControl.targetSceneryName == string.Empty ? "Top" : LS.SceneControl.targetSceneryName; // SceneControlから渡された受け取り


            // 広告のフラグ
            LS.AppStartTimeRectangleAd.waitingFirstLoop = true;
            LS.FiveStarReview.waitingFirstLoop = true;


            // デバッグモード
            LS.debugMode = true;


            // ゲームスタート
            LS.GameStart();

        }



        void Update()
        {
            // LoopScript
            LS.Loop();
        }


        public static void GameQuit()
        {
            // 終了広告をチェック
            LS.AppFinishTimeConfirmAd.Run();

        }


        public void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                // Saving comes before the possible Quit, so preferences written this session
                // persist.
                PlayerPrefs.Save();

                if (onPauseFinishMode)
                {
                    // アプリを閉じる
                    Application.Quit();                
                }
            }
            else
            {
                // Because resume resets the flag, clearing it spares only the next pause from
                // quitting.
                onPauseFinishMode = true;
            }
        }

    }

}
