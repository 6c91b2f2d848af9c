/*
 * Shows the PVP ranking for one campaign, which can be the current one or an earlier one, and lets
 * the player step between campaigns. The static rankingIndex keeps its value when the buttons
 * reload the scenery, and it chooses how many campaigns back to show. OnChangeScenery resets the
 * sequencer, installs a server-error popup with a retry button, and resets the scroll. It then
 * requests the ranking list and the player's own ranking, in that order, before SetImages runs.
 * SetImages fills in the player's own info, rebuilds the ranking rows with tied ranks, sizes the
 * scroll collider, and shows the boss and the date range for the chosen campaign.
 */
using System;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.Utilities;
using System.Collections.Generic;
using net.talvira.cs.game.IndependentModules;
using NCMB;

namespace PVPScene
{
	public class PVPRanking : SceneryBase, ISceneryBase
	{

		/// <summary>
		/// A value of 0 is the current campaign, and each step up is one campaign earlier. It is
		/// static, so it survives the scenery reload that each button triggers.
		/// </summary>
		public static int rankingIndex = 0;

		public PVPRanking (string layoutName) : base (layoutName) { }

		/// <summary>
		/// The row loop breaks once i exceeds this value, after the row for i has already been
		/// built, so at most 200 rows appear.
		/// </summary>
		public static int maxLines = 199;

		public void Initialize()
		{
			

			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Matching_HeaderButtonTop"), () => {
				
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PVPTop");
			});

			ClickEvent.SetOnClickEvent (Find ("Scroll/Header/Top_ButtonPrizeList"), () => {

				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PrizeList");
			});


			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Ranking_ButtonNext"), () => {
				// Moves toward the current campaign. This button is hidden when rankingIndex is 0.
				rankingIndex--;
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "Ranking");
			});


			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Ranking_ButtonBefor"), () => {
				// Moves to an older campaign. The visibility rule at the end of SetImages limits
				// how far back this can go.
				rankingIndex++;
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "Ranking");
			});

			ClickEvent.SetOnClickEvent (Find ("Scroll/Info/Ranking_Banner"), () => {
				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "PremiumInfo");
			});


		}

		public void OnChangeScenery()
		{
			Sequencer.ResetAll ();

			// On a server error the popup is shown, and retry reloads this scenery, which runs
			// OnChangeScenery again from the start.
			PVPSetting.ServerErrorAction = () => {
				Debug.Log("server error");
				Control.subLayouts ["PopUp_ServerError"].SetActive (true);
			};
			ClickEvent.SetOnClickEvent (Control.subLayouts ["PopUp_ServerError"].transform.Find ("Button_Retry"), () => {

				SceneControl.ChangeSceneWithBlackOut ("PVPScene", "Ranking");
			});

			Control.subLayouts ["BottomButtons"].SetActive (true);

			Find ("Scroll").transform.localPosition = new Vector3 (0, 0, 0);
			Find ("Scroll").GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);


			//ランキング取得

			PVPSetting.API_RankingListGet (rankingIndex, () => {

				// The calls are nested so that SetImages runs only after both the ranking list and
				// the player's own ranking have been fetched.
				PVP.SelfRanking (rankingIndex, () => {
					SetImages();
				});

			});

		}

		public void Loop()
		{
			Sequencer.Update (Time.time);

			BattleMemberController.Loop ();

		}



		void SetImages()
		{

			//自分の名前とかポイントとか

			if (PVPSetting.selfRank != 0) {
				// A selfRank of 0 means the player is not ranked, and the else branch then shows
				// placeholder text instead.
				Find ("Scroll/Info/SelfRank").GetComponent<UILabel>().text = "" + PVPSetting.selfRank;
				Find ("Scroll/Info/SelfName").GetComponent<UILabel>().text = UserData.getUserName ();
				Find ("Scroll/Info/SelfPoint").GetComponent<UILabel>().text = "" + PVPSetting.selfRankPoint;
				Find ("Scroll/Info/SelfSubjugation").SetActive(PVPSetting.subjugationFlag);
				// Ranks 1 to 3 get a symbol sprite whose name ends with the rank number.
				if (PVPSetting.selfRank < 4) {
					Find ("Scroll/Info/SelfRankSymbol").GetComponent<UISprite> ().spriteName = "Ranking_RankSymbol_" + PVPSetting.selfRank.ToString ();
					Find ("Scroll/Info/SelfRankSymbol").gameObject.SetActive(true);
				} else {
					Find ("Scroll/Info/SelfRankSymbol").gameObject.SetActive(false);
				}
				
			} else {
				Find ("Scroll/Info/SelfRank").GetComponent<UILabel>().text = "ランク外";
				Find ("Scroll/Info/SelfName").GetComponent<UILabel>().text = UserData.getUserName ();
				Find ("Scroll/Info/SelfPoint").GetComponent<UILabel>().text = "-";
				Find ("Scroll/Info/SelfSubjugation").SetActive(false);
				Find ("Scroll/Info/SelfRankSymbol").SetActive(false);
			}

			// A maxRank of -1 means there is no best rank, so a dash is shown.
			if (PVPSetting.maxRank != -1) {
				Find ("Scroll/Info/SelfBestRank").GetComponent<UILabel>().text = "" + PVPSetting.maxRank + "位";
			} else {
				Find ("Scroll/Info/SelfBestRank").GetComponent<UILabel>().text = "-";
			}

			//ランキング作る

			GameObject objBase = Control.layouts ["Ranking"].transform.Find ("Scroll/Ranking/ListBase").gameObject;
			objBase.SetActive (false);

			//古いランキング全部消す

			foreach (Transform t in Control.layouts ["Ranking"].transform.Find ("Scroll/Ranking/List")) {
				// Destroy is deferred to the end of the frame, so old rows are renamed to keep the
				// lookup by name below from reusing them.
				t.gameObject.name = "";
				Destroy (t.gameObject);
			}


			// A new rank starts only when the points change, and it takes the row's position in
			// the list. Points of 500, 500 and 300 give ranks 1, 1 and 3.
			int rank = 0;
			int nowPoint = 0;
			int i = 0;

			// The collider height starts at 900 and grows by 54 for each row, so 10 rows give
			// 1440.
			int add = 900;

			foreach (var v in PVPSetting.rankingList) {
				
				i++;

				if (nowPoint != v.point) {
					nowPoint = v.point;
					rank = i;
				}

				GameObject obj;

				// A row with this name is reused if one exists. Otherwise the template is cloned.
				// Old rows were renamed above, so they never match.
				if (Control.layouts ["Ranking"].transform.Find ("Scroll/Ranking/List/list_"+i) == null) {
					obj = Instantiate (objBase) as GameObject;
					obj.transform.parent = Control.layouts ["Ranking"].transform.Find ("Scroll/Ranking/List");
					obj.name = "list_" + i;
					obj.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				} else {
					obj = Control.layouts ["Ranking"].transform.Find ("Scroll/Ranking/List/list_"+i).gameObject;
				}

				// Row i is placed at y = -6 - 54i, so row 1 is at -60 and row 2 at -114.
				float py = -6 - (i * 54);
				add += 54;

				obj.transform.localPosition = new Vector3 (0,py, 0);


				obj.transform.Find ("Name").GetComponent<UILabel> ().text = RaidBossSetting.CheckNGWord(v.name);
				obj.transform.Find ("Point").GetComponent<UILabel> ().text = "" + v.point;
				obj.transform.Find ("Rank").GetComponent<UILabel> ().text = "" + rank;
				obj.transform.Find("Subjugation").gameObject.SetActive(v.subjugationFlag);
				if (rank < 4) {
					obj.transform.Find ("RankIcon").GetComponent<UISprite> ().spriteName = "Ranking_RankSymbol_" + rank.ToString ();
					obj.transform.Find ("RankIcon").gameObject.SetActive(true);
				} else {
					obj.transform.Find ("RankIcon").gameObject.SetActive(false);
				}

				obj.SetActive (true);

				if (i > maxLines) {
					break;
				}
			}



			//boarcollider大きさ決める

			Find ("Scroll/Dummy").GetComponent<UISprite>().height = add;
			// The collider is centred at -add/2 so it reaches down from the top of the scroll.
			Find ("Scroll/Dummy").GetComponent<BoxCollider> ().size = new Vector3 (1120, add, 0);
			Find ("Scroll/Dummy").GetComponent<BoxCollider> ().center = new Vector3 (0, -add / 2, 0);


			// The boss is looked up for the campaign id rankingIndex steps before the current one.
			PVPSetting.RealBossData bossData = PVPSetting.GetBossData (PVPSetting.currentCampaignId - rankingIndex);
			


			Find ("Scroll/Info/Character").GetComponent<UISprite> ().spriteName = bossData.imageFileName + "_Stand";
			Show (new string[]{"Scroll/Info/Character"});


			Find ("Scroll/Info/Name").GetComponent<UILabel>().text = bossData.name;
			string timeString = "";
			DateTime updatedTime = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Local);
			DateTime updatedTime2 = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Local);
			// Each index step moves both the start and end dates back by 14 days (86400 × 14
			// seconds). Only the month and day are shown.
			updatedTime = updatedTime.AddSeconds (PVPSetting.currentCampaignStartSec - rankingIndex * 86400 * 14);
			updatedTime2 = updatedTime2.AddSeconds (PVPSetting.nextCampaignStartSec - rankingIndex * 86400 * 14);
			timeString += updatedTime.Month +"/";
			timeString += updatedTime.Day + "～";
			timeString += updatedTime2.Month +"/";
			timeString += updatedTime2.Day + "\n5:00まで";

			Find ("Scroll/Info/TimeText").GetComponent<UILabel>().text = timeString;

			Find("Scroll/Info/Ranking_ButtonNext").SetActive(rankingIndex != 0);
			// The older-campaign button is hidden once the chosen campaign id is 8 or lower, or
			// once rankingIndex reaches 2. For example, with currentCampaignId 12 and rankingIndex
			// 2, the button is hidden.
			if (PVPSetting.currentCampaignId - rankingIndex <= 8 || rankingIndex >=2)
				Find("Scroll/Info/Ranking_ButtonBefor").SetActive(false);
			else
				Find("Scroll/Info/Ranking_ButtonBefor").SetActive(true);
				

			


		}

	}
}
