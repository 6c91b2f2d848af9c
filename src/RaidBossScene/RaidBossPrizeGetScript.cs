/*
 * Shows the reward screen after prizes are collected. OnChangeScenery fills in test values if
 * effectSetting is still null, plays a sound, then SetImage writes the prize count and points onto
 * the Normal panel. If selfBossFlag is set, selfBossLevel is exactly 50 or 100, and the matching
 * RaidBossBonus entry is still false, SetImage sets that entry to true and offers a Next button
 * that swaps the Normal panel for a Special character panel. Loop animates six Storm objects every
 * frame. effectSetting, selfBossFlag and selfBossLevel are static and are read when the scene is
 * entered.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
    public class RaidBossPrizeGetScript : SceneryBase, ISceneryBase
    {
        public static bool selfBossFlag = false;
        public static int selfBossLevel = 0;

        /// <summary>
        /// Holds the totals shown on the Normal panel: getPoint as points and prizeCount as the
        /// number of rewards received.
        /// </summary>
        public class EffectSetting
        {
            public int getPoint;
            public int prizeCount;
        }

        public static EffectSetting effectSetting = null;

        public RaidBossPrizeGetScript(string layoutName) : base(layoutName) { }
        public void Initialize()
        {
            ClickEvent.SetOnClickEvent(Find("Button_Close"), () =>
            {                             	
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
            }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Button_Next"), () =>
            {   
                Sound.RaidBoss_LVPrizeGet();

                // Swapping Normal for Special and Next for Close is one-way; Close then returns to
                // the raid boss top scene.
                this.Hide(new string[] { "Normal" });

                this.Show(new string[] { "Special" });

                this.Hide(new string[] { "Button_Next" });

                this.Show(new string[] { "Button_Close" });

            }, UIButtonMessage.Trigger.OnClick);
        }
        public void OnChangeScenery()
        {
            // Falls back to 100 points and 3 prizes from GetTestEffectData, so SetImage never
            // reads a null setting.
            if (effectSetting == null)
            {
                effectSetting = GetTestEffectData();
            }

            Sound.RaidBoss_PrizeGet();

            SetImage();
            BattleMemberController.ReloadAllGirlData();			
        }
        public void Loop()
        {
            // Index 0 is never read because i runs from 1 to 6; targets[i] is the x each Storm
            // jumps to when it wraps.
            float[] targets = new float[] { 0, -560, 550, -550, 550, -550, 550 };
            for (int i = 1; i <= 6; i++)
            {
                // Each Storm drifts left at i*40 units per second and down at 300, so Storm3 moves
                // 120 left per second; once below -720 it is placed back at y 720.
                Find("Storm" + i).transform.localPosition = new Vector3(Find("Storm" + i).transform.localPosition.x - ((i * 40) * Time.deltaTime), Find("Storm" + i).transform.localPosition.y - (300 * Time.deltaTime), Find("Storm" + i).transform.localPosition.z);
                if (Find("Storm" + i).transform.localPosition.y < -720)
                {
                    Find("Storm" + i).transform.localPosition = new Vector3(targets[i], 720, Find("Storm" + i).transform.localPosition.z);
                }
                // Assumes each Storm has at least 70 children; child j spins at 5*j degrees per
                // second, so child 10 turns 50 degrees each second.
                for (int j = 0; j < 70; j++)
                {
                    Find("Storm" + i).transform.GetChild(j).Rotate(0, 0, Time.deltaTime * 5 * j);
                }
            }
        }
        public void SetImage()
        {
			Find ("Normal/text1").GetComponent<UILabel>().text = effectSetting.prizeCount.ToString () + "件の報酬を受け取りました";
			Find ("Normal/GetPoint").GetComponent<UILabel>().text = "獲得ポイント：" + effectSetting.getPoint.ToString () + "P";

            //初期化
            this.Show(new string[] { "Normal" });
            // Resets to the Normal panel on every entry, since a previous visit may have left
            // Special showing.
            this.Hide(new string[] { "Special" });

            if (selfBossFlag && selfBossLevel == 50 && UserData.RaidBossBonus["Blak"] == false)
            {
                // The flag is set before display, so the level 50 panel appears only while this
                // entry was false; later visits at the same level fall through to the Close-only
                // branch.
                UserData.RaidBossBonus["Blak"] = true;
                this.Show(new string[] { "Button_Next" });
                this.Hide(new string[] { "Button_Close" });

                Find("Special/chara").GetComponent<UISprite>().spriteName = "blak_03_a";
                Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "sword03_a";
                Find("Special/text1").GetComponent<UILabel>().text = "LV.50レイドボス撃破！\n豪華報酬GET！";
                Find("Special/text2").GetComponent<UILabel>().text = "ナギサ";
            }
            else if (selfBossFlag && selfBossLevel == 100 && UserData.RaidBossBonus["Elisabeth"] == false)
            {
                UserData.RaidBossBonus["Elisabeth"] = true;
                this.Show(new string[] { "Button_Next" });
                this.Hide(new string[] { "Button_Close" });

                Find("Special/chara").GetComponent<UISprite>().spriteName = "elisabeth_03_a";
                Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "yellowchef01_03_a";
                Find("Special/text1").GetComponent<UILabel>().text = "LV.100レイドボス撃破！\n豪華報酬GET！";
                Find("Special/text2").GetComponent<UILabel>().text = "谷口りさ";
            }
            else
            {
                this.Hide(new string[] { "Button_Next" });
                this.Show(new string[] { "Button_Close" });
            }
        }

        EffectSetting GetTestEffectData()
        {
            return new EffectSetting()
            {
                getPoint = 100,
                prizeCount = 3,
            };
        }

    }


}
