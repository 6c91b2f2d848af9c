/*
 * Result screen for a run of raid boss fights, fed by the static fields set before it is shown.
 * With no bosses cleared it shows the lose panel. Otherwise it shows the win panel with the count
 * and points, and offers a Next button when the level reached passes 50 or 100 while that reward
 * flag is still unset. Each Next click grants one pending reward, shows its special panel and
 * decides whether another Next is needed. Loop animates the falling storm sprites on the win
 * panel.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;

namespace RaidBossScene {
    public class MusouResult : SceneryBase, ISceneryBase {

        /// <summary>
        /// Level before the run; adding clearBossCount gives the level reached, e.g. 48 + 5 = 53.
        /// </summary>
        public static int beforMusouBossLevel = 1;
        public static int clearBossCount;
        public static int totalGetPoint;

        public MusouResult(string layoutName) : base(layoutName) { }

        public void Initialize() {
            ClickEvent.SetOnClickEvent(this.Find("lose/Banner"), () => { SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(this.Find("lose/Button_Back"), () => { SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(this.Find("win/Button_Close"), () => { SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(this.Find("win/Button_Next"), () => { ClickNextButton(); }, UIButtonMessage.Trigger.OnClick);
        }
        public void OnChangeScenery() {

            if (MusouResult.clearBossCount == 0) {
                
                Show("lose");
                Hide("win");
                
            } else {

                Hide("lose");
                Show("win");

                Sound.Fanfare();

                Find("win/Normal/text1").GetComponent<UILabel>().text = "" + MusouResult.clearBossCount + "匹のレイドボスを倒しました！";
                Find("win/Normal/GetPoint").GetComponent<UILabel>().text = "獲得ポイント：" + totalGetPoint + "P";
                Show("win/Normal");
                Hide("win/Special");
                // Next appears only while a threshold is passed and its bonus is unclaimed; e.g.
                // 48 + 5 = 53 with Blak unset shows Next.
                if ((beforMusouBossLevel + MusouResult.clearBossCount > 50 && !UserData.RaidBossBonus["Blak"])
                     || (beforMusouBossLevel + MusouResult.clearBossCount > 100 && !UserData.RaidBossBonus["Elisabeth"]) ) {
                    Show("win/Button_Next");
                    Hide("win/Button_Close");
                } else {
                    Hide("win/Button_Next");
                    Show("win/Button_Close");
                }

            }
        }
        public void Loop() {

            // Reset x for each storm; index 0 is padding, so storm i reads stormToX[i].
            float[] stormToX = {0, -560, 550, -550, 550, -550, 550};

            for (int i = 1; i <= 6; i++) {
                // Storm i drifts left i * 40 units per second and falls 300 units per second, so
                // Storm3 moves 120 left each second.
                Find("win/Storm" + i).transform.localPosition = new Vector3(Find("win/Storm" + i).transform.localPosition.x - i * 40 * Time.deltaTime, Find("win/Storm" + i).transform.localPosition.y - 300 * Time.deltaTime, Find("win/Storm" + i).transform.localPosition.z);

                // Below -720 a storm wraps back to the top at y = 720, at its fixed x.
                if (Find("win/Storm" + i).transform.localPosition.y < -720) {
                    Find("win/Storm" + i).transform.localPosition = new Vector3(stormToX[i], 720, Find("win/Storm" + i).transform.localPosition.z);
                }
                // Child j of each storm, for j from 0 to 69, spins at 5 * j degrees per second.
                for (int j = 0; j < 70; j++) {
                    Find("win/Storm" + i).transform.GetChild(j).Rotate(0, 0 , Time.deltaTime * 5 * j);
                }
                
            }
        }

        private void ClickNextButton() {


            // The level 50 reward is handled first. When level 100 is also reached and still
            // unclaimed, Next stays visible so that a second click grants it.
            if (beforMusouBossLevel + MusouResult.clearBossCount >= 50 && !UserData.RaidBossBonus["Blak"]) {

                UserData.RaidBossBonus["Blak"] = true;

                this.Find("win/Special/chara").GetComponent<UISprite>().spriteName = "blak_03_a";
                this.Find("win/Special/charaBefor").GetComponent<UISprite>().spriteName = "sword03_a";
                this.Find("win/Special/text1").GetComponent<UILabel>().text = "LV.50レイドボス撃破！\n豪華報酬GET！";
                this.Find("win/Special/text2").GetComponent<UILabel>().text = "ナギサ";
                if (beforMusouBossLevel + MusouResult.clearBossCount > 100 && !UserData.RaidBossBonus["Elisabeth"]) {
                    Show("win/Button_Next");
                    Hide("win/Button_Close");
                } else {
                    Hide("win/Button_Next");
                    Show("win/Button_Close");
                }
                Hide("win/Normal");
                Show("win/Special");

                return;

            }

            // Reached only once Blak is claimed or the level is below 50. This is the last reward,
            // so only Close remains afterwards.
            if (beforMusouBossLevel + MusouResult.clearBossCount >= 100 && !UserData.RaidBossBonus["Elisabeth"]) {

                UserData.RaidBossBonus["Elisabeth"] = true;

                this.Find("win/Special/chara").GetComponent<UISprite>().spriteName = "elisabeth_03_a";
                this.Find("win/Special/charaBefor").GetComponent<UISprite>().spriteName = "yellowchef01_03_a";
                this.Find("win/Special/text1").GetComponent<UILabel>().text = "LV.100レイドボス撃破！\n豪華報酬GET！";
                this.Find("win/Special/text2").GetComponent<UILabel>().text = "谷口りさ";
                Hide("win/Button_Next");
                Show("win/Button_Close");
                Hide("win/Normal");
                Show("win/Special");

                return;

            }

        }


    }
}
