/*
 * Lets the player fill three helper slots, stored as party members 9 to 11, from the helpers they
 * own. The left column shows the three slots. Tapping one records its number in selectedLeftList
 * and switches to the right column, which lists owned helpers by attack, highest first. Tapping a
 * helper there writes the party through UserData, redraws the left column and returns to it.
 * Right-column rows are cloned from the hidden listBase template on first use and reused by name
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PVPScene
{
	public class PVPMemberEdit : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
	{
		/// <summary>
		/// Slot being edited, 1 to 3, or 0 when none is; adding 8 gives the party index, so slot 2
		/// maps to party member 10.
		/// </summary>
		int selectedLeftList;
		/// <summary>
		/// Template row cloned for each helper in the right column; it is deactivated in Initialize
		/// so the template itself never shows.
		/// </summary>
		GameObject listBase;

		public PVPMemberEdit(string layoutName) : base(layoutName) { }

		public void Initialize()
		{
			listBase = Find("RightColumn/Scroll/ListBase");
			listBase.SetActive(false);

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Header/Matching_HeaderButtonTop"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			});
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Tab/MemberEdit_TabMembers_g"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberList", false);
			});

			for (int i = 1; i <= 3; i++) {
				// Copy of the loop counter so each closure keeps its own slot number; without it
				// every closure would see the counter's final value, 4.
				int i_copy = i;
					com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("LeftColumn/Base_" + i), () =>
						{
							this.ClickLeft(i_copy);
						});
			}

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("RightColumn/Scroll/BuyButton/MemberEdit_ButtonCharaBuy"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			});

			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("LeftColumn/MemberEdit_ButtonShop"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			});

			// Back returns to the slot overview without changing the party.
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("RightColumn/MemberEdit_ButtonBack"), () =>
			{
				Show("LeftColumn");
				Hide("RightColumn");
			});
		}

		public void OnChangeScenery()
		{
			com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);
			// Entering the scenery always starts on the slot overview with nothing selected.
			this.selectedLeftList = 0;
			Show("LeftColumn");
			Hide("RightColumn");
			this.SetLeftImages();
		}

		/// <summary>
		/// Delegates per-call work to BattleMemberController.Loop, as the other PVP sceneries here
		/// do.
		/// </summary>
		public void Loop()
		{
			BattleMemberController.Loop();
		}

		private void SetLeftImages()
		{

			for (int i = 1; i <= 3; i++) {
				// Slots 1 to 3 read party members 9 to 11; an id of 0 means the slot is empty, so
				// its icon is hidden and its labels show dashes.
				int id = UserData.GetPartyMember(8 + i);
				if (id == 0) {
					Hide ("LeftColumn/Icon_" + i);
					Find ("LeftColumn/Name_" + i).GetComponent<UILabel> ().text = "-";
					Find ("LeftColumn/Skill_" + i).GetComponent<UILabel> ().text = "-";
					Find ("LeftColumn/Hp_" + i).GetComponent<UILabel> ().text = "-";
					Find ("LeftColumn/Attack_" + i).GetComponent<UILabel> ().text = "-";
				} else {

					PVPSetting.RealHelpCharacterData helpData = PVPSetting.GetRealHelpCharacterData (id, -1);

					Find ("LeftColumn/Icon_" + i).GetComponent<UISprite> ().spriteName = helpData.imageFileName + "_Icon";
					Find ("LeftColumn/Name_" + i).GetComponent<UILabel> ().text = helpData.name;
					// Skill names are joined with line breaks; the second and third are added only
					// when the skill array has that many entries.
					Find ("LeftColumn/Skill_" + i).GetComponent<UILabel> ().text = helpData.skillName[0];
					if (helpData.skill.Length >= 2)
						Find ("LeftColumn/Skill_" + i).GetComponent<UILabel> ().text += "\n" + helpData.skillName[1];
					if (helpData.skill.Length >= 3)
						Find ("LeftColumn/Skill_" + i).GetComponent<UILabel> ().text += "\n" + helpData.skillName[2];

					// "{0:#,0}" groups thousands with no decimals, so a magnification of 1500
					// reads "× 1,500倍" under a comma-grouping culture.
					Find ("LeftColumn/Hp_" + i).GetComponent<UILabel> ().text = "× " + string.Format ("{0:#,0}",helpData.hpMagnification) + "倍";
					Find ("LeftColumn/Attack_" + i).GetComponent<UILabel> ().text = "× " + string.Format ("{0:#,0}",helpData.attackMagnification) + "倍";
					Show ("LeftColumn/Icon_" + i);
				}
			}
		}


		private void ClickLeft(int target)
		{
			this.selectedLeftList = target;
			Hide("LeftColumn");
			Show("RightColumn");
			this.SetRightImages();
		}

		private void SetRightImages()
		{
			int[] ids = PVPSetting.GetHelpCharacterIdList();
			int count = 0;

			List<PVPSetting.RealHelpCharacterData> listData = new List<PVPSetting.RealHelpCharacterData>();
			// Only helpers whose level is nonzero are listed.
			foreach (int id in ids) {
				if (UserData.GetHeplCharacterLevel(id) == 0)
					continue;
				listData.Add(PVPSetting.GetRealHelpCharacterData(id, -1));
			}

			List<PVPSetting.RealHelpCharacterData> newList = new List<PVPSetting.RealHelpCharacterData>();
			// Selection sort by attack, descending. Each pass keeps the element with the greatest
			// attack not yet in newList. It starts from a blank entry with attack 0 and replaces
			// it only on a strict increase, so ties keep the earlier element. Attacks 5, 9, 7 come
			// out as 9, 7, 5.
			for (int i = 1; i <= listData.Count; i++) {
				PVPSetting.RealHelpCharacterData tmp = new PVPSetting.RealHelpCharacterData();
				tmp.attack = new ScottGarland.BigInteger("0");
				foreach(PVPSetting.RealHelpCharacterData elem in listData) {
					if (tmp.attack < elem.attack) {
						if (newList.IndexOf(elem) != -1)
							continue;
						tmp = elem;
					}
				}
				newList.Add(tmp);
			}

			foreach(PVPSetting.RealHelpCharacterData helpData in newList) {
				count++;

				GameObject newObject;
				// Rows are looked up by name on the layout root. A missing list_N is cloned from
				// listBase under the List node; otherwise the existing row is reused and
				// overwritten.
				if(com.dornetro.unityLibraries.LS.Control.layouts["MemberEdit"].transform.Find("RightColumn/Scroll/List/list_" + count) == null) {
					newObject = UnityEngine.Object.Instantiate(listBase) as GameObject;
					newObject.transform.parent = Find("RightColumn/Scroll/List").transform;
					newObject.name = ("list_" + count);
					newObject.transform.localScale = new Vector3(1,1,1);
				}
				else {
					newObject = Find("RightColumn/Scroll/List/list_" + count);
				}

				Find("RightColumn/Scroll/List/list_" + count).transform.Find("Icon").GetComponent<UISprite>().spriteName = helpData.imageFileName + "_Icon";
				Find("RightColumn/Scroll/List/list_" + count).transform.Find("Name").GetComponent<UILabel>().text = helpData.name;
				Find("RightColumn/Scroll/List/list_" + count).transform.Find("Skill").GetComponent<UILabel>().text = helpData.skillName[0];
				if (helpData.skill.Length >= 2)
					Find("RightColumn/Scroll/List/list_" + count).transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[1];
				if (helpData.skill.Length >= 3)
					Find("RightColumn/Scroll/List/list_" + count).transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[2];


				Find("RightColumn/Scroll/List/list_" + count).transform.Find("Hp").GetComponent<UILabel>().text = "× " + string.Format ("{0:#,0}",helpData.hpMagnification) + "倍";
				Find("RightColumn/Scroll/List/list_" + count).transform.Find("Attack").GetComponent<UILabel>().text = "× " + string.Format ("{0:#,0}",helpData.attackMagnification) + "倍";

				// Copy of the id so each row's click handler keeps its own helper.
				int value_copy = helpData.id;
				com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("RightColumn/Scroll/List/list_" + count).transform.Find("Base"), () =>
				{
					this.ClickRight(value_copy);
				});

				// The Selected marker shows when the helper is in any of the three slots, not only
				// the one being edited.
				if (helpData.id == UserData.GetPartyMember(9) || helpData.id == UserData.GetPartyMember(10) || helpData.id == UserData.GetPartyMember(11)) {
					Find("RightColumn/Scroll/List/list_" + count).transform.Find("Selected").gameObject.SetActive(true);
				}
				else {
					Find("RightColumn/Scroll/List/list_" + count).transform.Find("Selected").gameObject.SetActive(false);
				}
				// Rows step down 140 units: row 1 at 60, row 2 at -80.
				float y = 200 - count * 140;
				newObject.transform.localPosition = new Vector3(0, y, 0);
				newObject.SetActive(true);
			}



			// The buy button takes the position after the last row; with three helpers it lands at
			// 200 - 4 × 140 = -360.
			count++;
			Find("RightColumn/Scroll/BuyButton").transform.localPosition = new Vector3(0, 200 - count * 140, 0);
		}

		private void ClickRight(int target)
		{

			// Three cases. Tapping the helper already in the edited slot empties it. Tapping one
			// held by another slot swaps the two slots' contents. Any other helper is placed in
			// the edited slot, replacing what was there.
			if(target == UserData.GetPartyMember(8 + this.selectedLeftList)) {
				UserData.SetPartyMember(this.selectedLeftList + 8, 0);
			}
			else if (target == UserData.GetPartyMember(9) || target == UserData.GetPartyMember(10) || target == UserData.GetPartyMember(11)) {
				// Finds which of party members 9 to 11 holds the target; the branch condition
				// guarantees one does. Example: editing slot 1 (member 9, holding A) and tapping B
				// in member 10 leaves member 10 with A and member 9 with B.
				int targetListNumber = 0;
				for (int i = 9; i <= 11; i++)
					if (target == UserData.GetPartyMember(i)) {
						targetListNumber = i;
						break;
					}
				UserData.SetPartyMember(targetListNumber, UserData.GetPartyMember(this.selectedLeftList + 8));
				UserData.SetPartyMember(this.selectedLeftList + 8, target);
				Sound.PVPMemberEdit_Select();	
			} else {
				UserData.SetPartyMember(this.selectedLeftList + 8, target);
				Sound.PVPMemberEdit_Select();
			}
			// Selection is cleared and the left column redrawn so it shows the new party before it
			// becomes visible.
			this.selectedLeftList = 0;
			SetLeftImages();
			Show("LeftColumn");
			Hide("RightColumn");
		}
	}
}
