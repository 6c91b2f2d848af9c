/*
 * Runs the farm screen: it wires click handlers onto the farm's scene objects, rebuilds the screen
 * from saved user data each time it is entered, and drives per-frame work such as pinch zoom,
 * keeping the field in bounds, the money label, tutorials and the opening story. Initialize must
 * run first, because it caches the scroll objects, the pinch helper and the static factoryGO map
 * that OnChangeScenery, SetImages and Loop all read. Loop runs each frame. Until the opening is
 * marked viewed, it only advances the Sequencer and the talk lip animation. The opening talk moves
 * one line per click through EventNextLine and finishes in OpeningEnd, which records that the
 * opening was seen.
 */
using System.Collections.Generic;
using UnityEngine;
using net.talvira.cs.game.IndependentModules;
using static com.dornetro.unityLibraries.LS;
using ScottGarland;

namespace FarmScene
{
    public class FarmScript : SceneryBase, ISceneryBase
    {
        /// <summary>
        /// Created in Initialize with 0.55 and 1.2. Loop feeds it the field position each frame,
        /// and OnChangeScenery resets its currentScale to match the 0.55 starting scale of the
        /// sizer.
        /// </summary>
        private PinchInOutUtils pinch;

        /// <summary>
        /// Passes the layout name to the base class; all scene setup is left to Initialize and
        /// OnChangeScenery.
        /// </summary>
        public FarmScript(string layoutName) : base(layoutName)
        {
        }

        /// <summary>
        /// Set to 2 whenever a tutorial image is shown, then counted down in Loop and held at 0.
        /// </summary>
        private float TutorialWait = 2f;

        /// <summary>
        /// Static, so every instance of this class shares one map from factory id to its scene
        /// object. Keys are the ids that UserData and FarmSetting are queried with, so a key must
        /// match its saved id exactly. Entries are assigned by indexer, so running Initialize again
        /// replaces them instead of throwing on duplicates.
        /// </summary>
        public static Dictionary<string, GameObject> factoryGO = new Dictionary<string, GameObject>();

        /// <summary>
        /// The "Field" object, which holds both the scroll view and the clipping panel that Loop
        /// moves and clamps.
        /// </summary>
        private GameObject scrollObj;
        private UIScrollView scroll;
        private UIPanel scrollPanel;
        /// <summary>
        /// "Field/Sizer", the parent of all field content; its localScale is the zoom level that
        /// pinch and light mode change.
        /// </summary>
        private GameObject sizer;

        /// <summary>
        /// FPS_frame and FPS_time count frames and seconds for the once-a-second FPS label in Loop.
        /// </summary>
        private int FPS_frame;
        private float FPS_time;
        /// <summary>
        /// Index of the next entry of EventSetting.opening.talk to show; reset to 0 when the
        /// opening talk starts.
        /// </summary>
        private int eventLine;
        /// <summary>
        /// True only between the tween finishing in OpeningEvent and OpeningEnd; EventNextLine and
        /// the lip animation in Loop do nothing while it is false.
        /// </summary>
        private bool talkMode;
        /// <summary>
        /// Seconds since the lip sprite was last changed; Loop resets it every 0.1 s.
        /// </summary>
        private float lipAnimationTime;
        private string talkingChara = string.Empty;
        /// <summary>
        /// Face name from the last "charlotte" talk line, used by Loop to build the lip sprite name
        /// for that face.
        /// </summary>
        private string leftCharaFace = string.Empty;

        public void Initialize()
        {
            // The controller and bottom buttons are set up before the field wiring below; the
            // button row is later toggled through subLayouts["BottomButtons"].
            BattleMemberController.Initialize();
            BottomButtons.Initialize(subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
            // Scales from 0.55 to 1.2 are handed to the helper; the lower value equals the default
            // sizer scale set in OnChangeScenery.
            pinch = new PinchInOutUtils(0.55f, 1.2f);
            scrollObj = Find("Field");
            scroll = scrollObj.GetComponent<UIScrollView>();
            scrollPanel = scrollObj.GetComponent<UIPanel>();
            sizer = Find("Field/Sizer");


            Show("BlackFrame");

            // Maps each factory id to its object under the sizer. Every object listed here must
            // have "ClickTarget" and "presentBox" children and a Factory component, because the
            // loop below and SetImages use them with no null check.
            factoryGO["Tomato_1"] = Find("Field/Sizer/BackOfRoad/Tomatos/Tomato_1");
            factoryGO["Tomato_2"] = Find("Field/Sizer/BackOfRoad/Tomatos/Tomato_2");
            factoryGO["Tomato_3"] = Find("Field/Sizer/BackOfRoad/Tomatos/Tomato_3");
            factoryGO["Tomato_4"] = Find("Field/Sizer/BackOfRoad/Tomatos/Tomato_4");
            factoryGO["Sunflower_1"] = Find("Field/Sizer/BackOfRoad/Sunflowers/SunFlower_1");
            factoryGO["Sunflower_2"] = Find("Field/Sizer/BackOfRoad/Sunflowers/SunFlower_2");
            factoryGO["Sunflower_3"] = Find("Field/Sizer/BackOfRoad/Sunflowers/SunFlower_3");
            factoryGO["Sunflower_4"] = Find("Field/Sizer/BackOfRoad/Sunflowers/SunFlower_4");
            factoryGO["Corn_1"] = Find("Field/Sizer/BackOfRoad/Corns/Corn_1");
            factoryGO["Corn_2"] = Find("Field/Sizer/BackOfRoad/Corns/Corn_2");
            factoryGO["Corn_3"] = Find("Field/Sizer/BackOfRoad/Corns/Corn_3");
            factoryGO["Corn_4"] = Find("Field/Sizer/BackOfRoad/Corns/Corn_4");
            factoryGO["Peach_1"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_1");
            factoryGO["Peach_2"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_2");
            factoryGO["Peach_3"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_3");
            factoryGO["Peach_4"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_4");
            factoryGO["Peach_5"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_5");
            factoryGO["Peach_6"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_6");
            factoryGO["Peach_7"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_7");
            factoryGO["Peach_8"] = Find("Field/Sizer/BackOfRoad/Peachs/Peach_8");
            factoryGO["Peach_9"] = Find("Field/Sizer/FrontOfRoad_Left/Peachs/Peach_9");
            factoryGO["Peach_10"] = Find("Field/Sizer/FrontOfRoad_Left/Peachs/Peach_10");
            factoryGO["Peach_11"] = Find("Field/Sizer/FrontOfRoad_Left/Peachs/Peach_11");
            factoryGO["Peach_12"] = Find("Field/Sizer/FrontOfRoad_Left/Peachs/Peach_12");
            factoryGO["Peach_13"] = Find("Field/Sizer/FrontOfRoad_Left/Peachs/Peach_13");
            factoryGO["Peach_14"] = Find("Field/Sizer/FrontOfRoad_Right/Peachs/Peach_14");
            factoryGO["Peach_15"] = Find("Field/Sizer/FrontOfRoad_Right/Peachs/Peach_15");
            factoryGO["Peach_16"] = Find("Field/Sizer/FrontOfRoad_Right/Peachs/Peach_16");
            factoryGO["Peach_17"] = Find("Field/Sizer/FrontOfRoad_Right/Peachs/Peach_17");
            factoryGO["Peach_18"] = Find("Field/Sizer/FrontOfRoad_Right/Peachs/Peach_18");
            factoryGO["SoftCream"] = Find("Field/Sizer/BackOfRoad/SoftCream");
            factoryGO["Egg"] = Find("Field/Sizer/FrontOfRoad_Left/Egg");
            factoryGO["Watermelon_1"] = Find("Field/Sizer/BackOfRoad/Watermelons/Watermelon_1");
            factoryGO["Watermelon_2"] = Find("Field/Sizer/BackOfRoad/Watermelons/Watermelon_2");
            factoryGO["Watermelon_3"] = Find("Field/Sizer/BackOfRoad/Watermelons/Watermelon_3");
            factoryGO["Watermelon_4"] = Find("Field/Sizer/BackOfRoad/Watermelons/Watermelon_4");
            factoryGO["Pig"] = Find("Field/Sizer/FrontOfRoad_Right/Pig");
            factoryGO["Cookie"] = Find("Field/Sizer/BackOfRoad/Cookie");
            factoryGO["Mushroom"] = Find("Field/Sizer/FrontOfRoad_Right/Mushroom");
            factoryGO["Doughnut"] = Find("Field/Sizer/FrontOfRoad_Left/Doughnut");
            factoryGO["Muscat_1"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_1");
            factoryGO["Muscat_2"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_2");
            factoryGO["Muscat_3"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_3");
            factoryGO["Muscat_4"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_4");
            factoryGO["Muscat_5"] = Find("Field/Sizer/BackOfRoad/Muscats/Muscat_5");
            factoryGO["Muscat_6"] = Find("Field/Sizer/BackOfRoad/Muscats/Muscat_6");
            factoryGO["Muscat_7"] = Find("Field/Sizer/BackOfRoad/Muscats/Muscat_7");
            factoryGO["Muscat_8"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_8");
            factoryGO["Muscat_9"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_9");
            factoryGO["Muscat_10"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_10");
            factoryGO["Muscat_11"] = Find("Field/Sizer/LakeSide/Muscats/Muscat_11");
            factoryGO["Muscat_12"] = Find("Field/Sizer/MostFront/Muscats/Muscat_12");
            factoryGO["Muscat_13"] = Find("Field/Sizer/MostFront/Muscats/Muscat_13");
            factoryGO["Muscat_14"] = Find("Field/Sizer/MostFront/Muscats/Muscat_14");
            factoryGO["Muscat_15"] = Find("Field/Sizer/MostFront/Muscats/Muscat_15");
            factoryGO["Wara"] = Find("Field/Sizer/FrontOfRoad_Left/Wara");
            factoryGO["Wood"] = Find("Field/Sizer/FrontOfRoad_Right/Wood");
            factoryGO["Brick"] = Find("Field/Sizer/FrontOfRoad_Left/Brick");
            factoryGO["CupCake"] = Find("Field/Sizer/FrontOfRoad_Right/CupCake");
            factoryGO["Katori"] = Find("Field/Sizer/FrontOfRoad_Left/Katori");
            factoryGO["Sheep"] = Find("Field/Sizer/FrontOfRoad_Left/Sheep");
            factoryGO["Milk"] = Find("Field/Sizer/FrontOfRoad_Right/Milk");
            factoryGO["Sake"] = Find("Field/Sizer/FrontOfRoad_Left/Sake");
            factoryGO["Cherry_1"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_1");
            factoryGO["Cherry_2"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_2");
            factoryGO["Cherry_3"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_3");
            factoryGO["Cherry_4"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_4");
            factoryGO["Cherry_5"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_5");
            factoryGO["Cherry_6"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_6");
            factoryGO["Cherry_7"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_7");
            factoryGO["Cherry_8"] = Find("Field/Sizer/LakeSide/Cherrys/Cherry_8");
            factoryGO["Cherry_9"] = Find("Field/Sizer/FrontOfRoad_Right/Cherrys/Cherry_9");
            factoryGO["Cherry_10"] = Find("Field/Sizer/FrontOfRoad_Right/Cherrys/Cherry_10");
            factoryGO["Cherry_11"] = Find("Field/Sizer/FrontOfRoad_Right/Cherrys/Cherry_11");
            factoryGO["Cherry_12"] = Find("Field/Sizer/FrontOfRoad_Right/Cherrys/Cherry_12");
            factoryGO["RiceCake"] = Find("Field/Sizer/MostFront/RiceCake");
            factoryGO["Stump_1"] = Find("Field/Sizer/MostFront/Stumps/Stump_1");
            factoryGO["Stump_2"] = Find("Field/Sizer/MostFront/Stumps/Stump_2");
            factoryGO["Stump_3"] = Find("Field/Sizer/MostFront/Stumps/Stump_3");
            factoryGO["Stump_4"] = Find("Field/Sizer/MostFront/Stumps/Stump_4");
            factoryGO["Strawberry_1"] = Find("Field/Sizer/MostFront/Strawberrys/Strawberry_1");
            factoryGO["Strawberry_2"] = Find("Field/Sizer/MostFront/Strawberrys/Strawberry_2");
            factoryGO["Strawberry_3"] = Find("Field/Sizer/MostFront/Strawberrys/Strawberry_3");
            factoryGO["Strawberry_4"] = Find("Field/Sizer/MostFront/Strawberrys/Strawberry_4");
            factoryGO["Tulip_1"] = Find("Field/Sizer/MostFront/Tulips/Tulip_1");
            factoryGO["Tulip_2"] = Find("Field/Sizer/MostFront/Tulips/Tulip_2");
            factoryGO["Tulip_3"] = Find("Field/Sizer/MostFront/Tulips/Tulip_3");
            factoryGO["Tulip_4"] = Find("Field/Sizer/MostFront/Tulips/Tulip_4");
            factoryGO["Pumpkin_1"] = Find("Field/Sizer/MostFront/Pumpkins/Pumpkin_1");
            factoryGO["Pumpkin_2"] = Find("Field/Sizer/MostFront/Pumpkins/Pumpkin_2");
            factoryGO["Pumpkin_3"] = Find("Field/Sizer/MostFront/Pumpkins/Pumpkin_3");
            factoryGO["Pumpkin_4"] = Find("Field/Sizer/MostFront/Pumpkins/Pumpkin_4");
            factoryGO["Pudding"] = Find("Field/Sizer/BackOfForestSaku/Pudding");
            factoryGO["Butaman"] = Find("Field/Sizer/BackOfForestSaku/Butaman");
            factoryGO["KitsuneUdon"] = Find("Field/Sizer/BackOfForestSaku/KitsuneUdon");
            factoryGO["TanukiSoba"] = Find("Field/Sizer/BackOfForestSaku/TanukiSoba");
            factoryGO["Ramen"] = Find("Field/Sizer/BackOfForestSaku/Ramen");
            factoryGO["GoldPig"] = Find("Field/Sizer/MostFront/GoldPig");
            factoryGO["MetalPig"] = Find("Field/Sizer/FrontOfRoad_Right/MetalPig");
            factoryGO["Cashmere"] = Find("Field/Sizer/BackOfForestSaku/Cashmere");
            factoryGO["Pearl"] = Find("Field/Sizer/BackOfForestSaku/Pearl");

            // For each factory, clicks on ClickTarget (and ClickTarget2 when present) call
            // Factory.Click, and clicks on presentBox call ClickPresentBox.
            foreach (KeyValuePair<string, GameObject> pair in factoryGO)
            {
                // The closures capture this per-iteration copy. The Factory component is looked up
                // when the click happens, not here.
                var pair_ref = pair;

                ClickEvent.SetOnClickEvent(pair.Value.transform.Find("ClickTarget"), () =>
                    {
                        pair_ref.Value.GetComponent<Factory>().Click();
                    });
                // A UIDragScrollView lets a drag that begins on the click target still scroll the
                // field. It is added only when missing, so a second Initialize does not stack
                // duplicates.
                if (pair.Value.transform.Find("ClickTarget").GetComponent<UIDragScrollView>() == null)
                {
                    pair.Value.transform.Find("ClickTarget").gameObject.AddComponent<UIDragScrollView>();
                }
                // ClickTarget2 is optional; factories without it get only the first target and the
                // present box.
                if (pair.Value.transform.Find("ClickTarget2") != null)
                {
                    ClickEvent.SetOnClickEvent(pair.Value.transform.Find("ClickTarget2"), () =>
                        {
                            pair_ref.Value.GetComponent<Factory>().Click();
                        });
                    if (pair.Value.transform.Find("ClickTarget2").GetComponent<UIDragScrollView>() == null)
                    {
                        pair.Value.transform.Find("ClickTarget2").gameObject.AddComponent<UIDragScrollView>();
                    }
                }
                ClickEvent.SetOnClickEvent(pair.Value.transform.Find("presentBox"), () =>
                    {
                        pair_ref.Value.GetComponent<Factory>().ClickPresentBox();
                    });
                if (pair.Value.transform.Find("presentBox").GetComponent<UIDragScrollView>() == null)
                {
                    pair.Value.transform.Find("presentBox").gameObject.AddComponent<UIDragScrollView>();
                }
            }

            // Both the shop building in the field and the front shop button lead to the FarmShop
            // layout of FarmScene.
            ClickEvent.SetOnClickEvent(Find("Field/Sizer/BackOfRoad/shop"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmShop");
                }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Front/ButtonShop"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmShop");
                }, UIButtonMessage.Trigger.OnClick);

            // Wires wildBills_1 to wildBills_12. The count of 12 matches the loops in SetImages
            // and the 12 records seeded in OnChangeScenery.
            for (int i = 1; i <= 12; i++)
            {
                // A copy is needed because the for variable is shared by all iterations; without
                // it every handler would see the final value 13 and look up wildBills_13.
                int i_copy = i;
                ClickEvent.SetOnClickEvent(Find("Field/Sizer/wildBills/wildBills_" + i), () =>
                    {
                        Find("Field/Sizer/wildBills/wildBills_" + i_copy).GetComponent<WildBills>().Click();
                    }, UIButtonMessage.Trigger.OnClick);
            }

            ClickEvent.SetOnClickEvent(Find("Front/Tutorial"), () =>
                {
                    Hide("Front/Tutorial");
                }, UIButtonMessage.Trigger.OnClick);

            // Closing the welcome window restores the buttons that OnChangeScenery hid before
            // showing it. The extra front button is shown or hidden by
            // AppSetting.iOS_AdSwitchByServer.
            ClickEvent.SetOnClickEvent(Find("Front/Welcome/PopUp_Peke"), () =>
                {
                    Show("Front/ButtonShop");
                    Show("Front/HintButton");
                    Show("Front/Farm_MiniBanner");
                    if (AppSetting.iOS_AdSwitchByServer)
                    {
                        Show("Front/Button_Adcrops");
                    }
                    else
                    {
                        Hide("Front/Button_Adcrops");
                    }
                    CamapignBannerView();
                    Hide("Front/Welcome");
                }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Front/Welcome/WelcomeButton"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop");
                }, UIButtonMessage.Trigger.OnClick);

            // A click on the event title overlay moves the talk forward one line; EventNextLine
            // ignores it until talkMode is set.
            ClickEvent.SetOnClickEvent(Find("Front/Event/Title/alpha_gray"), () =>
                {
                    EventNextLine();
                }, UIButtonMessage.Trigger.OnClick);

            // A click on the bare background clears Factory.viewingRestTimeFactoryId to an empty
            // string.
            ClickEvent.SetOnClickEvent(Find("Field/Sizer/background/dummy"), () =>
                {
                    Factory.viewingRestTimeFactoryId = "";
                }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Front/HintButton"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmHint");
                }, UIButtonMessage.Trigger.OnClick);

            // Flips the saved light-mode flag and then reads it back. Turning light mode on fixes
            // the sizer at 0.64 and swaps the button sprite; turning it off changes only the
            // sprite, leaving the scale at 0.64 until the pinch code in Loop changes it again.
            ClickEvent.SetOnClickEvent(Find("Front/ButtonEffect"), () =>
                {
                    UserData.SetFarmLightModeToggle();
                    if (UserData.GetFarmLightMode())
                    {
                        sizer.transform.localScale = new Vector3(0.64f, 0.64f, 0.64f);
                        Find("Front/ButtonEffect").GetComponent<UISprite>().spriteName = "ButtonEffectOff";
                    }
                    else
                    {
                        Find("Front/ButtonEffect").GetComponent<UISprite>().spriteName = "ButtonEffect";
                    }
                    SetLightModeImage();
                }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Front/Button_Adcrops"), () =>
                {
                    dornetroUnityPlugin2.shoAdcropsListingAd();
                }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Front/Popup_Campaign/PopUp_Peke"), () =>
                {
                    Hide("Front/Popup_Campaign");
                }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Front/Popup_Campaign/Popup_campaignButton"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy");
                }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Front/Farm_MiniBanner"), () =>
                {
                    SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy");
                }, UIButtonMessage.Trigger.OnClick);

            // The three regular walkers are initialised before their click handlers are bound.
            for (int i = 1; i <= 3; i++)
            {
                Find("Field/Sizer/Human/human_" + i).GetComponent<WalkHuman>().Init();
            }

            for (int i = 1; i <= 3; i++)
            {
                // Per-iteration copy so each handler finds its own walker, as with the wild bills
                // above.
                int i_copy = i;
                ClickEvent.SetOnClickEvent(Find("Field/Sizer/Human/human_" + i), () =>
                    {
                        Find("Field/Sizer/Human/human_" + i_copy).GetComponent<WalkHuman>().Click();
                    }, UIButtonMessage.Trigger.OnClick);
            }

            // The four extra walkers get click handlers here, but whether they are visible is
            // decided by their saved level in OnChangeScenery.
            for (int i = 1; i <= 4; i++)
            {
                int i_copy = i;
                ClickEvent.SetOnClickEvent(Find("Field/Sizer/Human/human_Ex" + i), () =>
                    {
                        Find("Field/Sizer/Human/human_Ex" + i_copy).GetComponent<WalkHuman>().Click();
                    }, UIButtonMessage.Trigger.OnClick);
            }

            //コイン画像の追加
            for (int i = 2; i <= CoinAnimation2.maxCoinCount; i++)
            {
                // Clones Coin1 to make Coin2 up to CoinAnimation2.maxCoinCount; with a max of 1
                // the loop does nothing. Setting transform.parent keeps the world transform, so
                // localScale is put back to 1 afterwards to undo any scale the new parent adds.
                GameObject newObject = Object.Instantiate(Find("Coin/Coin1")) as GameObject;
                newObject.transform.parent = Find("Coin").transform;
                newObject.name = "Coin" + i;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            // Sets this button's local x to 2500, whatever the Show and Hide calls elsewhere do to
            // its active state.
            Find("Front/Button_Adcrops").transform.localPosition = new Vector3(2500f, 0, 0);
        }

        /// <summary>
        /// Runs each time the farm screen is entered; it rebuilds the screen's state from UserData
        /// rather than from what was on screen before.
        /// </summary>
        public void OnChangeScenery()
        {
            // Fills the total label at once; Loop then refreshes it on a timer.
            Find("Front/Total").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(Counter.GetTotalPoint(), 0);
            subLayouts["BottomButtons"].SetActive(true);

            // While this screen is active the back key quits the game.
            Control.SetBackKeyEvent(() =>
                {
                    MainScript.GameQuit();
                });

            // Clears queued Sequencer work before the opening story may queue new work.
            Sequencer.ResetAll();

            // First-run seeding, done only once per save because SetInited is called at the end of
            // the block.
            if (!UserData.GetInited())
            {
                // Each wild bill record gets a second value of 1, 2 or 3 and a time based on
                // Utils.GetUnixTime_JP. Entries 1 to 8 use the current time, entry 9 uses 14400 s
                // (4 hours) later, and entries 10 to 12 use 3600 s (1 hour) later.
                UserData.SetWildBillsData(1, 1, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(2, 1, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(3, 2, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(4, 1, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(5, 3, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(6, 1, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(7, 1, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(8, 2, Utils.GetUnixTime_JP());
                UserData.SetWildBillsData(9, 3, Utils.GetUnixTime_JP() + 14400);
                UserData.SetWildBillsData(10, 1, Utils.GetUnixTime_JP() + 3600);
                UserData.SetWildBillsData(11, 1, Utils.GetUnixTime_JP() + 3600);
                UserData.SetWildBillsData(12, 1, Utils.GetUnixTime_JP() + 3600);

                // The four starting tomatoes have their present boxes marked opened and a grow
                // start time of 0.
                UserData.SetOpenedPresentBox("Tomato_1");
                UserData.SetOpenedPresentBox("Tomato_2");
                UserData.SetOpenedPresentBox("Tomato_3");
                UserData.SetOpenedPresentBox("Tomato_4");

                UserData.SetGrowStartTime("Tomato_1", 0);
                UserData.SetGrowStartTime("Tomato_2", 0);
                UserData.SetGrowStartTime("Tomato_3", 0);
                UserData.SetGrowStartTime("Tomato_4", 0);

                UserData.SetInited();
            }

            // Must follow the seeding above so the factories and wild bills reflect the seeded
            // data.
            SetImages();

            Sound.FarmBGM();

            // Gives GetGoldAnimation the same total label that Loop refreshes.
            GetGoldAnimation.counterLabel = Find("Front/Total").GetComponent<UILabel>();

            Hide("Front/Tutorial");

            // Each extra walker appears only when its saved level is above 0.
            for (int i = 1; i <= 4; i++)
            {
                if (UserData.GetExHumanLevel(i) > 0)
                {
                    Show("Field/Sizer/Human/human_Ex" + i);
                }
                else
                {
                    Hide("Field/Sizer/Human/human_Ex" + i);
                }
            }

            //コンボ表記の初期化
            Find("Front/comboImage1").GetComponent<UISprite>().alpha = 0f;
            Find("Front/Combo").GetComponent<UILabel>().text = "";
            Find("Front/ComboBonus").GetComponent<UILabel>().text = "";
            Find("Front/comboFukidashi").GetComponent<UISprite>().alpha = 0f;

            // Hides every front popup first, then at most one of the opening or the campaign popup
            // is shown below.
            Hide("Front/HintBase");
            Hide("Front/Welcome");
            Hide("Front/Event");
            Hide("Front/Popup_VersionUp");

            // A new player gets the opening story and no campaign popup. The campaign popup waits
            // for a later visit after the opening has been seen.
            if (!UserData.IsOpeningViewed())
            {
                //オープニングを見たことないなら再生。
                Sound.StoryBGM();
                OpeningEvent();
            }
            else if (!UserData.GetCampaignPopupLooked())
            {
                // Marked seen before it is shown, so it appears only once per save.
                UserData.SetCampaignPopupLooked();
                Show("Front/Popup_Campaign");
            }

            //挨拶用ダウンポイント計算
            UserData.GetApplicationDownPoint();

            // Shows the welcome window when gold waits to be collected and has not yet been
            // collected. The buttons hidden here come back when the window's close button is
            // clicked.
            if (UserData.welcomeGot == false && UserData.welcomeGold != 0)
            {
                Hide("Front/ButtonShop");
                Hide("Front/HintButton");
                Hide("Front/Button_Adcrops");
                Hide("Front/Farm_MiniBanner");
                ViewWelcomeWindow();
            }

            // Zoom starts at 0.55 on every visit, and pinch.currentScale is set to match so the
            // next pinch starts from the shown scale; light mode then overrides the scale with
            // 0.64.
            sizer.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            pinch.currentScale = 0.55f;
            if (UserData.GetFarmLightMode())
            {
                sizer.transform.localScale = new Vector3(0.64f, 0.64f, 0.64f);
                Find("Front/ButtonEffect").GetComponent<UISprite>().spriteName = "ButtonEffectOff";
            }
            else
            {
                Find("Front/ButtonEffect").GetComponent<UISprite>().spriteName = "ButtonEffect";
            }

            SetLightModeImage();

        }

        /// <summary>
        /// Both fields are static, so the refresh timer is shared across instances and carries over
        /// between visits to the screen.
        /// </summary>
        private static float loopLimitTimeCycle = 0.5f;
        private static float loopLimitTime = 0.5f;
        public void Loop()
        {
            // Lip animation: while sound channel 1 plays in talk mode, every 0.1 s there is a
            // 1-in-3 chance that Charlotte's lip sprite is the open one. For face "X", the sprite
            // is "Event_Charlotte_XLipC" when open and "Event_Charlotte_XLip" when closed. The
            // "sakura" branch changes nothing.
            if (talkMode && com.dornetro.unityLibraries.LS.Sound.IsPlayingSE(1))
            {
                lipAnimationTime += Time.deltaTime;
                if (lipAnimationTime > 0.1f)
                {
                    lipAnimationTime = 0;
                    bool isOpen = Random.Range(0, 3) == 0 ? true : false;
                    if (talkingChara == "sakura") { }
                    else if (talkingChara == "charlotte")
                    {
                        Find("Front/Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + leftCharaFace + "Lip" + (isOpen ? "C" : "");
                    }
                }
            }
            // Until the opening is marked viewed, only the Sequencer advances; pinch, bounds,
            // money, tutorials and FPS all wait.
            if (!UserData.IsOpeningViewed())
            {
                Sequencer.Update(Time.time);
                return;
            }

            // In light mode pinching is skipped, so the sizer keeps the fixed 0.64 scale.
            if (!UserData.GetFarmLightMode())
            {
                var result = pinch.Update(scrollObj.transform.localPosition);
                if (result.nowPinching)
                {
                    sizer.transform.localScale = new Vector3(result.scale, result.scale, result.scale);
                    // While a pinch is going on, the panel is invalidated so its drawing follows
                    // the new scale. The scroll view is switched off during that time so a
                    // two-finger pinch does not also drag the field.
                    scrollPanel.Invalidate(true);
                }
                scroll.enabled = !result.nowPinching;
            }

            // rightX and topY measure how far the field has moved from its edges: half the scaled
            // background size minus the field's position. Example: width 4000 at scale 0.55 gives
            // 1100, so a field x of 700 gives rightX 400.
            float rightX = Find("Field/Sizer/background/dummy").GetComponent<UISprite>().width / 2 * Find("Field/Sizer").transform.localScale.x - Find("Field").transform.localPosition.x;
            float topY = Find("Field/Sizer/background/dummy").GetComponent<UISprite>().height / 2 * Find("Field/Sizer").transform.localScale.y - Find("Field").transform.localPosition.y;

            bool resetX_flag = false;
            float resetX = Find("Field").transform.localPosition.x;
            float resetY = Find("Field").transform.localPosition.y;
            // Keeps rightX between 560 and scaled width minus 560. With the example above, 400 is
            // below 560, so resetX becomes 1100 - 560 = 540 and rightX becomes exactly 560. A
            // field x of -600 gives 1700, above 2200 - 560 = 1640, so resetX becomes -540 and
            // rightX becomes 1640.
            if (rightX < 560)
            {
                resetX_flag = true;
                resetX = Find("Field/Sizer/background/dummy").GetComponent<UISprite>().width / 2 * Find("Field/Sizer").transform.localScale.x - 560;
            }
            else if (rightX > Find("Field/Sizer/background/dummy").GetComponent<UISprite>().width * Find("Field/Sizer").transform.localScale.x - 560)
            {
                resetX_flag = true;
                resetX = -(Find("Field/Sizer/background/dummy").GetComponent<UISprite>().width / 2 * Find("Field/Sizer").transform.localScale.x - 560);
            }
            // The same clamp for the vertical axis with a 360 margin. It sets the same
            // resetX_flag, which here covers either axis.
            if (topY < 360)
            {
                resetX_flag = true;
                resetY = Find("Field/Sizer/background/dummy").GetComponent<UISprite>().height / 2 * Find("Field/Sizer").transform.localScale.y - 360;
            }
            else if (topY > Find("Field/Sizer/background/dummy").GetComponent<UISprite>().height * Find("Field/Sizer").transform.localScale.y - 360)
            {
                resetX_flag = true;
                resetY = -(Find("Field/Sizer/background/dummy").GetComponent<UISprite>().height / 2 * Find("Field/Sizer").transform.localScale.y - 360);
            }
            if (resetX_flag)
            {
                // Moves the panel and sets its clipOffset to the opposite amount, so the clipping
                // area stays where it was on screen while the content shifts.
                Find("Field").transform.localPosition = new Vector3(resetX, resetY, 1);
                Find("Field").GetComponent<UIPanel>().clipOffset = new Vector2(-resetX, -resetY);
            }

            //マネーカウンターのアップデート
            if (!GetGoldAnimation.stopCounterFlag)
            {
                // Refreshes the total label every 0.5 s, or every 2 s (0.5 × 4) in light mode.
                // This pauses while GetGoldAnimation.stopCounterFlag is set.
                loopLimitTime -= Time.deltaTime;
                if (loopLimitTime < 0)
                {
                    Find("Front/Total").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(Counter.GetTotalPoint(), 0);
                    loopLimitTime = loopLimitTimeCycle;
                    if (UserData.GetFarmLightMode())
                    {
                        loopLimitTime *= 4;
                    }
                }
            }
            BattleMemberController.Loop();
            //Tutorial check
            if (!UserData.IsLookedFarmTutorial(1))
            {
                UserData.SetLookedFarmTutorial(1);
                Find("Front/Tutorial").GetComponent<UISprite>().spriteName = "Tutorial_1";
                Show("Front/Tutorial");
                TutorialWait = 2f;
            }
            TutorialWait -= Time.deltaTime;
            if (TutorialWait < 0)
            {
                TutorialWait = 0;
            }
            // Another part of the code can ask for a tutorial by setting
            // Factory.waitTutorialNumber and waitTutorialTime. When the time runs out the image
            // shows if it was not seen before, and the request is cleared either way.
            if (Factory.waitTutorialNumber != 0)
            {
                Factory.waitTutorialTime -= Time.deltaTime;
                if (Factory.waitTutorialTime < 0)
                {
                    //チュートリアル発生！
                    if (!UserData.IsLookedFarmTutorial(Factory.waitTutorialNumber))
                    {
                        UserData.SetLookedFarmTutorial(Factory.waitTutorialNumber);
                        Find("Front/Tutorial").GetComponent<UISprite>().spriteName = "Tutorial_" + Factory.waitTutorialNumber;
                        Show("Front/Tutorial");
                        TutorialWait = 2f;
                    }
                    Factory.waitTutorialNumber = 0;
                }
            }

            //FPS計測
            FPS_frame++;
            FPS_time += Time.deltaTime;
            // Shows whole frames counted per second or more. For example, 60 frames over 1.01 s
            // shows "60FPS". The leftover time is dropped when FPS_time is reset.
            if (FPS_time >= 1)
            {
                Find("Debug/FPS").GetComponent<UILabel>().text = "" + FPS_frame + "FPS";
                FPS_time = 0;
                FPS_frame = 0;
            }
        }

        /// <summary>
        /// Brings the field in line with saved levels: factories, background pieces and wild bill
        /// positions. It is called from OnChangeScenery after first-run seeding.
        /// </summary>
        public void SetImages()
        {
            ///施設のセット（Activeチェック）
            foreach (KeyValuePair<string, GameObject> pair in factoryGO)
            {
                // A level-0 factory is turned off; any other level gets its data from FarmSetting
                // and Init before it becomes active.
                if (UserData.GetFactoryLevel(pair.Key) == 0)
                {
                    //レベルが0なら非表示
                    pair.Value.SetActive(false);
                }
                else
                {
                    //レベルがあるならデータを確認して表示
                    pair.Value.GetComponent<Factory>().factoryData = FarmSetting.GetRealFactoryData(pair.Key);
                    pair.Value.GetComponent<Factory>().Init();
                    pair.Value.SetActive(true);
                }
            }

            //狩場のアクティブチェック
            //農場解放状況にによる本体の見え方
            if (UserData.GetFarmLevel() >= 12)
            {
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop2");
                Show("Field/Sizer/background/Forest_RightBottom/forest_rightBottom");
                Show("Field/Sizer/background/Lake/lake_pig");
                Show("Field/Sizer/background/Saku2");
                Show("Field/Sizer/MostFront/Chicks");
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop3");
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop4");
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop5");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_rightTop");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_leftTop2");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_leftTop3");
                Hide("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom2");
                Hide("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom");
                Hide("Field/Sizer/background/ForestSaku");
                for (int i = 1; i <= 12; i++)
                {
                    Find("Field/Sizer/wildBills/wildBills_" + i).transform.localPosition = FarmSetting.wildBillsPosition[3][i];
                }
            }
            else if (UserData.GetFarmLevel() >= 9)
            {
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop2");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop3");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop4");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop5");
                Show("Field/Sizer/background/Forest_RightBottom/forest_rightBottom");
                Show("Field/Sizer/background/Lake/lake_pig");
                Show("Field/Sizer/background/ForestSaku");
                Show("Field/Sizer/background/Saku2");
                Show("Field/Sizer/MostFront/Chicks");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_rightTop");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_leftTop2");
                Hide("Field/Sizer/background/Forest_LeftTop/forest_leftTop3");
                Hide("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom2");
                Hide("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom");
                for (int i = 1; i <= 12; i++)
                {
                    Find("Field/Sizer/wildBills/wildBills_" + i).transform.localPosition = FarmSetting.wildBillsPosition[2][i];
                }
            }
            else
            {
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop2");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop3");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop4");
                Show("Field/Sizer/background/Forest_RightTop/forest_rightTop5");
                Show("Field/Sizer/background/Forest_RightBottom/forest_rightBottom");
                Show("Field/Sizer/background/Forest_LeftTop/forest_rightTop");
                Show("Field/Sizer/background/Forest_LeftTop/forest_leftTop2");
                Show("Field/Sizer/background/Forest_LeftTop/forest_leftTop3");
                Show("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom2");
                Show("Field/Sizer/background/Forest_LeftBottom/forest_leftBottom");
                Show("Field/Sizer/background/ForestSaku");
                Hide("Field/Sizer/background/Lake/lake_pig");
                Hide("Field/Sizer/background/Saku2");
                Hide("Field/Sizer/MostFront/Chicks");
                for (int i = 1; i <= 12; i++)
                {
                    Find("Field/Sizer/wildBills/wildBills_" + i).transform.localPosition = FarmSetting.wildBillsPosition[1][i];
                }
            }

            // Owning either the Cashmere or the Pearl factory hides these forest pieces and the
            // fence, whatever the farm level chose above.
            if (UserData.GetFactoryLevel("Cashmere") != 0 || UserData.GetFactoryLevel("Pearl") != 0)
            {
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop3");
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop4");
                Hide("Field/Sizer/background/Forest_RightTop/forest_rightTop5");
                Hide("Field/Sizer/background/ForestSaku");
            }

            // Hides the gold popup label and all coin objects so no gold animation is left over
            // from an earlier visit.
            Find("Front/GetGold").GetComponent<UILabel>().alpha = 0f;
            Control.SetChildrenActive(Find("Coin"), false);
        }



        /// <summary>
        /// Fills the welcome window from UserData: gold, and materials at indexes 1 to 5.
        /// welcomeGot is set and welcomeGold cleared so the window is not shown again for the same
        /// payout.
        /// </summary>
        private void ViewWelcomeWindow()
        {
            UserData.welcomeGot = true;
            Find("Front/Welcome/Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(UserData.welcomeGold, 1);
            Find("Front/Welcome/GetMaterial1").GetComponent<UILabel>().text = "" + UserData.welcomeMaterial[1];
            Find("Front/Welcome/GetMaterial2").GetComponent<UILabel>().text = "" + UserData.welcomeMaterial[2];
            Find("Front/Welcome/GetMaterial3").GetComponent<UILabel>().text = "" + UserData.welcomeMaterial[3];
            Find("Front/Welcome/GetMaterial4").GetComponent<UILabel>().text = "" + UserData.welcomeMaterial[4];
            Find("Front/Welcome/GetMaterial5").GetComponent<UILabel>().text = "" + UserData.welcomeMaterial[5];
            UserData.welcomeGold = 0;

            // The auto-attack time is in seconds and is shown in hours, so 28800 shows as 8 and
            // 5400 as 1.5.
            Find("Front/Welcome/text").GetComponent<UILabel>().text = "ご不在の時も" + UserData.GetAutoAttackTime() / 3600f + "時間戦い続けます";


            Show("Front/Welcome");
            // Saves right away so the collected payout is stored.
            Counter.ForceSave();
        }

        /// <summary>
        /// Starts the opening: it shows the event title, hides the front buttons and bottom row,
        /// and after a 0.1 s tween sets up the talk window. The first line is then shown through
        /// EventNextLine.
        /// </summary>
        public void OpeningEvent()
        {
            Show("Front/Event");
            Show("Front/Event/Title");
            Hide("Front/Event/Talk/Komado");
            Hide("Front/HintButton");
            Hide("Front/Button_Adcrops");
            Hide("Front/ButtonShop");
            Hide("Front/Farm_MiniBanner");
            subLayouts["BottomButtons"].SetActive(false);
            // The per-step callback is empty; only the completion callback matters.
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0, 1, (r) =>
                {
                }, () =>
                {
                    Hide("Front/Event/Talk/CharlotteBase");
                    Hide("Front/Event/Talk/enemy");
                    Hide("Front/Event/Talk/textEnemy");
                    Hide("Front/Event/Talk/textGirl");
                    Hide("Front/Event/Talk/Komado");
                    Hide("Front/Event/Talk/Komado/CharlotteBase");
                    Show("Front/Event/Talk/Event_Window");
                    Show("Front/Event/Talk");
                    // talkMode and eventLine are set here, after the tween, so title clicks before
                    // this point are ignored by EventNextLine.
                    talkMode = true;
                    eventLine = 0;
                    EventNextLine();
                }, "default");
        }

        /// <summary>
        /// Undoes what OpeningEvent hid and sets the farm music back. UserData.SetOpeningViewed
        /// comes last, and from then on Loop runs its full per-frame work.
        /// </summary>
        public void OpeningEnd()
        {
            talkMode = false;
            Hide("Front/Event");
            Show("Front/HintButton");
            Show("Front/Farm_MiniBanner");
            Show("Front/ButtonShop");
            if (AppSetting.iOS_AdSwitchByServer)
            {
                Show("Front/Button_Adcrops");
            }
            else
            {
                Hide("Front/Button_Adcrops");
            }
            CamapignBannerView();
            subLayouts["BottomButtons"].SetActive(true);
            Sound.FarmBGM();
            UserData.SetOpeningViewed();
        }

        /// <summary>
        /// Shows the next opening line; once past the last one it stops voice channel 1 and calls
        /// OpeningEnd.
        /// </summary>
        public void EventNextLine()
        {
            if (!talkMode) { return; }

            EventSetting.EventSettingBase eventData = new EventSetting.EventSettingBase();
            eventData = EventSetting.opening;
            if (eventData.talk.Length <= eventLine)
            {
                com.dornetro.unityLibraries.LS.Sound.StopSE(1);
                OpeningEnd();
                return;
            }
            // Each line is comma separated: speaker, face, voice file, text size, text. A line
            // needs at least five fields. Spaces are removed from the first four but not from the
            // text, and any text after a fifth comma is dropped. For example, "charlotte, A, v1,
            // big, Hi" makes Charlotte speak with face A, voice v1, size 70 and text "Hi".
            string[] splitData = eventData.talk[eventLine].Split(',');
            switch (splitData[0].Replace(" ", ""))
            {
                // The speaker is shown at full colour and the other character dimmed to half. The
                // small window shows the speaker's face. An unknown speaker leaves the layout as
                // it was.
                case "sakura":
                    talkingChara = "sakura";
                    Find("Front/Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + splitData[1].Replace(" ", "");
                    Find("Front/Event/Talk/SakuraBase").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Front/Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Front/Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Front/Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Find("Front/Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Find("Front/Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Show("Front/Event/Talk/SakuraBase");
                    Show("Front/Event/Talk/CharlotteBase");
                    Hide("Front/Event/Talk/enemy");
                    Find("Front/Event/Talk/Komado/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + splitData[1].Replace(" ", "");
                    Hide("Front/Event/Talk/Komado/CharlotteBase");
                    Show("Front/Event/Talk/Komado/SakuraBase");
                    Show("Front/Event/Talk/Komado");
                    Hide("Front/Event/Talk/textEnemy");
                    Show("Front/Event/Talk/textGirl");
                    break;
                case "charlotte":
                    talkingChara = "charlotte";
                    // Stored for Loop's lip animation, which builds the lip sprite name from this
                    // face.
                    leftCharaFace = splitData[1].Replace(" ", "");
                    Find("Front/Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + splitData[1].Replace(" ", "");
                    Find("Front/Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Front/Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Front/Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Show("Front/Event/Talk/CharlotteBase");
                    Hide("Front/Event/Talk/enemy");
                    Find("Front/Event/Talk/Komado/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + splitData[1].Replace(" ", "");
                    Find("Front/Event/Talk/Komado/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + splitData[1].Replace(" ", "") + "Lip";
                    Show("Front/Event/Talk/Komado/CharlotteBase");
                    Show("Front/Event/Talk/Komado");
                    Hide("Front/Event/Talk/textEnemy");
                    Show("Front/Event/Talk/textGirl");
                    break;
                // The enemy case hides the girls' text and window and leaves talkingChara
                // unchanged.
                case "enemy":
                    Hide("Front/Event/Talk/CharlotteBase");
                    Show("Front/Event/Talk/enemy");
                    Hide("Front/Event/Talk/Komado");
                    Show("Front/Event/Talk/textEnemy");
                    Hide("Front/Event/Talk/textGirl");
                    break;
                default:
                    break;
            }
            // Size names map to font sizes 90, 70, 50 and 40; any other value keeps the previous
            // size.
            switch (splitData[3].Replace(" ", ""))
            {
                case "big2":
                    Find("Front/Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 90;
                    Find("Front/Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 90;
                    break;
                case "big":
                    Find("Front/Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 70;
                    Find("Front/Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 70;
                    break;
                case "normal":
                    Find("Front/Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 50;
                    Find("Front/Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 50;
                    break;
                case "small":
                    Find("Front/Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 40;
                    Find("Front/Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 40;
                    break;
                default:
                    break;
            }
            // An empty voice field plays nothing. Otherwise the voice plays on channel 1, the
            // channel Loop checks to move the lips.
            if (splitData[2].Replace(" ", "") != "")
            {
                com.dornetro.unityLibraries.LS.Sound.PlaySE("Common/Sound/StoryVoice/" + splitData[2].Replace(" ", ""), 1, 0.8f);
            }
            Find("Front/Event/Talk/textEnemy").GetComponent<UILabel>().text = splitData[4];
            Find("Front/Event/Talk/textGirl").GetComponent<UILabel>().text = splitData[4];

            // Moves to the next line only after this one is shown, so the next click shows the
            // following line.
            eventLine++;
        }

        public void CamapignBannerView()
        {
        }

        public void SetLightModeImage()
        {
        }



    }
}
