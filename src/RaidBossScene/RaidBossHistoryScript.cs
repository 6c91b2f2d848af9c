/*
 * Shows the details of one raid boss taken from the static bossData, which must be filled in
 * before this scene is entered. It shows the owner's name, attack count and damage, the boss HP
 * bar, the level and the time left. SetHelperList builds a list of helpers sorted by damage,
 * reusing row objects from earlier visits. If bossData.helper is null, the helper section is
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

using static com.dornetro.unityLibraries.LS;
using ScottGarland;

namespace RaidBossScene
{
	public class RaidBossHistoryScript : SceneryBase , ISceneryBase
	{
		public RaidBossHistoryScript(string layoutName) : base(layoutName) {}

		public static RaidBoss.RaidBossInformationBase bossData = new RaidBoss.RaidBossInformationBase();

		public void Initialize()
		{
			// The bottom-button bar is set up once, here in Initialize, from the shared
			// BottomButtons sub-layout.
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);

			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), delegate() {
				//戻る
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop", false);
				
			}, UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			//ADメディア変更
			if(!UserData.GetOffAdFlag()){
				AdManager adManager = AdManager.GetInstance();
				adManager.ShowSelect(new string[]{"IMobileIconAd_top"});
			}
			
			Control.subLayouts["BottomButtons"].SetActive (true);
			Control.subLayouts["HeaderCounter"].SetActive (true);

			SetImages();
		}
		
		public void Loop()
		{
		}

		private void SetImages(){


			// A null ownerTotalDamage is replaced with 0 before formatting, so the damage label
			// always has a value.
			if(bossData.ownerTotalDamage == null){
				//あり得ないはずなんだけど、まれに0じゃなく未入力になっている場合がある。
				bossData.ownerTotalDamage = new BigInteger("0");
			}
			// The icon sprite name is BossIcon followed by the boss type looked up from the
			// campaign id.
			Find("Scroll/BossData/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(bossData.campaignId);
			Find("Scroll/BossData/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(bossData.ownerName);
			Find("Scroll/BossData/AttackCount").GetComponent<UILabel>().text = "" + bossData.ownerAttackCount;
			Find("Scroll/BossData/Damage").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(bossData.ownerTotalDamage, 1);
			// bossHpPercent becomes the meter's x scale, so 0.5 draws a half-length bar.
			Find("Scroll/BossData/History_BossDataMeter").transform.localScale = new Vector3(bossData.bossHpPercent, 1, 1);
			Find("Scroll/BossData/BossHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(bossData.bossHp, 1);
			// Zero HP is shown as finished and defeated at this level. Otherwise restTime is read
			// as seconds: 7500 shows 2 hours 5 minutes.
			if(bossData.bossHp == 0){
				Find("Scroll/BossData/RestTime").GetComponent<UILabel>().text = "終了";
				Find("Scroll/BossData/BossLevel").GetComponent<UILabel>().text = "LV" + bossData.bossLevel + "撃破";
			}else{
				Find("Scroll/BossData/RestTime").GetComponent<UILabel>().text = "あと" + bossData.restTime/3600 + "時間" + bossData.restTime%3600/60 + "分";
				Find("Scroll/BossData/BossLevel").GetComponent<UILabel>().text = "LV" + bossData.bossLevel + "出現中";
			}

			if(bossData.helper == null){
				Hide(new string[]{"Scroll/Helper"});
			}else{
				SetHelperList();
			}
		}

		/// <summary>
		/// Rows are reused by name, list_1, list_2 and so on, in the same way as the gacha result
		/// list. Every row is hidden first, so only as many rows as there are helpers end up
		/// visible.
		/// </summary>
		private void SetHelperList(){
			GameObject listBase = Find("Scroll/Helper/ListBase");
			listBase.SetActive(false);
			float listY = 0;
			int listCount = 0;
			Control.SetChildrenActive(Find("Scroll/Helper/List"), false);

			// Rows follow the order returned by SortHelperByDamage; the first helper it returns
			// goes in list_1.
			RaidBoss.HelperBase[] helperArr = RaidBoss.SortHelperByDamage(bossData.helper);
			foreach(RaidBoss.HelperBase helper in helperArr ){
				listCount ++;
				GameObject setList;
				if(Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List/list_" + listCount) == null){
					setList = GameObject.Instantiate(listBase) as GameObject;
					setList.transform.parent = Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List");
					setList.name = "list_" + listCount;
					setList.transform.localScale = new Vector3 (1,1,1);
				}else{
					setList = Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List/list_" + listCount).gameObject;
				}
				// Rows are 138 apart from -100: row 1 at -100, row 2 at -238.
				float yPosition = -100 - ((listCount-1) * 138);
				listY = yPosition;
				setList.transform.localPosition = new Vector3(0, yPosition, 0);

				setList.transform.FindChild("Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(helper.name);
				setList.transform.FindChild("AttackCount").GetComponent<UILabel>().text = "" + helper.attackCount + "回";
				setList.transform.FindChild("Damage").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(helper.totalDamage, 1);

				setList.SetActive(true);
			}

			// The dummy ends 138 below the last row. With an empty helper array, listY stays 0 and
			// the dummy sits at -138.
			Find("Scroll/Helper/dummy").SetActive(true);
			Find("Scroll/Helper/dummy").transform.localPosition = new Vector3(0, listY - 138, 0);

			Show(new string[]{"Scroll/Helper"});
		}


	}
}
