/*
 * Drives the tutorial overlay from a per-frame call. It first counts down the shared
 * antiClickTime, then shows the first unseen step whose progress condition holds. Step 0 is a
 * stream of scrolling labels advanced by the caller's click count. Steps 1 to 3 set an image
 * sprite, show the overlay, record the step as seen at once and restart the three-second
 * countdown, so each step shows once and at most one step starts per call; the later steps also
 * reveal bottom-bar buttons and hide their counterparts.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;

public class Tutorial {

	static public float antiClickTime = 3.0f;

	static public void Loop( GameObject GO, int clickCount, GameObject BottomButtonGO ) {

		// Counts down even when tutorials are disabled, and stops once it is at or below 0.
		if( antiClickTime > 0 ) antiClickTime -= Time.deltaTime;

		if( !TopScene.TopScript.tutorialEnable ) return;
		
		if( !UserData.IsLookedTutorial(0) ) {
			Danmaku( GO, clickCount );
		}
		else if( !UserData.IsLookedTutorial(1) && UserData.GetPlayingStageId() >= 1 && UserData.GetClearEnemyCount() > 0 ) { 
			GO.transform.Find("Image").GetComponent<UISprite>().spriteName = "Tutorial_1";
			GO.transform.Find("Image").gameObject.SetActive( true );
			GO.SetActive( true );
			UserData.SetLookedTutorial(1);
			antiClickTime = 3.0f;
		}
		else if( !UserData.IsLookedTutorial(2) && UserData.GetPlayingStageId() > 1 ) {
			AdManager mAdManager = AdManager.GetInstance();
			mAdManager.HideAll();
			GO.transform.Find("Image").GetComponent<UISprite>().spriteName = "Tutorial_3";
			GO.transform.Find("Image").gameObject.SetActive( true );
			GO.SetActive( true );
			UserData.SetLookedTutorial(2);
			antiClickTime = 3.0f;
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button5").gameObject.SetActive( true );
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button5_hatena").gameObject.SetActive( false );
		}
		else if( !UserData.IsLookedTutorial(3) && UserData.GetPlayingStageId() > 1 && UserData.GetClearEnemyCount() > 1 ) {
			GO.transform.Find("Image").GetComponent<UISprite>().spriteName = "Tutorial_2";
			GO.transform.Find("Image").gameObject.SetActive( true );
			GO.SetActive( true );
			UserData.SetLookedTutorial(3);
			antiClickTime = 3.0f;
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button3").gameObject.SetActive( true );
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button3_hatena").gameObject.SetActive( false );
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button5").gameObject.SetActive( true );
			BottomButtonGO.transform.Find("BottomButton/Bottom_Button5_hatena").gameObject.SetActive( false );
			
			RaidBossSetting.noCheckNoticeSelfBoss = true;
			BottomButtonGO.transform.Find("BottomButton/Bottom_RaidBossIs").gameObject.SetActive( true );
		}
	}

	static void Danmaku( GameObject GO, int clickCount ) {
		
		Transform TF = GO.transform;
		
		// Checks 21 labels, Danmaku0 to Danmaku20, each of which must exist as a child.
		for( int i = 0;i <= 20;i++ ) {		
			if( TF.Find ("Danmaku" + i).gameObject.activeSelf == true ) {
				
				// Active labels move left 300 units per second and are hidden once their right
				// edge passes x = -560; hiding the last label, Danmaku20, marks step 0 as seen.
				TF.Find ("Danmaku" + i).localPosition = new Vector3( TF.Find ("Danmaku" + i).localPosition.x - Time.deltaTime*300.0f, TF.Find ("Danmaku" + i).localPosition.y, 0 );
				if( TF.Find ("Danmaku" + i).localPosition.x < (-560)-TF.Find ("Danmaku" + i).GetComponent<UILabel>().printedSize.x/2 ) {
					TF.Find ("Danmaku" + i).gameObject.SetActive( false );
					if( i == 20 ) {
						UserData.SetLookedTutorial(0);
					}
				}
				
			}
			else if( TF.Find ("Danmaku" + i).gameObject.activeSelf == false ) {
				// An inactive label starts only when the click count equals its index, placed so
				// its left edge sits at x = 560; since clickCount is a single number, at most one
				// label starts per call.
				if( i == clickCount ) {
					
					TF.Find ("Danmaku" + i).localPosition = new Vector3( 560+TF.Find ("Danmaku" + i).GetComponent<UILabel>().printedSize.x/2, TF.Find ("Danmaku" + i).localPosition.y, 0 );
					TF.Find ("Danmaku" + i).gameObject.SetActive( true );
					GO.SetActive( true );
				}
			}
		}
		
	}
}
