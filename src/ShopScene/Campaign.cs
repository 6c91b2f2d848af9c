/*
 * A campaign screen whose two buttons both switch back to the StoneBuy scenery. On entry it turns
 * the bottom buttons on, and Loop redraws the header counter and battle members.
 */
using static com.dornetro.unityLibraries.LS;

namespace ShopScene
{
	public class Campaign:SceneryBase,ISceneryBase
	{
		public Campaign(string layoutName) : base(layoutName) {}

		/// <summary>
		/// 一番初めに呼ばれる処理
		/// </summary>
		public void Initialize () {
			ClickEvent.SetOnClickEvent (Find("Scroll/Campaign_ButtonDia"),()=> {
				Control.changeScenery("StoneBuy");
			});
			ClickEvent.SetOnClickEvent (Find("Scroll/Campaign_ButtonBack"),()=> {
				Control.changeScenery("StoneBuy");
			});
		}
		
		/// <summary>
		/// シーン移行時に呼ばれる処理
		/// </summary>
		public void OnChangeScenery () {
			// Only BottomButtons is turned on here. HeaderCounter, which Loop uses, keeps whatever
			// active state it had before.
			Control.subLayouts["BottomButtons"].SetActive ( true ) ;
		}



		/// <summary>
		/// ループ命令
		/// </summary>
		public void Loop () {

			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject,false);
			BattleMemberController.Loop();
		}
	}
}
