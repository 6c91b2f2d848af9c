using ScottGarland;
using UnityEngine;

public class BattleMemberController
{
	public static bool antiGirlActionFlagByPowerUp = false;
	public static int Count { get { return 0; } }
	public static void Initialize() { }
	public static void Loop() { }
	public static BigInteger GetTotalPPS() { return 0; }
	public static GirlSetting.RealGirlData GetBattleMemberRealGirlData(int slot) { return null; }
	public static void SetCharacterObject(int slot, GameObject obj) { }
	public static void SetAttackEffectObject(int slot, GameObject obj) { }
	public static void SetDamageEffectObject(int slot, GameObject obj) { }
	public static void SetAntiOnlyDamageNumber() { }
	public static void CancelTapEffect() { }
	public static void ReloadAllGirlData() { }
	public static void ReloadGirlData(int girlId) { }
	public static bool IsPVPMember(int girlId) { return false; }
	public static GirlSetting.RealGirlData[] GetBest8Member() { return null; }
	public static BigInteger GetBest8MemberAttack() { return 0; }
	public static GirlSetting.RealGirlData GetPersonalPVPMemberData(int memberSlot) { return null; }
}
