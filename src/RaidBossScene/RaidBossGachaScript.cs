/*
 * Raid-boss gacha shop screen. Gacha points can be spent on batches of random attack boosts, or on
 * fixed-price characters and a "gold sheep" item. SetListImage shows the point balance, the gacha
 * level and whether each of the eight characters has been bought. A purchase takes two steps:
 * OpenKakuninPopUp checks the price and stores the chosen index in buyingChara, then the popup's
 * buy button calls GetGirl, which uses that stored index. LotGacha is static, so the result screen
 * can call it too; it writes that screen's static fields and then changes scene.
 */
using UnityEngine;
using System.Collections.Generic;

using static com.dornetro.unityLibraries.LS;
using ScottGarland;

namespace RaidBossScene
{
	public class RaidBossGachaScript : SceneryBase , ISceneryBase
	{
		public RaidBossGachaScript(string layoutName) : base(layoutName) {}

		string[] charas = {"drmanami", "greenchef01", "molech", "minami_su", "dragonpri", "elisabeth", "blak", "surapr"};
		/// <summary>
		/// Index i belongs to on-screen row List(i+1) and is the key into UserData.RaidBossBonus.
		/// </summary>
		string[] charaID = {"DarkManami", "DarkKyoka", "PirateKurumi", "PirateYukime","PirateChiaki", "SlimeMinami", "PirateShizuku", "Molech"};
		/// <summary>
		/// These names and prices have nine entries against eight IDs. Index 8 is the gold sheep in
		/// row List9, which has no ID.
		/// </summary>
		string[] charasName = {"ダークアリスまなみ", "成瀬詩織", "モレク", "榎本みなみ【スライム少女】", "エドラ", "エリザベート", "黒の女王", "なゆた", "金の羊"};
		int[] charasPrice = {20000, 25000, 50000, 70000, 100000, 150000, 300000, 500000, 1000000};
		/// <summary>
		/// Zero-based index chosen in OpenKakuninPopUp and read by GetGirl; it keeps its old value
		/// when the price check fails.
		/// </summary>
		int buyingChara = 0;

		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), delegate() {
				//戻る
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/Gacha_ButtonKakunin"), delegate() {
				//強さを確認する
				LibraryScene.LibraryScript.viewIngPage = "ranking";
				SceneControl.ChangeSceneWithBlackOut("LibraryScene", "Library", false);
				
			}, UIButtonMessage.Trigger.OnClick);

			// The single draw and the batch draw both need at least 100 points; below that they
			// show the not-enough-points popup instead.
			ClickEvent.SetOnClickEvent(Find("Scroll/Gacha_Button1"), delegate() {
				//ガチャする
				if(UserData.GetRaidBossStatusInt("gachaPoint") < 100){
					Show(new string[]{"PopUp_Tarinai"});
					return;
				}
				LotGacha(1);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/Gacha_Button10"), delegate() {
				//ガチャする
				if(UserData.GetRaidBossStatusInt("gachaPoint") < 100){
					Show(new string[]{"PopUp_Tarinai"});
					return;
				}
				// Spends every whole 100 points, e.g. 750 points gives 7 draws. LotGacha caps the
				// count at 999.
				LotGacha(UserData.GetRaidBossStatusInt("gachaPoint")/100);
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_Tarinai/PopUp_ButtonClose"), delegate() {
				//ポイント足りないポップアップ閉じる
				Hide(new string[]{"PopUp_Tarinai"});
				
			}, UIButtonMessage.Trigger.OnClick);


			for (int i = 1; i <= 8; i++)
			{
				// A C# for loop has one shared variable, so without this copy every handler would
				// see its final value, 9. The copy lets each of List1..List8 pass its own number.
				int i_copy = i;
				ClickEvent.SetOnClickEvent(Find("Scroll/Characters/List" + i_copy + "/Gacha_ListButtonGet"), delegate() {
					OpenKakuninPopUp(i_copy);
				}, UIButtonMessage.Trigger.OnClick);
			}

			ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/PopUp_Peke"), delegate() {
				//購入確認ポップアップ閉じる
				Hide(new string[]{"PopUp_Kakunin"});
				
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/Gacha_Popup_ButtonGet"), delegate() {
				//購入する
				GetGirl();
				
			}, UIButtonMessage.Trigger.OnClick);

			// Row 9 is registered on its own, outside the loop, and passes 9, which becomes index
			// 8, the gold-sheep branch in GetGirl.
			ClickEvent.SetOnClickEvent(Find("Scroll/Characters/List9/Gacha_ListButtonGet"), delegate() {
				//金のひつじ専用
				OpenKakuninPopUp(9);
				
			}, UIButtonMessage.Trigger.OnClick);

		}
		
		public void OnChangeScenery()
		{
			Control.subLayouts["BottomButtons"].SetActive (true);
			Control.subLayouts["HeaderCounter"].SetActive (true);

			Hide(new string[]{"PopUp_Tarinai"});
			Hide(new string[]{"PopUp_Kakunin"});

			SetListImage();
		}
		
		public void Loop()
		{
			
		}

		public void SetListImage(){
			Find("Scroll/NowPoint").gameObject.GetComponent<UILabel>().text = "" + UserData.GetRaidBossStatusInt("gachaPoint");

			//ガチャボタンの変更
			if(UserData.GetRaidBossStatusInt("gachaPoint") > 99900){
				Find("Scroll/Gacha_Banner10/count").gameObject.GetComponent<UILabel>().text = "999回連続";
				Find("Scroll/Gacha_Banner10/price").gameObject.GetComponent<UILabel>().text = "99900";
			}else{
				Find("Scroll/Gacha_Banner10/count").gameObject.GetComponent<UILabel>().text = "" + UserData.GetRaidBossStatusInt("gachaPoint")/100 + "回連続";
				Find("Scroll/Gacha_Banner10/price").gameObject.GetComponent<UILabel>().text = "" + UserData.GetRaidBossStatusInt("gachaPoint")/100*100;
			}

			Find("Scroll/GachaLV").gameObject.GetComponent<UILabel>().text 
				= RaidBossGachaSetting.GachaLevel() >= 100 ? "MAX" : "" + RaidBossGachaSetting.GachaLevel();
			Find("Scroll/Info").gameObject.GetComponent<UILabel>().text 
				= "あと"+ RaidBossGachaSetting.GetNextGachaLevelCount() +"回ガチャを引くとLVアップ！";

			// Only indices 0-7 are handled, so the List9 buttons and price label are never changed
			// here.
			for(int i = 0; i <= 7; i++){
				//もらったかどうか
				if(!UserData.RaidBossBonus[charaID[i]]){
					Hide(new string[]{"Scroll/Characters/List"+ (i+1) +"/Gacha_ListButtonGot"});
					Show(new string[]{"Scroll/Characters/List"+ (i+1) +"/Gacha_ListButtonGet"});
				}else{
					Show(new string[]{"Scroll/Characters/List"+ (i+1) +"/Gacha_ListButtonGot"});
					Hide(new string[]{"Scroll/Characters/List"+ (i+1) +"/Gacha_ListButtonGet"});
				}
				Find("Scroll/Characters/List"+ (i+1) +"/NowPoint").gameObject.GetComponent<UILabel>().text = "" + charasPrice[i];
			}
		}

		public static void LotGacha(int gachaCount){
			// The before values are taken before any points are spent, so the result screen can
			// show the change.
			RaidBossGachaResultScript.beforTotalPoint = Counter.GetTotalPoint();
			RaidBossGachaResultScript.beforPPS = BattleMemberController.GetTotalPPS();
			// 999回と書いてあるので上限を決めます
			if (gachaCount > 999) {
				gachaCount = 999;
			}
			// Points are deducted for the capped count, so at most 99900 are used.
			UserData.UseRaidBossGachaPoint(gachaCount * 100);
			float syouRate = Random.Range(0f, 0.03f);
			float chuuRate = Random.Range(0.04f, 0.1f);
			float daiRate = Random.Range(0.05f, 0.12f);
			// Tier counts are truncated fractions of the batch. tokudai uses a rate in [0, 0.03],
			// dai a rate in [0.04, 0.1] and chuu a rate in [0.05, 0.12]. Those rates add up to at
			// most 0.25, so syou, the remainder, is never negative. Example with 250 draws and
			// rates 0.02, 0.08 and 0.1: 5, 20 and 25, leaving syou = 200.
			int tokudai = (int)(syouRate * gachaCount);
			int dai = (int)(chuuRate * gachaCount);
			int chuu = (int)(daiRate * gachaCount);
			int syou = gachaCount  - tokudai - dai - chuu;
			UserData.AddRaidBossGachaUseCount (0, gachaCount);
			
			// The base boost is looked up in effectiveBase using the current gacha level.
			BigInteger config1 = RaidBossGachaSetting.effectiveBase[RaidBossGachaSetting.GachaLevel()];
			// Tier weights are 1, 3, 8 and 20. With the example above, the total added is config1
			// × (200 + 25×3 + 20×8 + 5×20) = 535 × config1.
			UserData.AddBoosterEffective(0, syou * config1);
			UserData.AddBoosterEffective(0, chuu * config1 * 3);
			UserData.AddBoosterEffective(0, dai * config1 * 8 );
			UserData.AddBoosterEffective(0, tokudai * config1 * 20 );

			RaidBossGachaResultScript.getCount["tokudai"] = tokudai;
			RaidBossGachaResultScript.getCount["dai"] = dai;
			RaidBossGachaResultScript.getCount["chuu"] = chuu;
			RaidBossGachaResultScript.getCount["syou"] = syou;

			// The displayed bonus per tier is the same weighted product that was added as a boost.
			RaidBossGachaResultScript.getPercent["tokudai"] = tokudai * config1 * 20;
			RaidBossGachaResultScript.getPercent["dai"] = dai * config1 * 8;
			RaidBossGachaResultScript.getPercent["chuu"] = chuu * config1 * 3;
			RaidBossGachaResultScript.getPercent["syou"] = syou * config1;

			// Girl data is reloaded before the after values are read, so those values include the
			// new boosts.
			BattleMemberController.ReloadAllGirlData();
			RaidBossGachaResultScript.afterTotalPoint = Counter.GetTotalPoint();
			RaidBossGachaResultScript.afterPPS = BattleMemberController.GetTotalPPS();

			SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossGachaResult", false);

		}

		private void OpenKakuninPopUp(int number)
		{
			//所持ポイント足りなかったら出すポップアップ
			number--;
			// number arrives 1-based from the row buttons and is decremented first. If the balance
			// is below that price, only the not-enough popup appears and buyingChara is left
			// unchanged.
			if(UserData.GetRaidBossStatusInt("gachaPoint") < charasPrice[number]){
				Show(new string[]{"PopUp_Tarinai"});
				return;
			}

			buyingChara = number ;

			//押したガチャによって、タイトル、画像、金額差し替え
			Find("PopUp_Kakunin/Text1").gameObject.GetComponent<UILabel>().text = charasName[number];
			Find("PopUp_Kakunin/Girl").gameObject.GetComponent<UISprite>().spriteName = "Gacha_List"+ (number+1) +"_image1";
			Find("PopUp_Kakunin/price").gameObject.GetComponent<UILabel>().text = "" + charasPrice[number];
			Find("PopUp_Kakunin/nowPoint").gameObject.GetComponent<UILabel>().text = "現在:" + UserData.GetRaidBossStatusInt("gachaPoint");

			Show(new string[]{"PopUp_Kakunin"});
		}

		/// <summary>
		/// There is no second price check here. It relies on OpenKakuninPopUp having opened the
		/// popup only after its balance check passed.
		/// </summary>
		private void GetGirl(){
			//購入確認ポップアップから購入した場合の処理
			
			if(buyingChara == 8){
				//この場合、なゆたではなく金のひつじ
				GetGoldSheep();
				return;
			}
			UserData.UseRaidBossGachaPoint(charasPrice[buyingChara]);
			
			// Setting the flag makes SetListImage swap this row to its Got button. Girl data is
			// reloaded afterwards so the new character counts.
			UserData.RaidBossBonus[charaID[buyingChara]] = true;
			SetListImage();
			Hide(new string[]{"PopUp_Kakunin"});
			
			BattleMemberController.ReloadAllGirlData();
			Sound.GetGirlByGachaPoint();
		}

		/// <summary>
		/// Spends the stored price for index 8 and levels up the GoldSheep factory. It sets no
		/// RaidBossBonus flag.
		/// </summary>
		private void GetGoldSheep()
		{
			UserData.UseRaidBossGachaPoint(charasPrice[buyingChara]);
			UserData.SetFactoryLevelUp("GoldSheep");
			SetListImage();
			Hide(new string[]{"PopUp_Kakunin"});
			Sound.GetGirlByGachaPoint();
			
		}
	}
}
