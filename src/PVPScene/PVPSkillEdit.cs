/*
 * Drives a PVP screen where the player picks a skill material for the member slot named by the
 * static editTarget. Initialize wires the header, back, remove and shop-link buttons; each one
 * leaves through a blacked-out scene change, and remove first writes to UserData. OnChangeScenery
 * rebuilds the list every time the screen is shown. SetImages lays out one row per owned copy of
 * each material, marks copies already set in slots 1 to 8, and resizes the scroll backing. Loop
 * forwards each frame to BattleMemberController.
 */
using System;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;

namespace PVPScene {
	public class
		PVPSkillEdit :
			SceneryBase,
			ISceneryBase {

		private UnityEngine.GameObject listBase;
		/// <summary>
		/// Read when the remove button or a row is clicked, so it must hold the target slot before
		/// either click.
		/// </summary>
		public static int editTarget = 0;

		public
		PVPSkillEdit(
				string layoutName
				) : base(layoutName) {
		}

		public void
		Initialize() {

			listBase = Find ("Scroll/ListBase");
			// Hidden template row that SetImages clones for each list entry.
			listBase.SetActive (false);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Matching_HeaderButtonTop"), delegate() {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PVPTop", false);
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent (Find ("Scroll/MemberEdit_ButtonBack"), delegate() {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "MemberList", false);
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent (Find ("Scroll/SkillEdit_ButtonRemove"), delegate() {
				// Stores 0 as the material id for the edited slot, then returns to the member
				// list.
				UserData.SetSkillMaterial (editTarget, 0);
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "MemberList", false);
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent (Find ("Scroll/ShopLink/SkillEdit_ButtonGetSkill"), delegate() {
				PVPShop.skillCategoryView = true;
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "Shop", false);
			}, UIButtonMessage.Trigger.OnClick);
		}

		public void OnChangeScenery() {
			Control.subLayouts["BottomButtons"].SetActive (true);
			SetImages ();
		}

		public void Loop() {
			BattleMemberController.Loop ();
		}

		void
		SetImages() {
			PVPSetting.RealSkillMaterialData[] list = PVPSetting.GetMaterialList ();
			// Counts how many of slots 1 to 8 hold each material id. For example, two slots
			// holding id 5 give lastNum[5] = 2, so the first two rows built for id 5 are marked
			// Selected.
			Dictionary<int,int> lastNum = new Dictionary<int, int> ();
			for (int ii = 1; ii <= 8; ii++) {
				if (!lastNum.ContainsKey (UserData.GetSetSkillMaterial (ii))) {
					lastNum [UserData.GetSetSkillMaterial (ii)] = 0;
				}
				lastNum [UserData.GetSetSkillMaterial (ii)]++;
			}
			int num = 0;
			// Starts at 540 and grows by 167 for each row plus one more for the shop link. With 3
			// rows it ends at 540 + 4*167 = 1208.
			int imgScrollHeight = 540;
			Control.SetChildrenActive (Find ("Scroll/List"), false);
			foreach (PVPSetting.RealSkillMaterialData d in list) {
				int count = UserData.GetSkillMaterialCount (d.id);
				for (int cnt = 0; cnt < count; cnt++) {
					num++;
					UnityEngine.GameObject targetObj;
					// Rows are reused by name across visits and only created when missing. All rows
					// are hidden before this loop.
					if (Control.layouts ["SkillEdit"].transform.Find ("Scroll/List/list_" + num) == null) {
						targetObj = UnityEngine.Object.Instantiate (listBase) as UnityEngine.GameObject;
						targetObj.transform.parent = Find ("Scroll/List").transform;
						targetObj.name = "list_" + num;
						targetObj.transform.localScale = new UnityEngine.Vector3 (1, 1, 1);
					} else {
						targetObj = Find ("Scroll/List/list_" + num);
					}
					// Rows sit 167 apart starting at -60, so row 1 is at -60 and row 3 is at -394.
					float position = -60 - (num-1)*167;
					imgScrollHeight += 167;
					targetObj.transform.localPosition = new UnityEngine.Vector3 (0, position, 0);
					targetObj.transform.Find ("Skill").GetComponent<UILabel> ().text = PVPSetting.GetSkillName (d.skill [0], d.skillStatus [0]);
					if (d.skill [1] != 0) {
						targetObj.transform.Find ("Skill").GetComponent<UILabel> ().text += "\n" + PVPSetting.GetSkillName (d.skill [1], d.skillStatus [1]);
					}
					if (d.skill [2] != 0) {
						targetObj.transform.Find ("Skill").GetComponent<UILabel> ().text += "\n" + PVPSetting.GetSkillName (d.skill [2], d.skillStatus [2]);
					}
					targetObj.transform.Find ("Icon").GetComponent<UISprite> ().spriteName = d.iconImageFileName;
					if (lastNum.ContainsKey (d.id) && lastNum[d.id] > 0) {
						targetObj.transform.Find ("Selected").gameObject.SetActive (true);
						lastNum[d.id]--;
					} else {
						targetObj.transform.Find ("Selected").gameObject.SetActive (false);
					}

					// Each row's click sets editTarget to this row's material id.
					int id_copy = d.id;
					ClickEvent.SetOnClickEvent (targetObj.transform.Find ("ListBase"), delegate() {
						UserData.SetSkillMaterial (editTarget, id_copy);
						SceneControl.ChangeSceneWithBlackOut ("PVPScene", "MemberList", false);
					});
					targetObj.SetActive (true);
				}
			}

			// The shop link takes the slot after the last row. With 3 rows, num becomes 4 and p is
			// -501, without the -60 offset the rows use.
			num++;
			float p = -(num - 1) * 167;
			imgScrollHeight += 167;
			Find ("Scroll/ShopLink").transform.localPosition = new UnityEngine.Vector3 (0, p, 0);
			Find ("Scroll/Dummy").GetComponent<UISprite> ().height = imgScrollHeight;
			Find ("Scroll/Dummy").GetComponent<UnityEngine.BoxCollider> ().size = new UnityEngine.Vector3 (1120, imgScrollHeight, 0);
			// Centering at minus half the height makes the collider span from 0 down to
			// -imgScrollHeight.
			Find ("Scroll/Dummy").GetComponent<UnityEngine.BoxCollider> ().center = new UnityEngine.Vector3 (0, 0 - imgScrollHeight / 2, 0);
		}
	}
}
