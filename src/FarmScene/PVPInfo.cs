/*
 * Screen whose Initialize wires two buttons with blackout transitions: the back button returns to
 * the Farm screen of FarmScene, and the campaign banner opens the StoneBuy screen of ShopScene.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

namespace FarmScene {
public class PVPInfo : LS.SceneryBase, LS.ISceneryBase
{
	public PVPInfo(string layoutName) : base(layoutName) {
	}
	public void Initialize () {
		LS.ClickEvent.SetOnClickEvent (Find("Front/buttonBack"), delegate() {
			LS.SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm", false);
		}, UIButtonMessage.Trigger.OnClick);

		LS.ClickEvent.SetOnClickEvent (Find("Scroll/campaignBanner"), delegate() {
			LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy", false);
		}, UIButtonMessage.Trigger.OnClick);
	}

	public void OnChangeScenery() {

	}
	public void Loop() {
	}
}
}
