/*
 * Shows the raid boss ranking for one of three pages selected by rankingIndex, clamped to 0..2;
 * the arrow buttons change the index and re-enter this scene. OnChangeScenery prepares the screen
 * and starts a chain of callbacks (server login, raid boss data load, ranking fetch). The last
 * step copies RaidBossSetting.selfRankingData and rankingData into static fields and calls
 * SetListImage. SetListImage fills in the period, the player's own row and up to 200 ranked rows.
 * It also stores campaignId and selfRank for the prize button. Loop drives the Sequencer with the
 * current time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net.talvira.cs.game.IndependentModules;
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossRankingScript : SceneryBase, ISceneryBase
	{
		public RaidBossRankingScript(string layoutName) : base(layoutName) { }

        /// <summary>
        /// These fields are static, so the chosen page and the last loaded data survive each
        /// re-entry of the scene.
        /// </summary>
        public static int rankingIndex = 0;
        public static int campaignId = 0;
        public static int selfRank = 0;
        public static RaidBoss.RankingDataBase selfRankingData;
        public static RaidBoss.RankingDataBase[] rankingData;

		/// <summary>
		/// Rows stop once loops exceeds this value, so at most maxLines + 1 rows are drawn (200
		/// with the default).
		/// </summary>
		public static int maxLines = 199;

		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), () =>
			{
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
			}, UIButtonMessage.Trigger.OnClick);


            ClickEvent.SetOnClickEvent(Find("Scroll/Data/Ranking_AfterRanking"), () =>
            {
				// This decrement can go below 0; the clamp in OnChangeScenery brings it back to
				// range.
				rankingIndex -= 1;
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
            }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Scroll/Data/Ranking_BeforRanking"), () =>
            {
                rankingIndex += 1;
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
            }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Scroll/Ranking/Top_HeaderButtonRanking"), () =>
            {
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrize");
            }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Scroll/Ranking/Ranking_ButtonGetPrize"), () =>
            {
				// Sends the campaign and rank stored by the most recent SetListImage. Before any
				// ranking has arrived, these are the values of an earlier load or the initial 0s.
				RaidBoss.RankingPrizeGet(campaignId,selfRank);
            }, UIButtonMessage.Trigger.OnClick);

		}
		public void OnChangeScenery()
		{
            // Without a user name the ranking is not loaded, and the player is sent back to the
            // top scene.
            if (UserData.getUserName() == string.Empty)
            {
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
                return;
            }

            if (UserData.GetOffAdFlag() == false)
            {
                AdManager manager = AdManager.GetInstance();
                manager.ShowSelect(new string[] { "IMobileIconAd_top" });
            }

            //「ランキング圏内じゃない」とか「報酬をもらった」とか、初期化が必要っぽ
            this.Hide(new string[] { "Scroll/Ranking/Ranking_ButtonGetPrize" });

            // Clears pending Sequencer work before Loop starts feeding it Time.time again.
            Sequencer.ResetAll();

	        if(rankingIndex<0){
				rankingIndex = 0;
	        }
            if (rankingIndex > 2)
            {
                rankingIndex = 2;
            }

            // Replaces the shared error handler with one that opens the server error popup for
            // this screen.
            RaidBossSetting.ServerErrorAction = () =>
            {
                Debug.Log("server error");
                Control.subLayouts["PopUp_ServerError"].SetActive(true);
            };

            // Resets the scroll panel and its clip offset to the top before the new rows are laid
            // out.
            this.Find("Scroll").transform.localPosition = new Vector3(0, 0, 0);
            this.Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0, 0, 0);

            Control.subLayouts["BottomButtons"].SetActive(true);

            // Captured as a local so the fetch asks for the page chosen now, even if rankingIndex
            // changes before the callbacks run.
            int rankingIndex_copy = rankingIndex; 
            RaidBoss.ServerLogin(() =>
            {
                RaidBossSetting.API_LoadRaidBossData(() =>
                {
                    RaidBoss.GetRankingData(rankingIndex_copy, () =>
                    {
                        selfRankingData = RaidBossSetting.selfRankingData;
			            rankingData = RaidBossSetting.rankingData;
			            SetListImage();
                    });
                }, 0.5f);
            }, true);

            // The navigation buttons are set right away from the index, without waiting for the
            // server data.
            this.Find("Scroll/Data/Ranking_AfterRanking").SetActive(rankingIndex != 0);
            // For example, with currentCampaignId 18, index 1 gives 17, so the button shows; index
            // 2, or currentCampaignId 17 at index 1, hides it.
            if (RaidBossSetting.currentCampaignId - rankingIndex <= 16 || rankingIndex >= 2)
            {
                this.Find("Scroll/Data/Ranking_BeforRanking").SetActive(false);
            }
            else
            {
                this.Find("Scroll/Data/Ranking_BeforRanking").SetActive(true);
            }

		}
        public void Loop()
        {
            Sequencer.Update(Time.time);
        }
		public void SetListImage()
		{
			Find("Scroll/Data/Debug").GetComponent<UILabel>().text = "currentCampaignId " + RaidBossSetting.currentCampaignId + "\n viewCampaignId " + selfRankingData.campaignId;
			// Saved for the prize button handler set up in Initialize.
			campaignId = selfRankingData.campaignId;
			selfRank = selfRankingData.rank;
			// The prize button shows only when the page is not index 0, the player's rank is
			// nonzero and at most 5000, and the rankingPrizeGet_ status for this campaign is
			// false.
			if (rankingIndex == 0) 
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive (false);
			} 
			else if(selfRankingData.rank == 0)
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive (false);
			}
			else if(selfRankingData.rank > 5000)
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive (false);
			}
			else if(UserData.GetRaidBossStatusBool("rankingPrizeGet_" + selfRankingData.campaignId))
			{
				Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(false);
			}
			else
			{
				Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(true);
            }

			// A campaignId of 0 or an empty list shows the noData label instead of the period and
			// boss icon.
			if (selfRankingData.campaignId != 0 && rankingData.Length != 0) 
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/BossIcon").GetComponent<UISprite> ().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(selfRankingData.campaignId);

                string endDate = "出現期間：";
                // Campaign seconds are added to the Unix epoch at 09:00 UTC, so Month and Day are
                // nine hours ahead of UTC; line breaks surround the tilde here.
                DateTime dt_copy_startTime = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
                DateTime dt_copy_endTime = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
                dt_copy_startTime = dt_copy_startTime.AddSeconds(selfRankingData.campaignStartTime);
                dt_copy_endTime = dt_copy_endTime.AddSeconds(selfRankingData.campaignEndTime);
                endDate += dt_copy_startTime.Month + "月";
                endDate += dt_copy_startTime.Day + "日\n～\n";
                endDate += dt_copy_endTime.Month + "月";
                endDate += dt_copy_endTime.Day + "日4:00まで";
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/Time").GetComponent<UILabel>().text = endDate;
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/Time").gameObject.SetActive (true);
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/BossIcon").gameObject.SetActive (true);
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/noData").gameObject.SetActive (false);
			} 
			else 
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/Time").gameObject.SetActive (false);
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/BossIcon").gameObject.SetActive (false);
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Data/noData").gameObject.SetActive (true);
			}

			// Rank 0 is shown as out of rank with a dash for points. Any other rank fills in the
			// rank and point labels.
			if (selfRankingData.rank != 0)
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(UserData.getUserName());
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Rank").GetComponent<UILabel>().text = string.Empty + selfRankingData.rank + ".";
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Point").GetComponent<UILabel>().text =  string.Empty + selfRankingData.point;
				// Ranks 1 to 3 get a sprite named by rank, for example Ranking_Rank2Icon.
				if (selfRankingData.rank <= 3) 
				{
					Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/RankIcon").GetComponent<UISprite> ().spriteName = "Ranking_Rank" + selfRankingData.rank + "Icon";
					Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive (true);
				} 
				else 
				{
					Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive (false);
				}
			}
			else
			{
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(UserData.getUserName());
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Rank").GetComponent<UILabel>().text = "ランク外.";
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/Point").GetComponent<UILabel>().text =  "-";
				Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive (false);
			}

			GameObject listBase = Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/ListBase").gameObject;
			// The template row stays hidden, and every existing row is deactivated so rows from a
			// longer earlier list do not remain visible.
			listBase.SetActive (false);
			Control.SetChildrenActive (Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/List").gameObject, false);
			float dummy = 0;
			int myRank = 0;
			int beforePoint = 0;
			int loops = 0;
			foreach (RaidBoss.RankingDataBase data in rankingData) 
			{
				loops += 1;
				// Equal points share a rank: points 900, 900, 800 give ranks 1, 1, 3. Because
				// beforePoint starts at 0, leading entries with 0 points keep rank 0.
				if (beforePoint != data.point) 
				{
					beforePoint = data.point;
					myRank = loops;
				}

				GameObject lists;
				// Rows are reused by the name list_N and created from the template only when
				// missing, so repeated loads add no duplicates.
				if (Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/List/list_" + loops) == null) 
				{
					lists = UnityEngine.Object.Instantiate (listBase) as GameObject;
					lists.transform.parent = Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/List");
					lists.name = "list_" + loops;
					// Scale is reset after parenting because assigning transform.parent keeps the
					// world transform and can change the local scale.
					lists.transform.localScale = new Vector3 (1, 1, 1);
				}
				else 
				{
					lists = Control.layouts ["RaidBossRanking"].transform.Find ("Scroll/Ranking/List/list_" + loops).gameObject;
				}

				// Row 1 sits at y -238 and row 2 at -304, each 66 lower than the last; dummy keeps
				// the last row's y.
				float target = -172 - (loops * 66);
				dummy = target;
				lists.transform.localPosition = new Vector3 (0, target, 0);
				lists.transform.Find ("Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(data.name);
				lists.transform.Find ("Point").GetComponent<UILabel>().text = string.Empty + data.point;
				lists.transform.Find ("Rank").GetComponent<UILabel>().text = string.Empty + myRank + ".";
				if (myRank <= 3) 
				{
					lists.transform.Find ("RankIcon").GetComponent<UISprite> ().spriteName = "Ranking_Rank" + myRank + "Icon";
					lists.transform.Find ("RankIcon").gameObject.SetActive (true);
				}
				else 
				{
					lists.transform.Find ("RankIcon").gameObject.SetActive (false);
				}
				lists.SetActive (true);

				// The check runs after the row is drawn, so row maxLines + 1 is still shown before
				// the loop stops.
				if (loops > maxLines) 
				{
					break;
				}

			}
			Find ("Scroll/Ranking/dummy").SetActive (true);
			// The dummy sits 120 below the last row; with an empty list, dummy stays 0 and the
			// object ends up at -120.
			Find("Scroll/Ranking/dummy").transform.localPosition = new Vector3(0, dummy - 120, 0);
		}
	}


}
