/*
 * Shows the battle roster as one scrolling column. It lists the best eight members from
 * BattleMemberController, each converted to helper-style data with its visual change and material
 * skill applied, followed by the helpers in party members 9 to 11. Rows are cloned from two hidden
 * templates on first use and reused by name afterwards. A running height is accumulated during
 * layout so the scroll backdrop, its collider and the lower buttons can be sized to fit. The
 * auto-set popup calls PVPSetting.SetMaterialAutimatic and redraws everything through the same
 * SetImages.
 */
using UnityEngine;

namespace PVPScene
{
	public class PVPMemberList : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
	{
		/// <summary>
		/// Row templates for members and helpers, hidden in Initialize and cloned by SetImages.
		/// </summary>
		GameObject listBaseNormal;
		GameObject listBaseHelper;

		public PVPMemberList(string layoutName) : base(layoutName) { }

		public void Initialize()
		{
			listBaseNormal = Find("Scroll/List/NomarlBase");
			listBaseNormal.SetActive(false);
			listBaseHelper = Find("Scroll/List/HelpBase");
			listBaseHelper.SetActive(false);

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/Matching_HeaderButtonTop"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			});
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Tab/MemberEdit_TabHelper_g"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberEdit", false);
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/MemberList_ButtonEx"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop", false);
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/Shop_ButtonMemberEdit"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberEdit", false);
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/MemberEdit_ButtonAutoSet"), () =>
			{
				Show("PopUp_OsusumeKakunin");
			});

			// Confirming the automatic setup applies it, swaps to the completion popup and redraws
			// so the new materials appear at once.
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("PopUp_OsusumeKakunin/Button_OK"), () =>
			{
				PVPSetting.SetMaterialAutimatic();
				Hide("PopUp_OsusumeKakunin");
				Show("PopUp_OsusumeDone");
				SetImages();
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("PopUp_OsusumeKakunin/Button_Cancel"), () =>
			{
				Hide("PopUp_OsusumeKakunin");
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("PopUp_OsusumeDone/Button_Close"), () =>
			{
				Hide("PopUp_OsusumeDone");
			});

		}

		public void OnChangeScenery()
		{
			com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);
			// Both popups are closed on entry so one left open on an earlier visit does not
			// reappear.
			Hide("PopUp_OsusumeKakunin");
			Hide("PopUp_OsusumeDone");
			this.SetImages();
		}

		public void Loop()
		{
			BattleMemberController.Loop();
		}

		private void SetImages()
		{
			GirlSetting.RealGirlData[] best8 = BattleMemberController.GetBest8Member();

			int count = 0;
			// Starting height of the scroll content before any rows; each member row adds 350 and
			// each helper row 275.
			int height = 419 + 43;
			foreach(GirlSetting.RealGirlData girlData in best8)
			{
				count++;

				// count, the 1-based roster position, is passed to both adjustments, and the same
				// number keys the material lookup and the edit targets below.
				PVPSetting.RealHelpCharacterData modifiedGirlData = PVPSetting.ConvertFromRealGirlData(girlData);
				modifiedGirlData = PVPSetting.SetVisualChange(count, modifiedGirlData);
				modifiedGirlData = PVPSetting.SetMaterialSkill(count, modifiedGirlData);

				GameObject newObject;
				if(com.dornetro.unityLibraries.LS.Control.layouts["MemberList"].transform.Find("Scroll/List/List/list_" + count) == null) {
					newObject = UnityEngine.Object.Instantiate(listBaseNormal) as GameObject;
					newObject.transform.parent = Find("Scroll/List/List").transform;
					newObject.name = ("list_" + count);
					newObject.transform.localScale = new Vector3(1,1,1);
				}
				else {
					newObject = Find("Scroll/List/List/list_" + count);
				}

				PVPSetting.SetCharacterImage(modifiedGirlData, newObject.transform.Find("Character").GetComponent<UISprite>(), 1);
				newObject.transform.Find("Name").GetComponent<UILabel>().text = modifiedGirlData.name;
				newObject.transform.Find("Hp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(modifiedGirlData.hp, 1);
				newObject.transform.Find("Attack").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(modifiedGirlData.attack, 1);
				newObject.transform.Find("Skill").GetComponent<UILabel>().text = PVPSetting.GetSkillName(modifiedGirlData.skill[0], modifiedGirlData.skillStatus[0]);
				// Extra skill lines are added only for entries that exist and are nonzero.
				if (modifiedGirlData.skill.Length >= 2 && modifiedGirlData.skill[1] != 0)
					newObject.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + PVPSetting.GetSkillName(modifiedGirlData.skill[1], modifiedGirlData.skillStatus[1]);
				if (modifiedGirlData.skill.Length >= 3 && modifiedGirlData.skill[2] != 0)
					newObject.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + PVPSetting.GetSkillName(modifiedGirlData.skill[2], modifiedGirlData.skillStatus[2]);

				// A material id of 0 hides the icon; otherwise the icon sprite comes from that
				// material's data.
				if (UserData.GetSetSkillMaterial(count) == 0)
					newObject.transform.Find("Material").gameObject.SetActive(false);
				else {
					newObject.transform.Find("Material").GetComponent<UISprite>().spriteName = PVPSetting.GetRealMaterialData(UserData.GetSetSkillMaterial(count)).iconImageFileName;
					newObject.transform.Find("Material").gameObject.SetActive(true);
				}

				// Per-row copy so each button hands its own position to the edit scenery through
				// the static editTarget before the scene change.
				int count_copy = count;
				com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(newObject.transform.Find("ButtonVisualChange"), () =>
				{
					PVPVisualEdit.editTarget = count_copy;
					com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "VisualEdit", false);
				});

				com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(newObject.transform.Find("ButtonSkillChange"), () =>
				{
					PVPSkillEdit.editTarget = count_copy;
					com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "SkillEdit", false);
				});

				// Tapping the Dummy child also opens the skill editor, the same as
				// ButtonSkillChange.
				com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(newObject.transform.Find("Dummy"), () =>
				{
					PVPSkillEdit.editTarget = count_copy;
					com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "SkillEdit", false);
				});

				// Member rows step down 350 units from -110: row 1 at -110, row 2 at -460, row 8
				// at -2560.
				float y = -110 - (count - 1) * 350;
				height += 350;
				newObject.transform.localPosition = new Vector3(0, y, 0);
				newObject.SetActive(true);
			}

			// Helpers start just below the member rows; with eight members y2 = -77 - 2800 =
			// -2877. count is then reset so it can number the helper rows.
			float y2 = -77 - count * 350;
			count = 0;
			for (int i = 1; i <= 3; i++) {
				// Slots whose data is null are skipped without using a number, so filled helpers
				// are packed into helper_1 upward.
				PVPSetting.RealHelpCharacterData helpCharacterData = PVPSetting.GetRealHelpCharacterData(UserData.GetPartyMember(i + 8), -1);
				if (helpCharacterData == null)
					continue;
				count++;

				GameObject newObject;
				if(com.dornetro.unityLibraries.LS.Control.layouts["MemberList"].transform.Find("Scroll/List/List/helper_" + count) == null) {
					newObject = UnityEngine.Object.Instantiate(listBaseHelper) as GameObject;
					newObject.transform.parent = Find("Scroll/List/List").transform;
					newObject.name = ("helper_" + count);
					newObject.transform.localScale = new Vector3(1,1,1);
				}
				else {
					newObject = Find("Scroll/List/List/helper_" + count);
				}

				newObject.transform.Find("Character").GetComponent<UISprite>().spriteName = helpCharacterData.imageFileName + "_Stand";
				newObject.transform.Find("Name").GetComponent<UILabel>().text = helpCharacterData.name;
				newObject.transform.Find("Hp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(helpCharacterData.hp, 1);
				newObject.transform.Find("Attack").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(helpCharacterData.attack, 1);
				newObject.transform.Find("Skill").GetComponent<UILabel>().text = helpCharacterData.skillName[0];
				if (helpCharacterData.skill.Length >= 2)
					newObject.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpCharacterData.skillName[1];
				if (helpCharacterData.skill.Length >= 3)
					newObject.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpCharacterData.skillName[2];

				// Helpers step down 275 units from y2.
				float y = y2 - (count - 1) * 275;
				height += 275;
				newObject.transform.localPosition = new Vector3(0, y, 0);
				newObject.SetActive(true);
			}

			// Helper rows left over from an earlier draw with more helpers are hidden.
			for (int i = count + 1; i <= 3; i++) {
				Transform oldHelper = com.dornetro.unityLibraries.LS.Control.layouts["MemberList"].transform.Find("Scroll/List/List/helper_" + i);
				if (oldHelper != null)
					oldHelper.gameObject.SetActive(false);
			}

			// The backdrop and its collider take the final height. Centring the collider at
			// -height/2 makes it span from the top edge downward. Eight members and three helpers
			// give 462 + 2800 + 825 = 4087.
			Find("Scroll/Dummy").GetComponent<UISprite>().height = height;
			Find("Scroll/Dummy").GetComponent<BoxCollider>().size = new Vector3(1120, height, 0);
			Find("Scroll/Dummy").GetComponent<BoxCollider>().center = new Vector3(0, 0 - height / 2, 0);
			// HeaderAlpha and the member-edit button are placed relative to the same height, 469
			// and 500 units short of it.
			Find("Scroll/HeaderAlpha").GetComponent<UISprite>().height = height - 469;
			Find("Scroll/Shop_ButtonMemberEdit").transform.localPosition = new Vector3(-160, 0 - (height - 500), 0);
		}
	}
}
