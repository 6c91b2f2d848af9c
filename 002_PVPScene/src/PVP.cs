using ScottGarland;
using UnityEngine;

public class PVP
{
	public static void ServerLogin(System.Action successAction, bool antiRegulation = false) { }
	public static void StaminaRepair(System.Action successAction) { }
	public static void SelfRanking(int rankingIndex, System.Action successAction) { }
	public static void RankingPrizeGet(int campaignId, int rank, GameObject popup) { }
	public static void BattleWin() { }
	public static void BattleLose() { }
	public static BigInteger GetPretyTotalAttack() { return 0; }
}
