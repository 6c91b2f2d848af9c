/*
 * Drives a library screen with five tabs (map, boss, monster, ranking, log) and a scripted boss
 * conversation. Initialize binds the tab buttons, the banner links and the event click handler.
 * OnChangeScenery resets state and draws the current tab. Loop runs every frame for lip animation
 * and counters, and refreshes the ranking or log tab every three seconds. Each tab's draw method
 * reuses or clones a hidden template row, fills it from UserData and settings tables, places rows
 * on a grid and moves the banner below the last row. Clicking an unlocked boss opens an event that
 * EventNextLine steps through line by line until TalkEnd closes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;
using ScottGarland;

namespace LibraryScene
{
    public class LibraryScript : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
	{
		public LibraryScript (string layoutName):base(layoutName)
		{
		}

		/// <summary>
		/// Face suffix from the latest charlotte line. Loop rebuilds the lip sprite name from it,
		/// so it has to match the face that EventNextLine set.
		/// </summary>
		private string leftCharaFace = string.Empty;

		/// <summary>
		/// Currently selected tab. Because it is static, its value survives scenery changes, and
		/// OnChangeScenery redraws the last chosen tab. SetImages ignores any value other than the
		/// five tab names.
		/// </summary>
		public static string viewIngPage = "map";

		/// <summary>
		/// Accumulates frame time while sound channel 1 plays. It resets once it passes 0.1
		/// seconds, so the lip sprite changes about ten times a second.
		/// </summary>
		private float lipAnimationTime = 0.0f;

		/// <summary>
		/// Countdown to the next periodic refresh in Loop. It is static, so every instance of this
		/// class shares it.
		/// </summary>
		private static float rankingUpdateWait = 3.0f;

		/// <summary>
		/// Index of the next talk line EventNextLine will show. It is reset to 0 when an event's
		/// title animation finishes.
		/// </summary>
		private	int eventLine = 0;
		/// <summary>
		/// Boss number of the event being played, used as the key into EventSetting.eventSetting.
		/// </summary>
		private int eventNumber = 0;
		/// <summary>
		/// True from a boss click until TalkEnd. While it is set, further boss clicks are ignored.
		/// </summary>
		private bool eventMode = false;
		/// <summary>
		/// Blocks click-to-advance during the title animation, so lines cannot be stepped before
		/// the talk window is shown.
		/// </summary>
		private bool eventClickEnable = false;

		public void Initialize()
		{
			// ボトムボタンの生成
			BottomButtons.Initialize(subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
			// Each tab button only stores its page name in the static field and redraws through
			// SetImages, which picks the draw method.
			ClickEvent.SetOnClickEvent(
				Find("LeftColumn/Map"),
				delegate() { viewIngPage = "map"; SetImages(); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("LeftColumn/Boss"),
				delegate() { viewIngPage = "boss"; SetImages(); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("LeftColumn/Monster"),
				delegate() { viewIngPage = "monster"; SetImages(); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("LeftColumn/Ranking"),
				delegate() { viewIngPage = "ranking"; SetImages(); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("LeftColumn/Log"),
				delegate() { viewIngPage = "log"; SetImages(); },
				UIButtonMessage.Trigger.OnClick
			);
			// The same banner link is bound on the boss, log, monster and ranking panels; no map
			// banner is bound here.
			ClickEvent.SetOnClickEvent(
				Find("Boss/Banner/Texture"),
				delegate(){ Application.OpenURL("http://banner.example/"); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("Log/Banner/Texture"),
				delegate(){ Application.OpenURL("http://banner.example/"); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("Monster/Banner/Texture"),
				delegate(){ Application.OpenURL("http://banner.example/"); },
				UIButtonMessage.Trigger.OnClick
			);
			ClickEvent.SetOnClickEvent(
				Find("Ranking/Banner/Texture"),
				delegate(){ Application.OpenURL("http://banner.example/"); },
				UIButtonMessage.Trigger.OnClick
			);

			// イベントの送り
			ClickEvent.SetOnClickEvent(
				Find("Event/Title/alpha_gray"),
				delegate() {
					// A click before the talk view is ready would advance eventLine early, so it
					// is dropped.
					if (eventClickEnable == false) {
						return;
					}
			        EventNextLine();
				},
				UIButtonMessage.Trigger.OnClick
			);
		}

		public void OnChangeScenery()
		{
			// Sequencer state is cleared on entry and then advanced every frame in Loop.
			Sequencer.ResetAll();

			// 広告が有効であれば広告を表示する
			if (UserData.GetOffAdFlag () == false)
			{
				AdManager adManager = AdManager.GetInstance();
				adManager.ShowSelect(new string[]{"DornetroAd"});
			}

			// 画面下部のボタン表示
			subLayouts["BottomButtons"].SetActive(true);
			subLayouts["HeaderCounter"].SetActive(true);

            //敵タッチ完了
            EnemyController.enemyDeathEnable = false;

			// The header counters are drawn once on entry with the flag set to true. Loop redraws
			// the total every frame with false.
			Counter.SetTotalPointImage(subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
			Counter.SetPPSImage(subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
			// An event left open when the screen was last left is closed here, so boss clicks work
			// again on return.
			eventMode = false;
			Sound.StoryBGM();
			Hide("Event");
			// Draws whichever tab viewIngPage still holds.
			SetImages();
		}

		public void Loop()
		{
			Sequencer.Update(Time.time);

			// Lip movement runs only while channel 1 plays, which is the channel EventNextLine
			// uses for line sounds.
			if (com.dornetro.unityLibraries.LS.Sound.IsPlayingSE(1) == true) {
				lipAnimationTime += Time.deltaTime;
				if (lipAnimationTime > 0.1f) {
					lipAnimationTime = 0;
					// Range(0, 3) on integers returns 0, 1 or 2, so the closed-lip sprite is
					// picked about one time in three per 0.1-second step.
					bool closeLipFlag = UnityEngine.Random.Range (0, 3) == 0 ? true : false;
					// The name joins the face suffix from the last charlotte line with Lip, plus C
					// when closed. For example, suffix X gives Event_Charlotte_XLip or
					// Event_Charlotte_XLipC.
					Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName =
						"Event_Charlotte_" + leftCharaFace + "Lip" + (closeLipFlag ? "C" : string.Empty);
				}
			}

			Counter.SetTotalPointImage(subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, false);

			BattleMemberController.Loop();
			// Every three seconds of frame time, the visible ranking or log tab is rebuilt so its
			// totals refresh. Other tabs are not redrawn here.
			rankingUpdateWait -= Time.deltaTime;
			if (rankingUpdateWait < 0) {
				rankingUpdateWait = 3.0f;
				switch (viewIngPage) {
				case "ranking":
					SetRankingImages ();
					break;
				case "log":
					SetLogImages ();
					break;
				default:
					break;
				}
			}
		}


		/// <summary>
		/// Dispatches to the draw method for viewIngPage. The map, boss and monster methods set tab
		/// visibility themselves. Ranking and log set it here after their rows are built, so the
		/// ranking panel is still shown when no girl qualifies and its draw returns early.
		/// </summary>
		private void SetImages() {
			if (UserData.GetOffAdFlag () == false) {
			}

			switch (viewIngPage)
			{
			case "map":
				SetMapImages();
				break;
			case "boss":
				SetBossImages();
				break;
			case "monster":
				SetMonsterImages();
				break;
			case "ranking":
				SetRankingImages();
				Show("LeftColumn/Map", "LeftColumn/Boss", "LeftColumn/Log", "LeftColumn/Monster", "LeftColumn/Ranking_n");
				Hide("LeftColumn/Map_n", "LeftColumn/Boss_n", "LeftColumn/Log_n", "LeftColumn/Monster_n", "LeftColumn/Ranking");
				Show("Ranking");
				Hide("Map", "Log", "Boss", "Monster");
				break;
			case "log":
				SetLogImages();
				Show("LeftColumn/Map", "LeftColumn/Boss", "LeftColumn/Log_n", "LeftColumn/Monster", "LeftColumn/Ranking");
				Hide("LeftColumn/Map_n", "LeftColumn/Boss_n", "LeftColumn/Log", "LeftColumn/Monster_n", "LeftColumn/Ranking_n");
				Show("Log");
				Hide("Map", "Ranking", "Boss", "Monster");
				break;
			default:
				break;
			}
		}

		// マップ画像生成処理
		private void SetMapImages() {
			if (UserData.GetOffAdFlag () == false) {
			}

			// マップLVに合わせた表示を行う
			Find("Map/Now").GetComponent<UISprite>().spriteName = "Map_Now" + UserData.GetPlayingStageId();
            int clearStageId = UserData.GetClearStageId();
            // Markers 1 to 29 are toggled on every draw, so a marker above the cleared id is
            // hidden again. For example, with clear id 4 only markers 1 to 4 show.
            for (int i = 1; i <= 29; i++)
            {
                Find("Map/Map_Clear"+i).SetActive( i <= clearStageId );
            }

			// The selected tab shows its _n object and hides the plain one, and every other tab
			// does the opposite.
			Show("LeftColumn/Map_n", "LeftColumn/Boss", "LeftColumn/Log", "LeftColumn/Monster", "LeftColumn/Ranking");
			Hide("LeftColumn/Map", "LeftColumn/Boss_n", "LeftColumn/Log_n", "LeftColumn/Monster_n", "LeftColumn/Ranking_n");
			Show("Map");
			Hide("Boss", "Log", "Monster", "Ranking");
		}

		// ボス画像生成処理
		private void SetBossImages() {
			int bossClearId    = UserData.GetClearStageId();
            string[] title =
            {
                "",
                "経営してる歯医者が「板井（いたい）歯科」",
                "生き物の命は平等だけど蚊は許せない",
                "塩昆布パンを販売",
                "経営してるクリニックが「池内（いけない）クリニック」",
                "自分の読書動画で収入を得たい",
                "ただのりタクシー",
                "スマホ連携洗濯機なのにスマホタッチが必須",
                "料理が下手なのに創意工夫",
                "藪という名前のせいで医者になれない",
                "バニー衣装がけっこう好き♪",
                "美容師なのに、無理なものは無理と言ってしまう",
                "次世代コンビニを目指している",
                "扉の開け閉めカウント冷蔵庫を販売",
                "銀座でカエルバブルを狙っている",
                "「気まぐれ料理」に本気の気まぐれ料理を出してしまった",
                "もういるのに気づいてもらえない",
                "○玉たこやきを販売予定",
                "おっさんの握るおむすび屋を経営",
                "デパートの受付におっさんを雇用",
                "新鋭レースクイーンとしておっさんを起用",
                "おっさんブームの元凶",
                "萌える弁護士になりたい",
                "高級バーなのに安物缶チューハイを出している",
                "うっかりお金を計算中のまなみに話しかけてしまった",
                "スマホと電子レンジの連動に目をつけた",
                "頑固じゃないのに「頑固おやじの焼肉店」を経営",
                "絶賛節約中！",
                "ユーチューバーになるには特技が地味すぎる",
                "お金持ちそうだった",
                "論文をコピペで作成",
                "家電＆スマホ連携の迷走が止まらない"
            };
			int bossNumber = 0;

			// The template is hidden before cloning, so it never shows as a row. Its clones start
			// inactive and are enabled only after they are filled.
			Hide("Boss/ItemListBase");
			GameObject listBase = Find("Boss/ItemListBase");
			GameObject listObj;
			// ボスの画像を生成する
			float culY = 0;
            // bossNumber rises in step with i, so both run from 1 to 31 and the rows are named
            // List_1 to List_31.
            for (int i = 1; i <= 31; i++) {
				bossNumber++;
				// Rows are created only on the first draw. Later draws find them by name and
				// overwrite their content.
				if (layouts["Library"].transform.Find("Boss/ItemList/List_"+bossNumber) == null) {
					listObj = UnityEngine.Object.Instantiate(listBase) as GameObject;
					listObj.transform.parent = Find("Boss/ItemList").transform;
					listObj.name = "List_"+bossNumber;
					listObj.transform.localScale = new Vector3(1,1,1);
				}
				else {
					listObj = Find("Boss/ItemList/List_"+bossNumber);
				}

				Transform listTrans = listObj.transform;
				// A per-iteration copy is captured because bossNumber is declared outside the
				// loop. A delegate capturing bossNumber directly would see its final value, 31.
				int eventBossNumber = bossNumber;
				ClickEvent.SetOnClickEvent(listTrans.Find("Boss_ListEvent"), delegate() { OnClickBossEvent(eventBossNumber); }, UIButtonMessage.Trigger.OnClick);

				// Stages 1 to 30 unlock by clear progress, and a nonzero game clear count unlocks
				// all of them. Stage 31 needs a game clear count of at least 2.
				if (i != 31) {
					// Locked rows show the question-mark sprite and hide the event button, so
					// OnClickBossEvent cannot be reached from them.
					if (i > bossClearId && UserData.GetGameClearCount() == 0) {
						listTrans.Find("bossImage").gameObject.SetActive(false);
						listTrans.Find("Boss_ListHatena").gameObject.SetActive(true);
						listTrans.Find("Name").GetComponent<UILabel>().text = "？？？";
						listTrans.Find("Boss_ListEvent").gameObject.SetActive(false);
					}
					else {
						listTrans.Find("bossImage").GetComponent<UISprite>().spriteName = "d_" + i;
						listTrans.Find("bossImage").gameObject.SetActive(true);
						listTrans.Find("Boss_ListHatena").gameObject.SetActive(false);
						listTrans.Find("Name").GetComponent<UILabel>().text = "ステージ" + i;
						listTrans.Find("Boss_ListEvent").gameObject.SetActive(true);
					}
				}
				else {
					if (UserData.GetGameClearCount() < 2) {
						listTrans.Find("bossImage").gameObject.SetActive(false);
						listTrans.Find("Boss_ListHatena").gameObject.SetActive(true);
						listTrans.Find("Name").GetComponent<UILabel>().text = "？？？";
						listTrans.Find("Boss_ListEvent").gameObject.SetActive(false);
					}
					else {
						listTrans.Find("bossImage").GetComponent<UISprite>().spriteName = "d_" + i;
						listTrans.Find("bossImage").gameObject.SetActive(true);
						listTrans.Find("Boss_ListHatena").gameObject.SetActive(false);
						listTrans.Find("Name").GetComponent<UILabel>().text = "ステージ" + i;
						listTrans.Find("Boss_ListEvent").gameObject.SetActive(true);
					}
				}
				
				listObj.SetActive(true);
				// Three columns 270 apart start at x = -270, and rows 270 apart start at y = 80.
				// For example, boss 5 gives column 1 and row 1, so (0, -190), and boss 31 lands at
				// (-270, -2620).
				listObj.transform.localPosition = new Vector3(
					-270 + ((bossNumber-1) % 3) * 270,
					80 - ((bossNumber-1) / 3) * 270,
					0
				);
				// The last row's y is kept so the banner can be placed 200 below it.
				culY = 80 - ((bossNumber-1) / 3) * 270;
			}

			// バナーの移動
			Find("Boss/Banner").transform.localPosition = new Vector3(
				0,
				culY - 200,
				0
			);



			Show("LeftColumn/Map", "LeftColumn/Boss_n", "LeftColumn/Log", "LeftColumn/Monster", "LeftColumn/Ranking");
			Hide("LeftColumn/Map_n", "LeftColumn/Boss", "LeftColumn/Log_n", "LeftColumn/Monster_n", "LeftColumn/Ranking_n");
			Show("Boss");
			Hide("Map", "Log", "Monster", "Ranking");
		}

		// モンスター画像生成処理
		private void SetMonsterImages() {
			int monsterNumber = 0;

			Hide("Monster/ItemListBase");
			GameObject listBase = Find("Monster/ItemListBase");
			GameObject listObj;
			// モンスターの画像を生成する
			float culY = 0;
			// Covers 30 stages with 10 enemies each, 300 rows named List_stage_enemy. They are
			// laid out by a running index rather than by i and j.
			for (int i = 1; i <= 30; i++) {
				for (int j = 1; j <= 10; j++) {
					if (layouts["Library"].transform.Find("Monster/ItemList/List_"+i+"_"+j) == null) {
						listObj = UnityEngine.Object.Instantiate(listBase) as GameObject;
						listObj.transform.parent = Find("Monster/ItemList").transform;
						listObj.name = "List_"+i+"_"+j;
						listObj.transform.localScale = new Vector3(1,1,1);
					}
					else {
						listObj = Find("Monster/ItemList/List_"+i+"_"+j);
					}

					// StageSetting is indexed by stage number from 1, but the enemy image list is
					// indexed from 0, hence j - 1.
					string enemyImageFile = StageSetting.stageSetting[i].enemyImageFile[j-1];

					Transform listTrans = listObj.transform;
					// An enemy is revealed if its whole stage is cleared, or if it belongs to the
					// stage now played and at least j enemies there are beaten. For example, in
					// stage 4 with 3 beaten, enemies 1 to 3 of stage 4 show.
					if (UserData.GetClearStageId() >= i) {
						listTrans.Find("Monster_Hateri").gameObject.SetActive(false);
						listTrans.Find("Image").GetComponent<UITexture>().mainTexture = Asset.Load(enemyImageFile) as Texture2D;
						listTrans.Find("Image").gameObject.SetActive(true);
					}
					else if (
						UserData.GetPlayingStageId() == i && UserData.GetClearEnemyCount() >= j
					) {
						listTrans.Find("Monster_Hateri").gameObject.SetActive(false);
						listTrans.Find("Image").GetComponent<UITexture>().mainTexture = Asset.Load(enemyImageFile) as Texture2D;
						listTrans.Find("Image").gameObject.SetActive(true);
					}
					else {
						listTrans.Find("Monster_Hateri").gameObject.SetActive(true);
						listTrans.Find("Image").gameObject.SetActive(false);
					}
					
					listObj.SetActive(true);
					// Five columns 150 apart start at x = -290, and rows 150 apart start at y =
					// 130. For example, index 7 is column 2, row 1, so (10, -20).
					listObj.transform.localPosition = new Vector3(
						-290 + ((monsterNumber) % 5) * 150,
						130 - ((monsterNumber) / 5) * 150,
						0
					);
					culY =  130 - ((monsterNumber) / 5) * 150;
					monsterNumber++;
				}
			}

			// バナーの移動
			Find("Monster/Banner").transform.localPosition = new Vector3(
				0,
				culY - 160,
				0
			);

			Show("LeftColumn/Map", "LeftColumn/Boss", "LeftColumn/Log", "LeftColumn/Monster_n", "LeftColumn/Ranking");
			Hide("LeftColumn/Map_n", "LeftColumn/Boss_n", "LeftColumn/Log_n", "LeftColumn/Monster", "LeftColumn/Ranking_n");
			Show("Monster");
			Hide("Map", "Log", "Boss", "Ranking");
		}

		// ランキング画像生成処理
		private void SetRankingImages() {
			GameObject listBase = Find("Ranking/ItemListBase");
			Hide("Ranking/ItemListBase");

            // 累計額は簡素化して一律の値とする
            Dictionary<int, BigInteger> girlEarnedG = new Dictionary<int, BigInteger>();
            for (int i = 1; i <= GirlSetting.GirlId.maxId; i++)
            {
                if (GirlSetting.GetRealGirlData(i).level == 0) {
                    continue;
                }
                girlEarnedG.Add(i, new BigInteger("1"));
            }

            // With no qualifying girl, nothing is drawn and the banner stays where it was. Rows
            // from an earlier draw are left as they are.
            if (girlEarnedG.Count == 0) 
            {
                // 所持少女数が0であればスルー
                return;
            }
			
			// Rows are numbered in the order the dictionary enumerates its entries.
			Dictionary<int, BigInteger> SortedGirlEarnedG = new Dictionary<int, BigInteger>();
            SortedGirlEarnedG = girlEarnedG;
			
			GameObject listObj;
			int rankingNumber = 0;
			float culY = 0;
			foreach (KeyValuePair<int, BigInteger> rankingGirl in SortedGirlEarnedG) {
				rankingNumber++;
				if (layouts["Library"].transform.Find("Ranking/ItemList/List_"+rankingNumber) == null) {
					listObj = UnityEngine.Object.Instantiate(listBase) as GameObject;
					listObj.transform.parent = Find("Ranking/ItemList").transform;
					listObj.name = "List_"+rankingNumber;
					listObj.transform.localScale = new Vector3(1,1,1);
				}
				else {
					listObj = Find("Ranking/ItemList/List_"+rankingNumber);
				}

				GirlSetting.RealGirlData girlData = GirlSetting.GetRealGirlData(rankingGirl.Key);

				Transform listTrans = listObj.transform;
				
				listTrans.Find("Rank").GetComponent<UILabel>().text = "" + rankingNumber;
				listTrans.Find("Name").GetComponent<UILabel>().text = girlData.name;
				listTrans.Find("CharacterImage").GetComponent<UISprite>().spriteName = girlData.uniqueName + "_a";
				listTrans.Find("Gold").GetComponent<UILabel>().text = "[4c2401]累計獲得G：" + Counter.BigIntNumberFormat(rankingGirl.Value, 1);

				// Girls with an id above 20 get an empty attack label. The others show their item
				// attack effect as a percentage.
				if (girlData.id > 20) {
					// レア度にかかわらずアイテム攻撃力の表示を消去する
					listTrans.Find("Attack").GetComponent<UILabel>().text = "";
				}
				else {
					listTrans.Find("Attack").GetComponent<UILabel>().text = "アイテム攻撃力：+" + girlData.itemAttackEffective + "%";
				}
                
				listObj.SetActive(true);
				// One column, with rows 150 apart starting at y = 180. For example, rank 3 sits at
				// y = -120.
				listObj.transform.localPosition = new Vector3(
					0,
					180 - ((rankingNumber-1))*150,
					0
				);
				culY = 180 - ((rankingNumber-1))*150;
			}

			// バナーの移動
			Find("Ranking/Banner").transform.localPosition = new Vector3(
				0,
				culY - 160,
				0
			);

		}


		// ログ画像生成処理
		private void SetLogImages() {
			// The global total is shown at the top, followed by 31 daily rows for today and the 30
			// days before it.
			BigInteger sumCount = UserData.GetGlobalLog();
			Find("Log/Count").GetComponent<UILabel>().text = "[4c2401]累計G：" + Counter.BigIntNumberFormat(sumCount, 1);


			Hide("Log/ItemListBase");
			GameObject listBase = Find("Log/ItemListBase");
			GameObject listObj;

			// Starts at 1 rather than 0, so the running maximum is never zero and the division
			// below stays defined even when every day is 0.
			BigInteger oldCount = new BigInteger("1");
			BigInteger[] oldCountLog = new BigInteger[31];

			float culY = 0;
			for (int i = 0; i <= 30; i++) {
				int j = i;
				if (layouts["Library"].transform.Find("Log/ItemList/List_"+j) == null) {
					listObj = UnityEngine.Object.Instantiate(listBase) as GameObject;
					listObj.transform.parent = Find("Log/ItemList").transform;
					listObj.name = "List_"+j;
					listObj.transform.localScale = new Vector3(1,1,1);
				}
				else {
					listObj = Find("Log/ItemList/List_"+j);
				}

				// Row i shows the date i days back. Its label uses M/d and the log lookup key uses
				// yyyyMMdd, so for example the row labeled 3/7 uses a key ending in 0307.
				DateTime nowDate = System.DateTime.Now;
				Transform listTrans = listObj.transform;
				if (i == 0) {
					listTrans.Find("Date").GetComponent<UILabel>().text = "本日";
				}
				else {
					listTrans.Find("Date").GetComponent<UILabel>().text = nowDate.AddDays(0 - i).ToString("M/d");
				}
				BigInteger eachCount = UserData.GetDailyLog(nowDate.AddDays(0 - i).ToString("yyyyMMdd"));
				listTrans.Find("Count").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(eachCount, 1);
				// Each count is kept for the second pass, which needs the maximum over all 31 days
				// first.
				oldCountLog[i] = eachCount;
				if (oldCount < eachCount) {
					oldCount = eachCount;
				}
				
				listObj.SetActive(true);
				// Rows are 58 apart starting at y = 84, so day 30 sits at y = -1656 and the banner
				// 104 below it at -1760.
				listObj.transform.localPosition = new Vector3(
					0,
					84 - ((j)*58),
					0
				);
				culY = 84 - ((j)*58);
			}

			for (int i = 0; i <= 30; i++) {
				// Each meter is scaled to its share of the largest day as an integer percent, then
				// divided by 100. For example, 50 against a maximum of 200 gives 25, so an x scale
				// of 0.25. Integer division drops fractions below one percent.
				BigInteger eachScale = oldCountLog[i] * 100 / oldCount;
				float printScale = float.Parse(eachScale.ToString());
				printScale = printScale / 100;
				Find("Log/ItemList/List_" + i + "/Meter").transform.localScale = new Vector3(printScale, 1, 1);
			}

			// バナーの移動
			Find("Log/Banner").transform.localPosition = new Vector3(
				0,
				culY - 104,
				0
			);
		}

		/// <summary>
		/// Opens a boss event. It fills and fades in the title card, loads the boss portrait, then
		/// queues tweens whose last callback switches to the talk window and shows the first line.
		/// </summary>
		public void OnClickBossEvent(int bossNumber) {
			EventSetting.EventSettingBase eventData;

			// Prevents a second event from opening while one is on screen.
			if (eventMode) {
				return;
			}
			eventMode = true;
			eventClickEnable = false;
			eventNumber = bossNumber;

			AdManager adManager = AdManager.GetInstance();
		    // Ads stay hidden for the whole event. TalkEnd shows one again if ads are on.
		    adManager.HideAll();			

			eventData  = EventSetting.eventSetting[bossNumber];

			Find("Event/Title/Event_Title/title1").GetComponent<UILabel>().text = eventData.title1;
			Find("Event/Title/Event_Title/title2").GetComponent<UILabel>().text = eventData.title2;
			// Both title layers start fully transparent so the tweens below can fade them in.
			Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = 0;
			Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 0;
			Show("Event");
			Show("Event/Title");
			Show("Event/Title/Event_Title");
			Hide("Event/Talk");

			StageSetting.StageSettingBase stageData = StageSetting.stageSetting[bossNumber];

			Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture = Asset.Load(stageData.bossImageFile) as Texture2D;

			// Y offsets for the boss portrait, indexed by boss number. The array holds 32 slots so
			// bosses 1 to 31 each have one; boss clicks pass 1 to 31, so slot 0 is not reached
			// from them.
			float[] bossPositions = new float[31+1] {
				0, 355, 248, 188,  125, 163, 217, 182,
				135, 321, -121, 151, 230, 115, -46, 121,
				134, 175, 213, 96, -103, 39, -8, 194,
				-40, 266, 178, 172, 109, 308, 41, 74
			};
			Find("Event/Talk/enemy").transform.localPosition = new Vector3(345, bossPositions[bossNumber], 0);

			// All tweens share the name TitleAnimation and the same start time, and the ones with
			// empty update callbacks do nothing per frame. In the order they are added: the gray
			// layer fades in over 0.3 s, a 0.5 s task follows, the title fades in over 1 s, a 2 s
			// task holds it, it fades out over 1 s, and a final 0.5 s task runs.
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.3f, 0, 1, delegate(float x) {
				Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = x;
			}, delegate() {});
			
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0, 1, delegate(float x) {}, delegate() {});
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 0, 1, delegate(float x) {
				Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = x;
			}, delegate() {});
			
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 2f, 0, 1, delegate(float x) {}, delegate() {});
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 1, 0, delegate(float x) {
				Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = x;
			}, delegate() {});
			// Its completion hides every talk element, so nothing from a previous event remains
			// before the first line decides what to show.
			AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0, 1, delegate(float x) {}, delegate() {
				Hide("Event/Talk/CharlotteBase");
				Hide("Event/Talk/SakuraBase");
				Hide("Event/Talk/enemy");
				Hide("Event/Talk/textEnemy");
				Hide("Event/Talk/textGirl");
				Hide("Event/Talk/Komado");
				Hide("Event/Talk/Komado/CharlotteBase");
				Hide("Event/Talk/Komado/SakuraBase");

				Show("Event/Talk/Event_Window");
				Show("Event/Talk");
				
				// The line index is reset before the first line, and clicks are enabled only after
				// that line is shown.
				eventLine = 0;
		        EventNextLine();
				eventClickEnable = true;
			});
		}

		/// <summary>
		/// Shows talk line eventLine of the current event and advances the index. Once the index
		/// reaches the line count, it closes the event instead.
		/// </summary>
		public void EventNextLine() {
			AdManager adManager = AdManager.GetInstance();
		    adManager.HideAll();			

			EventSetting.EventSettingBase eventData = new EventSetting.EventSettingBase();
			eventData  = EventSetting.eventSetting[eventNumber];

			// This is how an event finishes: the click after the last line calls TalkEnd.
			if (eventData.talk.Length <= eventLine) {
				TalkEnd();
				return;
			}

			// A line is comma separated into speaker type, face suffix, sound asset name, font
			// size keyword and text. Spaces are stripped from the first four fields but not from
			// the text. Each line needs at least five fields.
			string[] line = eventData.talk[eventLine].Split(new Char[]{','});
			string type = line[0].Replace(" ", string.Empty);
			switch (type) {
			case "sakura":
				// The speaker's portrait is drawn at full color and the other at half gray so the
				// active speaker stands out. Both portraits stay visible.
				Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + line[1].Replace(" ", string.Empty);
				Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color = new Color(1,1,1);
				Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color = new Color(1,1,1);
				Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color = new Color(1,1,1);
				Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Show("Event/Talk/SakuraBase");
				Show("Event/Talk/CharlotteBase");
				Hide("Event/Talk/enemy");

				// The Komado window repeats the speaker's face next to the girl text label.
				Find("Event/Talk/Komado/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + line[1].Replace(" ", string.Empty);
				Hide("Event/Talk/Komado/CharlotteBase");
				Show("Event/Talk/Komado/SakuraBase");
				Show("Event/Talk/Komado");
				Hide("Event/Talk/textEnemy");
				Show("Event/Talk/textGirl");
				break;
			case "charlotte":
				// Kept for Loop, which rebuilds the lip sprite from it while the line's sound
				// plays.
				leftCharaFace = line[1].Replace(" ", string.Empty);
				Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + line[1].Replace(" ", string.Empty);
				Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName =
					"Event_Charlotte_" + line[1].Replace(" ", string.Empty) + "Lip";
				Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
				Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(1,1,1);
				Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(1,1,1);
				Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(1,1,1);
				Show("Event/Talk/SakuraBase");
				Show("Event/Talk/CharlotteBase");
				Hide("Event/Talk/enemy");

				Find("Event/Talk/Komado/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + line[1].Replace(" ", string.Empty);
				Find("Event/Talk/Komado/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName =
					"Event_Charlotte_" + line[1].Replace(" ", string.Empty) + "Lip";
				Show("Event/Talk/Komado/CharlotteBase");
				Hide("Event/Talk/Komado/SakuraBase");
				Show("Event/Talk/Komado");
				Hide("Event/Talk/textEnemy");
				Show("Event/Talk/textGirl");
				break;
			// Enemy lines hide both girl portraits and the small window. They show the boss
			// texture loaded in OnClickBossEvent together with the enemy text label.
			case "enemy":
				Hide("Event/Talk/SakuraBase");
				Hide("Event/Talk/CharlotteBase");
				Show("Event/Talk/enemy");

				Hide("Event/Talk/Komado");
				Show("Event/Talk/textEnemy");
				Hide("Event/Talk/textGirl");
				break;
			// Unknown types change no visibility, so the previous speaker's layout stays.
			default:
				break;
			}
			
			// フォントサイズ
			switch (line[3].Replace(" ", string.Empty))
			{
				// Both labels get the same size because only one of them is visible. An unknown
				// keyword keeps the size from the previous line.
				case "big2":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 90;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 90;
                    break;
				case "big":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 60;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 60;
                    break;
				case "normal":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 50;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 50;
                    break;
				case "small":
					Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 40;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 40;
                    break;
				default:
					break;
			} 
			// フォントサイズ終了

			if (line[2].Replace(" ", string.Empty) != string.Empty) {
				// An empty sound field plays nothing. Otherwise the asset plays on channel 1,
				// which also drives the lip movement in Loop.
				com.dornetro.unityLibraries.LS.Sound.PlaySE((AudioClip)Asset.Load(line[2].Replace(" ", string.Empty)), 1, 0.8f);
			}
			// The text goes into both labels; the visibility set above decides which one shows.
			Find("Event/Talk/textEnemy").GetComponent<UILabel>().text = line[4];
			Find("Event/Talk/textGirl").GetComponent<UILabel>().text = line[4];
			// Advanced only after the line is fully applied, so the next click reads the following
			// line.
			eventLine++;
		}

		/// <summary>
		/// Ends an event. Clearing eventMode lets another boss be clicked, and an ad is shown again
		/// unless ads are off.
		/// </summary>
		public void TalkEnd() {
			eventMode = false;
			Hide("Event");

           
            

			if (UserData.GetOffAdFlag () == false) {
				AdManager adManager = AdManager.GetInstance();
				adManager.ShowSelect(new string[]{"IMobileIconAd_top"});
			}
		}
	}
}
