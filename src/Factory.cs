/*
 * Runs one farm plot each frame. It works out the growth stage and the ready stock from the time
 * elapsed since the stored grow start time, shows the matching sprites or product objects, and
 * pays out gold when the plot is harvested. Update does nothing until factoryData is set and the
 * plot's present box is opened. It then plays the box-opening animation, followed by HarvestCheck,
 * ChangeImage, the idle bounce, the post-harvest fade and the countdown label. The static
 * viewingRestTimeFactoryId is shared by every instance, so at most one plot shows its countdown at
 * a time. Child lookups are cached by path in dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public class Factory : MonoBehaviour
{
    /// <summary>
    /// Id of the one plot whose countdown is shown. Click toggles it, while Harvest and
    /// HarvestCheck clear it once that plot is ready or harvested.
    /// </summary>
    public static string viewingRestTimeFactoryId = string.Empty;

    public FarmSetting.RealFactoryData factoryData;
    /// <summary>
    /// Set by HarvestCheck once a full grow period has passed. It gates Click, Harvest, the bounce
    /// and the countdown.
    /// </summary>
    public bool isEnableHarvest = false;
    /// <summary>
    /// Clock for Animation_Bound's bounce cycle. Init seeds it with a random 1–3 seconds, so each
    /// plot's first cycle begins at a different point.
    /// </summary>
    private float animationTime;

    /// <summary>
    /// True while the harvested crop fades out. transparentingTime counts down from 0.5 seconds to
    /// 0.
    /// </summary>
    private bool transparentingFlag = false;
    private float transparentingTime;

    /// <summary>
    /// Set by ClickPresentBox and never cleared. After step 4 the step counter rests at 5, where
    /// PresentBoxAnimation does nothing.
    /// </summary>
    private bool openPresentBoxAnimatinFlag = false;
    /// <summary>
    /// Click sets this from the user's harvest count and resets waitTutorialTime to 2 seconds with
    /// it.
    /// </summary>
    public static int waitTutorialNumber = 0;
    public static float waitTutorialTime = 2.0f;
    /// <summary>
    /// World spawn point for coins, recomputed by CoinUp on every harvest.
    /// </summary>
    public Vector3 selfPosition;
    public bool pigFlag = false;

    void Start()
    {
        // Caches the transform for later lookups. The vSync and frame-rate settings are global and
        // are applied again by every instance.
        transformCache = transform;
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (factoryData == null) { return; }
        if (!UserData.IsOpenedPresentBox(factoryData.id)) { return; }
        // While the box opens, steps 0–3 block all other work. From step 4 (the flash fade)
        // onward, normal processing runs alongside.
        if (openPresentBoxAnimatinFlag) {
            PresentBoxAnimation();
            if (presentBoxAnimationStep < 4) {
                //プレゼントAnimation_Stepが４になるまで他の処理で
                //はじいていたが、オープンAnimation_Stepに変更
                return;
            }
        }

        HarvestCheck();

        // During the fade the sprites stay as they were while they shrink or fade. The new stage
        // is applied on the first frame after the fade ends.
        if (!transparentingFlag) {
            ChangeImage();
        }

        switch (factoryData.type) {
            case FarmSetting.FactoryType.Plant:
                Animation_Bound(tFind(factoryData.imageObjectName));
                break;
            default:
                break;
        }


        // Doubling the 0.5-second timer maps it onto 1.0 down to 0. For example, 0.3 seconds left
        // gives an alpha or scale of 0.6.
        if (transparentingFlag) {
            transparentingTime -= Time.deltaTime;
            if (transparentingTime <= 0) {
                transparentingTime = 0;
            }
            switch (factoryData.type) {
                case FarmSetting.FactoryType.Plant:
                    getUISprite(factoryData.imageObjectName).alpha = transparentingTime * 2.0f;
                    break;
                case FarmSetting.FactoryType.Animal:
                    for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                        tFind(factoryData.hervestObjectName + "_" + i).localScale = new Vector3(transparentingTime * 2.0f,transparentingTime * 2.0f,transparentingTime * 2.0f);
                    }
                    break;
                case FarmSetting.FactoryType.Factory:
                    for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                        tFind(factoryData.productObjectName + "_" + i).localScale = new Vector3(transparentingTime * 2.0f,transparentingTime * 2.0f,transparentingTime * 2.0f);
                    }
                    break;
                default:
                    break;
            }
            // When the fade ends, animal and factory products are hidden with alpha 0 and their
            // scale is put back to 1. That way they appear full size when ChangeImage shows them
            // again.
            if (transparentingTime <= 0) {
                transparentingFlag = false;
                switch (factoryData.type) {
                    case FarmSetting.FactoryType.Plant:
                        break;
                    case FarmSetting.FactoryType.Animal:
                        for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                            getUISprite(factoryData.hervestObjectName + "_" + i).alpha = 0.0f;
                            tFind(factoryData.hervestObjectName + "_" + i).localScale = new Vector3(1.0f,1.0f,1.0f);
                        }
                        break;
                    case FarmSetting.FactoryType.Factory:
                        for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                            getUISprite(factoryData.productObjectName + "_" + i).alpha = 0.0f;
                            tFind(factoryData.productObjectName + "_" + i).localScale = new Vector3(1.0f,1.0f,1.0f);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        // Only the selected plot shows its countdown. Every other plot hides restTimeBase and
        // skips the label work.
        if (viewingRestTimeFactoryId != factoryData.id) {
            if (tFind("restTimeBase").gameObject.activeSelf) {
                tFind("restTimeBase").gameObject.SetActive(false);
            }
            return;
        }
        if (!isEnableHarvest) {
            tFind("restTimeBase").gameObject.SetActive(true);
            // Remaining seconds are growFinishTime minus elapsed time, clamped at 0. With
            // growFinishTime 300 and 125 seconds elapsed, 175 remain and the label reads "2:55".
            // Minutes are not padded, but seconds are always two digits.
            int restTime = (int)(factoryData.growFinishTime - (Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)));
            string RestTimeStr = string.Empty;
            if (restTime < 0) {
                restTime = 0;
            }
            RestTimeStr += (restTime / 60);
            RestTimeStr += ":" + string.Format("{0:D2}",restTime % 60);
            getUILabel("restTimeBase/RestTime").text = RestTimeStr;
        } else {
            tFind("restTimeBase").gameObject.SetActive(false);
        }
    }

    private void HarvestCheck()
    {
        // RiceCake re-arms the check on every call, so it keeps recomputing even while ready. It
        // is still throttled by the wait below.
        if (factoryData.id == "RiceCake") {
            needHarvestCheck = true;
        }
        // needHarvestCheck starts true and is set again by Harvest. It is cleared once the plot is
        // ready, so a ready plot stops recomputing until its next harvest.
        if (!needHarvestCheck) {
            return;
        }
        {
            // Recomputes at most every 0.2 seconds, or every 3 seconds (0.2 × 15) in farm light
            // mode.
            harvestCheckWait -= Time.deltaTime;
            if (harvestCheckWait > 0) {
                return;
            } else {
                harvestCheckWait = 0.2f;
                if (UserData.GetFarmLightMode()) {
                    harvestCheckWait = harvestCheckWait * 15.0f;
                }
            }
        }

        imageNumber = 0;
        stockCount = 0;
        // When ready, the final sprite (growUpCount) is used and stock counts whole grow periods,
        // capped at maxGrowStock. With growFinishTime 60 and maxGrowStock 3, 150 seconds elapsed
        // gives stock 2, and 200 seconds gives stock 3.
        if ((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) >= factoryData.growFinishTime) {
            isEnableHarvest = true;
            imageNumber = factoryData.growUpCount;
            if (tFind("ClickTarget2") != null) { tFind("ClickTarget2").gameObject.SetActive(true); }
            if (viewingRestTimeFactoryId == factoryData.id) { viewingRestTimeFactoryId = string.Empty; }
            if ((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) >= factoryData.growFinishTime * factoryData.maxGrowStock) {
                stockCount = factoryData.maxGrowStock;
            } else {
                stockCount = (int)((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) / factoryData.growFinishTime);
            }
            needHarvestCheck = false;
        } else {
            isEnableHarvest = false;
            // While still growing, the stage is elapsed time divided by the time per stage. With
            // growFinishTime 60 and growUpCount 3, each stage lasts 20 seconds, so 45 seconds
            // elapsed gives stage 2.
            float costTime = factoryData.growFinishTime / factoryData.growUpCount;
            if (tFind("ClickTarget2") != null) { tFind("ClickTarget2").gameObject.SetActive(false); }
            imageNumber = (int)((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) / costTime);
            // Stage 0 is lifted to 1 unless the plant has a single stage. Init uses the _0 sprite
            // for plots whose box is still unopened.
            if (imageNumber == 0 && factoryData.growUpCount != 1) {
                imageNumber = 1;
            }
        }
    }

    /// <summary>
    /// These start at -1, so the first ChangeImage call always applies, whatever the stage and
    /// stock are.
    /// </summary>
    int beforImageNumber = -1;
    int beforStockCount = -1;
    private void ChangeImage()
    {
        // Sprite work only runs when the stage or stock count has changed since the last applied
        // call.
        if (beforImageNumber == imageNumber && beforStockCount == stockCount) {
            return;
        } else {
            beforImageNumber = imageNumber;
            beforStockCount = stockCount;
        }

        switch (factoryData.type) {
            case FarmSetting.FactoryType.Plant:
                // Alpha is restored to 1 here because the harvest fade leaves a plant sprite at
                // alpha 0.
                getUISprite(factoryData.imageObjectName).alpha = 1.0f;
                getUISprite(factoryData.imageObjectName).spriteName = factoryData.imageFileName + "_" + imageNumber;
                break;
            case FarmSetting.FactoryType.Animal:
                if (animalArea == null) {
                    animalArea = GetComponent<AnimalArea>();
                }
                animalArea.SetHervestStatus(isEnableHarvest);
                break;
            case FarmSetting.FactoryType.Factory:
                // Products 1 through stockCount are shown and the rest are hidden. For Pig_1, the
                // rule below hides the lower-numbered products, so only product number stockCount
                // is visible. For example, with stock 3 only product 3 shows, and with stock 2
                // only product 2 shows.
                for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                    if (i <= stockCount) {
                        if (factoryData.id == "Pig_1" 
                            && ((stockCount == 3 && i == 1)
                            || (stockCount == 3 && i == 2)
                            || (stockCount == 2 && i == 1))) {
                            tFind(factoryData.productObjectName + "_" + i).gameObject.SetActive(false);
                        } else {
                            tFind(factoryData.productObjectName + "_" + i).gameObject.SetActive(true);
                        }
                        getUISprite(factoryData.productObjectName + "_" + i).alpha = 1.0f;
                    } else {
                        tFind(factoryData.productObjectName + "_" + i).gameObject.SetActive(false);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Call this after factoryData is assigned. It sets up the countdown icon and the flash, then
    /// either the present box or the plot's normal contents.
    /// </summary>
    public void Init()
    {
        animationTime = Random.Range(1.0f, 3.0f);
        getUISprite("restTimeBase/restTimeIcon").spriteName = "restTimeIcon_" + factoryData.imageFileName;
        tFind("restTimeBase").gameObject.SetActive(false);
        tFind("flash_mini").gameObject.SetActive(false);

        // The base scale the box animation multiplies. Only the x component is read, and it is
        // reused for all three axes.
        gameObjectScale = transformCache.localScale.x;
        // An unopened plot shows the present box and hides its contents. Plants show sprite _0,
        // animals hide up to lastMaxAnimalCount harvest objects, and factories hide every product.
        if (!UserData.IsOpenedPresentBox(factoryData.id)) {
            tFind("presentBox").gameObject.SetActive(true);
            switch (factoryData.type) {
                case FarmSetting.FactoryType.Plant:
                    getUISprite(factoryData.imageObjectName).spriteName = factoryData.imageFileName + "_0";
                    break;
                case FarmSetting.FactoryType.Animal:
                    for (int i = 1; i <= factoryData.lastMaxAnimalCount; i++) {
                        tFind(factoryData.hervestObjectName + "_" + i).gameObject.SetActive(false);
                    }
                    break;
                case FarmSetting.FactoryType.Factory:
                    for (int i = 1; i <= factoryData.lastMaxStockCount; i++) {
                        tFind(factoryData.productObjectName + "_" + i).gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        } else {
            tFind("presentBox").gameObject.SetActive(false);
        }

        switch (factoryData.type) {
            case FarmSetting.FactoryType.Plant:
                // With a bottom pivot the sprite's base sits on its transform origin, so
                // Animation_Bound's Y scaling squashes it toward the ground.
                getUISprite(factoryData.imageObjectName).pivot = UIWidget.Pivot.Bottom;
                break;
            case FarmSetting.FactoryType.Animal:
                // Enables Animal_1 through animalCount and hands factoryData to the AnimalArea
                // component.
                for (int i = 1; i <= factoryData.animalCount; i++) {
                    tFind("Animal_" + i).gameObject.SetActive(true);
                }
                if (animalArea == null) {
                    animalArea = GetComponent<AnimalArea>();
                }
                animalArea.Init(factoryData);
                break;
            default:
                break;
        }
    }

    public void Click()
    {
        // Every click toggles this plot's countdown. If the plot is not ready, nothing else
        // happens.
        if (viewingRestTimeFactoryId == factoryData.id) {
            viewingRestTimeFactoryId = string.Empty;
        } else {
            viewingRestTimeFactoryId = factoryData.id;
        }
        if (!isEnableHarvest) { return; }


        //パネルが開いていたら止める
        if (!GetGoldAnimation.stopCounterFlag) {
            GetGoldAnimation.stopCounterFlag = true;
            GetGoldAnimation.counterValue = Counter.GetTotalPoint();
        }


        //領収ポイント加算
        UserData.SetharvestCountUp();
        // The 1st harvest queues tutorial 2, the 2nd queues tutorial 3 and the 4th queues tutorial
        // 4, each after a 2-second wait.
        if (UserData.GetharvestCount() == 1) {
            waitTutorialNumber = 2;
            waitTutorialTime = 2.0f;
        }
        if (UserData.GetharvestCount() == 2) {
            waitTutorialNumber = 3;//４になったらハーベストチュートリアル
            waitTutorialTime = 2.0f;
        } else if (UserData.GetharvestCount() == 4) {
            waitTutorialNumber = 4;//４になったら高品質チュートリアル
            waitTutorialTime = 2.0f;
        }
        // A nonzero harvestGroup harvests every plot in factoryGO with the same group, this one
        // included. Each plot's own Harvest checks whether it is ready, and entries without data
        // are skipped. Group 0 harvests this plot alone.
        if (factoryData.harvestGroup != 0) {
            foreach (var obj in FarmScene.FarmScript.factoryGO) {
                if (obj.Value.GetComponent<Factory>().factoryData == null) { continue; }
                if (factoryData.harvestGroup != obj.Value.GetComponent<Factory>().factoryData.harvestGroup) { continue; }
                obj.Value.GetComponent<Factory>().Harvest();
            }
        } else {
            Harvest();
        }
        pigFlag = false;
    }

    public void ClickPresentBox()
    {
        // A start time of 0 makes the elapsed time equal the whole current time value, far past
        // any grow period. The next HarvestCheck therefore finds the plot ready with full stock.
        UserData.SetGrowStartTime(factoryData.id, 0);
        openPresentBoxAnimatinFlag = true;
        UserData.SetOpenedPresentBox(factoryData.id);
    }

    public void Harvest()
    {
        if (!isEnableHarvest) { return; }

        BigInteger addGold = new BigInteger("0");
        int newTime = 0;
        // At full stock, maxGrowStock harvests are paid and the clock restarts at now, dropping
        // any extra time.
        if ((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) >= factoryData.growFinishTime * factoryData.maxGrowStock) {
            addGold = factoryData.harvestGold * (BigInteger)factoryData.maxGrowStock;
            newTime = Utils.GetUnixTime_JP();
        } else {
            // Otherwise only whole grow periods are paid and the remainder is kept by backdating
            // the new start time. With growFinishTime 60 and 150 seconds elapsed, 2 stocks are
            // paid and the start becomes now − 30, so the next stock arrives in 30 seconds.
            int soldOutStock = (int)((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) / factoryData.growFinishTime);
            int addTime = (int)((Utils.GetUnixTime_JP() - UserData.GetGrowStartTime(factoryData.id)) % factoryData.growFinishTime);
            addGold = factoryData.harvestGold * (BigInteger)soldOutStock;
            newTime = (Utils.GetUnixTime_JP() - addTime);
        }
        viewingRestTimeFactoryId = string.Empty;
        UserData.SetGrowStartTime(factoryData.id, newTime);
        Counter.AddTotalPoint(addGold);
        isEnableHarvest = false;
        // Re-arming the check makes HarvestCheck recompute the stage from the new start time. It
        // also switches ClickTarget2 off.
        needHarvestCheck = true;

        //消える
        transparentingFlag = true;
        transparentingTime = 0.5f;

        int coinCount = 15;
        CoinUp(addGold, coinCount);

        Sound.FarmHarvest(factoryData.soundFileName);
    }

    public float coinPositionAdjustX = 0, coinPositionAdjustY = 0; // コインが飛び出る位置を微調整
    public void CoinUp(BigInteger gold, int coinCount = 5)
    {
        // Maps this plot's local position into the Farm layout. It takes Field's position plus
        // this position scaled by Field/Sizer, and adds half of each manual adjustment on x and y.
        selfPosition.x = fFind("Field").localPosition.x + coinPositionAdjustX/2f + transformCache.localPosition.x * fFind("Field/Sizer").localScale.x;
        selfPosition.y = fFind("Field").localPosition.y + coinPositionAdjustY/2f + transformCache.localPosition.y * fFind("Field/Sizer").localScale.y;
        selfPosition.z = fFind("Field").localPosition.z + transformCache.localPosition.z * fFind("Field/Sizer").localScale.z;

        // Coin count is jumpCoinCount × level, except OilField_1, which uses jumpCoinCount alone.
        if (factoryData.id != "OilField_1") {
            CoinAnimation2.CoinUp(selfPosition,gold,factoryData.jumpCoinCount*factoryData.level);
        } else {
            CoinAnimation2.CoinUp(selfPosition, gold, factoryData.jumpCoinCount);
        }
    }

    private AnimalArea animalArea = null;

    /// <summary>
    /// Starting at 0 lets the first HarvestCheck run on the first frame instead of waiting.
    /// </summary>
    private float harvestCheckWait = 0;
    private bool needHarvestCheck = true;
    private int imageNumber;
    private int stockCount;

    private int presentBoxAnimationStep;
    private float presentBoxAnimatinTime;
    private Transform transformCache;
    private Transform farmTransform;

    /// <summary>
    /// Captured in Init and used as the base scale by every present-box animation step.
    /// </summary>
    private float gameObjectScale = 1.0f; // このオブジェクトのスケール値

    /// <summary>
    /// Idle squash-and-stretch on the Y axis for ready plants. Light mode, unready plots and the
    /// listed ids do not bounce.
    /// </summary>
    private void Animation_Bound(Transform TF)
    {
        if (UserData.GetFarmLightMode()) {
            return;
        }
        if (!isEnableHarvest) {
            return;
        }
        if (factoryData.id == "Wheat_2" ||
            factoryData.id == "Wheat_3" ||
            factoryData.id == "Wheat_6" ||
            factoryData.id == "Wheat_7" ||
            factoryData.id == "Strawberry_2" ||
            factoryData.id == "Strawberry_3" ||
            factoryData.id == "Strawberry_6" ||
            factoryData.id == "Strawberry_7" ||
            factoryData.id == "Corn_2" ||
            factoryData.id == "Corn_3" ||
            factoryData.id == "Corn_6" ||
            factoryData.id == "Corn_7" ||
            factoryData.id == "Cherry_2" ||
            factoryData.id == "Cherry_4" ||
            factoryData.id == "Cherry_6" ||
            factoryData.id == "Cherry_8" ||
            factoryData.id == "Cherry_10" ||
            factoryData.id == "Cherry_12" ||
            factoryData.id == "Honey_2" ||
            factoryData.id == "Honey_4" ||
            factoryData.id == "Honey_6" ||
            factoryData.id == "Sunflower_2" ||
            factoryData.id == "Sunflower_3" ||
            factoryData.id == "Sunflower_6" ||
            factoryData.id == "Sunflower_7" ||
            factoryData.id == "Tomato_2" ||
            factoryData.id == "Tomato_3" ||
            factoryData.id == "Tomato_6" ||
            factoryData.id == "Tomato_7" ||
            factoryData.id == "Grape_2" ||
            factoryData.id == "Grape_4" ||
            factoryData.id == "Grape_6" ||
            factoryData.id == "Grape_8" ||
            factoryData.id == "Watermelon_2" ||
            factoryData.id == "Watermelon_3" ||
            factoryData.id == "Watermelon_6" ||
            factoryData.id == "Watermelon_7" ||
            factoryData.id == "Stump_2" ||
            factoryData.id == "Stump_3" ||
            factoryData.id == "Stump_6" ||
            factoryData.id == "Stump_7" ||
            factoryData.id == "Pumpkin_2" ||
            factoryData.id == "Pumpkin_3" ||
            factoryData.id == "Pumpkin_6" ||
            factoryData.id == "Pumpkin_7" ||
            factoryData.id == "SatsutabaTree_2" ||
            factoryData.id == "SatsutabaTree_3" ||
            factoryData.id == "SatsutabaTree_6" ||
            factoryData.id == "SatsutabaTree_7") {
            return;
        }
        // Each 0.2-second segment between 1.0 and 2.3 seconds eases Y from its start value by its
        // change. The scale then holds until 7 seconds, when the clock wraps to 0 and the scale
        // resets to 1. The cycle therefore repeats every 7 seconds.
        animationTime += Time.deltaTime;
        if (animationTime < 1.0f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.QuadraticOut.Invoke(animationTime, 1.0f, -0.05f, 1.0f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 1.1f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.0f, 0.95f, 0.05f, 0.1f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 1.3f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.1f, 1.0f, -0.05f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 1.5f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.3f, 0.96f, 0.05f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 1.7f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.5f, 0.99f, -0.05f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 1.9f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.7f, 0.96f, 0.05f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 2.1f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 1.9f, 0.99f, -0.02f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime < 2.3f) {
            float scale = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(animationTime - 2.1f, 0.98f, 0.02f, 0.3f);
            TF.localScale = new Vector3(1.0f, scale, 1.0f);
        } else if (animationTime > 7.0f) {
            animationTime = 0;
            TF.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    private void PresentBoxAnimation()
    {
        // Runs one step per frame. Each step advances presentBoxAnimationStep and resets its own
        // timer once its duration has passed.
        switch (presentBoxAnimationStep) {
            case 0:
                PresentBoxAnimation_Step0();
                break;
            case 1:
                PresentBoxAnimation_Step1();
                break;
            case 2:
                PresentBoxAnimation_Step2();
                break;
            case 3:
                PresentBoxAnimation_Step3();
                break;
            case 4:
                PresentBoxAnimation_Step4();
                break;
            default:
                break;
        }
    }

    private void PresentBoxAnimation_Step0()
    {
        // Squashes Y from 1.0 toward 0.7 of the base scale over 0.5 seconds with a quadratic
        // ease-out.
        float animationTime = 0.5f;
        presentBoxAnimatinTime += Time.deltaTime;
        transformCache.localScale = new Vector3(gameObjectScale, net.talvira.cs.game.IndependentModules.Easing.QuadraticOut.Invoke(presentBoxAnimatinTime, 1.0f * gameObjectScale, -0.3f * gameObjectScale, animationTime), gameObjectScale);
        if (presentBoxAnimatinTime > animationTime) {
            presentBoxAnimationStep++;
            presentBoxAnimatinTime = 0;
        }
    }

    private void PresentBoxAnimation_Step1()
    {
        float animationTime = 0.1f;
        presentBoxAnimatinTime += Time.deltaTime;
        // Springs Y back up from 0.71 toward 1.01 of the base scale in 0.1 seconds.
        transformCache.localScale = new Vector3(gameObjectScale, net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0.71f * gameObjectScale, 0.3f * gameObjectScale, animationTime), gameObjectScale);
        if (presentBoxAnimatinTime > animationTime) {
            presentBoxAnimationStep++;
            presentBoxAnimatinTime = 0;
        }
    }

    private void PresentBoxAnimation_Step2()
    {
        float animationTime = 0.1f;
        presentBoxAnimatinTime += Time.deltaTime;
        // Squashes again from 0.99 toward 0.69. At the end it shows the flash at 0.1 scale and
        // plays the opening sound.
        transformCache.localScale = new Vector3(gameObjectScale, net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0.99f * gameObjectScale, -0.3f * gameObjectScale, animationTime), gameObjectScale);
        if (presentBoxAnimatinTime > animationTime) {
            presentBoxAnimationStep++;
            presentBoxAnimatinTime = 0;
            //フラッシュを表示
            tFind("flash_mini").localScale = new Vector3(0.1f,0.1f,0.1f);
            tFind("flash_mini").gameObject.SetActive(true);
            Sound.FarmOpenPresentBox();
        }
    }

    private void PresentBoxAnimation_Step3()
    {
        float animationTime = 0.1f;
        presentBoxAnimatinTime += Time.deltaTime;
        // Springs up while the flash grows by up to 3.5 and the box fades from alpha 1 to 0. At
        // the end, Y is set back to exactly the base scale.
        transformCache.localScale = new Vector3(gameObjectScale, net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0.71f * gameObjectScale, 0.3f * gameObjectScale, animationTime), gameObjectScale);
        tFind("flash_mini").localScale = new Vector3(0.1f + net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0, 3.5f, animationTime), 0.1f + net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0, 3.5f, animationTime), 0.1f + net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 0, 3.5f, animationTime));
        getUISprite("presentBox").alpha = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 1.0f, -1.0f, animationTime);
        if (presentBoxAnimatinTime > animationTime) {
            presentBoxAnimationStep++;
            presentBoxAnimatinTime = 0;
            transformCache.localScale = new Vector3(gameObjectScale, gameObjectScale, gameObjectScale);
        }
    }

    private void PresentBoxAnimation_Step4()
    {
        float animationTime = 1.0f;
        presentBoxAnimatinTime += Time.deltaTime;
        // Fades the flash from alpha 1 to 0 over 1 second. Update already runs the plot normally
        // during this step.
        getUISprite("flash_mini").alpha = net.talvira.cs.game.IndependentModules.Easing.Linear.Invoke(presentBoxAnimatinTime, 1.0f, -1.0f, animationTime);
        if (presentBoxAnimatinTime > animationTime) {
            presentBoxAnimationStep++;
            presentBoxAnimatinTime = 0;
        }
    }


    Dictionary<string, UISprite> uiSpriteCache = new Dictionary<string, UISprite>();
    Dictionary<string, UILabel> uiLabelCache = new Dictionary<string, UILabel>();
    /// <summary>
    /// Keyed by child path. A path that Find cannot resolve is cached as null and keeps returning
    /// null, which the ClickTarget2 checks rely on.
    /// </summary>
    Dictionary<string, Transform> cachedTransform = new Dictionary<string,Transform>();
    Dictionary<string, Transform> cachedFarmTransform = new Dictionary<string, Transform>();

    private Transform tFind(string name)
    {
        if (transformCache == null) {
            transformCache = transform;
        }
        if (!cachedTransform.ContainsKey(name)) {
            cachedTransform[name] = transformCache.Find(name);
        }
        return cachedTransform[name];
    }
    private Transform fFind(string name)
    {
        if (farmTransform == null) {
            // Resolves paths under the "Farm" layout rather than under this plot. The layout
            // transform and each result are cached on first use.
            farmTransform = com.dornetro.unityLibraries.LS.Control.layouts["Farm"].transform;
        }
        if (!cachedFarmTransform.ContainsKey(name)) {
            cachedFarmTransform[name] = farmTransform.Find(name);
        }
        return cachedFarmTransform[name];
    }

    private UISprite getUISprite(string objName)
    {
        if (!uiSpriteCache.ContainsKey(objName)) {
            // Components are cached per path, so each lookup runs GetComponent only once.
            uiSpriteCache[objName] = tFind(objName).GetComponent<UISprite>();
        }
        return uiSpriteCache[objName];
    }

    private UILabel getUILabel(string objName)
    {
        if (!uiLabelCache.ContainsKey(objName)) {
            uiLabelCache[objName] = tFind(objName).GetComponent<UILabel>();
        }
        return uiLabelCache[objName];
    }

}
