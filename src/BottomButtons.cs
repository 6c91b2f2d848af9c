/*
 * Wires the five bottom tab buttons to screen changes and redraws their images from tutorial
 * progress, the loaded scene and the raid boss notices. Each button number indexes the parallel
 * arrays scenes and screens, whose index 0 is unused. Inside TopScene, buttons 1 and 2 switch
 * screens in place, and topSceneScreen records which of them to highlight.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// 画面下のタブバー（各シーンの Sub_BottomButtons/BottomButton）。Bottom_Button1 トップ、2 女の子の強化、
/// 3 レイドボス、4 PVP、5 牧場。3 と 5 はチュートリアル（Tutorial.cs）が開くまで "_hatena" が代わりに出る。
/// 今いる画面のボタンは押下画像（"_h"）のままにする。
/// </summary>
public class BottomButtons
{
	/// <summary>
	/// Parallel to screens: button i loads scenes[i] and opens screens[i].
	/// </summary>
	static readonly string[] scenes = { null, "TopScene", "TopScene", "RaidBossScene", "PVPScene", "FarmScene" };
	static readonly string[] screens = { null, "Top", "PowerUp", "RaidBossTop", "PVPTop", "Farm" };
	// TopScene の中ではトップと強化をシーンを読み直さずに切り替えるので、どちらにいるかを覚えておく
	static string topSceneScreen = "Top";

	public static void Initialize(GameObject bottomButton)
	{
		for (int i = 1; i < screens.Length; i++)
		{
			// A fresh local per pass gives each click handler its own number; capturing the shared
			// for-loop variable i would leave every handler with its final value.
			int number = i;
			ClickEvent.SetOnClickEvent(bottomButton.transform.Find("Bottom_Button" + i), () => {
				Move(bottomButton, number);
			}, UIButtonMessage.Trigger.OnClick);
		}
		// Initialize resets the remembered screen to the one the scene started on.
		topSceneScreen = Control.gameFirstSencery;
		ResetButtonImages(bottomButton);
	}

	/// <summary>チュートリアルで開いたボタン、今いる画面のボタン、レイドボスの通知を描き直す。</summary>
	public static void ResetButtonImages(GameObject bottomButton)
	{
		// 3 はチュートリアル3（レイドボスの案内）、5 はチュートリアル2 で開く
		SetLocked(bottomButton, 3, !UserData.IsLookedTutorial(3));
		SetLocked(bottomButton, 5, !UserData.IsLookedTutorial(2));
		for (int i = 1; i < screens.Length; i++)
		{
			// Example: in TopScene with topSceneScreen "PowerUp", only button 2 counts as
			// selected; buttons outside TopScene compare the scene name alone.
			bool selected = scenes[i] == Application.loadedLevelName && (scenes[i] != "TopScene" || screens[i] == topSceneScreen);
			UIImageButton button = bottomButton.transform.Find("Bottom_Button" + i).GetComponent<UIImageButton>();
			// A selected button keeps the "_h" image in every state, while the pressed image is
			// always "_h".
			button.normalSprite = "Bottom_Button" + i + (selected ? "_h" : string.Empty);
			button.hoverSprite = button.normalSprite;
			button.pressedSprite = "Bottom_Button" + i + "_h";
			button.disabledSprite = button.normalSprite;
		}
		SetRaidBossNotice(bottomButton);
	}

	/// <summary>レイドボスのボタンの通知: 自分のボス、応援依頼。</summary>
	public static void SetRaidBossNotice(GameObject bottomButton)
	{
		bottomButton.transform.Find("Bottom_RaidBossIs").gameObject.SetActive(RaidBossSetting.noCheckNoticeSelfBoss);
		bottomButton.transform.Find("Bottom_RaidBossRequest").gameObject.SetActive(RaidBossSetting.noCheckNoticeRequest);
	}

	static void SetLocked(GameObject bottomButton, int number, bool locked)
	{
		bottomButton.transform.Find("Bottom_Button" + number).gameObject.SetActive(!locked);
		bottomButton.transform.Find("Bottom_Button" + number + "_hatena").gameObject.SetActive(locked);
	}

	static void Move(GameObject bottomButton, int number)
	{
		// PVP はニックネームが要る（名前はレイドボスのトップで決める）。無ければ何もしない
		if (scenes[number] == "PVPScene" && UserData.getUserName() == string.Empty)
		{
			return;
		}
		// Staying in TopScene switches the screen without a reload, and the images are redrawn
		// first so the highlight moves at once.
		if (scenes[number] == "TopScene" && Application.loadedLevelName == "TopScene")
		{
			topSceneScreen = screens[number];
			ResetButtonImages(bottomButton);
			Control.changeScenery(screens[number]);
			return;
		}
		// Every other case changes scene with a black-out and opens the button's screen.
		SceneControl.ChangeSceneWithBlackOut(scenes[number], screens[number], false);
	}
}
