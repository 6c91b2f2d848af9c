/*
 * Boots the library scene: Start registers the layout, atlas, settings and Library screen with the
 * LS framework and starts the game, Update drives LS.Loop each frame, and pausing saves
 * preferences and may quit.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

namespace LibraryScene {
public class MainScript : MonoBehaviour {

public bool onPauseFinishMode = true;

void Start() {
    LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
    LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());
    AppSetting.Initialize();
    AdSetting.Initialize();
    LS.RefreshAllLSStatics();
    webclapUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));
    // Without this asset, control goes to the Top screen and the rest of setup is skipped, so no
    // Library layout or script is registered.
    if(L2.Asset.IsDownLoaded("moneyPigFarmAsset01") == false) {
        LS.SceneControl.ChangeSceneWithBlackOut("TopScene", "Top", true);
        return;
    }
    LS.Effect.InstantBlackOut();
    LS.Control.SetChildrenActive(GameObject.Find("Camera"), true);
    LS.Control.layouts["Library"] = GameObject.Find("Layout_Library");
    LS.Control.scripts["Library"] = new LibraryScript("Layout_Library");
    LS.Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
    LS.Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");
    // Opens the screen named by the previous scene change, or Library when none was set.
    LS.Control.gameFirstSencery = LS.SceneControl.targetSceneryName == string.Empty ? "Library" : LS.SceneControl.targetSceneryName;
    LS.AppStartTimeRectangleAd.waitingFirstLoop = true;
    LS.debugMode = true;
    LS.GameStart();
}

void Update() {
    LS.Loop();
}

public static void GameQuit () {
    LS.AppFinishTimeConfirmAd.Run();
}

public void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus) {
            PlayerPrefs.Save();
            // Preferences are saved before any quit; resuming resets the flag to true, so clearing
            // it spares only the next pause.
            if(onPauseFinishMode) { Application.Quit(); }
        }
        else { onPauseFinishMode = true;}
    }
}
}
