using UnityEngine;

public class BottomButtons
{
	public static void Initialize(GameObject bottomButton) { }
	public static void ResetButtonImages(GameObject bottomButton) { }
	public static void SetRaidBossNotice(GameObject bottomButton) { }
}
