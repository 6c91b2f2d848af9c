/*
 * Drives the PVP how-to page: Initialize wires the header, tab and in-page buttons to black-out
 * scene changes, OnChangeScenery shows the bottom buttons and toggles two tabs from the stored
 * user name, and Loop ticks the battle member controller each frame.
 */
using static com.dornetro.unityLibraries.LS;

namespace PVPScene
{
	public class PVPHowTo : SceneryBase, ISceneryBase {

		public PVPHowTo(string layoutName) : base(layoutName){
		}

		public void Initialize () {
			//ボタン関係
			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Matching_HeaderButtonTop"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			});
			// The tabs jump into other scenes' how-to layouts rather than switching content inside
			// this page.
			ClickEvent.SetOnClickEvent (Find ("Scroll/Tab/HowTo_TabFarm"), () => {
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmHint", false);
			});
			ClickEvent.SetOnClickEvent (Find ("Scroll/Tab/HowTo_TabRaidBoss"), () => {
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHowTo", false);
			});
			ClickEvent.SetOnClickEvent (Find ("Scroll/HowTo6/HowTo_ButtonPremiumInfo"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PremiumInfo", false);
			});
			ClickEvent.SetOnClickEvent (Find ("Scroll/HowTo7/HowTo_ButtonShop"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			});
			ClickEvent.SetOnClickEvent (Find ("Scroll/HowTo9/HowTo_ButtonPrizeList"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PrizeList", false);
			});
		}

		public void OnChangeScenery () {
			Control.subLayouts[ "BottomButtons"].SetActive (true);

			// An empty user name hides both the raid-boss and PVP tabs, and any other name shows
			// them again, so the state is re-checked on every entry.
			if (UserData.getUserName () == string.Empty) {
				Hide ("Scroll/Tab/HowTo_TabRaidBoss");
				Hide ("Scroll/Tab/HowTo_TabPVP");
			} else {
				Show ("Scroll/Tab/HowTo_TabRaidBoss");
				Show ("Scroll/Tab/HowTo_TabPVP");
			}
		}

		public void Loop () {
			BattleMemberController.Loop ();
		}
	}
}
