// Stand-in for the maker's support library (com.dornetro.unityLibraries.LS.Globals): the device id, the app ids
// and the saved value stores, which persist through PlayerPrefs.
using System;
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		public static class Globals
		{
			public static string dornetroAppId = "1";
			public static string androidPackage = "com.example.game";

			/// <summary>Made once and kept in PlayerPrefs.</summary>
			public static string UUID
			{
				get
				{
					if (PlayerPrefs.GetString("LS_UUID", "") == "") PlayerPrefs.SetString("LS_UUID", Guid.NewGuid().ToString("N"));
					return PlayerPrefs.GetString("LS_UUID", "");
				}
			}

			/// <summary>A named store of values; each entry is its own PlayerPrefs key.</summary>
			public abstract class Savable<T>
			{
				readonly string prefix;

				protected Savable(string kind, string key)
				{
					prefix = kind + "/" + key + "/";
				}

				protected abstract T Read(string prefsKey);
				protected abstract void Write(string prefsKey, T value);

				public T this[string name]
				{
					get { return Read(prefix + name); }
					set { Write(prefix + name, value); }
				}

				public T this[int id]
				{
					get { return this["" + id]; }
					set { this["" + id] = value; }
				}

				public void DeleteAll()
				{
					foreach (string key in PlayerPrefs.KeysStartingWith(prefix)) PlayerPrefs.DeleteKey(key);
				}
			}

			public class SavableInt : Savable<int>
			{
				SavableInt(string key) : base("int", key) { }
				public static SavableInt GetInstance(string key) { return new SavableInt(key); }
				protected override int Read(string prefsKey) { return PlayerPrefs.GetInt(prefsKey, 0); }
				protected override void Write(string prefsKey, int value) { PlayerPrefs.SetInt(prefsKey, value); }
			}

			public class SavableBool : Savable<bool>
			{
				SavableBool(string key) : base("bool", key) { }
				public static SavableBool GetInstance(string key) { return new SavableBool(key); }
				protected override bool Read(string prefsKey) { return PlayerPrefs.GetInt(prefsKey, 0) != 0; }
				protected override void Write(string prefsKey, bool value) { PlayerPrefs.SetInt(prefsKey, value ? 1 : 0); }
			}

			public class SavableString : Savable<string>
			{
				SavableString(string key) : base("string", key) { }
				public static SavableString GetInstance(string key) { return new SavableString(key); }
				protected override string Read(string prefsKey) { return PlayerPrefs.GetString(prefsKey, string.Empty); }
				protected override void Write(string prefsKey, string value) { PlayerPrefs.SetString(prefsKey, value); }
			}
		}
	}
}
