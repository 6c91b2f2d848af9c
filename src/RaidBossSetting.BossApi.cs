/*
 * Wraps the raid-boss server requests as static methods that share one retry pattern. Each method
 * builds a retryAction closure that sleeps for retryDelaySec and then calls the same method again
 * with the count raised by one, or calls ServerErrorAction once that count reaches maxRetry.
 * Requests go through APIHelper.CallEncryptionAPI with parameters joined by
 * APIHelper.GetSemiColonList, and replies are parsed with MiniJSON; a parse error, missing key or
 * failed cast inside a try leads to a retry. API_Login sets the shared playerId, and each other
 * request calls ServerErrorAction at once while it is still -1. API_LoadRaidBossData fills
 * stamina, campaign fields, raidBossInformation and requestBossInformation, then passes its
 * success action on to API_LoadPrizeList, which adds prize entries to the same fields before that
 * action finally runs.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using com.dornetro.unityLibraries.TwitterAPI;
using static com.dornetro.unityLibraries.LS;
using System.Threading;
using com.dornetro.unityLibraries.ScriptRunner;
using ScottGarland;
using static RaidBoss;

public partial class RaidBossSetting
{
    /// <summary>
    /// Derives the boss type from the parity of currentCampaignId, which API_LoadRaidBossData
    /// refreshes: campaign 4 gives Dragon and campaign 5 gives Slime. The setter only logs an error
    /// and drops the value, so the type changes only through the campaign id.
    /// </summary>
    static public BossType bossType
    {
        get
        {
            if (currentCampaignId % 2 == 0)
                return BossType.Dragon;
            else
                return BossType.Slime;
        }
        set
        {
            Debug.LogError("bossType is not settable");
        }
    }

	/// <summary>
	/// Logs in and stores the server's playerId. With the defaults, attempts carry counts 0, 1 and
	/// 2; after the third failure nextRetryCount is 3, so 3 &lt; 3 fails and ServerErrorAction
	/// runs. At most three requests go out, 500 ms apart.
	/// </summary>
	static public void API_Login (string appUUID, string userName, Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		var nextRetryCount = currentRetryCount + 1;
		Action retryAction = () => {
				// Blocks the thread running the callback for the delay before the next attempt;
				// 0.5 seconds becomes 500 milliseconds.
				Thread.Sleep((int)(retryDelaySec * 1000));
				if (nextRetryCount < maxRetry) {
					API_Login (appUUID, userName, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
				} else {
					ServerErrorAction();
				}
		};

        // A playerId other than -1 means a login already succeeded, so the chain continues without
        // contacting the server.
        if (playerId != -1)
		{
            successChainAction();
			return;
		}

		// With no user name the method returns without calling either the success chain or
		// ServerErrorAction, so the caller's chain simply stops.
		if (UserData.getUserName () == string.Empty) {
            return;
        }

        APIHelper.CallEncryptionAPI (appUUID, MAIN_SERVER_LOGIN, APIHelper.GetSemiColonList (userName), (string json) =>
		{
			var resultBase = new Dictionary<string, object> ();
			try {
				// A reply that is not JSON throws here, while a JSON value that is not an object
				// gives null through the as cast, so both cases are checked.
				resultBase = MiniJSON.Json.Deserialize (json) as Dictionary<string, object>;
			} catch (Exception e) {
				retryAction ();
				return;
			}
			if (resultBase == null) {
				retryAction ();
				return;
			}
			if (!resultBase.ContainsKey ("result")) {
				retryAction ();
				return;
			}
			// Only a result equal to "ok" goes on to read playerId; any other value retries.
			if((string)resultBase["result"] != "ok" ) {
				retryAction ();
				return;
			}
			try {
				// MiniJSON stores JSON integers as boxed long, and unboxing must match the exact
				// type, so the value is unboxed to long before narrowing to int. A missing key
				// lands in the catch and retries.
				playerId = (int)(long)resultBase["playerId"];
			} catch (Exception e) {
				retryAction ();
				return;
			}
            // PayCharaCheck runs only after playerId has been stored, and before the chain
            // continues.
            RaidBoss.PayCharaCheck();
            successChainAction();
		}, (string error) => {
			retryAction ();
			return;
		});
	}

    /// <summary>
    /// Loads the player's raid state and every boss the server lists for them. It needs a prior
    /// login: with playerId still -1 it reports a server error at once instead of retrying. On
    /// success it does not call successChainAction itself but passes it to API_LoadPrizeList, so
    /// the chain resumes only after both requests succeed.
    /// </summary>
    static public void API_LoadRaidBossData(Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
    {
        var nextRetryCount = currentRetryCount + 1;
        Action retryAction = () => {
            Thread.Sleep((int)(retryDelaySec * 1000));
            if (nextRetryCount < maxRetry)
            {
                API_LoadRaidBossData(successChainAction, retryDelaySec, maxRetry, nextRetryCount);
            }
            else
            {
                ServerErrorAction();
            }
        };

        if (UserData.getUserName() == string.Empty)
        {
            return;
        }
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }

        // The player id is sent as its decimal string, the same form compared below against
        // detectorPlayerId and the attack-history ids.
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, GET_AND_UPDATE_RAIDBOSSES_STATUS, APIHelper.GetSemiColonList(string.Empty + playerId), (string raidbossJson) =>
        {
            var resultBase = new Dictionary<string, object>();
            try
            {
                resultBase = MiniJSON.Json.Deserialize(raidbossJson) as Dictionary<string, object>;
            }
            catch (Exception e)
            {
                retryAction();
                return;
            }
            if (resultBase == null)
            {
                retryAction();
                return;
            }
            if (!resultBase.ContainsKey("player"))
            {
                retryAction();
                return;
            }

            // Replaced before parsing, so bosses from an earlier load do not build up. The
            // prize-list request that follows appends to this same list.
            requestBossInformation = new List<RaidBossInformationBase>();
            try
            {
                var player = resultBase["player"] as Dictionary<string, object>;
                // latestStamina and reinforceDeflateCount arrive as strings and go through
                // int.Parse. nextStaminaHealSec and the campaign fields arrive as JSON numbers and
                // are unboxed from long. Mixing up the two forms throws, and the catch retries.
                stamina = int.Parse((string)player["latestStamina"]);
                staminaRestoreRestTime = (int)(long)player["nextStaminaHealSec"];
                // Updating currentCampaignId here also changes what bossType returns.
                currentCampaignId = (int)(long)resultBase["currentCampaignId"];
                reinforceDeflateCount = int.Parse((string)player["reinforceDeflateCount"]);
                var campaignData = resultBase["campaignData"] as Dictionary<string, object>;
                campaignStartTime = (int)(long)campaignData["currentCampaignStartSec"];
                campaignEndTime = (int)(long)campaignData["currentCampaignLastDateSec"];
            }
            catch (Exception e)
            {
                retryAction();
                return;
            }

            try
            {
                var bossDatas = resultBase["bossDatas"] as List<object>;
                foreach (var bossData in bossDatas)
                {
                    var bossDatasDic = bossData as Dictionary<string, object>;

                    // A boss whose detector is this player becomes raidBossInformation, and if
                    // several match, the last one in the list wins. Every other boss is a help
                    // request from someone else and is added to requestBossInformation.
                    if ((string)bossDatasDic["detectorPlayerId"] == string.Empty + playerId)
                    {
                        //自分か?
                        raidBossInformation = new RaidBossInformationBase();

                        raidBossInformation.id = int.Parse((string)bossDatasDic["id"]);
                        raidBossInformation.bossLevel = int.Parse((string)bossDatasDic["level"]);
                        raidBossInformation.bossMaxHp = new BigInteger((string)bossDatasDic["maxHitpointBignum"]);
                        raidBossInformation.bossHp = new BigInteger((string)bossDatasDic["currentHitpointBignum"]);
                        // Bosses expire two hours (7200 seconds) after insertion: an
                        // insertUnixtime of 1000000 gives a finishTime of 1007200.
                        raidBossInformation.finishTime = int.Parse((string)bossDatasDic["insertUnixtime"]) + 2*60*60;
                        raidBossInformation.campaignId = int.Parse((string)bossDatasDic["campaignId"]);
                        // This method only ever raises the flag; one boss id with no stored check
                        // is enough to turn the notice on.
                        if (!UserData.GetRaidBossStatusBool("noticeCheckedSelfBoss_" + raidBossInformation.id))
                        {
                            noCheckNoticeSelfBoss = true;
                        }
                        try
                        {
                            var damageByPlayer = new Dictionary<string, BigInteger>();
                            var attackCountByPlayer = new Dictionary<string, int>();
                            // attackHistoriesJSON holds JSON text inside the JSON reply, so it is
                            // parsed a second time.
                            var historyData = MiniJSON.Json.Deserialize((string)bossDatasDic["attackHistoriesJSON"]) as List<object>;
                            // Sums damage and counts attacks per attacker id. The entries id "7"
                            // damage "100", id "7" damage "50" and id "A_3" damage "20" give 7 a
                            // total of 150 over 2 attacks and A_3 a total of 20 over 1.
                            foreach (var history in historyData)
                            {
                                var historyDic = history as Dictionary<string, object>;
                                var historyDataUUID = (string)historyDic["id"];
                                if (!damageByPlayer.ContainsKey(historyDataUUID))
                                {
                                    damageByPlayer[historyDataUUID] = new BigInteger("0");
                                    attackCountByPlayer[historyDataUUID] = 0;
                                }
                                damageByPlayer[historyDataUUID] += new BigInteger((string)historyDic["damage"]);
                                attackCountByPlayer[historyDataUUID]++;
                            }
                            // The player owns this boss, so the owner and self figures take the
                            // same values. A player with no history entry gets zero for both.
                            if (damageByPlayer.ContainsKey((string.Empty + playerId)))
                            {
                                raidBossInformation.ownerAttackCount = attackCountByPlayer[(string.Empty + playerId)];
                                raidBossInformation.selfAttackCount = attackCountByPlayer[(string.Empty + playerId)];
                                raidBossInformation.ownerTotalDamage = damageByPlayer[(string.Empty + playerId)];
                                raidBossInformation.selfTotalDamage = damageByPlayer[(string.Empty + playerId)];
                            }
                            else
                            {
                                raidBossInformation.ownerAttackCount = 0;
                                raidBossInformation.selfAttackCount = 0;
                                raidBossInformation.ownerTotalDamage = new BigInteger("0");
                                raidBossInformation.selfTotalDamage = new BigInteger("0");
                            }

                            var helperData = bossDatasDic["reinforcementIDs"] as List<object>;
                            var helperList = new List<HelperBase>();
                            // Builds the helper list shown with the boss. Each helper's damage
                            // comes from the tallies above, so a helper with no history shows
                            // zero.
                            foreach (var helper in helperData)
                            {
                                var helperBase = new HelperBase();
                                var helperDatasDic = helper as Dictionary<string, object>;
                                helperBase.UUID = (string)helperDatasDic["id"];
                                if(helperBase.UUID == ((string.Empty + playerId)))
                                {
                                    // 自分を応援リストから除外
                                    continue;
                                }
                                if (helperBase.UUID == "TEST")
                                {
                                    // 応援リストの「TEST」はスキップ
                                    continue;
                                }
                                // Ids that start with "A_", the form API_HelpRequest creates, take
                                // their name from the local airFriends table. Other helpers carry
                                // their name in the reply.
                                if (helperBase.UUID.Length >= 2 && helperBase.UUID.Substring(0,2) == "A_")
                                {
                                    //エアフレなら名前取得
                                    helperBase.type = FriendType.Air;
                                    helperBase.name = airFriends[helperBase.UUID];
                                }
                                else
                                {
                                    helperBase.type = FriendType.Real;
                                    helperBase.name = (string)helperDatasDic["name"];
                                }
                                if (!damageByPlayer.ContainsKey(helperBase.UUID))
                                {
                                    helperBase.attackCount = 0;
                                    helperBase.totalDamage = new BigInteger("0");
                                }
                                else
                                {
                                    helperBase.attackCount = attackCountByPlayer[helperBase.UUID];
                                    helperBase.totalDamage = damageByPlayer[helperBase.UUID];
                                }
                                // Entries without a unixtime leave airAttackTime at its default.
                                if(helperDatasDic.ContainsKey("unixtime"))
                                {
                                    helperBase.airAttackTime = (int)(long)helperDatasDic["unixtime"];
                                }
                                helperList.Add(helperBase);
                            }

                            // When no helpers remain after filtering, helper is not assigned and
                            // keeps its value from the new RaidBossInformationBase.
                            if (helperList.Count > 0)
                            {
                                raidBossInformation.helper = helperList.ToArray();
                            }
                        }
                        catch (Exception e)
                        {
                            // Returning after the retry stops the outer loop, so the remaining
                            // bosses are read only by the new attempt.
                            retryAction();
                            return;
                        }
                    }
                    else
                    {
                        //救援要請
                        RaidBossInformationBase boss = new RaidBossInformationBase();
                        boss.id = int.Parse((string)bossDatasDic["id"]);
                        // For someone else's boss the detector is the owner. The owner figures
                        // below come from the detector's history entries and the self figures from
                        // this player's.
                        boss.ownerUUID = (string)bossDatasDic["detectorPlayerId"];
                        boss.ownerName = (string)bossDatasDic["detectorPlayerName"];
                        boss.bossLevel = int.Parse((string)bossDatasDic["level"]);
                        boss.bossMaxHp = new BigInteger((string)bossDatasDic["maxHitpointBignum"]);
                        boss.bossHp = new BigInteger((string)bossDatasDic["currentHitpointBignum"]);
                        boss.finishTime = int.Parse((string)bossDatasDic["insertUnixtime"]) + 2 * 60 * 60;
                        boss.campaignId = int.Parse((string)bossDatasDic["campaignId"]);
                        if (!UserData.GetRaidBossStatusBool("noticeCheckedRequest_" + boss.id))
                        {
                            noCheckNoticeRequest = true;
                        }
                        try
                        {
                            var damageByPlayer = new Dictionary<string, BigInteger>();
                            var attackCountByPlayer = new Dictionary<string, int>();
                            var historyData = MiniJSON.Json.Deserialize((string)bossDatasDic["attackHistoriesJSON"]) as List<object>;
                            foreach (var history in historyData)
                            {
                                var historyDic = history as Dictionary<string, object>;
                                var historyDataUUID = (string)historyDic["id"];
                                if (!damageByPlayer.ContainsKey(historyDataUUID))
                                {
                                    damageByPlayer[historyDataUUID] = new BigInteger("0");
                                    attackCountByPlayer[historyDataUUID] = 0;
                                }
                                damageByPlayer[historyDataUUID] += new BigInteger((string)historyDic["damage"]);
                                attackCountByPlayer[historyDataUUID]++;
                            }
                            if (damageByPlayer.ContainsKey((string.Empty + playerId)))
                            {
                                boss.selfAttackCount = attackCountByPlayer[(string.Empty + playerId)];
                                boss.selfTotalDamage = damageByPlayer[(string.Empty + playerId)];
                            }
                            else
                            {
                                boss.selfAttackCount = 0;
                                boss.selfTotalDamage = new BigInteger("0");
                            }

                            //ボスの作成者のアタックカウントをとるため
                            if (damageByPlayer.ContainsKey(boss.ownerUUID))
                            {
                                boss.ownerAttackCount = attackCountByPlayer[boss.ownerUUID];
                                boss.ownerTotalDamage = damageByPlayer[boss.ownerUUID];
                            }
                            else
                            {
                                boss.ownerAttackCount = 0;
                                boss.ownerTotalDamage = new BigInteger("0");
                            }

                            var helperData = bossDatasDic["reinforcementIDs"] as List<object>;
                            var helperList = new List<HelperBase>();
                            foreach (var helper in helperData)
                            {
                                var helperBase = new HelperBase();
                                var helperDatasDic = helper as Dictionary<string, object>;
                                helperBase.UUID = (string)helperDatasDic["id"];
                                // Here the owner is removed from the helpers instead of the
                                // player, so this player can appear in the helper list of another
                                // player's boss.
                                if (helperBase.UUID == boss.ownerUUID)
                                {
                                    //リクエスト要請者はスキップする 
                                    continue;
                                }
                                if (helperBase.UUID == "TEST")
                                {
                                    // 応援リストの「TEST」はスキップ
                                    continue;
                                }
                                if (helperBase.UUID.Length >= 2 && helperBase.UUID.Substring(0, 2) == "A_")
                                {
                                    //エアフレなら名前取得
                                    helperBase.type = FriendType.Air;
                                    helperBase.name = airFriends[helperBase.UUID];
                                }
                                else
                                {
                                    helperBase.type = FriendType.Real;
                                    helperBase.name = (string)helperDatasDic["name"];
                                }
                                if (!damageByPlayer.ContainsKey(helperBase.UUID))
                                {
                                    helperBase.attackCount = 0;
                                    helperBase.totalDamage = new BigInteger("0");
                                }
                                else
                                {
                                    helperBase.attackCount = attackCountByPlayer[helperBase.UUID];
                                    helperBase.totalDamage = damageByPlayer[helperBase.UUID];
                                }
                                if (helperDatasDic.ContainsKey("unixtime"))
                                {
                                    helperBase.airAttackTime = (int)(long)helperDatasDic["unixtime"];
                                }
                                helperList.Add(helperBase);
                            }

                            if (helperList.Count > 0)
                            {
                                boss.helper = helperList.ToArray();
                            }
                        }
                        catch (Exception e)
                        {
                            retryAction();
                            return;
                        }
                        // The boss is added only after its nested parse succeeds; a failure
                        // retries before reaching this line.
                        requestBossInformation.Add(boss);
                    }
                }
            }
            catch (Exception e)
            {
                retryAction();
                return;
            }
            // Runs only once every boss has parsed; the prize list then loads with the same
            // success action.
            RaidBoss.ArrivesAirRequest();
            API_LoadPrizeList(successChainAction);
         }, (string error) => {
            retryAction();
            return;
        });
    }

    /// <summary>
    /// Uses the same parity rule as bossType but for any campaign id, and returns the type as a
    /// string; campaign 3 gives "Slime".
    /// </summary>
    static public string GetBossTypeByCampaignId(int campaignId)
    {
        if (campaignId % 2 == 0)
            return "Dragon";
        else
            return "Slime";
    }

    /// <summary>
    /// Loads the prize rows and turns each one into a boss entry, using the same retry pattern as
    /// the other requests. It runs after API_LoadRaidBossData and writes into the fields that
    /// method filled, then calls successChainAction, which continues the chain that method began.
    /// </summary>
    static void API_LoadPrizeList(Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		var nextRetryCount = currentRetryCount + 1;
		Action retryAction = () => {
				Thread.Sleep((int)(retryDelaySec * 1000));
				if (nextRetryCount < maxRetry) {
					API_LoadPrizeList (successChainAction, retryDelaySec, maxRetry, nextRetryCount);
				} else {
					ServerErrorAction();
				}
		};

		if (UserData.getUserName () == string.Empty) {
			return;
		}
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, GET_PRIZE_LIST, APIHelper.GetSemiColonList (playerId), (string prizeJson) =>
		{
			var rootResultBase = new Dictionary<string, object> ();
			try {
				rootResultBase = MiniJSON.Json.Deserialize (prizeJson) as Dictionary<string, object>; }
			catch (Exception e) {
				retryAction ();
				return;
			}
			if (rootResultBase == null) {
				retryAction ();
				return;
			}
			// A reply without a total key counts as a failure and retries, although only rows is
			// read below.
			if (!rootResultBase.ContainsKey ("total")) {
				retryAction ();
				return;
			}
			try {
				var resultBase = rootResultBase ["rows"] as List<object>;
				foreach(var result in resultBase) {
					var tmpResultBase = result as Dictionary<string, object>;
					// Each row keeps its boss details in additionalJSON, JSON text that is parsed
					// again. Unlike the boss load, attackHistories inside it is already a list and
					// needs no second parse.
					var tmpJsonResult = MiniJSON.Json.Deserialize ((string)tmpResultBase["additionalJSON"]) as Dictionary<string, object>;
					// A prize for the player's own boss replaces raidBossInformation, overwriting
					// any own boss that API_LoadRaidBossData set. Prizes for other players' bosses
					// are appended to requestBossInformation.
					if ((string)tmpJsonResult ["detectorPlayerId"] == string.Empty + playerId) {
                        //自分か?
                        raidBossInformation = new RaidBossInformationBase ();

						// HP is set to 0 of a maximum of 1, so the entry reads as a boss with no
						// HP left. Id and finishTime are not set for prize entries; prizeId and
						// prizeGachaPoint come from the row itself.
						raidBossInformation.bossMaxHp = new BigInteger ("1");
						raidBossInformation.bossHp = new BigInteger ("0");
						raidBossInformation.prizeId = int.Parse ((string)tmpResultBase ["id"]);
						raidBossInformation.prizeGachaPoint = int.Parse ((string)tmpResultBase ["quantity"]);
						raidBossInformation.bossLevel = int.Parse ((string)tmpJsonResult ["level"]);
                        raidBossInformation.campaignId = int.Parse((string)tmpJsonResult["campaignId"]);
                        try {
							var damageByPlayer = new Dictionary<string, BigInteger> ();
							var attackCountByPlayer = new Dictionary<string, int> ();
							var historyData = tmpJsonResult ["attackHistories"] as List<object>;
							foreach (var history in historyData) {
								var historyDic = history as Dictionary<string, object>;
								var historyDataUUID = (string)historyDic ["id"];
								if (!damageByPlayer.ContainsKey (historyDataUUID)) {
									damageByPlayer [historyDataUUID] = new BigInteger ("0");
									attackCountByPlayer [historyDataUUID] = 0;
								}
								damageByPlayer [historyDataUUID] += new BigInteger ((string)historyDic ["damage"]);
								attackCountByPlayer [historyDataUUID]++;
							}
							// Unlike the boss load there is no else branch: a player missing from
							// the history leaves the owner and self figures at the defaults of a
							// new RaidBossInformationBase.
							if (damageByPlayer.ContainsKey ((string.Empty + playerId))) {
								raidBossInformation.ownerAttackCount = attackCountByPlayer [(string.Empty + playerId)];
								raidBossInformation.selfAttackCount = attackCountByPlayer [(string.Empty + playerId)];
								raidBossInformation.ownerTotalDamage = damageByPlayer [(string.Empty + playerId)];
								raidBossInformation.selfTotalDamage = damageByPlayer [(string.Empty + playerId)];
							}

							// Helpers come from reinforcements here, and no unixtime is read, so
							// prize helpers carry no airAttackTime.
							var helperData = tmpJsonResult ["reinforcements"] as List<object>;
							var helperList = new List<HelperBase> ();
							foreach (var helper in helperData) {
								var helperBase = new HelperBase ();
								var helperDatasDic = helper as Dictionary<string, object>;
								helperBase.UUID = (string)helperDatasDic ["id"];
                                if (helperBase.UUID == ((string.Empty + playerId)))
                                {
                                    // 自分を応援リストから除外
                                    continue;
                                }
                                if (helperBase.UUID == "TEST")
                                {
                                    // 応援リストの「TEST」はスキップ
                                    continue;
                                }
                                if (helperBase.UUID.Length >= 2 && helperBase.UUID.Substring(0, 2) == "A_")
                                {
                                    //エアフレなら名前取得
                                    helperBase.type = FriendType.Air;
                                    helperBase.name = airFriends[helperBase.UUID];
                                }
                                else
                                {
                                    helperBase.type = FriendType.Real;
                                    helperBase.name = (string)helperDatasDic["name"];
                                }
                                if (!damageByPlayer.ContainsKey (helperBase.UUID)) {
									helperBase.attackCount = 0;
									helperBase.totalDamage = new BigInteger ("0");
								} else {
									helperBase.attackCount = attackCountByPlayer [helperBase.UUID];
									helperBase.totalDamage = damageByPlayer [helperBase.UUID];
								}
								helperList.Add (helperBase);
							}

							if (helperList.Count > 0) {
								raidBossInformation.helper = helperList.ToArray ();
							}
						} catch (Exception e) {
							retryAction ();
							return;
						}
					} else {
						//救援要請
						RaidBossInformationBase boss = new RaidBossInformationBase ();
						// For another player's prize, the owner id and name come from the detector
						// fields in additionalJSON.
						boss.ownerUUID = (string)tmpJsonResult ["detectorPlayerId"];
						boss.ownerName = (string)tmpJsonResult ["detectorPlayerName"];
						boss.bossMaxHp = new BigInteger ("1");
						boss.bossHp = new BigInteger ("0");
						boss.prizeId = int.Parse ((string)tmpResultBase ["id"]);
						boss.prizeGachaPoint = int.Parse ((string)tmpResultBase ["quantity"]);
						boss.bossLevel = int.Parse ((string)tmpJsonResult ["level"]);
                        boss.campaignId = int.Parse((string)tmpJsonResult["campaignId"]);
                        try {
							var damageByPlayer = new Dictionary<string, BigInteger> ();
							var attackCountByPlayer = new Dictionary<string, int> ();
							var historyData = tmpJsonResult ["attackHistories"] as List<object>;
							foreach (var history in historyData) {
								var historyDic = history as Dictionary<string, object>;
								var historyDataUUID = (string)historyDic ["id"];
								if (!damageByPlayer.ContainsKey (historyDataUUID)) {
									damageByPlayer [historyDataUUID] = new BigInteger ("0");
									attackCountByPlayer [historyDataUUID] = 0;
								}
								damageByPlayer [historyDataUUID] += new BigInteger ((string)historyDic ["damage"]);
								attackCountByPlayer [historyDataUUID]++;
							}
							if (damageByPlayer.ContainsKey ((string.Empty + playerId))) {
								boss.selfAttackCount = attackCountByPlayer [(string.Empty + playerId)];
								boss.selfTotalDamage = damageByPlayer [(string.Empty + playerId)];
							} else {
								boss.selfAttackCount = 0;
								boss.selfTotalDamage = new BigInteger ("0");
							}
							// Owner figures are tallied from the detector's own history entries,
							// with zero when the detector never attacked.
							if (damageByPlayer.ContainsKey (boss.ownerUUID)) {
								boss.ownerAttackCount = attackCountByPlayer [boss.ownerUUID];
								boss.ownerTotalDamage = damageByPlayer [boss.ownerUUID];
							} else {
								boss.ownerAttackCount = 0;
								boss.ownerTotalDamage = new BigInteger ("0");
							}

							var helperData = tmpJsonResult ["reinforcements"] as List<object>;
							var helperList = new List<HelperBase> ();
							foreach (var helper in helperData) {
								var helperBase = new HelperBase ();
								var helperDatasDic = helper as Dictionary<string, object>;
								helperBase.UUID = (string)helperDatasDic ["id"];
                                // As with help requests, the owner is filtered out here instead of
                                // the player.
                                if (helperBase.UUID == boss.ownerUUID)
                                {
                                    //リクエスト要請者はスキップする 
                                    continue;
                                }
                                if (helperBase.UUID == "TEST")
                                {
                                    // 応援リストの「TEST」はスキップ
                                    continue;
                                }
                                if (helperBase.UUID.Length >= 2 && helperBase.UUID.Substring(0, 2) == "A_")
                                {
                                    //エアフレなら名前取得
                                    helperBase.type = FriendType.Air;
                                    helperBase.name = airFriends[helperBase.UUID];
                                }
                                else
                                {
                                    helperBase.type = FriendType.Real;
                                    helperBase.name = (string)helperDatasDic["name"];
                                }
                                if (!damageByPlayer.ContainsKey (helperBase.UUID)) {
									helperBase.attackCount = 0;
									helperBase.totalDamage = new BigInteger ("0");
								} else {
									helperBase.attackCount = attackCountByPlayer [helperBase.UUID];
									helperBase.totalDamage = damageByPlayer [helperBase.UUID];
								}
								helperList.Add (helperBase);
							}

							if (helperList.Count > 0) {
								boss.helper = helperList.ToArray ();
							}
						} catch (Exception e) {
							retryAction ();
							return;
						}
						// requestBossInformation is not reset in this method, so these entries
						// follow the help requests loaded just before.
						requestBossInformation.Add (boss);
					}
				}
			} catch (Exception e) {
				retryAction ();
				return;
			}
			// Reached only after every row has parsed; this is where the chain started by
			// API_LoadRaidBossData continues.
			successChainAction();
		}, (string error) => {
			retryAction ();
			return;
		});
	}

    //攻撃する・直接最大ダメージの要請を受けた
    static public void API_Attack(int raidbossId, string damage, Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
    {
        // Sends one attack against raidbossId and retries transport or parse failures with the
        // shared retry pattern. The damage is passed on unchanged as a string.
        var nextRetryCount = currentRetryCount + 1;
        Action retryAction = () => {
            Thread.Sleep((int)(retryDelaySec * 1000));
            if (nextRetryCount < maxRetry)
            {
                API_Attack(raidbossId, damage, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
            }
            else
            {
                ServerErrorAction();
            }
        };

        if (UserData.getUserName() == string.Empty)
        {
            return;
        }
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }
        
        // Parameters are sent in the order player, boss, damage.
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, ATTACK_RAIDBOSS, APIHelper.GetSemiColonList(playerId, raidbossId, damage), (string attackJson) => {
			var attackResultBase = new Dictionary<string, object> ();
			try { 
				attackResultBase = MiniJSON.Json.Deserialize (attackJson) as Dictionary<string, object>; 
			}catch (Exception e) { 
				retryAction (); 
				return; 
			}
			if (attackResultBase == null) { 
				retryAction (); 
				return; 
			}

            //ボスを倒したかどうかの結果をもらっている
            if (attackResultBase.ContainsKey("prizeId"))
            {
                // A prizeId in the reply is stored for the battle scene. Without one,
                // directPrizeId keeps whatever value it already had.
                RaidBossBattleScene.RaidBossBattleScript.directPrizeId = (int)(long)attackResultBase["prizeId"];
            }

            // No result field is checked, so any reply that parses to a JSON object counts as
            // success.
            successChainAction ();
		}, (string error) => {
			retryAction ();
			return;
		});
	}

    //絶対に最大ダメージ
    static public void API_Musou(int raidbossId, string damage, Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
	{
		// Sends a matchless attack and stores in RaidBossScene.MusouResult how many bosses it
		// defeated and the points gained.
		var nextRetryCount = currentRetryCount + 1;
		Action retryAction = () => {
				Thread.Sleep((int)(retryDelaySec * 1000));
				if (nextRetryCount < maxRetry) {
					API_Musou (raidbossId, damage, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
				} else {
					ServerErrorAction();
				}
		};

		if (UserData.getUserName () == string.Empty) {
            return;
        }
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }

        APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, MATCHLESS_ATTACK_RAIDBOSS, APIHelper.GetSemiColonList (playerId, raidbossId, damage), (string attackJson) => 
		{
            // The raw reply is written to the Unity log on every response.
            Debug.Log("musouJson " + attackJson);
            var attackResultBase = new Dictionary<string, object> ();
			try { 
				attackResultBase = MiniJSON.Json.Deserialize (attackJson) as Dictionary<string, object>; 
			} catch (Exception e) { 
				retryAction (); 
				return; 
			}
			if (attackResultBase == null) {
				retryAction (); 
				return; 
			}

            // Both totals are zeroed first, so totals from an earlier call never remain after this
            // reply is read.
            RaidBossScene.MusouResult.clearBossCount = 0;
            RaidBossScene.MusouResult.totalGetPoint = 0;
            try
            {
                // deflateCount and totalPoint arrive as strings; a missing key or non-numeric text
                // throws into the catch and retries.
                RaidBossScene.MusouResult.clearBossCount = int.Parse((string)attackResultBase["deflateCount"]);
                RaidBossScene.MusouResult.totalGetPoint = int.Parse((string)attackResultBase["totalPoint"]);
            }catch (Exception e) { 
				retryAction (); 
				return; 
			}
			successChainAction ();
		}, (string error) => {
			retryAction ();
			return;
		});
	}

    //今回絶対に倒すボスの数を指定するバージョンの絶対最大ダメージ
    static public void API_OniMusou(int raidbossId, string damage, int bossCount, Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
    {
        // Works like API_Musou but also sends bossCount as the fourth parameter, and it fills the
        // same MusouResult totals. A retry resends the same bossCount.
        var nextRetryCount = currentRetryCount + 1;
        Action retryAction = () => {
            Thread.Sleep((int)(retryDelaySec * 1000));
            if (nextRetryCount < maxRetry)
            {
                API_OniMusou(raidbossId, damage, bossCount, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
            }
            else
            {
                ServerErrorAction();
            }
        };

        if (UserData.getUserName() == string.Empty)
        {
            return;
        }
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }

        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, CUSTOM_MATCHLESS_ATTACK_RAIDBOSS, APIHelper.GetSemiColonList(playerId, raidbossId, damage, bossCount), (string attackJson) =>
        {
            Debug.Log("oniMusouJson " + attackJson);
            var attackResultBase = new Dictionary<string, object>();
            try
            {
                attackResultBase = MiniJSON.Json.Deserialize(attackJson) as Dictionary<string, object>;
            }
            catch (Exception e)
            {
                retryAction();
                return;
            }
            if (attackResultBase == null)
            {
                retryAction();
                return;
            }

            // These totals are shared with API_Musou, so they hold the figures of whichever of the
            // two calls last read a reply.
            RaidBossScene.MusouResult.clearBossCount = 0;
            RaidBossScene.MusouResult.totalGetPoint = 0;
            try
            {
                RaidBossScene.MusouResult.clearBossCount = int.Parse((string)attackResultBase["deflateCount"]);
                RaidBossScene.MusouResult.totalGetPoint = int.Parse((string)attackResultBase["totalPoint"]);
            }
            catch (Exception e)
            {
                retryAction();
                return;
            }
            successChainAction();
        }, (string error) => {
            retryAction();
            return;
        });
    }

    static public void API_HelpRequest(int raidbossId, int raidbossLevel, Action successChainAction, float retryDelaySec = 0.5f, int maxRetry = 3, int currentRetryCount = 0)
    {
        // Picks air-friend ids, gives up to three of them a share of the boss's max HP as damage,
        // and sends the list as a JSON array to CALL_FOR_REINFORCEMENTS. A retry reruns the whole
        // method, so each attempt draws new ids, times and shares.
        var nextRetryCount = currentRetryCount + 1;
        Action retryAction = () => {
            Thread.Sleep((int)(retryDelaySec * 1000));
            if (nextRetryCount < maxRetry)
            {
                API_HelpRequest(raidbossId, raidbossLevel, successChainAction, retryDelaySec, maxRetry, nextRetryCount);
            }
            else
            {
                ServerErrorAction();
            }
        };

        if (UserData.getUserName() == string.Empty)
        {
            return;
        }
        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }

        //重複しないように定数個作る
        var createdConstant = new List<string>();
        // Draws up to 11 distinct ids from "A_1" to "A_n", where n is airFriends.Count, because
        // Unity's integer Random.Range excludes its upper bound. The 1000-draw cap ends the loop
        // when fewer than 11 friends exist.
        var retryCount = 0;
        var maxworkCount = 1000;
        while (createdConstant.Count < 11)
        {
            retryCount++;
            if (retryCount > maxworkCount)
            {
                break;
            }
            int num = UnityEngine.Random.Range(1, airFriends.Count + 1);
            if (createdConstant.IndexOf("A_" + num) != -1)
            {
                continue;
            }
            createdConstant.Add("A_" + num);
        }
        // If the random draws gave fewer than 10 ids, more are filled in from A_1 upward, skipping
        // ids already taken, until there are 10 or the friends run out. With 6 friends the list
        // ends up holding all six.
        if(createdConstant.Count < 10)
        {
            //ダメージ入れるために10体以上取る
            for (int i = 1; i <= airFriends.Count; i++)
            {
                if (createdConstant.IndexOf("A_" + i) != -1)
                {
                    continue;
                }
                createdConstant.Add("A_" + i);
                if (createdConstant.Count >= 10)
                {
                    break;
                }
            }
        }
        string jsonString = "[";
        //救援要請の最大3体をランダムに決める
        int haveRequestCount = UnityEngine.Random.Range(1, 4);
        // The damage pool is 20 to 39 percent of max HP, and it is split among those helpers.
        int helpRequestMinDamagePercent = UnityEngine.Random.Range(20, 40);
        int[] helpRequestDamageRanks = new int[haveRequestCount];
        // Each helper but the last takes a random slice from 1 up to one less than the remaining
        // pool, and the last takes what is left, so the shares always add up to the pool. With 3
        // helpers and a pool of 30: a slice of 12 leaves 18, a slice of 5 leaves 13, and the last
        // helper gets 13.
        for (int i = 1; i < haveRequestCount; i++)
        {
            helpRequestDamageRanks[i-1] = UnityEngine.Random.Range(1, helpRequestMinDamagePercent);
            if(helpRequestDamageRanks[i - 1] < 0)
            {
                helpRequestDamageRanks[i - 1] = 0;
            }
            helpRequestMinDamagePercent -= helpRequestDamageRanks[i-1];
        }
        helpRequestDamageRanks[haveRequestCount - 1] = helpRequestMinDamagePercent;
        // Builds the JSON array by hand. Only the first haveRequestCount ids, in list order, get a
        // unixtime and damage; the rest carry just an id.
        int columnNum = 0;
		foreach (string id in createdConstant)
        {
            columnNum++;
            if (columnNum != 1)
            {
				jsonString += ",";
            }
            jsonString += "{";
            jsonString += "\"id\":\"" + id + "\"";
            if (columnNum <= haveRequestCount)
            {
                float createdRandom = UnityEngine.Random.Range(4.0f, 70.0f);
                // The time offset is r squared times 0.8 seconds for r in [4, 70). That runs from
                // 12 seconds up to just under 3920 seconds after the current time; r = 10 gives
                // 80.
                jsonString += ",\"unixtime\":" + (Utils.GetUnixTime_JP() + (int)(createdRandom * createdRandom * 0.8f));
                // BigInteger integer division: a max HP of 1000 with a 12 percent share sends
                // "120". Multiplying before dividing keeps small percentages from truncating to
                // zero.
                jsonString += ",\"damage\":\"" + new BigInteger(RaidBossSetting.GetBossMaxHpData(raidbossLevel)) * helpRequestDamageRanks[columnNum - 1] / 100 + "\"";
            }
            jsonString += "}";
        }
        jsonString += "]";
		// The reply body is ignored. Any response that reaches the success callback continues the
		// chain, and only the error callback retries.
		APIHelper.CallEncryptionAPI (Globals.UUID + "_" + Globals.dornetroAppId, CALL_FOR_REINFORCEMENTS, APIHelper.GetSemiColonList (playerId, raidbossId, jsonString), (string text) => {
			successChainAction();
		}, (string error) => {
			retryAction ();
			return;
		});
	}
}
