/*
 * Sets up and runs the raid boss battle scene. Start initializes language and settings and fits
 * the stage to the camera; if the asset is missing it changes scene through a blackout and stops.
 * Otherwise it registers the battle layout and script and calls GameStart, and Update drives
 * LS.Loop every frame. Pausing saves PlayerPrefs and quits while onPauseFinishMode is set.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;


namespace RaidBossBattleScene {
	public class MainScript : MonoBehaviour {
		public bool onPauseFinishMode = true;

		/// <summary>
		/// メインスクリプト
		/// </summary>
		public MainScript(){
		}
		
		void Start () {
			//ランゲージシステムの初期化
			com.dornetro.unityLibraries.LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
			com.dornetro.unityLibraries.LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());
            
            //LSStaticsの初期化
            AppSetting.Initialize();
            AdSetting.Initialize();
			com.dornetro.unityLibraries.LS.RefreshAllLSStatics();

			//画面の座標と大きさをセットする。
			dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));

			//アセットがダウンロードされていない場合はシーンを切り替えて終了する。
			if(Asset.IsDownLoaded("moneyPigFarmAsset01") == false){
				// Start returns right after this, so no layout or script is registered and
				// GameStart is never called.
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossBattleScene","RaidBossBattle",true);
				return;
			}


			

			//ロード要素
			com.dornetro.unityLibraries.LS.Effect.InstantBlackOut();
			com.dornetro.unityLibraries.LS.Control.SetChildrenActive(GameObject.Find("Camera"), true);
			com.dornetro.unityLibraries.LS.Control.layouts["RaidBossBattle"] = GameObject.Find("Layout_RaidBossBattle");
			com.dornetro.unityLibraries.LS.Control.scripts["RaidBossBattle"] = new RaidBossBattleScript("Layout_RaidBossBattle");
			// Uses the scenery requested by the last scene change, or RaidBossBattle when none was
			// set.
			com.dornetro.unityLibraries.LS.Control.gameFirstSencery = com.dornetro.unityLibraries.LS.SceneControl.targetSceneryName == string.Empty ? "RaidBossBattle" : com.dornetro.unityLibraries.LS.SceneControl.targetSceneryName;

			com.dornetro.unityLibraries.LS.debugMode = true;
			com.dornetro.unityLibraries.LS.GameStart();
		}

		/// <summary>
		/// アップデート
		/// </summary>
		void Update () {
			com.dornetro.unityLibraries.LS.Loop();
		}


		public static void GameQuit(){
			com.dornetro.unityLibraries.LS.AppFinishTimeConfirmAd.Run();
		}

		public void OnApplicationPause(bool pauseStatus){
			if (pauseStatus) {
				PlayerPrefs.Save();

				if(onPauseFinishMode)
					Application.Quit();
			}
			else{
				// Resuming sets the flag back to true, so clearing it only spares the next pause.
				onPauseFinishMode = true;
			}
		}

	}
	
}
