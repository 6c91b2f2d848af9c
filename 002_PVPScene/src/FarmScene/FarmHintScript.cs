using static com.dornetro.unityLibraries.LS;

namespace FarmScene
{
	public class FarmHintScript : SceneryBase, ISceneryBase
	{
		public FarmHintScript(string layoutName) : base(layoutName) { }
		public void Initialize() { }
		public void OnChangeScenery() { }
		public void Loop() { }
	}
}
