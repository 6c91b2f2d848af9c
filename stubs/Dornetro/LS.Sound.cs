// Stand-in for the maker's support library (com.dornetro.unityLibraries.LS.Sound): music and sound-effect
// channels. Clips are blank placeholders, so nothing is heard and no effect is still playing once started.
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		public static class Sound
		{
			static bool enabled = PlayerPrefs.GetInt("LS_SoundEnable", 1) == 1;

			public static void Initialize()
			{
			}

			public static void PlayBGM(string path, bool loop, float volume)
			{
			}

			public static void PlayBGM(AudioClip clip, bool loop, float volume)
			{
			}

			public static void StopBGM()
			{
			}

			public static void PlaySE(string path, int channel, float volume = 1f)
			{
			}

			public static void PlaySE(AudioClip clip, int channel, float volume = 1f)
			{
			}

			public static void PlaySEAutoChannel(string path, float volume = 1f)
			{
			}

			public static bool IsPlayingSE(int channel)
			{
				return false;
			}

			public static void StopSE(int channel)
			{
			}

			/// <summary>Turns sound on or off (unless only the switch's look is refreshed) and shows the matching child of the switch.</summary>
			public static void SoundEnableToggle(GameObject soundSwitch, string onName, string offName, bool refreshOnly)
			{
				if (!refreshOnly)
				{
					enabled = !enabled;
					PlayerPrefs.SetInt("LS_SoundEnable", enabled ? 1 : 0);
				}
				soundSwitch.transform.Find(onName).gameObject.SetActive(enabled);
				soundSwitch.transform.Find(offName).gameObject.SetActive(!enabled);
			}
		}
	}
}
