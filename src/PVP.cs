/*
 * Handles PVP's server-backed actions: a throttled login, stamina repair with diamonds, rank
 * lookups, ranking prizes, battle results and the party attack. On normal wins, points and gold
 * are granted only inside the success callback of the battle-end report, while premium wins are
 * granted locally before the report is sent. Results end in the Battle layout's win display or a
 * scene change.
 */
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// PVPのサーバー処理の窓口（RaidBoss の PVP 版）。勝敗の報告と報酬、スタミナ回復、自分の順位、
/// ランキング賞の受け取りを行う。
/// </summary>
public class PVP
{
	/// <summary>
	/// Time of the last login attempt in seconds from Utils.GetUnixTime_JP; starting at 0 lets the
	/// first call through.
	/// </summary>
	static int ServerCheckTime = 0;
	static int ServerCheckCycle = 60;
	// スタミナ全回復のダイヤ（レイドのスタミナ最大と同じ 100）
	const int staminaRepairPrice = 100;
	// オートマッチ（roomId -1）の勝利バトルPtとゴールド秒数。PVPBattle・PVPMatching の表示と同じ
	const int autoBattlePoint = 100;
	const int autoGetGoldSecond = 360;

	public static void ServerLogin(System.Action successChainAction, bool antiRegulation = false)
	{
		// RaidBoss.ServerLogin と同じく、antiRegulation が無ければ 60 秒に 1 回まで
		if (!antiRegulation && ServerCheckTime + ServerCheckCycle > Utils.GetUnixTime_JP())
		{
			return;
		}
		// The time is recorded before the name check, so a refusal for a missing name also starts
		// the 60 s window.
		ServerCheckTime = Utils.GetUnixTime_JP();

		// ログインの失敗も PVP のエラー表示へ回す
		RaidBossSetting.ServerErrorAction = () => { PVPSetting.ServerErrorAction(); };
		if (UserData.getUserName() == string.Empty)
		{
			PVPSetting.ServerErrorAction();
			return;
		}
		RaidBossSetting.API_Login(Globals.UUID + "_" + Globals.dornetroAppId, UserData.getUserName(), successChainAction);
	}

	/// <summary>ダイヤでスタミナを全回復する。足りなければ不足ポップアップを出して何もしない。</summary>
	public static void StaminaRepair(System.Action successAction)
	{
		// Diamonds are checked locally before any server call, and the buy popup is swapped for
		// the shortage popup.
		if (!GentlemanStone.IsBuyable(staminaRepairPrice))
		{
			Control.subLayouts["PopUp_StaminaBuy"].SetActive(false);
			Control.subLayouts["PopUp_Tarinai"].SetActive(true);
			return;
		}
		// Order: the server repair first, then spending the diamonds, then local stamina set to 3
		// with no restore wait; a failed spend shows the error popup instead.
		PVPSetting.API_StaminaRepair(() => {
			GentlemanStone.UseStone(staminaRepairPrice, "PVP_StaminaRepair", () => {
				PVPSetting.stamina = 3;
				PVPSetting.staminaRestoreRestTime = 0;
				Sound.RaidBoss_StaminaMax();
				successAction();
			}, () => {
				Control.subLayouts["PopUp_Error"].SetActive(true);
			});
		});
	}

	/// <summary>自分の順位を PVPSetting.selfRank へ。0 は開催中、n は n 期前。</summary>
	public static void SelfRanking(int rankingIndex, System.Action successChainAction)
	{
		if (rankingIndex == 0)
		{
			PVPSetting.API_SelfCurrentRank(successChainAction);
		}
		else
		{
			PVPSetting.API_SelfOldRank(rankingIndex, successChainAction);
		}
	}

	/// <summary>
	/// 前回の順位の賞（PVPSetting.rankingPrize の最初に届く枠）をその場で渡して受け取り済み（1）にし、
	/// popup に中身を出す。受け取り済み・対象外（-1）・圏外では何もしない。
	/// </summary>
	public static void RankingPrizeGet(int campaignId, int rank, GameObject popup)
	{
		// A non-zero received flag, or a rank of 0 or below, stops here before any prize is given.
		if (UserData.GetRankingBonusGot(campaignId) != 0 || rank <= 0)
		{
			return;
		}
		foreach (PVPSetting.RankingPrizeSettingBase prize in PVPSetting.rankingPrize)
		{
			// The first entry whose borderRank is at least the rank wins, so list order decides;
			// if no entry fits, nothing is given or flagged.
			if (rank > prize.borderRank)
			{
				continue;
			}
			bool isCharacter = prize.type == "character";
			if (isCharacter)
			{
				UserData.SetHeplCharacterLevel(prize.prizeId, 1);
				PVPSetting.RealHelpCharacterData chara = PVPSetting.GetRealHelpCharacterData(prize.prizeId, 1);
				popup.transform.Find("Name").GetComponent<UILabel>().text = "[ff85f2]" + chara.name + " [fff000]GET!";
				popup.transform.Find("Character").GetComponent<UISprite>().spriteName = chara.imageFileName + "_Stand";
			}
			else
			{
				// gold の prizeId は秒数（PVPPrizeList「〜秒分のゴールド」）
				BigInteger gold = BattleMemberController.GetTotalPPS() * prize.prizeId;
				Counter.AddTotalPoint(gold);
				popup.transform.Find("Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(gold, 1) + " G";
			}
			popup.transform.Find("Name").gameObject.SetActive(isCharacter);
			popup.transform.Find("Character").gameObject.SetActive(isCharacter);
			popup.transform.Find("Gold").gameObject.SetActive(!isCharacter);
			// The flag is set after the prize is given.
			UserData.SetRankingBonusGot(campaignId, 1);
			popup.SetActive(true);
			return;
		}
	}

	/// <summary>
	/// 勝ちの報告と報酬。通常戦は報告が通ってから部屋のバトルPtとゴールドを渡し（失敗時は PopUp_ServerError2 の
	/// 再試行がここをもう一度呼ぶ）、プレミアム戦は倒したボスを仲間にする。最後に勝利表示。
	/// </summary>
	public static void BattleWin()
	{
		if (PVPScene.PVPBattle.isPremiumBattle)
		{
			// プレミアム戦の報告の失敗はログだけ（PVPBattle.FinishCheck）なので、結果はその場で渡す
			int targetCampaignId = PVPSetting.currentCampaignId - 1;
			UserData.SetPremiumBattleResult(targetCampaignId, 1);
			UserData.SetHeplCharacterLevel(PVPScene.PVPBattle.setting.enemyCharacters[1].id, 1);
			PVPSetting.API_PremiumBattleResult(targetCampaignId, () => { });
			ShowWin();
			return;
		}
		PVPSetting.API_BattleEnd(1, () => {
			int roomId = PVPSetting.roomId;
			// Room -1 is auto match; other rooms look up their points and gold seconds by roomId.
			int battlePoint = roomId == -1 ? autoBattlePoint : PVPSetting.rooms[roomId];
			int goldSecond = roomId == -1 ? autoGetGoldSecond : PVPSetting.roomGetGold[roomId];
			UserData.SetBattlePoint(UserData.GetBattlePoint() + battlePoint);
			PVPSetting.selfBattlePoint += battlePoint;
			// The gold reward is gold per second × seconds, so an auto-match win pays 360 seconds
			// of income.
			Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * goldSecond);
			// 負けは対戦前に数えてある（PVPMatching.NormalBattleStart）ので勝ちに付け替える
			UserData.SetLoseCountDown();
			UserData.SetWinCountUp();
			if (roomId == -1)
			{
				UserData.SetAutoMachingCountUp();
			}
			ShowWin();
		});
	}

	/// <summary>負けの報告（負けは対戦前に数え済み）をして、通常戦はマッチング、プレミアム戦はトップへ戻る。</summary>
	public static void BattleLose()
	{
		if (!PVPScene.PVPBattle.isPremiumBattle)
		{
			PVPSetting.API_BattleEnd(2, () => { });
		}
		// Normal battles go back to matching, premium battles to the PVP top.
		SceneControl.ChangeSceneWithBlackOut("PVPScene", PVPScene.PVPBattle.isPremiumBattle ? "PVPTop" : "Matching", false);
	}

	/// <summary>PVPのパーティの攻撃力: 上位8人の女の子と助っ人（9〜11番）の合計。桁数でおすすめの部屋が決まる。</summary>
	public static BigInteger GetPretyTotalAttack()
	{
		BigInteger total = BattleMemberController.GetBest8MemberAttack();
		// Party slots 9 to 11 hold helpers; an empty slot gives null and adds nothing.
		for (int i = 9; i <= 11; i++)
		{
			PVPSetting.RealHelpCharacterData helper = PVPSetting.GetRealHelpCharacterData(UserData.GetPartyMember(i));
			if (helper != null)
			{
				total += helper.attack;
			}
		}
		return total;
	}

	// PVPBattle のテストモードと同じ勝利表示
	static void ShowWin()
	{
		// Shows Win and hides Lose and Prize on the Battle layout's Front node.
		Transform front = Control.layouts["Battle"].transform.Find("Front");
		front.Find("Win").gameObject.SetActive(true);
		front.Find("Lose").gameObject.SetActive(false);
		front.Find("Prize").gameObject.SetActive(false);
	}
}
