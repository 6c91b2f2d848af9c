/*
 * Shows the ranking reward described by getPrize and bossType, and returns to the ranking scene on
 * Close. Both fields are static and are read by SetImage during OnChangeScenery, so they need to
 * be set before the scene is entered. getPrize 10 shows a gold reward, and 1 or 2 show a character
 * card on the Special panel. Any other value shows the Kakusei panel, whose sprites are built from
 * names chosen for getPrize 3, 4 or 5. bossType exactly "Dragon" picks one character set, and
 * every other string picks the other. Loop runs the same falling, spinning Storm animation as the
 * prize-get screen.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossRankingPrizeScript : SceneryBase, ISceneryBase
	{
		public RaidBossRankingPrizeScript(string layoutName) : base(layoutName) { }

        /// <summary>
        /// Defaults to 10, the gold case, so entering without setting it shows the gold reward.
        /// </summary>
        public static int getPrize = 10;
		public static string bossType = string.Empty;

		public void Initialize()
		{
			ClickEvent.SetOnClickEvent(Find("Button_Close"), () =>
			{                             	
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" , "RaidBossRanking");
			}, UIButtonMessage.Trigger.OnClick);
		}
		public void OnChangeScenery()
		{
            Control.subLayouts["BottomButtons"].SetActive(true);
            // The sound plays before SetImage, and the character data is reloaded after the panel
            // has been set up.
            Sound.RaidBoss_Congratulations();
			SetImage();
            BattleMemberController.ReloadAllGirlData();			
        }
        public void Loop()
        {
			// targets[0] is unused. Storm i moves left at i*40 and down at 300 units per second,
			// and wraps from below -720 to y 720 at targets[i].
			float[] targets = new float[]{0, -560, 550, -550, 550, -550, 550};
			for (int i = 1; i <= 6; i++) 
			{
				Find ("Storm" + i).transform.localPosition = new Vector3 (Find ("Storm" + i).transform.localPosition.x - (i*40*Time.deltaTime), Find ("Storm" + i).transform.localPosition.y - (300*Time.deltaTime), Find ("Storm" + i).transform.localPosition.z);
				if (Find ("Storm" + i).transform.localPosition.y < -720)
				{
					Find ("Storm" + i).transform.localPosition = new Vector3 (targets[i], 720, Find ("Storm" + i).transform.localPosition.z);
				}
				// Needs at least 70 children per Storm; child j turns 5*j degrees per second.
				for(int j = 0; j < 70; j++){
					Find ("Storm" + i).transform.GetChild(j).Rotate (0, 0, Time.deltaTime*5*j);
				}
			}

        }
		public void SetImage()
		{
			// Each branch sets every Special child it depends on, because the same layout serves
			// all prize kinds and visibility from an earlier visit would otherwise remain.
			if (getPrize == 10) 
			{
				this.Hide (new string[]{ "Special/chara" });
				this.Show (new string[]{ "Special/Icon_Gold3" });

				// Only this branch writes and shows text1; the other two branches hide it.
				this.Find ("Special/text1").GetComponent<UILabel> ().text = "3000秒分のゴールド\nGET!!";
				this.Show (new string[]{ "Special/text1" });
				this.Hide (new string[]{ "Special/PrizeGet_Get" });
				this.Hide (new string[]{ "Special/CharaName" });
				this.Hide (new string[]{ "Special/charaBefor" });
				this.Hide (new string[]{ "Special/PrizeGet_Image1" });
				this.Hide (new string[]{ "Special/PrizeGet_Image2" });
				this.Hide (new string[]{ "Special/text2" });
				this.Hide (new string[]{ "Special/text3" });
				this.Hide (new string[]{ "Special/Kakusei" });

			}
			else if (getPrize == 1 || getPrize == 2) 
			{
				this.Show (new string[]{ "Special/chara" });
				this.Hide (new string[]{ "Special/Icon_Gold3" });
				this.Hide (new string[]{ "Special/text1" });
				this.Show (new string[]{ "Special/PrizeGet_Get" });
				this.Show (new string[]{ "Special/CharaName" });
				this.Show (new string[]{ "Special/charaBefor" });
				this.Show (new string[]{ "Special/PrizeGet_Image1" });
				this.Show (new string[]{ "Special/PrizeGet_Image2" });
				this.Show (new string[]{ "Special/text2" });
				this.Show (new string[]{ "Special/text3" });
				this.Hide (new string[]{ "Special/Kakusei" });
				this.Find ("Special/text3").GetComponent<UILabel>().text = "攻撃力超アップ";

				// The comparison is exact and case-sensitive; any other bossType takes the else
				// set.
				if (bossType == "Dragon") 
				{
					// getPrize is already 1 or 2 here, so these two checks cover every case that
					// reaches this point.
					if (getPrize == 1) 
					{
						this.Find ("Special/charaBefor").GetComponent<UISprite> ().spriteName = "sanae03_a";
						this.Find ("Special/chara").GetComponent<UISprite> ().spriteName = "lauren_01_a";
						this.Find ("Special/CharaName").GetComponent<UISprite> ().spriteName = "PrizeGet_Name_Lauren";
						this.Find ("Special/text2").GetComponent<UILabel>().text = "桜井早苗";
					}
					else if (getPrize == 2) 
					{
						this.Find ("Special/charaBefor").GetComponent<UISprite> ().spriteName = "light03_a";
						this.Find ("Special/chara").GetComponent<UISprite> ().spriteName = "magicianMary_01_a";
						this.Find ("Special/CharaName").GetComponent<UISprite> ().spriteName = "PrizeGet_Name_MagicianMary";
						this.Find ("Special/text2").GetComponent<UILabel>().text = "一条かおり";
					}
				}
				else 
				{
					if (getPrize == 1) 
					{
						this.Find ("Special/charaBefor").GetComponent<UISprite> ().spriteName = "fork01_03_a";
						this.Find ("Special/chara").GetComponent<UISprite> ().spriteName = "avery_01_a";
						this.Find ("Special/CharaName").GetComponent<UISprite> ().spriteName = "PrizeGet_Name_Avery";
						this.Find ("Special/text2").GetComponent<UILabel>().text = "エリス";
					}
					else if (getPrize == 2) 
					{
						this.Find ("Special/charaBefor").GetComponent<UISprite> ().spriteName = "magician03_a";
						this.Find ("Special/chara").GetComponent<UISprite> ().spriteName = "magicianLayla_01_a";
						this.Find ("Special/CharaName").GetComponent<UISprite> ().spriteName = "PrizeGet_Name_MagicianLayla";
						this.Find ("Special/text2").GetComponent<UILabel>().text = "ココア";
					}
				}
			}
			else
			{
				// Reached for every getPrize other than 10, 1 and 2; the Kakusei child and text3
				// replace the card and gold elements.
				this.Hide (new string[]{ "Special/chara" });
				this.Hide (new string[]{ "Special/PrizeGet_Get" });
				this.Hide (new string[]{ "Special/CharaName" });
				this.Hide (new string[]{ "Special/charaBefor" });
				this.Hide (new string[]{ "Special/PrizeGet_Image1" });
				this.Show (new string[]{ "Special/PrizeGet_Image2" });
				this.Hide (new string[]{ "Special/Icon_Gold3" });
				this.Hide (new string[]{ "Special/text1" });
				this.Hide (new string[]{ "Special/text2" });
				this.Show (new string[]{ "Special/text3" });
				this.Show (new string[]{ "Special/Kakusei" });
				this.Find ("Special/text3").GetComponent<UILabel>().text = "攻撃力大アップ";

				string getCharaName = string.Empty;
				string getCharaFileBase = string.Empty;
				// Only getPrize 3, 4 and 5 assign a name and file base, with a different pair for
				// each boss set.
				if (bossType == "Dragon") 
				{
					if (getPrize == 5) 
					{
						getCharaName = "Alice";
						getCharaFileBase = "alice03";
					}
					else if (getPrize == 4) 
					{
						getCharaName = "Suica";
						getCharaFileBase = "suica03";
					}
					else if (getPrize == 3) 
					{
						getCharaName = "Aviaura";
						getCharaFileBase = "aviaura_03";
					}
				}
				else 
				{
					if (getPrize == 5) 
					{
						getCharaName = "Risa";
						getCharaFileBase = "redchef01_03";
					}
					else if (getPrize == 4) 
					{
						getCharaName = "Sakura";
						getCharaFileBase = "sakura01_03";
					}
					else if (getPrize == 3) 
					{
						getCharaName = "Charlotte";
						getCharaFileBase = "charlotte01_03";
					}
				}
				// Sprite names are built from the chosen strings. For example, Dragon with
				// getPrize 4 gives suica03_a, PrizeGet_Name_Suica and suica03_aura_1.
				this.Find ("Special/Kakusei/chara").GetComponent<UISprite> ().spriteName = getCharaFileBase + "_a";
				this.Find ("Special/Kakusei/CharaName").GetComponent<UISprite> ().spriteName = "PrizeGet_Name_" + getCharaName;
				this.Find ("Special/Kakusei/aura").GetComponent<UISprite> ().spriteName = getCharaFileBase + "_aura_1";			
			}
		}
	}


}
