/*
 * Drives the client side of a raid boss mode: server login and boss loading, attacks and
 * multi-boss sweeps, prize and ranking rewards, and locally generated "Air" help requests that
 * imitate friends' requests. Entries with a positive id live on the server and go through
 * RaidBossSetting API calls, while entries with a negative id are Air requests kept in UserData
 * and resolved entirely on the device; Attack and PrizeGet route on that sign. Most calls fill
 * static state on scene scripts (effect settings, prize points, flags) before a server callback
 * switches scenes, so that state must be set before the scene change. Login is throttled by a
 * shared static timestamp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ScottGarland;
using static GirlSetting;
using static com.dornetro.unityLibraries.LS;

public class RaidBoss {
    /// <summary>
    /// Unix time (JP clock) of the last login attempt; compared with ServerCheckCycle to throttle
    /// ServerLogin.
    /// </summary>
    private static int ServerCheckTime = 0;
    /// <summary>
    /// Minimum seconds between throttled logins.
    /// </summary>
    private static int ServerCheckCycle = 60;
    /// <summary>
    /// Date string of the last PayCharaCheck run; it is static and unsaved, so the once-a-day rule
    /// holds only for the current process.
    /// </summary>
    private static string PayCharaCheckedDate = string.Empty;

    /// <summary>
    /// Real entries come from the server; Air entries are built on the device by ArrivesAirRequest
    /// and carry negative ids.
    /// </summary>
    public enum FriendType {
        Real,
        Air,
    }

    /// <summary>
    /// One boss as shown in lists. For Air entries bossHp, ownerName, restTime and
    /// selfAttackCount/selfTotalDamage are derived locally in GetRequestBossList, and restTime is
    /// always finishTime minus the current JP Unix time.
    /// </summary>
    public class RaidBossInformationBase {
        public int id = 0;
        public int campaignId = 0;
        public FriendType type = FriendType.Real;
        public string ownerUUID;
        public string ownerName;
        public int ownerAttackCount = 0;
        public BigInteger ownerTotalDamage;
        public int bossLevel = 0;
        public BigInteger bossMaxHp;
        public BigInteger bossHp;
        public float bossHpPercent = 0f;
        public int restTime = 0;
        public int finishTime = 0;
        public HelperBase[] helper;
        public int prizeId = 0;
        public int prizeGachaPoint = 0;
        public int selfAttackCount = 0;
        public BigInteger selfTotalDamage;
        public int isRankingPointSent = 0;
    }

    /// <summary>
    /// One participant in a boss; for Air entries index 0 is the player and indexes 1 to 9 are
    /// simulated friends, with airAttackTime holding when the simulated attack lands.
    /// </summary>
    public class HelperBase {
        public FriendType type = FriendType.Real;
        public string UUID;
        public string name;
        public int attackCount = 0;
        public BigInteger totalDamage;
        public int airAttackTime = 0;
    }

    public class RankingDataBase {
        public string playerId;
        public string name;
        public int rank = 0;
        public int point = 0;
        public int campaignId = 0;
        public int campaignStartTime = 0;
        public int campaignEndTime = 0;
    }

    public enum RaidBossPrizeType {
        Booster,
        Gold,
    }

    public class RaidBossPrizeSettingBase {
        public int odds = 0;
        public RaidBossPrizeType type = RaidBossPrizeType.Booster;
        public int boosterTarget = 0;
        public BigInteger boosterEffective;
        public int goldSecond = 0;
    }



    /// <summary>
    /// Returns early without calling successChainAction when throttled, so callers relying on the
    /// chain must pass antiRegulation true to force it.
    /// </summary>
    public static void ServerLogin(System.Action successChainAction, bool antiRegulation = false) {
        if (!antiRegulation) {
            // Within 60 seconds of the previous attempt, e.g. last at 1000 and now 1059, nothing
            // happens; at 1060 the login proceeds.
            if (ServerCheckTime + ServerCheckCycle > Utils.GetUnixTime_JP()) {
                return;
            }
        }

        // The timestamp is stored before the name check and the API call, so a failed or rejected
        // attempt still starts a new 60 second window.
        ServerCheckTime = Utils.GetUnixTime_JP();

        string gameUserName = UserData.getUserName();
        // Without a game user name there is no login identity, so the error handler runs instead.
        if (gameUserName == string.Empty) {
            RaidBossSetting.ServerErrorAction();
            return;
        }

        // The login key joins the device UUID and app id with an underscore.
        RaidBossSetting.API_Login(
          Globals.UUID + "_" + Globals.dornetroAppId,
          gameUserName,
          successChainAction
        );

    }

    /// <summary>
    /// Loads the player's own boss, fills the fields the server data lacks, pushes it to the top
    /// screen and then gives ArrivesAirRequest a chance to spawn new Air requests.
    /// </summary>
    public static void GetSelfBossData() {
        RaidBossSetting.API_LoadRaidBossData(() => {
            RaidBossInformationBase raidBossData = RaidBossSetting.raidBossInformation;
            // A null result is still assigned to selfBoss below, which leaves the top screen
            // without an own boss.
            if (raidBossData != null) {
                raidBossData.type = FriendType.Real;
                raidBossData.ownerUUID = Globals.UUID;
                raidBossData.ownerName = UserData.getUserName();
                raidBossData.bossHpPercent = GetHpPercent(raidBossData.bossHp, raidBossData.bossMaxHp);
                // Negative once finishTime has passed.
                raidBossData.restTime = raidBossData.finishTime - Utils.GetUnixTime_JP();
            }
            RaidBossScene.RaidBossTopScript.selfBoss = raidBossData;
            RaidBossScene.RaidBossTopScript.SetListImage();

            //Arrivea(空からくるやつ)の処理
            ArrivesAirRequest();
        });
    }

    /// <summary>
    /// Recomputes the notice flags before reloading: the request flag turns true when any unexpired
    /// Air request has not been acknowledged through its "noticeCheckedRequest_" status key.
    /// </summary>
    public static void CheckBossData(System.Action successChainAction) {
        RaidBossSetting.noCheckNoticeSelfBoss = false;
        RaidBossSetting.noCheckNoticeRequest = false;

        List<RaidBossInformationBase> requestAirFriend = UserData.GetRequestAirFriend();
        foreach (RaidBossInformationBase airRequestData in requestAirFriend) {
            // Expired Air requests never raise the notice flag.
            if (airRequestData.finishTime < Utils.GetUnixTime_JP()) {
                continue;
            }
            //未通知ならフラグをtrue
            if (UserData.GetRaidBossStatusBool("noticeCheckedRequest_" + airRequestData.id) == false) {
                RaidBossSetting.noCheckNoticeRequest = true;
            }
        }

        RaidBossSetting.API_LoadRaidBossData(() => {
            successChainAction();
            return;
        });
    }

    /// <summary>
    /// Builds the combined request list with Air requests first, then server requests, deriving HP,
    /// names and remaining time for each entry.
    /// </summary>
    public static RaidBossInformationBase[] GetRequestBossList() {
        List<RaidBossInformationBase> requestList = new List<RaidBossInformationBase>();

        //空からくるやつ
        List<RaidBossInformationBase> requestAirFriend = UserData.GetRequestAirFriend();
        foreach (RaidBossInformationBase x in requestAirFriend) {
            requestList.Add(x);
        }
        // Air entries store only damage, so current HP is rebuilt as max HP for the level minus
        // owner damage minus every helper's damage.
        for (int i = 0; i < requestList.Count; i++) {
            requestList[i].type = FriendType.Air;
            // Every ownerUUID must be a key of airFriends, otherwise the dictionary lookup throws.
            requestList[i].ownerName = RaidBossSetting.airFriends[requestList[i].ownerUUID];
            requestList[i].bossMaxHp = new BigInteger(RaidBossSetting.GetBossMaxHpData(requestList[i].bossLevel));
            requestList[i].bossHp = requestList[i].bossMaxHp;
            requestList[i].bossHp -= requestList[i].ownerTotalDamage;
            requestList[i].restTime = requestList[i].finishTime - Utils.GetUnixTime_JP();
            if (requestList[i].helper != null) {
                // Reads exactly ten helpers, matching the ten-slot array ArrivesAirRequest builds.
                for (int j = 0; j < 10; j++) {
                    if (requestList[i].helper[j].UUID == Globals.UUID) {
                        requestList[i].helper[j].name = UserData.getUserName();
                    } else {
                        requestList[i].helper[j].name = RaidBossSetting.airFriends[requestList[i].helper[j].UUID];
                    }
                    requestList[i].bossHp -= requestList[i].helper[j].totalDamage;
                    // Clamps at zero after each helper so an overkill does not produce a negative
                    // HP; e.g. max 1000, owner 300, helpers 500 and 400 gives 200 and then 0.
                    if (requestList[i].bossHp < 0) { requestList[i].bossHp = 0; }
                    // The helper carrying the player's UUID supplies the player's own attack count
                    // and damage for the list.
                    if (requestList[i].helper[j].UUID == Globals.UUID) {
                        requestList[i].selfAttackCount = requestList[i].helper[j].attackCount;
                        requestList[i].selfTotalDamage = requestList[i].helper[j].totalDamage;
                    }
                }
            }
            requestList[i].bossHpPercent = GetHpPercent(requestList[i].bossHp, requestList[i].bossMaxHp);
        }

        //リクエスト
        foreach (RaidBossInformationBase x in RaidBossSetting.requestBossInformation) {
            // RaidBossInformationBase is a class, so this is the same object held in
            // requestBossInformation, and the two values set below are written into that shared
            // entry.
            RaidBossInformationBase copy = x;
            copy.restTime = copy.finishTime - Utils.GetUnixTime_JP();
            copy.bossHpPercent = GetHpPercent(copy.bossHp, copy.bossMaxHp);
            requestList.Add(copy);
        }

        return requestList.ToArray();
    }

    /// <summary>
    /// Prepares the battle scene's prize and effect state, then either resolves an Air attack
    /// locally (negative id) or sends the damage to the server and opens the battle scene from its
    /// callback.
    /// </summary>
    public static void Attack(int raidbossId, BigInteger bossHp, BigInteger bossMaxHp, int bossLevel, bool isSelfBoss) {
        RaidBossBattleScene.RaidBossBattleScript.directPrizeId = 0;
        // Base point is 200 plus level minus one; attacking someone else's boss halves it with
        // integer division, e.g. level 10 gives 209 and then 104.
        RaidBossBattleScene.RaidBossBattleScript.directPrizePoint = GetGachaPointByBossLevel(bossLevel);
        if (isSelfBoss == false) {
            RaidBossBattleScene.RaidBossBattleScript.directPrizePoint /= 2;
        }
        RaidBossBattleScene.RaidBossBattleScript.directPrizeBossLevel = bossLevel;

        //演出情報の格納
        RaidBossBattleScene.RaidBossBattleScript.effectSetting = new RaidBossBattleScene.RaidBossBattleScript.EffectSetting();
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.maxHp = bossMaxHp;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.startHp = bossHp;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.bossType = RaidBossSetting.bossType;
        // The common dragon and slime effects are shown only when their status level is nonzero.
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.enableCommonDragon = !(UserData.GetRaidBossStatusInt("common1Level") == 0);
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.enableCommonSlime = !(UserData.GetRaidBossStatusInt("common2Level") == 0);


        //Arriveの仕分け
        if (raidbossId < 0) {
            AttackToAirRequest(raidbossId, bossHp);
            return;
        }

        //ダメージを計算 = 残りHP / ステーキ赤1個で減らせる
        BigInteger DetectableDamage = RaidBossSetting.GetDamage(bossHp);

        //サーバの情報を更新
        RaidBossSetting.API_Attack(raidbossId, DetectableDamage.ToString(), () => {
            SceneControl.ChangeSceneWithBlackOut("RaidBossBattleScene", "RaidBossBattle", false);
        });
    }

    /// <summary>
    /// Sweeps consecutive bosses starting from the current one, awarding gacha points for each boss
    /// one computed hit would finish, and reports the result to the server before showing the
    /// result scene.
    /// </summary>
    public static void Musou(int raidbossId, BigInteger bossHp, BigInteger bossMaxHp, int bossLevel, bool isSelfBoss) {
        //演出情報の格納
        RaidBossBattleScene.RaidBossBattleScript.effectSetting = new RaidBossBattleScene.RaidBossBattleScript.EffectSetting();


        BigInteger totalDamage = 0;
        int totalPoint = 0;
        // At most 100 bosses; the first uses the current HP, later ones the full max HP for level
        // plus i.
        for (int i = 0; i < 100; i++) {
            BigInteger hp;
            if (i == 0) { hp = bossHp; }
            else { hp = new BigInteger(RaidBossSetting.GetBossMaxHpData(bossLevel + i)); }
            // totalDamage is reassigned on every pass, so after the loop it holds the damage
            // computed for the last boss examined, and that is the value API_Musou receives.
            totalDamage = RaidBossSetting.GetDamage(hp);
            // Stops at the first boss the hit cannot finish; that boss earns no points. E.g.
            // levels 5 and 6 finished, 7 not: points 204 + 205 = 409.
            if (totalDamage < hp) { break; }
            totalPoint += GetGachaPointByBossLevel(bossLevel + i);
        }



        //ガチャポイント付与
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            UserData.AddRaidBossGachaPoint(totalPoint);
        }

        //サーバの情報を更新
        RaidBossSetting.API_Musou(raidbossId, totalDamage.ToString(), () => {
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "MusouResult", false);
        });
    }

    /// <summary>
    /// Like Musou but the boss count and number of hits per boss come from tables indexed by the
    /// saved "oniMusouLevel" status.
    /// </summary>
    public static void OniMusou(int raidbossId, BigInteger bossHp, BigInteger bossMaxHp, int bossLevel, bool isSelfBoss) {
        //演出情報の格納
        RaidBossBattleScene.RaidBossBattleScript.effectSetting = new RaidBossBattleScene.RaidBossBattleScript.EffectSetting();


        BigInteger totalDamage = 0;
        int totalPoint = 0;
        // The loop bound is oniMusouBossCount for the current level, and the same value is sent to
        // the server below.
        for (int i = 0; i < RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")]; i++) {
            BigInteger hp;
            if (i == 0) { hp = bossHp; }
            else { hp = new BigInteger(RaidBossSetting.GetBossMaxHpData(bossLevel + i)); }
            totalDamage = RaidBossSetting.GetDamage(hp);
            // Each boss gets a first hit and, if still alive, a second hit computed on the
            // remaining HP; points go only to bosses that fall.
            if (totalDamage >= hp) {
                totalPoint += GetGachaPointByBossLevel(bossLevel + i);
            } else {
                totalDamage += RaidBossSetting.GetDamage(hp - totalDamage);
                if (totalDamage >= hp) {
                    totalPoint += GetGachaPointByBossLevel(bossLevel + i);
                } else {
                    // A third hit is allowed only when the damage-count table for this level is 3
                    // or more; continue skips the break so the sweep moves to the next boss.
                    if (RaidBossSetting.oniMusouDamageCount[UserData.GetRaidBossStatusInt("oniMusouLevel")] >= 3) {
                        totalDamage += RaidBossSetting.GetDamage(hp - totalDamage);
                        if (totalDamage >= hp) {
                            totalPoint += GetGachaPointByBossLevel(bossLevel + i);
                            continue;
                        }
                    }
                    // The first boss that survives all allowed hits ends the sweep, and
                    // totalDamage then holds the damage dealt to that boss.
                    break;
                }
            }
        }



        //ガチャポイント付与
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            UserData.AddRaidBossGachaPoint(totalPoint);
        }

        //サーバの情報を更新
        RaidBossSetting.API_OniMusou(raidbossId, totalDamage.ToString(), RaidBossSetting.oniMusouBossCount[UserData.GetRaidBossStatusInt("oniMusouLevel")], () => {
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "MusouResult", false);
        });
    }

    /// <summary>
    /// Applies an attack on an Air request to the locally saved list, then opens the battle scene;
    /// if no entry has the id nothing is saved and the scene is not changed.
    /// </summary>
    static void AttackToAirRequest(int raidbossId, BigInteger bossHp) {
        List<RaidBossInformationBase> requestAirFriend = UserData.GetRequestAirFriend();
        int matchingIndex = -1;
        RaidBossInformationBase raidBossBase = new RaidBossInformationBase();
        for (int i = 0; i < requestAirFriend.Count; i++) {
            if (requestAirFriend[i].id != raidbossId) { continue; }
            matchingIndex = i;
            raidBossBase = requestAirFriend[i];

            //初攻撃でなければスタミナを消費する
            if (raidBossBase.helper[0].attackCount != 0) {
                RaidBossSetting.API_UseStamina();
            }

            //ダメージを計算 = 残りHP / ステーキ赤1個で減らせる
            BigInteger DetectableDamage = RaidBossSetting.GetDamage(bossHp);

            //残りの体力を消しきったら2番になる
            if (bossHp <= DetectableDamage) {
                RaidBossBattleScene.RaidBossBattleScript.directPrizePoint /= 2;
                RaidBossBattleScene.RaidBossBattleScript.directPrizeId = raidbossId;
            }
            //攻撃回数を増やす
            raidBossBase.helper[0].attackCount += 1;
            raidBossBase.helper[0].totalDamage += DetectableDamage;
            break;
        }
        if (matchingIndex == -1) { return; }
        // The edited entry is put back and the whole list saved, so the added attack count and
        // damage persist.
        requestAirFriend[matchingIndex] = raidBossBase;
        UserData.SaveAirRequestData(requestAirFriend);

        SceneControl.ChangeSceneWithBlackOut("RaidBossBattleScene", "RaidBossBattle", false);
    }

    /// <summary>
    /// Sets up the prize screen for the own boss and sends a fixed damage string to the server,
    /// then returns to the top scene.
    /// </summary>
    public static void Debug_Attack_Death(int raidbossId, int bossLevel, int gachaPoint) {
        RaidBossScene.RaidBossPrizeGetScript.selfBossFlag = true;
        RaidBossScene.RaidBossPrizeGetScript.selfBossLevel = bossLevel;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = gachaPoint;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 1;
        RaidBossSetting.API_Attack(raidbossId, "644108847373185000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000", () => {
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop", false);
        });
    }

    /// <summary>
    /// After the server records the help request, GetSelfBossData reloads the own boss and may
    /// spawn Air requests before the caller's chain continues.
    /// </summary>
    public static void HelpRequest(int raidbossId, int raidbossLevel, System.Action successChainAction) {
        RaidBossSetting.API_HelpRequest(raidbossId, raidbossLevel, () => {
            GetSelfBossData();
            successChainAction();
        });
    }

    /// <summary>
    /// Spawns zero to two simulated friend requests, subject to a three minute cooldown, a
    /// night-hour pause, a cap of five entries and an active campaign.
    /// </summary>
    public static void ArrivesAirRequest() {
        //空から来る奴5枠
        List<RaidBossInformationBase> requestAirFriend = UserData.GetRequestAirFriend();

        if (UserData.GetRaidBossStatusInt("nextAirRequestTime") > Utils.GetUnixTime_JP()) {
            return;
        }

        // Uses the device's local hour: from 2:00 to 7:59 no requests are created.
        if (System.DateTime.Now.Hour == 2 ||
            System.DateTime.Now.Hour == 3 ||
            System.DateTime.Now.Hour == 4 ||
            System.DateTime.Now.Hour == 5 ||
            System.DateTime.Now.Hour == 6 ||
            System.DateTime.Now.Hour == 7
            ) {
            return;
        }

        if (requestAirFriend.Count >= 5) {
            return;
        }

        //開催中でなければ
        if (RaidBossSetting.currentCampaignId == 0) {
            return;
        }

        // The cooldown is stored only after all checks pass, so blocked calls do not push the next
        // attempt back.
        UserData.SetRaidBossStatusInt("nextAirRequestTime", Utils.GetUnixTime_JP() + 3 * 60);

        // Unity's integer Random.Range excludes the maximum, so loopCount is 0, 1 or 2 and some
        // calls create nothing.
        int loopCount = UnityEngine.Random.Range(0, 3);
        for (int j = 1; j <= loopCount; j++) {
            List<string> drawList = new List<string>();
            int kuzi = 0;
            // Draws distinct "A_" keys from 1 to airFriends.Count, skipping friends that already
            // own an Air request, with up to 1000 draws to collect 11.
            while (drawList.Count < 11) {
                kuzi++;
                if (kuzi > 1000) { break; }
                int number = UnityEngine.Random.Range(1, RaidBossSetting.airFriends.Count + 1);
                bool flag = false;
                foreach (RaidBossInformationBase airRequestData in requestAirFriend) {
                    //同じフレンドが対象なら抽選しなおす
                    if (airRequestData.ownerUUID == "A_" + number) {
                        flag = true;
                        continue;
                    }
                }
                if (flag) { continue; }
                //既に出たのを後でもう一度出さないように
                if (drawList.IndexOf("A_" + number) != -1) { continue; }
                drawList.Add("A_" + number);
            }
            // When too few were drawn the list is topped up in order from "A_1", now ignoring
            // existing owners; ten entries are needed because drawList[0] becomes the owner and 1
            // to 9 the helpers, which requires airFriends to hold at least ten friends.
            if (drawList.Count < 10) {
                for (int i = 1; i <= RaidBossSetting.airFriends.Count; i++) {
                    //既に出たのを後でもう一度出さないように
                    if (drawList.IndexOf("A_" + i) != -1) { continue; }
                    drawList.Add("A_" + i);
                    if (drawList.Count >= 10) {
                        break;
                    }
                }
            }

            RaidBossInformationBase content = new RaidBossInformationBase();

            // The negative id marks the entry as an Air request; subtracting j keeps ids from one
            // call distinct, e.g. now 1700000000 gives -1700000001 and -1700000002.
            content.id = 0 - Utils.GetUnixTime_JP() - j;
            content.campaignId = RaidBossSetting.currentCampaignId;
            content.ownerUUID = drawList[0];
            // The request stays open between 500 and 4999 seconds.
            content.finishTime = Utils.GetUnixTime_JP() + UnityEngine.Random.Range(500, 5000);
            int addLv = 0;
            // Picks the first range whose key reaches reinforceDeflateCount and draws a level
            // above the previous range's value; e.g. ranges {5:10, 10:20} with count 7 give a
            // level from 11 to 20.
            foreach (KeyValuePair<int, int> kvp in RaidBossSetting.airRequestBossLevelRange) {
                if (kvp.Key >= RaidBossSetting.reinforceDeflateCount) {
                    content.bossLevel = UnityEngine.Random.Range(addLv + 1, kvp.Value + 1);
                    break;
                }
                addLv = kvp.Value;
            }


            // One to five helpers actually deal damage; the remaining helper slots stay at zero
            // damage.
            int helperCount = UnityEngine.Random.Range(1, 6);
            // totalPercent (20 to 39) is a share of max HP split between helpers, and the owner
            // independently gets 1 to totalPercent-1 percent as prior damage.
            int totalPercent = UnityEngine.Random.Range(20, 40);
            int ownerPercent = UnityEngine.Random.Range(1, totalPercent);
            BigInteger ownerTotalDamage = (new BigInteger(RaidBossSetting.GetBossMaxHpData(content.bossLevel)) * ownerPercent) / 100;
            content.ownerTotalDamage = ownerTotalDamage;
            content.ownerAttackCount = 1;
            int[] percents = new int[helperCount];
            // Each helper but the last takes a random part of what is left and the last takes the
            // rest; e.g. total 30 with three helpers: 10, then 5, then 15.
            for (int i = 1; i < helperCount; i++) {
                percents[i - 1] = UnityEngine.Random.Range(1, totalPercent);
                if (percents[i - 1] < 0) {
                    percents[i - 1] = 0;
                }
                totalPercent -= percents[i - 1];
            }
            percents[helperCount - 1] = totalPercent;
            totalPercent -= ownerPercent;
            // Always ten slots, as GetRequestBossList expects: slot 0 is the player, slots 1 to 9
            // are drawn friends.
            HelperBase[] helper = new HelperBase[10] {
                //自分
                new HelperBase(),
                //NPC9人
                new HelperBase(), new HelperBase(), new HelperBase(), new HelperBase(), new HelperBase(),
                new HelperBase(), new HelperBase(), new HelperBase(), new HelperBase(),
            };
            helper[0].UUID = Globals.UUID;
            // Each slot is replaced with a fresh object; only slots 1 to helperCount get a damage
            // share and an attack time.
            for (int i = 1; i <= 9; i++) {
                helper[i] = new HelperBase();
                helper[i].UUID = drawList[i];
                if (i <= helperCount) {
                    float random1 = UnityEngine.Random.Range(4f, 70f);
                    // Squaring a value from 4 to 70 spreads attack times from about 13 to 3920
                    // seconds ahead, weighted toward early times.
                    helper[i].airAttackTime = (int)Utils.GetUnixTime_JP() + (int)(random1 * random1 * 0.8f);
                    helper[i].totalDamage = new BigInteger(RaidBossSetting.GetBossMaxHpData(content.bossLevel)) * percents[i - 1] / 100;
                }
            }
            content.helper = helper;

            UserData.SaveNewAirRequest(content);
            // Raises the notice flag so the new request is flagged as unread.
            RaidBossSetting.noCheckNoticeRequest = true;
        }
    }

    /// <summary>
    /// Asks the server to refill stamina and only in its callback charges 100 stones; on success
    /// stamina is set to 3 locally and the UI refreshed, and on too few stones the error popup
    /// opens.
    /// </summary>
    public static void StaminaMax() {
        int staminaPrice = 100;
        //スタミナを最大にする
        RaidBossSetting.API_StaminaMax(() => {
            //ステーキ赤でスタミナ最大のために必要な支払ステーキ赤を取得
            GentlemanStone.UseStone(
            staminaPrice,
            "BuyRaidBossStamibaMax",
            () => {
                //スタミナの設定
                RaidBossSetting.stamina = 3;
                RaidBossSetting.staminaRestoreRestTime = 0;

                Sound.RaidBoss_StaminaMax();
                RaidBossScene.RaidBossTopScript.SetListImage();
                //ステーキ赤の値を再設定
                GentlemanStone.SetGentlemanStoneImages();
            },
            () => {
                //ステーキ赤が足りなかった時
                Control.subLayouts["PopUp_Error"].SetActive(true);
            }
            );
        });
    }

    /// <summary>
    /// Negative ids are Air prizes resolved locally; otherwise points are added only after the
    /// server confirms the claim, then the prize scene opens.
    /// </summary>
    public static void PrizeGet(int prizeId, int getPoint, int bossLevel, bool selfBossFlag = false) {
        RaidBossScene.RaidBossPrizeGetScript.selfBossFlag = selfBossFlag;
        RaidBossScene.RaidBossPrizeGetScript.selfBossLevel = bossLevel;
        if (prizeId < 0) {
            PrizeGetAirRequest(prizeId);
            return;
        }
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = getPoint;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 1;
        RaidBossSetting.API_PrizeGet(prizeId, () => {
            UserData.AddRaidBossGachaPoint(getPoint);
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet", false);
        });
    }

    /// <summary>
    /// Awards half of the stored prize gacha point, sends its ranking point and deletes the
    /// request; an unknown id still opens the prize scene with zero points.
    /// </summary>
    static void PrizeGetAirRequest(int raidbossId) {
        List<RaidBossInformationBase> requestAirFriend = UserData.GetRequestAirFriend();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = 0;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 1;

        for (int i = 0; i < requestAirFriend.Count; i++) {
            if (requestAirFriend[i].id != raidbossId) { continue; }
            // Integer division, e.g. 209 gives 104.
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = requestAirFriend[i].prizeGachaPoint / 2;

            UserData.SendAirRequestRankingPoint(raidbossId);
            UserData.AddRaidBossGachaPoint(requestAirFriend[i].prizeGachaPoint / 2);
            UserData.DeleteAirRequest(raidbossId);
            break;
        }

        SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet", false);
    }

    /// <summary>
    /// Claims several prizes keyed by boss id with point values: keys zero or below are handled
    /// locally first, then positive keys go to the server one call each.
    /// </summary>
    public static void AllPrizeGet(Dictionary<int, int> prizeList, int bossLevel, bool selfBossFlag) {
        RaidBossScene.RaidBossPrizeGetScript.selfBossFlag = selfBossFlag;
        RaidBossScene.RaidBossPrizeGetScript.selfBossLevel = bossLevel;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = 0;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 0;

        int airCount = 0;
        foreach (KeyValuePair<int, int> KV in prizeList) {
            // Local claims are synchronous, so their points and deletions are done before any
            // server call is made.
            if (KV.Key > 0) { continue; }
            airCount++;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint += KV.Value;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount += 1;
            UserData.SendAirRequestRankingPoint(KV.Key);
            UserData.AddRaidBossGachaPoint(KV.Value);
            UserData.DeleteAirRequest(KV.Key);
        }

        int count = 0;
        foreach (KeyValuePair<int, int> KV in prizeList) {
            if (KV.Key < 0) { continue; }
            count++;
            // count keeps changing while the callbacks wait, so its value at issue time is copied;
            // the callback whose copy equals the number of server prizes switches scenes.
            int count_copy = count;
            // The number of server-side prizes, e.g. five entries with two local gives 3.
            int prizeListCount_copy = prizeList.Count - airCount;
            int KV_Value_Copy = KV.Value;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint += KV_Value_Copy;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount += 1;
            RaidBossSetting.API_PrizeGet(KV.Key, () => {
                UserData.AddRaidBossGachaPoint(KV_Value_Copy);
                // Only the callback of the last call issued triggers the scene change, whatever
                // order the callbacks arrive in.
                if (count_copy == prizeListCount_copy) {
                    SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet", false);
                }
            });
        }
        // With no server prizes no callback would change the scene, so it is done here.
        if (count == 0) {
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet", false);
        }
    }

    /// <summary>
    /// Loads the player's own rank first, then the ranking list, and continues only after both
    /// succeed.
    /// </summary>
    public static void GetRankingData(int rankingIndex, System.Action successChainAction) {
        RaidBossSetting.API_SelfRankData(rankingIndex, () => {
            RaidBossSetting.API_RankingListGet(rankingIndex, () => {
                successChainAction();
            });
        });
    }

    /// <summary>
    /// Grants one reward per campaign for ranks 1 to 5000 and marks the campaign claimed before
    /// opening the reward scene.
    /// </summary>
    public static void RankingPrizeGet(int campaignId, int rank) {
        //ボスデータが無ければ何もしない
        if (campaignId == 0) { return; }
        //ランキングの順位が無効な値なら何もしない
        if (rank == 0) { return; }
        //ランキングの順位が対象外なら何もしない
        if (rank > 5000) { return; }
        //取得済みなら何もしない
        if (UserData.GetRaidBossStatusBool("rankingPrizeGet_" + campaignId) == true) { return; }

        // 10 means the fallback reward of current total PPS times 3000 points.
        int getPrizeId = 10;
        if (RaidBossSetting.GetBossTypeByCampaignId(campaignId) == "Dragon") {
            // Checks run from widest to narrowest rank, so a later match overrides an earlier one
            // and the best unowned reward wins; e.g. rank 200 with chara20boost owned and
            // MagicianMary not gives 2.
            if (rank <= 2000 && UserData.RaidBossBonus["chara18boost"] == false) { getPrizeId = 5; }
            if (rank <= 1500 && UserData.RaidBossBonus["chara19boost"] == false) { getPrizeId = 4; }
            if (rank <= 1000 && UserData.RaidBossBonus["chara20boost"] == false) { getPrizeId = 3; }
            if (rank <= 300 && UserData.RaidBossBonus["MagicianMary"] == false) { getPrizeId = 2; }
            if (rank <= 50 && UserData.RaidBossBonus["Lauren"] == false) { getPrizeId = 1; }

            if (getPrizeId == 10) {
                Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * 3000);
            } else if (getPrizeId == 9) {
                UserData.RaidBossBonus["chara13boost"] = true;
            } else if (getPrizeId == 8) {
                UserData.RaidBossBonus["chara15boost"] = true;
            } else if (getPrizeId == 7) {
                UserData.RaidBossBonus["chara16boost"] = true;
            } else if (getPrizeId == 6) {
                UserData.RaidBossBonus["chara17boost"] = true;
            } else if (getPrizeId == 5) {
                UserData.RaidBossBonus["chara18boost"] = true;
            } else if (getPrizeId == 4) {
                UserData.RaidBossBonus["chara19boost"] = true;
            } else if (getPrizeId == 3) {
                UserData.RaidBossBonus["chara20boost"] = true;
            } else if (getPrizeId == 2) {
                UserData.RaidBossBonus["MagicianMary"] = true;
            } else if (getPrizeId == 1) {
                UserData.RaidBossBonus["Lauren"] = true;
            }

            RaidBossScene.RaidBossRankingPrizeScript.bossType = "Dragon";
        } else {
            // The same tiers for the non-Dragon boss type, with its own set of bonus keys.
            if (rank <= 2000 && UserData.RaidBossBonus["chara8boost"] == false) { getPrizeId = 5; }
            if (rank <= 1500 && UserData.RaidBossBonus["chara9boost"] == false) { getPrizeId = 4; }
            if (rank <= 1000 && UserData.RaidBossBonus["chara10boost"] == false) { getPrizeId = 3; }
            if (rank <= 300 && UserData.RaidBossBonus["MagicianLayla"] == false) { getPrizeId = 2; }
            if (rank <= 50 && UserData.RaidBossBonus["Avery"] == false) { getPrizeId = 1; }

            if (getPrizeId == 10) {
                Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * 3000);
            } else if (getPrizeId == 9) {
                UserData.RaidBossBonus["chara1boost"] = true;
            } else if (getPrizeId == 8) {
                UserData.RaidBossBonus["chara2boost"] = true;
            } else if (getPrizeId == 7) {
                UserData.RaidBossBonus["chara5boost"] = true;
            } else if (getPrizeId == 6) {
                UserData.RaidBossBonus["chara6boost"] = true;
            } else if (getPrizeId == 5) {
                UserData.RaidBossBonus["chara8boost"] = true;
            } else if (getPrizeId == 4) {
                UserData.RaidBossBonus["chara9boost"] = true;
            } else if (getPrizeId == 3) {
                UserData.RaidBossBonus["chara10boost"] = true;
            } else if (getPrizeId == 2) {
                UserData.RaidBossBonus["MagicianLayla"] = true;
            } else if (getPrizeId == 1) {
                UserData.RaidBossBonus["Avery"] = true;
            }

            RaidBossScene.RaidBossRankingPrizeScript.bossType = "Slime";
        }


        RaidBossScene.RaidBossRankingPrizeScript.getPrize = getPrizeId;

        // Saved before the scene change so a repeat call returns early through the claimed check.
        UserData.SetRaidBossStatusBool("rankingPrizeGet_" + campaignId, true);

        SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRankingPrize", false);
    }

    /// <summary>
    /// Checks ranking 1 and, only when its rank is outside 1 to 4999, ranking 2; IsAction gets the
    /// ranking index, rank and campaign id of an unclaimed eligible result.
    /// </summary>
    public static void IsRankingPrize(Action<int, int, int> IsAction) {
        RaidBossSetting.API_SelfRankData(1, () => {
            if (RaidBossSetting.selfRankingData.rank != 0 && RaidBossSetting.selfRankingData.rank < 5000) {
                // If ranking 1 qualifies but is already claimed, ranking 2 is not checked.
                if (UserData.GetRaidBossStatusBool("rankingPrizeGet_" + RaidBossSetting.selfRankingData.campaignId) == false) {
                    IsAction(1, RaidBossSetting.selfRankingData.rank, RaidBossSetting.selfRankingData.campaignId);
                }
            } else {
                RaidBossSetting.API_SelfRankData(2, () => {
                    if (RaidBossSetting.selfRankingData.rank != 0 && RaidBossSetting.selfRankingData.rank < 5000) {
                        if (UserData.GetRaidBossStatusBool("rankingPrizeGet_" + RaidBossSetting.selfRankingData.campaignId) == false) {
                            IsAction(2, RaidBossSetting.selfRankingData.rank, RaidBossSetting.selfRankingData.campaignId);
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// Sends the sum of the attack per second of the strongest eight battle members, with their
    /// ids, as the player record.
    /// </summary>
    public static void AddPlayerRecord() {
        List<RealGirlData> CharacterList = new List<RealGirlData>();
        List<RealGirlData> EightCharacterData = new List<RealGirlData>();
        for (int i = 1; i <= GirlId.maxId; i++) {
            RealGirlData tmp = BattleMemberController.GetBattleMemberRealGirlData(i);
            if (tmp == null) { continue; }
            CharacterList.Add(tmp);
        }
        // Selection sort by descending attack per second: each pass takes the strongest member not
        // yet picked, comparing against a placeholder that starts at zero.
        for (int i = 1; i <= CharacterList.Count; i++) {
            RealGirlData realGirlData = new RealGirlData();
            realGirlData.attackPerSecond = 0;
            foreach (RealGirlData girl in CharacterList) {
                if (realGirlData.attackPerSecond < girl.attackPerSecond) {
                    if (EightCharacterData.IndexOf(girl) != -1) { continue; }
                    realGirlData = girl;
                }
            }
            EightCharacterData.Add(realGirlData);
        }

        BigInteger topRecord = 0;
        // Builds JSON by hand, e.g. ids 3, 7 and 12 give {"charas":[3,7,12]}.
        string party = "{\"charas\":[";
        // Fewer than eight members sends all of them.
        for (int i = 0; i < 8; i++) {
            if (EightCharacterData.Count < i + 1) {
                break;
            }
            if (i != 0) {
                party += ",";
            }
            topRecord += EightCharacterData[i].attackPerSecond;
            party += EightCharacterData[i].id;
        }
        party += "]}";

        RaidBossSetting.API_AddPlayerRecord(topRecord.ToString(), party);
    }

    /// <summary>
    /// At most once per day per run, and only for players with a server player id, asks the server
    /// for purchased characters and turns each known code into its bonus flag.
    /// </summary>
    public static void PayCharaCheck() {
        //ガチャを引いたことが無いプレイヤーは対象外
        if (RaidBossSetting.playerId == -1) {
            return;
        }
        //1日1回
        if (PayCharaCheckedDate == System.DateTime.Today.ToString("d")) {
            return;
        }
        // Stored before the request, so a failed request is not retried the same day.
        PayCharaCheckedDate = System.DateTime.Today.ToString("d");


        RaidBossSetting.API_PayCharaList(() => {
            if (RaidBossSetting.PayCharaList.Count == 0) {
                return;
            }

            foreach (KeyValuePair<string, string> KV in RaidBossSetting.PayCharaList) {
                // Codes "100" to "103" each enable one bonus and report the entry key to the
                // server; other codes are ignored.
                if (KV.Value == "100") {
                    UserData.RaidBossBonus["BathKyoka"] = true;
                    RaidBossSetting.API_PayCharaGet(KV.Key);
                } else if (KV.Value == "101") {
                    UserData.RaidBossBonus["BathSakura"] = true;
                    RaidBossSetting.API_PayCharaGet(KV.Key);
                } else if (KV.Value == "102") {
                    UserData.RaidBossBonus["BathCharlotte"] = true;
                    RaidBossSetting.API_PayCharaGet(KV.Key);
                } else if (KV.Value == "103") {
                    UserData.RaidBossBonus["BathMinami"] = true;
                    RaidBossSetting.API_PayCharaGet(KV.Key);
                }
            }
            // Reloads girl data so the new bonus flags take effect.
            BattleMemberController.ReloadAllGirlData();
        });
    }



    /// <summary>
    /// 200 plus level minus one, e.g. level 1 gives 200 and level 50 gives 249.
    /// </summary>
    private static int GetGachaPointByBossLevel(int bossLevel) {
        int addPoint = 0;
        addPoint = 200 + (bossLevel - 1);

        return addPoint;
    }

    /// <summary>
    /// Integer division on the scaled value keeps four decimal places before converting, then
    /// clamps to 0 to 1; e.g. 2500 of 10000 gives 2500, then 0.25.
    /// </summary>
    public static float GetHpPercent(BigInteger value, BigInteger maxValue) {
        float result = 1f;

        BigInteger workFloat = value * 10000 / maxValue;
        result = float.Parse(workFloat.ToString());
        result /= 10000f;
        if (result < 0) {
            result = 0f;
        }
        // HP above max, e.g. server rounding, still yields a full bar.
        if (result > 1) {
            result = 1f;
        }

        return result;
    }

    /// <summary>
    /// Returns the helpers in descending totalDamage order with the same length; ties keep the
    /// earlier helper first because only a strictly greater damage replaces the current pick.
    /// </summary>
    public static HelperBase[] SortHelperByDamage(HelperBase[] beforSort) {
        List<HelperBase> afterSort = new List<HelperBase>();
        for (int i = 1; i <= beforSort.Length; i++) {
            HelperBase selectMember = new HelperBase();
            // Starting at -1 lets a helper with zero damage still be picked.
            selectMember.totalDamage = -1;
            foreach (HelperBase member in beforSort) {
                if (selectMember.totalDamage < member.totalDamage) {
                    // IndexOf matches the same object, so a helper already placed is skipped even
                    // if another has equal damage.
                    if (afterSort.IndexOf(member) != -1) {
                        continue;
                    }
                    selectMember = member;
                }
            }
            afterSort.Add(selectMember);
        }

        return afterSort.ToArray();
    }
}
