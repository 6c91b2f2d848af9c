// Stand-in for the maker's ad services (com.dornetro.unityLibraries.LS: AdManager, the start and finish ads, the
// review prompt): no ad is shown; each call prints one line.
using System;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		public class AdManager
		{
			static readonly AdManager instance = new AdManager();

			public static AdManager GetInstance()
			{
				return instance;
			}

			public void ShowSelect(params string[] adNames)
			{
				Console.WriteLine("AdManager.ShowSelect: " + string.Join(", ", adNames));
			}

			public void HideAll()
			{
				Console.WriteLine("AdManager.HideAll");
			}
		}

		public static class AppStartTimeRectangleAd
		{
			public static bool waitingFirstLoop;
		}

		public static class FiveStarReview
		{
			public static bool waitingFirstLoop;
		}

		public static class AppFinishTimeConfirmAd
		{
			public static void Run()
			{
				Console.WriteLine("AppFinishTimeConfirmAd.Run");
			}
		}
	}
}
