/*
 * A screen that only passes its layout name to SceneryBase; its Initialize, OnChangeScenery and
 * Loop do nothing when the screen framework calls them.
 */
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	/// <summary>
	/// ガチャ演出の画面（"RaidBossGachaEffect"）。登録だけされていて、どこからも遷移しない（ガチャは
	/// RaidBossGachaResult へ直接進む）ので中身は無い。
	/// </summary>
	public class RaidBossGachaEffectScript : SceneryBase, ISceneryBase
	{
		public RaidBossGachaEffectScript(string layoutName) : base(layoutName)
		{
		}

		public void Initialize()
		{
		}

		public void OnChangeScenery()
		{
		}

		public void Loop()
		{
		}
	}
}
