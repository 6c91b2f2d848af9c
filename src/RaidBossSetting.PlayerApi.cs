/*
 * Wraps the raid-boss server calls and the local damage formula. Every API_ method first returns
 * with no callback when UserData has no user name, then sends playerId and other arguments through
 * APIHelper.CallEncryptionAPI and handles the reply in callbacks. Most of them retry a failure by
 * sleeping and calling themselves with a higher count, then call ServerErrorAction once the limit
 * is reached. Replies are stored in shared static fields (rankingData, selfRankingData,
 * PayCharaList) before successChainAction runs, so callers should read those fields from inside
 * that chain. GetDamage reads item and summon levels from UserData, fills effectSetting on the
 * battle script, and returns the summed damage.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.Threading;
using static com.dornetro.unityLibraries.LS;

public partial class RaidBossSetting {
	/// <summary>
	/// Selects which summonEffective and itemEffective columns GetDamage uses and which items give
	/// the flat bonus.
	/// </summary>
	public enum BossType {Dragon, Slime}

	/// <summary>
	/// Restores stamina on the server. Only a reply of exactly "true" counts as success; any other
	/// text and any transport error go through retryAction.
	/// </summary>
	public static void API_StaminaMax(System.Action successChainAction,float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		// With the defaults (maxRetry 3, count 0), the first failure recurses with count 1 and the
		// second with count 2. The third failure gives nextRetryCount 3, which is not less than 3,
		// so ServerErrorAction runs after three attempts in all.
		int nextRetryCount = currentRetryCount + 1;

		System.Action retryAction = delegate {
			// Blocks whichever thread runs the callback: 0.5 s becomes Sleep(500).
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_StaminaMax(successChainAction,retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		// A missing user name ends the call quietly, while an unset playerId (-1) reports through
		// ServerErrorAction.
		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){ServerErrorAction();return;}

		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			STAMINA_RESTORE,
			APIHelper.GetSemiColonList(playerId),
			(string text) => {
				
				if(text != "true"){
					retryAction();
					return;
				}
				successChainAction();
			},
			(string error) => {
				retryAction();
			}
		);
	}

	/// <summary>
	/// Spends stamina. The reply text is not read, so only transport errors are retried and nothing
	/// is chained on success.
	/// </summary>
	public static void API_UseStamina(float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		
		System.Action retryAction = delegate {
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_UseStamina(retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){ServerErrorAction();return;}

		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			USE_STAMINA,
			APIHelper.GetSemiColonList(playerId),
			(string text) => {
				
			},
			(string error) => {
				retryAction();
			}
		);
	
	}

	/// <summary>
	/// Claims prizeId for the player; as with API_StaminaMax, anything other than the literal
	/// "true" is retried.
	/// </summary>
	public static void API_PrizeGet(int prizeId,System.Action successChainAction,float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;

		System.Action retryAction = delegate {
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_PrizeGet(prizeId,successChainAction,retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){ServerErrorAction();return;}

		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			GET_PRIZE,
			APIHelper.GetSemiColonList(playerId,prizeId),
			(string text) => {
				
				if(text != "true"){
					retryAction();
					return;
				}
				successChainAction();
			},
			(string error) => {
				retryAction();
			}
		);
	}
	
	/// <summary>
	/// Loads the ranking list for rankingIndex into rankingData. Only the index is sent, not
	/// playerId.
	/// </summary>
	public static void API_RankingListGet(int rankingIndex,System.Action successChainAction,float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;

		System.Action retryAction = delegate {
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_RankingListGet(rankingIndex,successChainAction,retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){ServerErrorAction();return;}

		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			GET_RANKING_LIST,
			APIHelper.GetSemiColonList(rankingIndex),
			(string json) => {

				List<RaidBoss.RankingDataBase> list = new List<RaidBoss.RankingDataBase>();

				// An empty reply counts as success and leaves rankingData as an empty array rather
				// than keeping the old one.
				if(json == string.Empty){
					rankingData = list.ToArray();
					successChainAction();
					return;
				}

				Dictionary<string,object> responseData = new Dictionary<string, object>();
				
				try{
					responseData = Json.Deserialize(json) as Dictionary<string,object>;
				}catch(System.Exception e){
					retryAction();
					return;
				}
				if(responseData == null){
					retryAction();
					return;
				}
				
				// If any entry lacks a field or has a non-numeric point, the whole call is
				// retried, and rankingData keeps its previous value because it is only assigned
				// after the loop.
				try{
					List<object> rankingList = responseData["rows"] as List<object>;
					int rank = 0;
					// Rank is the 1-based position in the server's "rows" order; the point value
					// is not used to sort.
					foreach(object ob in rankingList){
						rank ++;
						Dictionary<string,object> rankingInfo = ob as Dictionary<string,object>;
						RaidBoss.RankingDataBase data = new RaidBoss.RankingDataBase();
						data.rank = rank;
						data.playerId = (string)rankingInfo["playerId"];
						data.name = (string)rankingInfo["name"];
						data.point = int.Parse((string)rankingInfo["point"]);
						list.Add(data);
						// The check runs after Add, so the list stops at 301 entries.
						if(list.Count > 300)break;
					}
					
					rankingData = list.ToArray();
				}catch(System.Exception e){
					retryAction();
					return;
				}
				successChainAction();
				
			},
			(string error) => {
				retryAction();
			}
		);
	}

	/// <summary>
	/// Fills selfRankingData for the current week (rankingIndex 0) or an earlier one. Past weeks
	/// are read from a local cache if it has them; otherwise they are fetched and then cached.
	/// </summary>
	public static void API_SelfRankData(int rankingIndex,System.Action successChainAction,float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;

		System.Action retryAction = delegate {
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_SelfRankData(rankingIndex,successChainAction,retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		if(UserData.getUserName() == string.Empty) return;
		// Unlike the other retrying calls, an unset playerId returns without ServerErrorAction or
		// the chain.
		if(playerId == -1){return;}

		// selfRankingData is blanked before any request, so it reads as empty until a reply or the
		// cache fills it.
		selfRankingData = new RaidBoss.RankingDataBase();

		// Example: currentCampaignId 12 and rankingIndex 2 give campaign 10 and the key
		// "selfRankCache_10".
		int cacheTargetCampaignId = currentCampaignId - rankingIndex;

		// The cache value is "rank,point,start,end", as written further down. This path sets no
		// name, and it is skipped while currentCampaignId is 0.
		if(currentCampaignId != 0 && rankingIndex != 0 && UserData.GetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId) != string.Empty){ //キャンペーンID初期化に対応する前のデータが取得済みの場合
			string[] cacheArray = UserData.GetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId).Split(',');
			selfRankingData.rank = int.Parse(cacheArray[0]);
			selfRankingData.point = int.Parse(cacheArray[1]);
			selfRankingData.campaignId = cacheTargetCampaignId;
			selfRankingData.campaignStartTime = int.Parse(cacheArray[2]);
			selfRankingData.campaignEndTime = int.Parse(cacheArray[3]);
			successChainAction();
			return;
		}
		if(rankingIndex != 0){ //過去週のランキングデータの場合
			APIHelper.CallEncryptionAPI(
				Globals.UUID + "_" + Globals.dornetroAppId,
				GET_OLD_RANK,
				APIHelper.GetSemiColonList(rankingIndex,playerId),
				(string json) => {

					Dictionary<string,object> responseData = new Dictionary<string, object>();
					
					try{
						responseData = Json.Deserialize(json) as Dictionary<string,object>;
					}catch(System.Exception e){
						retryAction();
						return;
					}
					if(responseData == null){
						retryAction();
						return;
					}

					selfRankingData = new RaidBoss.RankingDataBase();
					try{
						// For these three status values only rank 0 is set. Name and the campaign
						// fields keep their defaults, and that result is still written to the
						// cache.
						if((long)responseData["status"] == 40 || (long)responseData["status"] == 41 || (long)responseData["status"] == 42){
							selfRankingData.rank = 0;
						}else{
							if((long)responseData["status"] == 0){ //一度もチャレンジしていない
								selfRankingData.rank = 0;
							}else{
								// MiniJSON gives integers as long, so rank and the weeklyData
								// values are unboxed as long before narrowing, while point comes
								// as a string and is parsed.
								selfRankingData.rank = (int)(long)responseData["rank"];
								selfRankingData.point = int.Parse((string)responseData["point"]);
							}
							selfRankingData.name = UserData.getUserName();

							Dictionary<string,object> weeklyData = responseData["weeklyData"] as Dictionary<string,object>;
							selfRankingData.campaignId = (int)(long)weeklyData["campaignId"];
							selfRankingData.campaignStartTime = (int)(long)weeklyData["currentCampaignStartSec"];
							selfRankingData.campaignEndTime = (int)(long)weeklyData["currentCampaignLastDateSec"];
						}
					}catch(System.Exception e){
						retryAction();
						return;
					}
					// This write lets later calls for the same week take the cache path and skip
					// the server.
					if(rankingIndex != 0){
						string data = string.Empty + selfRankingData.rank + "," + selfRankingData.point + "," + selfRankingData.campaignStartTime + "," + selfRankingData.campaignEndTime ;
						UserData.SetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId,data);
					}
					successChainAction();
				},
				(string error) => {
					retryAction();
				}
			);
		}else{ //現在週のランキングデータの場合
			// For the current week the campaign id and times come from the class's own fields
			// rather than the reply.
			APIHelper.CallEncryptionAPI(
				Globals.UUID + "_" + Globals.dornetroAppId,
				GET_CURRENT_RANK,
				APIHelper.GetSemiColonList(string.Empty + playerId),
				(string json) => {

					Dictionary<string,object> responseData = new Dictionary<string, object>();
					
					try{
						responseData = Json.Deserialize(json) as Dictionary<string,object>;
					}catch(System.Exception e){
						retryAction();
						return;
					}
					if(responseData == null){
						retryAction();
						return;
					}
					
					selfRankingData = new RaidBoss.RankingDataBase();
					selfRankingData.campaignId = currentCampaignId;
					selfRankingData.campaignStartTime = campaignStartTime;
					selfRankingData.campaignEndTime = campaignEndTime;
					selfRankingData.name = UserData.getUserName();
					
					try{
						// Here status is a string, unlike the numeric status in the past-week
						// reply. A "false" status leaves rank 0 and point at its default.
						if((string)responseData["status"] == "false"){
							selfRankingData.rank = 0;
						}else{
							selfRankingData.rank = int.Parse((string)responseData["rank"]);
							selfRankingData.point = int.Parse((string)responseData["point"]);
						}
					}catch(System.Exception e){
						retryAction();
						return;
					}
					successChainAction();
				},
				(string error) => {
					retryAction();
				}
			);
		}
	}

	/// <summary>
	/// The reply is not checked, and transport errors are retried; successChainAction
	/// runs for any reply.
	/// </summary>
	public static void API_AddRankingPoint(int point,int campaignId,System.Action successChainAction,float retryDelaySec = 0.5f,int maxRetry = 3,int currentRetryCount = 0)
	{
		int nextRetryCount = currentRetryCount + 1;
		
		System.Action retryAction = delegate {
			Thread.Sleep((int)(retryDelaySec*1000));
			if(nextRetryCount < maxRetry)API_AddRankingPoint(point,campaignId,successChainAction,retryDelaySec,maxRetry,nextRetryCount);
			else ServerErrorAction();
		};

		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){ServerErrorAction();return;}

		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			ADD_RANKING_POINT,
			APIHelper.GetSemiColonList(string.Empty + playerId,string.Empty + point,string.Empty + campaignId),
			(string status) => {
				successChainAction();
			},
			(string error) => {
				retryAction();
			}
		);
	}

	/// <summary>
	/// Replaces each entry of NGWords in turn with "***". For example, an entry "b" turns "abc"
	/// into "a***c". A null name gives an empty string.
	/// </summary>
	public static string CheckNGWord(string name){
		if(name == null)return string.Empty;
		for(int i = 0;i < NGWords.Length;i++){
			name = name.Replace(NGWords[i],"***");
		}
		return name;
	}

	/// <summary>
	/// Sends an attack record and party JSON without waiting for the result: both callbacks are
	/// empty, so nothing is retried or reported.
	/// </summary>
	public static void API_AddPlayerRecord(string attackString,string partyJson){
		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){return;}
		
		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			ADD_PLAYER_PARTY_RECORD,
			APIHelper.GetSemiColonList(playerId,attackString,partyJson),
			(string text) => {
			},
			(string error) => {
			}
			);
	}

	/// <summary>
	/// Levels past the table's last one (93) take its HP.
	/// </summary>
	public static string GetBossMaxHpData(int bossLevel){
		if(bossLevel >= 94)bossLevel = 93;
		return bossMaxHpData[bossLevel];
	}

	/// <summary>
	/// Summon damage is applied first, and the percentage item then works on the HP left after it.
	/// Flat items scale with the party's total PPS. Each part is also stored on effectSetting for
	/// the battle effects.
	/// </summary>
	public static ScottGarland.BigInteger GetDamage(ScottGarland.BigInteger bossHp) //召喚とアイテムの合計ダメージを算出
	{
		ScottGarland.BigInteger damage = new ScottGarland.BigInteger("0");
		ScottGarland.BigInteger tempHp = bossHp;
		ScottGarland.BigInteger pps = BattleMemberController.GetTotalPPS();
		ScottGarland.BigInteger a = new ScottGarland.BigInteger("0");

		if(bossType == BossType.Dragon){
			// Both summons give summonEffective[1][common1Level] plus 10 percent of bossHp. For
			// example, with bossHp 1000 and a table value of 20, a = 1000*30/100 = 300. Common1
			// alone drops the +10, common2 alone gives pps*300, and neither leaves a at 0.
			if(UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)a = bossHp * (ScottGarland.BigInteger)(summonEffective[1][UserData.GetRaidBossStatusInt("common1Level")]+10) / 100;
			else if(UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") == 0)a = bossHp * (ScottGarland.BigInteger)summonEffective[1][UserData.GetRaidBossStatusInt("common1Level")] / (ScottGarland.BigInteger)100;
			else if(UserData.GetRaidBossStatusInt("common1Level") == 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)a = pps * (ScottGarland.BigInteger)300;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.SommonDamage = a;
			damage += a;
			tempHp -= a;
			// Keeps the percentage item from working on negative HP when the summon exceeds the
			// boss's HP.
			if(tempHp < 0)tempHp = new ScottGarland.BigInteger("0");

			// Multiplying before dividing keeps integer precision. Continuing the example, tempHp
			// 700 with a table value of 10 adds 700*10/100 = 70.
			damage += tempHp * (ScottGarland.BigInteger)itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")] / 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[2] = tempHp  * (ScottGarland.BigInteger)itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")] / 100;
			damage += pps * 1000 * (ScottGarland.BigInteger)itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];
			// This slot holds item1Level itself, while girlsDamage holds the matching damage.
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[1] = (ScottGarland.BigInteger)UserData.GetRaidBossStatusInt("item1Level");
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.girlsDamage = pps * 1000 * (ScottGarland.BigInteger)itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];
			damage += pps * (ScottGarland.BigInteger)itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")];
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[3] = pps * (ScottGarland.BigInteger)itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")];
			// Items 4 to 6 each add a flat pps*100 when their level is non-zero, whatever the
			// level.
			if(UserData.GetRaidBossStatusInt("item4Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[4] = pps * 100;
			}
			if(UserData.GetRaidBossStatusInt("item5Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[5] = pps * 100;
			}
			if(UserData.GetRaidBossStatusInt("item6Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[6] = pps * 100;
			}
		}else{
			// Slime mirrors Dragon with the roles swapped. The summon percent comes from
			// summonEffective[2] at common2Level, common1 alone gives pps*300, and the flat bonus
			// comes from items 1 to 3.
			if(UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)a = bossHp * (ScottGarland.BigInteger)(summonEffective[2][UserData.GetRaidBossStatusInt("common2Level")]+10) / 100;
			else if(UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") == 0)a = pps * (ScottGarland.BigInteger)300;
			else if(UserData.GetRaidBossStatusInt("common1Level") == 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)a = bossHp * (ScottGarland.BigInteger)summonEffective[2][UserData.GetRaidBossStatusInt("common2Level")] / 100;
			damage += a;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.SommonDamage = a;
			tempHp -= a;
			if(tempHp < 0)tempHp = new ScottGarland.BigInteger("0");
			
			damage += tempHp * (ScottGarland.BigInteger)itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")] / 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[5] = tempHp  * (ScottGarland.BigInteger)itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")] / 100;
			damage += pps * 1000 * (ScottGarland.BigInteger)itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[4] = (ScottGarland.BigInteger)UserData.GetRaidBossStatusInt("item4Level");
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.girlsDamage = pps * 1000 * (ScottGarland.BigInteger)itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];
			damage += pps * (ScottGarland.BigInteger)itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")];
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[6] = pps * (ScottGarland.BigInteger)itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")];
			if(UserData.GetRaidBossStatusInt("item1Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[1] = pps * 100;
			}
			if(UserData.GetRaidBossStatusInt("item2Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[2] = pps * 100;
			}
			if(UserData.GetRaidBossStatusInt("item3Level") != 0){damage += pps * 100;
			RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[3] = pps * 100;
			}
		}
		// The total is not capped at bossHp.
		return damage;
	}

	/// <summary>
	/// Fills PayCharaList with prize ids whose type is one of nine listed codes. successChainAction
	/// runs only if the reply parses; a bad reply or a transport error ends the call silently.
	/// </summary>
	public static void API_PayCharaList(System.Action successChainAction){
		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){return;}
		
		// The map is reset before the request, so it stays empty if the reply never parses.
		PayCharaList = new Dictionary<string, string>();
		
		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			GET_PRIZE2_LIST,
			APIHelper.GetSemiColonList(playerId),
			(string prizeJson) => {
				
				Dictionary<string,object> responseData = new Dictionary<string, object>();
				
				try{
					responseData = Json.Deserialize(prizeJson) as Dictionary<string,object>;
				}catch(System.Exception e){
					return;
				}
				
				try{
					// A null responseData fails at this lookup and is caught below, so the chain
					// is not called.
					List<object> prizeList = responseData["rows"] as List<object>;
					foreach(object ob in prizeList){
						Dictionary<string,object> prizeInfo = ob as Dictionary<string,object>;
						// The prize id is the key, so a repeated id keeps the type of its last
						// row.
						if((string)prizeInfo["type"] == "100" || (string)prizeInfo["type"] == "101" || (string)prizeInfo["type"] == "102" || (string)prizeInfo["type"] == "103" || (string)prizeInfo["type"] == "104" || (string)prizeInfo["type"] == "105" || (string)prizeInfo["type"] == "106" || (string)prizeInfo["type"] == "107" || (string)prizeInfo["type"] == "108")PayCharaList[(string)prizeInfo["id"]] = (string)prizeInfo["type"];
					}
				}catch(System.Exception e){
					return;
				}
				successChainAction();
				
			},
			(string error) => {
			}
			);
	}
	
	/// <summary>
	/// Claims one prize by its string id and ignores both the reply and any error.
	/// </summary>
	public static void API_PayCharaGet(string prizeId)
	{
		if(UserData.getUserName() == string.Empty)return;
		if(playerId == -1){return;}
		
		APIHelper.CallEncryptionAPI(
			Globals.UUID + "_" + Globals.dornetroAppId,
			GET_PRIZE2,
			APIHelper.GetSemiColonList(playerId,prizeId),
			(string text) => {
				
			},
			(string error) => {
			}
			);
	}
}
