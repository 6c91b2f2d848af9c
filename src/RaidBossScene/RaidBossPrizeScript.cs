/*
 * Displays the raid boss prize overview: the campaign period, the current boss icon and title, and
 * one of two prize panels. Any boss type other than Slime selects the Dragon panel. For several
 * prize rows, a RaidBossBonus flag picks which of two list variants is visible: the one with the
 * _2 suffix when the flag is true, the plain one otherwise. The header button returns to the raid
 * boss top scene.
 */
using System;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossPrizeScript : SceneryBase, ISceneryBase
	{
		public RaidBossPrizeScript(string layoutName) : base(layoutName) { }
		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), () =>
			{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossTop");
			}, UIButtonMessage.Trigger.OnClick);
		}
		public void OnChangeScenery()
		{
            Control.subLayouts["BottomButtons"].SetActive(true);
            SetImage();
		}
        /// <summary>
        /// Does nothing; once SetImage has run, this screen needs no per-frame work.
        /// </summary>
        public void Loop()
        {
        }
        public void SetImage()
        {
            string endDate = "出現期間：";
            // Campaign times are second counts added to the Unix epoch at 09:00 UTC, so Month and
            // Day are shown nine hours ahead of UTC; adding 86400 seconds advances the shown Day
            // by one.
            DateTime dt_copy_startTime = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
            DateTime dt_copy_endTime = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);
            dt_copy_startTime = dt_copy_startTime.AddSeconds(RaidBossSetting.campaignStartTime);
            dt_copy_endTime = dt_copy_endTime.AddSeconds(RaidBossSetting.campaignEndTime);
            endDate += dt_copy_startTime.Month + "月";
            endDate += dt_copy_startTime.Day + "日～";
            endDate += dt_copy_endTime.Month + "月";
            endDate += dt_copy_endTime.Day + "日4:00まで";
			
            this.Find("Scroll/CampainTime").GetComponent<UILabel>().text = endDate;

			// The icon name is the prefix plus what GetBossTypeByCampaignId returns for the
			// current campaign, while the panel choice below reads RaidBossSetting.bossType
			// instead.
			this.Find("Scroll/BossIcon").GetComponent<UISprite> ().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId (RaidBossSetting.currentCampaignId);

			if (RaidBossSetting.bossType != RaidBossSetting.BossType.Slime) {
				this.Find ("Scroll/BossTitle").GetComponent<UILabel> ().text = "現在のレイドボス：黒ブタ";
				Show (new string[] { "Scroll/Dragon" });
				Hide (new string[] { "Scroll/Slime" });

                // List 4 on the Dragon panel always shows its first variant; only list 5 depends
                // on a bonus flag.
                Show(new string[] { "Scroll/Dragon/4/PrizeList_DragonList4" });
                Hide(new string[] { "Scroll/Dragon/4/PrizeList_DragonList4_2" });
                if (UserData.RaidBossBonus["BathMinami"])
                {
                    Hide(new string[] { "Scroll/Dragon/5/PrizeList_DragonList5" });
                    Show(new string[] { "Scroll/Dragon/5/PrizeList_DragonList5_2" });
                }
                else
                {
                    Show(new string[] { "Scroll/Dragon/5/PrizeList_DragonList5" });
                    Hide(new string[] { "Scroll/Dragon/5/PrizeList_DragonList5_2" });
                }
			} else {
				this.Find ("Scroll/BossTitle").GetComponent<UILabel> ().text = "現在のレイドボス：大ウシ";
				Hide (new string[] { "Scroll/Dragon" });
				Show (new string[] { "Scroll/Slime" });

                // Lists 3, 4 and 5 are each switched by their own flag. Each branch both shows one
                // variant and hides the other, so any state left from an earlier visit is
                // overwritten.
                if (UserData.RaidBossBonus["BathCharlotte"])
                {
                    Hide(new string[] { "Scroll/Slime/3/PrizeList_SlimeList3" });
                    Show(new string[] { "Scroll/Slime/3/PrizeList_SlimeList3_2" });
                }
                else
                {
                    Show(new string[] { "Scroll/Slime/3/PrizeList_SlimeList3" });
                    Hide(new string[] { "Scroll/Slime/3/PrizeList_SlimeList3_2" });
                }
                if (UserData.RaidBossBonus["BathSakura"])
                {
                    Hide(new string[] { "Scroll/Slime/4/PrizeList_SlimeList4" });
                    Show(new string[] { "Scroll/Slime/4/PrizeList_SlimeList4_2" });
                }
                else
                {
                    Show(new string[] { "Scroll/Slime/4/PrizeList_SlimeList4" });
                    Hide(new string[] { "Scroll/Slime/4/PrizeList_SlimeList4_2" });
                }
                if (UserData.RaidBossBonus["BathKyoka"])
                {
                    Hide(new string[] { "Scroll/Slime/5/PrizeList_SlimeList5" });
                    Show(new string[] { "Scroll/Slime/5/PrizeList_SlimeList5_2" });
                }
                else
                {
                    Show(new string[] { "Scroll/Slime/5/PrizeList_SlimeList5" });
                    Hide(new string[] { "Scroll/Slime/5/PrizeList_SlimeList5_2" });
                }
			}

        }
	}


}
