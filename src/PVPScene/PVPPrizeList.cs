/*
 * Builds a vertical list of PVP ranking prizes from PVPSetting.rankingPrize and sizes the scroll
 * area to fit it. Initialize finds and hides the two row templates, wires the header buttons, then
 * calls SetImage once. SetImage clones the character template or the gold template for each prize
 * entry, fills it in, stacks it below the previous row, and sizes the scroll's dummy sprite and
 * collider to the total height. OnChangeScenery shows the bottom buttons, and Loop forwards each
 * frame to BattleMemberController.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.Utilities;
using System.Collections.Generic;
using net.talvira.cs.game.IndependentModules;
using NCMB;

namespace PVPScene
{
	public class PVPPrizeList : SceneryBase, ISceneryBase
	{
		GameObject characterBase = null;
		GameObject goldBase = null;

		public PVPPrizeList (string layoutName) : base (layoutName) { }

		public void Initialize ()
		{
			characterBase = Find ("Scroll/List/characterBase");
			goldBase = Find ("Scroll/List/goldBase");

			// The templates stay hidden so that only the clones show; each clone is switched on
			// when it is placed.
			characterBase.SetActive (false);
			goldBase.SetActive (false);

			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Matching_HeaderButtonTop"), () => {
				
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PVPTop");
			});

			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Dummy"), () => {
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "PremiumInfo");
			});


			SetImage ();

		}

		public void OnChangeScenery ()
		{
			Control.subLayouts ["BottomButtons"].SetActive (true);
		}

		public void Loop()
		{
			BattleMemberController.Loop ();
		}

		void SetImage()
		{
			int i = 0;
			float h = 0.0f;

			// Maps a prize's borderRank to the rank-range suffix of its heading sprite, so
			// borderRank 100 gives "PrizeList_Midashi_31-100". A borderRank that is not one of
			// these six keys throws at the lookup below.
			Dictionary<int, string> nameTable = new Dictionary<int, string> ();
			nameTable.Add (30, "1-30");
			nameTable.Add (100, "31-100");
			nameTable.Add (500, "101-500");
			nameTable.Add (1000, "501-1000");
			nameTable.Add (3000, "1001-3000");
			nameTable.Add (6000, "3001-6000");

			foreach (var v in PVPSetting.rankingPrize) {
				
				i++;

				float add = 0;

				GameObject obj;
				if (v.type == "character") {
					obj = Instantiate (characterBase) as GameObject;

					PVPSetting.RealHelpCharacterData data = PVPSetting.GetRealHelpCharacterData(v.prizeId, 1);


					obj.transform.Find ("Character").GetComponent<UISprite> ().spriteName = data.imageFileName + "_Stand";
					obj.transform.Find ("Name").GetComponent<UILabel>().text = data.name;
					obj.transform.Find ("BeforHP").GetComponent<UILabel>().text = "秒間攻撃力 × " + data.hpMagnification +"倍";
					obj.transform.Find ("BeforAttack").GetComponent<UILabel>().text = "秒間攻撃力 × " + data.attackMagnification +"倍";

					obj.transform.Find ("Skill").GetComponent<UILabel>().text = data.skillName[0];
					// Up to three skill names are shown, one per line. How many is decided by the
					// length of data.skill, but the names are read from data.skillName.
					if (data.skill.Length >= 2)
						obj.transform.Find ("Skill").GetComponent<UILabel>().text += "\n" + data.skillName[1];
					if (data.skill.Length >= 3)
						obj.transform.Find ("Skill").GetComponent<UILabel>().text += "\n" + data.skillName[2];

					// Character rows take 330 units of height and gold rows take 160. This amount
					// is added to h only after the row is placed.
					add = 330;
				}
				else
				{
					obj = Instantiate (goldBase) as GameObject;

					obj.transform.Find ("Text").GetComponent<UILabel>().text = "" + v.prizeId + "秒分のゴールド";

					add = 160;

				}

				obj.transform.Find ("Midashi").GetComponent<UISprite> ().spriteName = "PrizeList_Midashi_"+ nameTable [v.borderRank];

				obj.transform.parent = Find ("Scroll/List").transform;
				obj.name = "" + v.borderRank;
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				// Each row sits at the negative of the height used so far. For a character row
				// followed by a gold row, the rows go at y 0 and y -330, and the next row would go
				// at -490.
				float py = -h;
				obj.transform.localPosition = new Vector3 (0, py, 0);
				obj.SetActive (true);

				h += add;

			}

			// Adds a fixed 1150 below the rows. One character row and one gold row give a height
			// of 1640, and the collider is centred at -820 so it reaches down from the top.
			h += 1150;

			Find ("Scroll/Dummy").GetComponent<UISprite>().height = (int)h;

			Find ("Scroll/Dummy").GetComponent<BoxCollider> ().size = new Vector3 (1120, h, 0);
			Find ("Scroll/Dummy").GetComponent<BoxCollider> ().center = new Vector3 (0, -h / 2, 0);

		}
	}

}
