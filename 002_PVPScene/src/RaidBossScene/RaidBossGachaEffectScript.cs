using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossGachaEffectScript : SceneryBase, ISceneryBase
	{
		public RaidBossGachaEffectScript(string layoutName) : base(layoutName) { }
		public void Initialize() { }
		public void OnChangeScenery() { }
		public void Loop() { }
	}
}
