/*
 * Writes a debug line to a label with the stage id, the current enemy number counted from 1, the
 * stage's enemy count and the clear count, and empties the label outside debug mode.
 */
using UnityEngine;

/// <summary>デバッグ表示。</summary>
public class Debuger
{
	/// <summary>LS.debugMode のとき、遊んでいるステージと何体目の敵かを debugStage のラベルに出す。</summary>
	public static void DisplayMini(GameObject debugStage)
	{
		if (!com.dornetro.unityLibraries.LS.debugMode)
		{
			debugStage.GetComponent<UILabel>().text = string.Empty;
			return;
		}
		debugStage.GetComponent<UILabel>().text = "stage " + UserData.GetPlayingStageId()
			+ " enemy " + (UserData.GetClearEnemyCount() + 1) + "/" + StageSetting.GetPlayingStageData().enemy.Length
			+ " clear " + UserData.GetGameClearCount();
	}
}
