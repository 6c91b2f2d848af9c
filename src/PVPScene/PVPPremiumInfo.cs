/*
 * Shows the current campaign's boss as a helper character and, below it, up to five earlier
 * campaigns' bosses with their date ranges. Boss data comes from PVPSetting by campaign id, and
 * its character id is turned into helper data to fill the name, multiplier, skill and image. Log
 * rows are cloned from a hidden template on first use and reused by name afterwards.
 */
using UnityEngine;
using System;

namespace PVPScene
{
	public class PVPPremiumInfo : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
	{
		public PVPPremiumInfo(string layoutName) : base(layoutName) { }

		public void Initialize()
		{
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Scroll/PremiumInfo_ButtonBack"), () =>
			{
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop", false);
			});
		}

		public void OnChangeScenery()
		{
			com.dornetro.unityLibraries.LS.Control.subLayouts["BottomButtons"].SetActive(true);

			PVPSetting.RealBossData bossData = PVPSetting.GetBossData(PVPSetting.currentCampaignId);
			PVPSetting.RealHelpCharacterData helpData = PVPSetting.GetRealHelpCharacterData(bossData.characterId, 1);


			// Both multipliers use the grouped-integer format "{0:#,0}", so 1500 shows as 1,500
			// under a comma-grouping culture.
			Find("Scroll/Now/HP").GetComponent<UILabel>().text = "秒間攻撃力 × " + string.Format ("{0:#,0}",helpData.hpMagnification) + "倍";
			Find("Scroll/Now/Attack").GetComponent<UILabel>().text = "秒間攻撃力 × " + string.Format ("{0:#,0}",helpData.attackMagnification) + "倍";
			Find("Scroll/Now/Skill").GetComponent<UILabel>().text = helpData.skillName[0];
			if (helpData.skill.Length >= 2)
				Find("Scroll/Now/Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[1];
			if (helpData.skill.Length >= 3)
				Find("Scroll/Now/Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[2];

			Find("Scroll/Now/Image").GetComponent<UISprite>().spriteName = "PremiumInfo_" + bossData.imageFileName;

			this.BossLog();
		}

		public void Loop()
		{
			BattleMemberController.Loop();
		}

		private void BossLog()
		{
			// The log is hidden outright when the previous campaign id is below 8, since no row
			// could pass the check in the loop.
			if (PVPSetting.currentCampaignId - 1 < 8) {
				this.Hide("Scroll/Log");
				return;
			}

			GameObject listBase = Find("Scroll/Log/ListBase");

			listBase.SetActive(false);

			int count = 0;
			// Looks back up to five campaigns and skips ids below 8. Because the id falls as i
			// rises, once one id is skipped every later one is too. With a current id of 10, ids 9
			// and 8 are listed and 7 onward are not.
			for (int i = 1; i <= 5; i++) {
				if (PVPSetting.currentCampaignId - i < 8)
					continue;
				PVPSetting.RealBossData bossData = PVPSetting.GetBossData(PVPSetting.currentCampaignId - i);
				// A missing boss ends the log early; count only advances for rows that are shown.
				if (bossData == null) break;
				count++;
				PVPSetting.RealHelpCharacterData helpData = PVPSetting.GetRealHelpCharacterData(bossData.characterId, 1);

				GameObject data;
				if(com.dornetro.unityLibraries.LS.Control.layouts["PremiumInfo"].transform.Find("Scroll/Log/List/list_" + count) == null) {
					data = UnityEngine.Object.Instantiate(listBase) as GameObject;
					data.transform.parent = com.dornetro.unityLibraries.LS.Control.layouts["PremiumInfo"].transform.Find("Scroll/Log/List");
					data.name = ("list_" + count);
					data.transform.localScale = new Vector3(1,1,1);
				}
				else {
					data = com.dornetro.unityLibraries.LS.Control.layouts["PremiumInfo"].transform.Find("Scroll/Log/List/list_" + count).gameObject;
				}

				// Rows step down 250 units: row 1 at 0, row 2 at -250.
				int y = 0 - (count - 1) * 250;
				data.transform.localPosition = new Vector3(0, y, 0);

				data.transform.Find("Name").GetComponent<UILabel>().text = helpData.name;
				data.transform.Find("HP").GetComponent<UILabel>().text = "秒間攻撃力 × " + string.Format ("{0:#,0}",helpData.hpMagnification) + "倍";
				data.transform.Find("Attack").GetComponent<UILabel>().text = "秒間攻撃力 × " + string.Format ("{0:#,0}",helpData.attackMagnification) + "倍";
				data.transform.Find("Skill").GetComponent<UILabel>().text = helpData.skillName[0];
				if (helpData.skill.Length >= 2)
					data.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[1];
				if (helpData.skill.Length >= 3)
					data.transform.Find("Skill").GetComponent<UILabel>().text += "\n" + helpData.skillName[2];
				data.transform.Find("Character").GetComponent<UISprite>().spriteName = helpData.imageFileName + "_Stand";
				string timeStr = string.Empty;
				// The base is the Unix epoch plus nine hours, so Month and Day are read on a UTC+9
				// clock.
				DateTime start = new DateTime(1970, 1, 1, 9, 00, 00, DateTimeKind.Utc);
				DateTime end = new DateTime(1970, 1, 1, 9, 00, 00, DateTimeKind.Utc);

				// Each earlier campaign's range runs from the current campaign's start to the next
				// campaign's start, both moved back i × 1209600 seconds.
				start = start.AddSeconds(PVPSetting.currentCampaignStartSec - 1209600 * i);
				end = end.AddSeconds(PVPSetting.nextCampaignStartSec - 1209600 * i);
				timeStr += start.Month + "/";
				timeStr += start.Day + "～";
				timeStr += end.Month + "/";
				timeStr += end.Day;
				data.transform.Find("Time").GetComponent<UILabel>().text = timeStr;

				data.SetActive(true);

			}

			Show("Scroll/Log");
		}

	}
}
