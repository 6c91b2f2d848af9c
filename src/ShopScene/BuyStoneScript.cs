/*
 * Drives the diamond-purchase screen. Initialize wires every button, OnChangeScenery resets shared
 * purchase state each time the screen is entered, and Loop redraws the header counter and battle
 * members. Each buy button sets MainScript.onPauseFinishMode to false before calling
 * GentlemanStone.BuyStone, and both of its callbacks set it back to true. This stops
 * MainScript.OnApplicationPause from quitting the app while the purchase flow has it in the
 * background. Two static flags let a 5400 or 10000 purchase show a popup once, and two static
 * setters write either the count or an offline message into the screen's label.
 */
using UnityEngine;
using LS = com.dornetro.unityLibraries.LS;

namespace ShopScene
{
	public class BuyStoneScript : LS.SceneryBase, LS.ISceneryBase
	{
		public BuyStoneScript (string layoutName) : base(layoutName) {}

		/// <summary>
		/// This class only reads and clears these flags. If one is true when its purchase callback
		/// runs, the popup shows once, and later purchases show nothing until the flag is set true
		/// again.
		/// </summary>
		public static bool campaignPopup5400 = false; 
		public static bool campaignPopup10000 = false; 

		/// <summary>
		/// 一番初めに呼ばれる処理
		/// </summary>
		public void Initialize () {
			// BottomButtons gets the BottomButton child of the shared BottomButtons sub-layout, so
			// that entry must already be in LS.Control.subLayouts.
			GentlemanStone.Initialize ();
			BattleMemberController.Initialize ();
			BottomButtons.Initialize( LS.Control.subLayouts [ "BottomButtons" ].transform.Find ("BottomButton").gameObject );

			// Opens an external page in the browser, with the app id and UUID passed as query
			// parameters.
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Info"), () => {
				Application.OpenURL("http://points.example/info/?app_id="+ LS.Globals.dornetroAppId +"&uuid="+ LS.Globals.UUID );
			});

			// Every buy handler follows the same pattern. The first callback refreshes the stone
			// images and restores the flag, and the second only restores it. If either skipped the
			// restore, the flag would stay false until the app next resumes from a pause.
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy100"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 100 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy300"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 300 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy1100"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 1100 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy2000"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 2000 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy5400"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				// For 5400, girl data is reloaded before the popup shows, so statuses come from
				// the updated data. The flag is cleared so the popup shows once, and the images
				// and pause flag are refreshed whether or not the popup appeared.
				GentlemanStone.BuyStone ( 5400 ,()=>{
					if( campaignPopup5400 ){
						BattleMemberController.ReloadAllGirlData();//更新されたデータからステータスを再取得
						campaignPopup5400 = false;
						Show("PopUp_chara5400");
					}
					GentlemanStone.SetGentlemanStoneImages();
					GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;
				},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});

			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy10000"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				// Same as the 5400 handler, but it uses the 10000 flag and the PopUp_chara10000
				// popup.
				GentlemanStone.BuyStone ( 10000 ,()=>{
					if( campaignPopup10000 ){
						BattleMemberController.ReloadAllGirlData();//更新されたデータからステータスを再取得
						campaignPopup10000 = false;
						Show("PopUp_chara10000");
					}
					GentlemanStone.SetGentlemanStoneImages();
					GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;
				},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});

			// The 120, 360 and 1000 handlers are registered even though these buttons are hidden
			// at the end of Initialize, so showing them later needs no new wiring.
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy120"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 120 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy360"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 360 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Buy1000"), () => {
				GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				GentlemanStone.BuyStone( 1000 ,()=>{GentlemanStone.SetGentlemanStoneImages();GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;},()=>{GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = true;});
			});

			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/StoneBuy_Tokutei"), () => {
				Show("Tokutei");
			});
			LS.ClickEvent.SetOnClickEvent (Find ("Tokutei/PopUp_Peke"), () => {
				Hide("Tokutei");
			});

			// Switches to the Campaign scenery, whose two buttons both switch back here.
			LS.ClickEvent.SetOnClickEvent (Find ("Scroll/campaignBanner"), () => {
				LS.Control.changeScenery("Campaign");
			});

			LS.ClickEvent.SetOnClickEvent (Find ("PopUp_chara10000/PopUp_Peke"), () => {
				Hide( "PopUp_chara10000" );
			});
			LS.ClickEvent.SetOnClickEvent (Find ("PopUp_chara5400/PopUp_Peke"), () => {
				Hide( "PopUp_chara5400" );
			});
			LS.ClickEvent.SetOnClickEvent (Find ("PopUp_Error/PopUp_Peke"), () => {
				Hide("PopUp_Error");
			});

			//非表示
			Hide("Scroll/StoneBuy_Buy120");
			// Together with Buy120 above, hides the three buttons after their handlers are set.
			Hide("Scroll/StoneBuy_Buy360");
			Hide("Scroll/StoneBuy_Buy1000");
		}
		
		/// <summary>
		/// シーン移行時に呼ばれる処理
		/// </summary>
		public void OnChangeScenery () {
			// Runs on every entry. It hides all ads and turns the shared sub-layouts back on.
			LS.AdManager adManager = LS.AdManager.GetInstance () ;
			adManager.HideAll () ;
			LS.Control.subLayouts [ "BottomButtons" ].SetActive ( true ) ;
			LS.Control.subLayouts [ "HeaderCounter" ].SetActive ( true ) ;

			// Enemy death is turned off while this screen is shown, and the BGM depends on whether
			// the current enemy is a boss.
			EnemyController.enemyDeathEnable = false;

			if( EnemyController.IsBoss ){
				Sound.BossBGM();
			} else {
				Sound.TestBGM();
			}

			// Clears antiDoubleBuy on every entry, then retries consumption and point-up,
			// refreshing the stone images in the callback. The popups are hidden so none carries
			// over from a previous visit.
			GentlemanStone.antiDoubleBuy = false;
			GentlemanStone.RetryConsumeAndPointUp( ()=>{ GentlemanStone.SetGentlemanStoneImages(); } );
			Hide("Tokutei");
			Hide("PopUp_chara5400");
			Hide("PopUp_chara10000");
		}

		/// <summary>
		/// ループ命令
		/// </summary>
		public void Loop () {
			// Redraws the header counter on every call, passing false, then runs the battle member
			// loop.
			Counter.SetTotalPointImage(LS.Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,false);
			BattleMemberController.Loop();
		}


		/// <summary>
		/// Writes into Scroll/Text a color-tagged label that ends with stoneCount. For example, 300
		/// puts 300 after the label text.
		/// </summary>
		public static void SetGentlemanStoneImage( int stoneCount ){
			LS.Control.layouts [ "StoneBuy" ].transform.Find ( "Scroll/Text" ).GetComponent<UILabel> ().text = "[4c2401]現在：" + stoneCount + "ダイヤ";
		}
		/// <summary>
		/// Overwrites the same label with red-tagged text, so whichever setter ran last decides
		/// what is shown.
		/// </summary>
		public static void SetGentlemanStoneErrorImage(){
			LS.Control.layouts [ "StoneBuy" ].transform.Find ( "Scroll/Text" ).GetComponent<UILabel> ().text = "[ff0000]インターネットに\n接続されていません";
		}

	}
}
