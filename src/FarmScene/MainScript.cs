/*
 * Sets up the farm scene, which includes registering the Farm, FarmShop and FarmHint layouts with
 * their scripts and the two sub-layouts in the LS controller. It then starts the game and forwards
 * every Update to LS.Loop. OnApplicationPause decides whether going to the background should quit
 * the app.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

namespace FarmScene
{
  public class MainScript : MonoBehaviour
  {

    public bool onPauseFinishMode = false;
    private bool launchFromCustomUrlScheme = false;

    public float startCallTime = 0f;

    void Start()
    {
      LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
      LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());
      AppSetting.Initialize();
      AdSetting.Initialize();
      LS.RefreshAllLSStatics();
      dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));
      LS.Effect.InstantBlackOut();
      LS.Control.SetChildrenActive(GameObject.Find("Camera"), true);

      LS.Control.layouts["Farm"] = GameObject.Find("Layout_Farm");
      LS.Control.scripts["Farm"] = new FarmScript("Layout_Farm");

      LS.Control.layouts["FarmShop"] = GameObject.Find("Layout_FarmShop");
      LS.Control.scripts["FarmShop"] = new FarmShopScript("Layout_FarmShop");

      LS.Control.layouts["FarmHint"] = GameObject.Find("Layout_FarmHint");
      LS.Control.scripts["FarmHint"] = new FarmHintScript("Layout_FarmHint");

      LS.Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
      LS.Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");

      // Opens the requested target scenery when one is set and falls back to Farm otherwise.
      LS.Control.gameFirstSencery = (LS.SceneControl.targetSceneryName == string.Empty) ? "Farm" : LS.SceneControl.targetSceneryName;

      LS.AppStartTimeRectangleAd.waitingFirstLoop = true;
      LS.FiveStarReview.waitingFirstLoop = true;
      LS.debugMode = true;

      LS.GameStart();

      PlayerPrefs.DeleteKey("com.mivatra.moneyfarm");
      launchFromCustomUrlScheme = (PlayerPrefs.GetInt("com.mivatra.moneyfarm", 0) == 1) ? true : false;
      // With the flag set, finish mode is on at once so the first pause quits. Otherwise the 30 s
      // grace period is timed from this start.
      if (launchFromCustomUrlScheme)
      {
        onPauseFinishMode = true;
      }
      else
      {
        startCallTime = Time.time;
      }
    }

    // Update is called once per frame
    void Update()
    {
      LS.Loop();
    }

    public static void GameQuit()
    {
      LS.AppFinishTimeConfirmAd.Run();
    }

    // マルチタスキング画面が呼ばれたとき呼ばれます。
    // パラメタはマルチタスキング画面に遷移した時true, アプリに戻った時falseになります。
    public void OnApplicationPause(bool pauseStatus)
    {
      if (pauseStatus)
      {
        if ((!launchFromCustomUrlScheme && !onPauseFinishMode))
        {
          // Quits only after more than 30 s since startup: started at 5 s and paused at 40 s gives
          // 35 s, so the app quits.
          if (startCallTime + 30.0f < Time.time)
          {
            onPauseFinishMode = true;
          }
        }
        // Preferences are saved on every pause, before any quit.
        PlayerPrefs.Save();
        if (onPauseFinishMode)
        {
          Application.Quit();
        }
      }
      else
      {
        // After returning from the background, finish mode stays on, so the next pause quits
        // regardless of elapsed time.
        onPauseFinishMode = true;
      }
    }
  }
}
