using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using LS = com.dornetro.unityLibraries.LS;

namespace ShopScene {
	/// <summary>
	/// メインスクリプト
	/// </summary>
	public class MainScript : MonoBehaviour {

		public bool onPauseFinishMode = true;//pauseで動かす処理を停止したいとき使う

		// Use this for initialization
		void Start () {
			LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
			LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());
			AppSetting.Initialize();
			AdSetting.Initialize();
			LS.RefreshAllLSStatics();
			dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));
			
			if(!Asset.IsDownLoaded("moneyPigFarmAsset01")){
				LS.SceneControl.ChangeSceneWithBlackOut("TopScene","Top",true);
				return;
			}
			LS.Effect.InstantBlackOut();
			LS.Control.SetChildrenActive(GameObject.Find("Camera"),true);
			
			//シーンの登録
			LS.Control.layouts["Shop"] = GameObject.Find("Layout_Shop");
			LS.Control.scripts["Shop"] = new ShopScript("Layout_Shop");
			LS.Control.layouts ["StoneBuy"] = GameObject.Find ("Layout_StoneBuy");
			LS.Control.scripts ["StoneBuy"] = new BuyStoneScript ("Layout_StoneBuy");
			LS.Control.layouts ["Campaign"] = GameObject.Find ("Layout_Campaign");
			LS.Control.scripts ["Campaign"] = new Campaign ("Layout_Campaign");

			//フローティングレイアウトの登録
			LS.Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
			LS.Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");
			
			//ゲームスクリーンの登録
			LS.Control.gameFirstSencery = ( LS.SceneControl.targetSceneryName==string.Empty )?"Shop":LS.SceneControl.targetSceneryName;
			
			//あとから「ゲームスタート」を有効
			LS.AppStartTimeRectangleAd.waitingFirstLoop = true;
			
			//デバック用
			LS.debugMode = true;
			
			LS.GameStart();
		}

		// Update is called once per frame
		void Update () {
			LS.Loop();
		}

		public static void GameQuit(){
			LS.AppFinishTimeConfirmAd.Run();
		}
		
		#region ゲームスクリプト
		//アプり一時ストップ（裏に回った）
		public void OnApplicationPause(bool pauseStatus) { 
			if(pauseStatus){
				#if UNITY_IPHONE || UNITY_ANDROID
				PlayerPrefs.Save();
				if(onPauseFinishMode)Application.Quit();
				#endif
			} else {
				onPauseFinishMode = true;
			}
		}
		#endregion
		
		
	}
}
