/*
 * Farm help screen: Initialize wires the farm header button and the raid and PVP tabs to black-out
 * scene changes, OnChangeScenery shows the bottom bar and shows the tabs only once a user name
 * exists, and Loop keeps the members attacking.
 */
using static com.dornetro.unityLibraries.LS;

namespace FarmScene
{
	/// <summary>
	/// 牧場のヒント画面。ほかの2つのヘルプ画面（レイド、闘技）へのタブと、牧場へ戻るボタンがある。
	/// </summary>
	public class FarmHintScript : SceneryBase, ISceneryBase
	{
		public FarmHintScript(string layoutName) : base(layoutName)
		{
		}

		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/HowTo_HeaderButtonFarm"), () =>
			{
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "Farm", false);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Tab/HowTo_TabRaidBoss"), () =>
			{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHowTo", false);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Tab/HowTo_TabPVP"), () =>
			{
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "HowTo", false);
			}, UIButtonMessage.Trigger.OnClick);
		}

		public void OnChangeScenery()
		{
			subLayouts["BottomButtons"].SetActive(true);
			// 名前を付けるまで、レイドと闘技のタブは出さない（ほかのヘルプ画面と同じ）
			if (UserData.getUserName() == string.Empty)
			{
				Hide("Scroll/Tab/HowTo_TabRaidBoss");
				Hide("Scroll/Tab/HowTo_TabPVP");
			}
			else
			{
				Show("Scroll/Tab/HowTo_TabRaidBoss");
				Show("Scroll/Tab/HowTo_TabPVP");
			}
		}

		public void Loop()
		{
			// Calling this every frame keeps attack timers and gold income running while the help
			// screen is open.
			BattleMemberController.Loop();
		}
	}
}
