/*
 * Keeps the gold total in memory as a BigInteger next to the text last read from or written to
 * UserData, and reloads whenever the stored text differs from that text. Adding gold always saves,
 * and each save also adds the earnings since the last save to the global and daily logs. Formats
 * numbers with Japanese four-digit units for the header labels and reports newly reached unit
 * milestones.
 */
using System;
using ScottGarland;
using UnityEngine;
using static com.dornetro.unityLibraries.LS.Globals;

/// <summary>
/// 所持ゴールド。合計はメモリに持ち、UserData.SaveTotalGold へは増えるたびと ForceSave、
/// 保存指定の UseTotalPoint で書く（継続強化の途中の支払いは書かない）。
/// 保存値が外から書き換えられたら（Debug_ResetAll など）次に読むとき読み直す。
/// </summary>
public class Counter
{
	static BigInteger totalPoint = new BigInteger(0);
	/// <summary>
	/// The text this class last read or wrote; a different stored value means something else wrote
	/// it.
	/// </summary>
	static string savedText = null;
	// 前回の保存から稼いだ分。保存時に累計ログと日別ログ（LibraryのLog）へ足す
	static BigInteger earnedSinceSave = new BigInteger(0);
	static SavableString userStatusString = SavableString.GetInstance("userStatusString");
	// 最後にヘッダーへ書いたもの
	static GameObject shownHeader;
	static BigInteger shownTotal;

	// 4桁ごとの単位
	static string[] units = new string[] { "", "万", "億", "兆", "京", "垓", "𥝱", "穣", "溝", "澗", "正", "載", "極", "恒河沙", "阿僧祇", "那由他", "不可思議", "無量大数" };

	// 単位のお知らせ（TopScript の PopUpKetaOver）: 兆, 𥝱, 溝, 極, 無量大数 の10の指数と、
	// 見せたかを覚える UserData.ketaOver のキー（UserData.cs の Debug_ResetAll と同じ順）
	static int[] ketaPowers = new int[] { 12, 24, 32, 48, 68 };
	/// <summary>
	/// Parallel to ketaPowers: entry i is the milestone threshold's ketaOver key.
	/// </summary>
	static int[] ketaKeys = new int[] { 39, 51, 63, 71, 83 };

	static BigInteger Total
	{
		get
		{
			// Stored text is read on every access; a reload replaces the total, treats an empty
			// string as 0 and drops unsaved log earnings.
			string text = UserData.LoadTotalGold();
			if (text != savedText)
			{
				totalPoint = new BigInteger(text == string.Empty ? "0" : text);
				savedText = text;
				earnedSinceSave = 0;
			}
			return totalPoint;
		}
	}

	public static BigInteger GetTotalPoint()
	{
		return Total;
	}

	public static void AddTotalPoint(BigInteger point)
	{
		// Reading Total first makes any outside change land before the addition.
		totalPoint = Total + point;
		earnedSinceSave += point;
		Save();
	}

	public static bool IsBuyable(BigInteger price)
	{
		return Total >= price;
	}

	/// <summary>足りなければ何もしない。save が true ならすぐ保存する（継続強化は false で、最後に ForceSave）。</summary>
	public static void UseTotalPoint(BigInteger price, bool save)
	{
		if (!IsBuyable(price))
		{
			return;
		}
		// Without a save, savedText keeps the old stored text, so Total does not reload it and the
		// lower total stays in memory until a later save.
		totalPoint = Total - price;
		if (save)
		{
			Save();
		}
	}

	public static void ForceSave()
	{
		// Reading Total first means a stored value changed from outside replaces the in-memory one
		// before it is written.
		totalPoint = Total;
		Save();
	}

	static void Save()
	{
		savedText = totalPoint.ToString();
		UserData.SaveTotalGold(savedText);
		if (earnedSinceSave > 0)
		{
			// Log keys use the local date as yyyyMMdd.
			string today = DateTime.Now.ToString("yyyyMMdd");
			userStatusString["globalTotalDamage"] = (UserData.GetGlobalLog() + earnedSinceSave).ToString();
			userStatusString["dailyLog_" + today] = (UserData.GetDailyLog(today) + earnedSinceSave).ToString();
			earnedSinceSave = 0;
		}
	}

	/// <summary>
	/// 日本の単位で4桁ごとに区切る（0は省く）。mode 0 は全部、それ以外は上から2区切りまで。
	/// 例: 123456789012 → 0: "1234億5678万9012", 1: "1234億5678万"。無量大数より上は無量大数の前に続ける。
	/// </summary>
	public static string BigIntNumberFormat(BigInteger value, int mode = 0)
	{
		string digits = value.ToString();
		// Example: 123456789012 has 12 digits, giving 3 groups and a top length of 4; with more
		// digits than the 18 units hold, the extra digits stay in the top group.
		int groupCount = Math.Min((digits.Length + 3) / 4, units.Length);
		int topLength = digits.Length - (groupCount - 1) * 4;
		string result = string.Empty;
		int shown = 0;
		for (int group = groupCount - 1; group >= 0; group--)
		{
			// Empty groups also count toward the two: 100000001 in mode 1 shows only "1億" because
			// the all-zero 万 group is the second.
			if (mode != 0 && shown >= 2)
			{
				break;
			}
			shown++;
			string part = group == groupCount - 1 ? digits.Substring(0, topLength) : digits.Substring(digits.Length - (group + 1) * 4, 4);
			part = part.TrimStart('0');
			if (part != string.Empty)
			{
				result += part + units[group];
			}
		}
		return result == string.Empty ? "0" : result;
	}

	public static string BigIntNumberFormat(string value, int mode = 0)
	{
		return BigIntNumberFormat(new BigInteger(value), mode);
	}

	/// <summary>
	/// 前回から新しく届いたお知らせ単位: 0 なし、1 兆、2 𥝱、3 溝、4 極、5 無量大数。
	/// 一度に複数届いたら一番上を返し、届いたものは全部見せたことにする。
	/// </summary>
	public static int IsketaOver()
	{
		// More than 12 digits means at least 10^12 (1兆); each threshold compares the digit count
		// in the same way.
		int digits = Total.ToString().Length;
		int result = 0;
		for (int i = 0; i < ketaKeys.Length; i++)
		{
			if (digits > ketaPowers[i] && !UserData.ketaOver[ketaKeys[i]])
			{
				UserData.ketaOver[ketaKeys[i]] = true;
				// Later entries overwrite result, so the highest milestone reached in this call is
				// returned.
				result = i + 1;
			}
		}
		return result;
	}

	/// <summary>ヘッダーの所持ゴールド "Total"。force でなければ同じヘッダーに同じ値なら書かない。</summary>
	public static void SetTotalPointImage(GameObject headerCounter, bool force)
	{
		// The header and value last written are cached, so unchanged frames skip the label update.
		if (!force && headerCounter == shownHeader && Total == shownTotal)
		{
			return;
		}
		shownHeader = headerCounter;
		shownTotal = Total;
		headerCounter.transform.Find("Total").GetComponent<UILabel>().text = BigIntNumberFormat(shownTotal, 0);
	}
	/// <summary>ヘッダーの毎秒ゴールド "PPS"。</summary>
	public static void SetPPSImage(GameObject headerCounter)
	{
		headerCounter.transform.Find("PPS").GetComponent<UILabel>().text = BigIntNumberFormat(BattleMemberController.GetTotalPPS(), 0) + "/秒";
	}
}
