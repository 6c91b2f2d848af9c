using UnityEngine;

public class Debuger
{
	public static void DisplayMini(GameObject debugStage) { }
}
