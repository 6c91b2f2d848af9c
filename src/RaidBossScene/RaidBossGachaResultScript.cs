/*
 * Shows what a batch of gacha draws from the raid-boss gacha produced, using static fields that
 * RaidBossGachaScript.LotGacha fills in just before it switches to this scene. The fields hold
 * total points and points per second from before and after the draw, plus a count and a bonus
 * value for each of the four tiers. OnChangeScenery resets the scroll, updates the repeat-draw
 * button and calls SetListImage to rebuild the result rows. The repeat button calls LotGacha
 * again, which writes the fields again and reloads this same scene.
 */
using UnityEngine;
using System.Collections.Generic;

using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;

namespace RaidBossScene
{
	public class RaidBossGachaResultScript : SceneryBase , ISceneryBase
	{
		public static BigInteger beforTotalPoint = new BigInteger("0");

		public static BigInteger beforPPS = new BigInteger("0");

		public static BigInteger afterTotalPoint = new BigInteger ("0");

		public static BigInteger afterPPS = new BigInteger ("0");

		/// <summary>
		/// Draws per tier. LotGacha overwrites all four entries, and SetListImage skips any tier
		/// whose count is 0.
		/// </summary>
		public static Dictionary<string, int> getCount = new Dictionary<string, int>() {
			{"tokudai", 1},
			{"dai", 2},
			{"chuu", 3},
			{"syou", 4}
		};

		/// <summary>
		/// Attack bonus per tier, shown as "%UP". LotGacha sets each entry to count × the level's
		/// base value × the tier weight.
		/// </summary>
		public static Dictionary<string, BigInteger> getPercent = new Dictionary<string, BigInteger>() {
			{"tokudai", new BigInteger("10")},
			{"dai", new BigInteger("20")},
			{"chuu", new BigInteger("30")},
			{"syou", new BigInteger("40")}
		};

		public RaidBossGachaResultScript(string layoutName) : base(layoutName) {}

		public void Initialize()
		{
			// Returns to the raid-boss top scene.
			ClickEvent.SetOnClickEvent(Find("Button/PopUp_ButtonOK"), delegate() {
				//戻る
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop", false);

			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Button/GachaResult_ButtonKakunin"), delegate() {
				//強さを確認する
				LibraryScene.LibraryScript.viewIngPage = "ranking";
				SceneControl.ChangeSceneWithBlackOut("LibraryScene", "Library", false);

			}, UIButtonMessage.Trigger.OnClick);
			// With fewer than 100 points the click does nothing; there is no popup on this screen.
			// Otherwise every whole 100 points is spent, e.g. 450 points gives 4 draws, and
			// LotGacha reloads this scene with the new results.
			ClickEvent.SetOnClickEvent(Find("Button/Gacha_Button10"), delegate() {
				//ガチャする
				if(UserData.GetRaidBossStatusInt("gachaPoint") < 100){
					return;
				}
				RaidBossGachaScript.LotGacha(UserData.GetRaidBossStatusInt("gachaPoint") / 100);
				
			}, UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			Control.subLayouts["BottomButtons"].SetActive (true);
			Control.subLayouts["HeaderCounter"].SetActive (true);

			// Both the position and the clip offset go back to zero, so the list opens scrolled to
			// the top whatever offset the last visit left.
			Find("Scroll").transform.localPosition = new Vector3(0, 0 ,0);
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0, 0 ,0);
			
			//ガチャボタンの変更
			if(UserData.GetRaidBossStatusInt("gachaPoint") > 99900){
				Find("Button/Gacha_Button10/count").GetComponent<UILabel>().text = "999回連続";
				Find("Button/Gacha_Button10/price").GetComponent<UILabel>().text = "99900";
			}else{
				Find("Button/Gacha_Button10/count").GetComponent<UILabel>().text = "" + UserData.GetRaidBossStatusInt("gachaPoint")/100 + "回連続";
				Find("Button/Gacha_Button10/price").GetComponent<UILabel>().text = "" + UserData.GetRaidBossStatusInt("gachaPoint")/100*100;
			}

			Sound.GachaResult_ItemGet();
			Sequencer.ResetAll();

			SetListImage();
		}
		
		public void Loop()
		{
			
		}

		public void SetListImage(){
			// Level 100 or higher is shown as MAX instead of the number.
			Find("Scroll/GachaLV").gameObject.GetComponent<UILabel>().text 
				= RaidBossGachaSetting.GachaLevel() >= 100 ? "MAX" : "" + RaidBossGachaSetting.GachaLevel();
			Find("Scroll/Info").gameObject.GetComponent<UILabel>().text 
				= "あと"+ RaidBossGachaSetting.GetNextGachaLevelCount() +"回ガチャを\n引くとLVアップ！";
			
			Find("Scroll/BeforTotal").gameObject.GetComponent<UILabel>().text 
				= Counter.BigIntNumberFormat(beforTotalPoint, 0);
			
			Find("Scroll/AfterTotal").gameObject.GetComponent<UILabel>().text 
				= Counter.BigIntNumberFormat(afterTotalPoint, 0);
			
			Find("Scroll/BeforPPS").gameObject.GetComponent<UILabel>().text 
				= Counter.BigIntNumberFormat(beforPPS, 0) + "/秒";
			
			Find("Scroll/AfterPPS").gameObject.GetComponent<UILabel>().text 
				= Counter.BigIntNumberFormat(afterPPS, 0) + "/秒";

			//剣の長さ調整
			float sordWidth = 507 - Find("Scroll/BeforPPS").GetComponent<UILabel>().printedSize.x;
			Find("Scroll/BeforSword").transform.localPosition = new Vector3(sordWidth, 81, 0);
			sordWidth = 507 - Find("Scroll/AfterPPS").GetComponent<UILabel>().printedSize.x;
			Find("Scroll/AfterSword").transform.localPosition = new Vector3(sordWidth, -16, 0);

			GameObject listBase = Find("Scroll/ListBase").gameObject;
			listBase.SetActive(false);
			float listY = 0;
			// Every existing row is hidden first, so rows left over from an earlier, longer result
			// stay hidden unless this pass uses them again.
			Control.SetChildrenActive(Find("Scroll/List").gameObject , false);

			int listCount = 0;

			foreach(KeyValuePair<string,int> pair in getCount )
			{
				// Only tiers with a non-zero count take a row, so row numbers stay consecutive
				// even when tiers are skipped.
				if(pair.Value == 0){
					continue;
				}
				listCount ++;
				GameObject setList;
				// A row object is cloned from the hidden ListBase template only the first time
				// that row number is needed. After that, list_N is found and reused.
				if(Control.layouts["RaidBossGachaResult"].transform.Find("Scroll/List/list_" + listCount) == null){
					setList = GameObject.Instantiate(listBase) as GameObject;
					setList.transform.parent = Find("Scroll/List").transform;
					setList.name = "list_" + listCount;
					setList.transform.localScale = new Vector3 (1,1,1);
				}else{
					setList = Find("Scroll/List/list_" + listCount).gameObject;
				}

				// Rows are 150 units apart from -230 down: row 1 at -230, row 2 at -380, row 3 at
				// -530.
				float yPosition = -230 - ((listCount-1) * 150);
				listY = yPosition;
				setList.transform.localPosition = new Vector3(0, yPosition, 0);

				setList.transform.FindChild("Data").gameObject.SetActive(true);
				setList.transform.FindChild("Gold").gameObject.SetActive(false);
				setList.transform.FindChild("GachaResult_ListGold").gameObject.SetActive(false);
	
				setList.transform.FindChild("Data").GetComponent<UILabel>().text = "通常キャラ全員 " + getPercent[pair.Key] + "%UP";
				switch(pair.Key){
					case "tokudai" :
						setList.transform.FindChild("Title").GetComponent<UILabel>().text 
							= "[b22727]攻撃力特大UP [0575ff]×" + pair.Value;
						setList.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Icon_allMember_4";
						break;
					case "dai" :
						setList.transform.FindChild("Title").GetComponent<UILabel>().text 
							= "[b22727]攻撃力大UP [0575ff]×" + pair.Value;
						setList.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Icon_allMember_3";
						break;
					case "chuu" :
						setList.transform.FindChild("Title").GetComponent<UILabel>().text 
							= "[b22727]攻撃力中UP [0575ff]×" + pair.Value;
						setList.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Icon_allMember_2";
						break;
					case "syou" :
						setList.transform.FindChild("Title").GetComponent<UILabel>().text 
							= "[b22727]攻撃力小UP [0575ff]×" + pair.Value;
						setList.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Icon_allMember_1";
						break;
				}

				// The dummy object follows each row and ends 170 below the last one; with three
				// rows it sits at -700.
				Find("Scroll/dummy").SetActive(true);
				Find("Scroll/dummy").transform.localPosition = new Vector3(0, listY - 170, 0);

				setList.SetActive(true);
			}
		}
	}
}
