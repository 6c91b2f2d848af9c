/*
 * Builds the PVP screen where the player picks which unlocked character a member slot should look
 * like. SetImages shows the slot chosen by editTarget and collects every owned girl and help
 * character into parallel lists that share one index per entry. It then lays out one row per entry
 * in a four-column grid, cloning or reusing rows. Clicking a row writes that entry's visual, SS
 * file, aura, name and attack effect into the slot and returns to the member list. Initialize must
 * run before OnChangeScenery, because it caches the hidden row template that SetImages clones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace PVPScene {
    public class PVPVisualEdit : SceneryBase, ISceneryBase {
        /// <summary>
        /// Member slot whose look is being edited. It is read when the screen opens and again
        /// inside each row's click handler, so the slot written to is the one set at click time.
        /// </summary>
        public static int editTarget = 0;

        private GameObject listBase;

        public PVPVisualEdit(string layoutName) : base(layoutName) {
        }

        public void Initialize() {
            this.listBase = this.Find("Scroll/List/ListBase");
            // The template stays hidden so that only its clones appear in the grid.
            this.listBase.SetActive(false);

            ClickEvent.SetOnClickEvent(this.Find("Scroll/Header/Matching_HeaderButtonTop"), () => { SceneControl.ChangeSceneWithBlackOut("PVPScene", "PVPTop"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(this.Find("Scroll/MemberEdit_ButtonBack"), () => { SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberList"); }, UIButtonMessage.Trigger.OnClick);
        }
        /// <summary>
        /// Runs each time this screen is entered, so the grid is rebuilt from current user data on
        /// every visit.
        /// </summary>
        public void OnChangeScenery() {
            Control.subLayouts["BottomButtons"].SetActive(true);
            this.SetImages();
        }
        public void Loop() {
            BattleMemberController.Loop();
        }

        private void SetImages() {

            var visualData = BattleMemberController.GetPersonalPVPMemberData(PVPVisualEdit.editTarget);
            this.Find("Scroll/TargetData/Character").GetComponent<UISprite>().spriteName = visualData.uniqueName + "_a";
            this.Find("Scroll/TargetData/Aura").GetComponent<UISprite>().spriteName = visualData.uniqueName + "_aura_" + visualData.auraNumber;
            this.Find("Scroll/TargetData/Name").GetComponent<UILabel>().text = visualData.name;


            // These six lists stay in step: index N in each describes the same entry, and the same
            // N is the row name suffix and the click handler's index.
            var listIsHelp = new List<bool>();
            var visualList = new List<string>();
            var auraList = new List<string>();
            var SSFileList = new List<string>();
            var nameList = new List<string>();
            var attackEffectList= new List<string>();

            // The first pass takes each girl with a level above zero, using GetRealGirlData(i,
            // true); girl ids run from 1 to maxId inclusive.
            for (int i = 1; i <= GirlSetting.GirlId.maxId; i++) {

                if (UserData.GetGirlLevel(i) == 0) continue;
                var realGirlData = GirlSetting.GetRealGirlData(i,true);
            
                listIsHelp.Add(false);
                visualList.Add(realGirlData.uniqueName);
                SSFileList.Add(realGirlData.SSFileName);
                nameList.Add(realGirlData.name);

                auraList.Add(realGirlData.uniqueName + "_aura_" + realGirlData.auraNumber);

                attackEffectList.Add(realGirlData.attackEffectName);
            }

            // The second pass asks for the false variant of the same girls and adds it only when
            // its uniqueName is not already listed, so one look never gets two rows.
            for (int i = 1; i <= GirlSetting.GirlId.maxId; i++) {


                if (UserData.GetGirlLevel(i) == 0) continue;
                var realGirlData = GirlSetting.GetRealGirlData(i, false);
            
                if (visualList.IndexOf(realGirlData.uniqueName) !=-1) continue;
            
                listIsHelp.Add(false);
                visualList.Add(realGirlData.uniqueName);
                SSFileList.Add(realGirlData.SSFileName);
                nameList.Add(realGirlData.name);

                auraList.Add(realGirlData.uniqueName + "_aura_" + realGirlData.auraNumber);

                attackEffectList.Add(realGirlData.attackEffectName);

            }
            // Help characters come last, and only those with a level above zero; their aura sprite
            // is named from that level, e.g. level 3 gives Aura_3.
            var helpIdList = PVPSetting.GetHelpCharacterIdList();
            foreach ( var helpId in helpIdList) {
                if (UserData.GetHeplCharacterLevel(helpId) == 0) continue;

                var realHelpData = PVPSetting.GetRealHelpCharacterData(helpId);

                listIsHelp.Add(true);
                visualList.Add(realHelpData.imageFileName);
                SSFileList.Add(realHelpData.SSFileName);
                nameList.Add(realHelpData.name);

                auraList.Add("Aura_" + UserData.GetHeplCharacterLevel(helpId));

                attackEffectList.Add(realHelpData.attackEffectName);
            }



            int listCount = 0;
            foreach (var name in visualList) {
                // Rows from an earlier visit are found by name and reused; a new clone is made
                // only when list_N does not exist yet.
                var listObj = Control.layouts["VisualEdit"].transform.Find("Scroll/List/List/list_" + listCount);

                GameObject list;
                if (listObj == null) {
                    list = UnityEngine.Object.Instantiate(listBase) as GameObject;
                    list.transform.parent = Find("Scroll/List/List").transform;
                    list.name = "list_" + listCount;
                    list.transform.localScale = new Vector3(1,1,1);
                } else {
                    list = Find("Scroll/List/List/list_" + listCount);
                }

                // Girls use the shared character and aura atlases with the _a sprite. Help
                // characters take both sprites from the PVP character atlas, using _Stand and a
                // 0.9 scale.
                if (!listIsHelp[listCount]) {
                    list.transform.Find("Character").GetComponent<UISprite>().atlas = (Resources.Load("Common/Image/CharacterImagesTexture") as GameObject).GetComponent<UIAtlas>();
                    list.transform.Find("Character").GetComponent<UISprite>().spriteName = visualList[listCount] + "_a";
                    list.transform.Find("Character").GetComponent<UISprite>().MakePixelPerfect();
                    list.transform.Find("Aura").GetComponent<UISprite>().atlas = (Resources.Load("Common/Image/AuraTexture") as GameObject).GetComponent<UIAtlas>();
                } else {
                    list.transform.Find("Character").GetComponent<UISprite>().atlas = (Resources.Load("Scenes/PVP/Images/Character/PVPCharacterTexture1") as GameObject).GetComponent<UIAtlas>();
                    list.transform.Find("Character").GetComponent<UISprite>().spriteName = visualList[listCount] + "_Stand";
                    list.transform.Find("Character").GetComponent<UISprite>().MakePixelPerfect();
                    list.transform.Find("Character").localScale = new Vector3(0.9f,0.9f,0.9f);
                    list.transform.Find("Aura").GetComponent<UISprite>().atlas = (Resources.Load("Scenes/PVP/Images/Character/PVPCharacterTexture1") as GameObject).GetComponent<UIAtlas>();
                }
                list.transform.Find("Aura").GetComponent<UISprite>().spriteName = auraList[listCount];

                // Selected is shown when any of the eight member slots already uses this look. The
                // loop stops at the first match so that a later mismatch cannot hide it again.
                for (int i = 1; i <= 8; i++) {
                    if (UserData.GetPVPMemberVisual(i) == visualList[listCount]) {
                        list.transform.Find("Selected").gameObject.SetActive(true);
                        break;
                    } else {
                        list.transform.Find("Selected").gameObject.SetActive(false);
                    }
                }

                // Copy the counter so each lambda keeps its own row index; capturing listCount
                // itself would give every handler the final count.
                var count_copy = listCount;
                ClickEvent.SetOnClickEvent(list.transform.Find("Waku"), () => {
                    UserData.SetPVPMemberVisual(editTarget, visualList[count_copy]);
                    UserData.SetPVPMemberSSFile(editTarget, SSFileList[count_copy]);
                    UserData.SetPVPMemberAura(editTarget, auraList[count_copy]);
                    UserData.SetPVPMemberName(editTarget, nameList[count_copy]);
                    UserData.SetPVPMemberAttackEffect(editTarget, attackEffectList[count_copy]);

                    SceneControl.ChangeSceneWithBlackOut("PVPScene", "MemberList");
                });
                // Four columns 180 apart starting at x = -270, and rows 210 apart going down; e.g.
                // entry 5 lands at x = -90, y = -210.
                var x = -270 + (listCount % 4) * 180;
                var y = 0 - (listCount / 4) * 210;
                list.transform.localPosition = new Vector3(x, y, 0);
                list.SetActive(true);


                listCount++;
            }
            // After the loop, listCount equals the entry count, so stepping back gives the last
            // index and listCount / 4 is the number of rows below the first. With no entries it
            // becomes -1, and -1 / 4 truncates to 0.
            listCount--;
            // The scroll backdrop is 860 tall plus 210 per extra row; e.g. nine entries give 860 +
            // 2 * 210 = 1280. The collider matches that height, and its center at minus half the
            // height makes it hang down from the top.
            Find("Scroll/Dummy").GetComponent<UISprite>().height = 860 + (listCount / 4) * 210;
            Find("Scroll/Dummy").GetComponent<BoxCollider>().size = new Vector3(1120,860 + (listCount / 4) * 210,0);
            Find("Scroll/Dummy").GetComponent<BoxCollider>().center = new Vector3(0, 0 - (860 + (listCount / 4) * 210) / 2, 0 );


        }


    }
}
