// Stand-in for ScottGarland.BigInteger (third-party big integer class), handing on to System.Numerics.BigInteger.
using System.Globalization;

namespace ScottGarland
{
	public class BigInteger
	{
		public static readonly BigInteger ZERO = new BigInteger(0L);

		readonly System.Numerics.BigInteger value;

		BigInteger(System.Numerics.BigInteger value)
		{
			this.value = value;
		}

		public BigInteger(long value)
		{
			this.value = value;
		}

		// 10進の数字列（先頭の符号可）。空文字や数字以外は FormatException
		public BigInteger(string digits)
		{
			value = System.Numerics.BigInteger.Parse(digits, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		public static implicit operator BigInteger(long value)
		{
			return new BigInteger(value);
		}

		public static BigInteger operator +(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.value + b.value);
		}

		public static BigInteger operator -(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.value - b.value);
		}

		public static BigInteger operator *(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.value * b.value);
		}

		// 0 方向への切り捨て
		public static BigInteger operator /(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.value / b.value);
		}

		public static bool operator <(BigInteger a, BigInteger b)
		{
			return a.value < b.value;
		}

		public static bool operator <=(BigInteger a, BigInteger b)
		{
			return a.value <= b.value;
		}

		public static bool operator >(BigInteger a, BigInteger b)
		{
			return a.value > b.value;
		}

		public static bool operator >=(BigInteger a, BigInteger b)
		{
			return a.value >= b.value;
		}

		// 参照型なので null とも比べられる（RaidBossHistoryScript の null 判定）
		public static bool operator ==(BigInteger a, BigInteger b)
		{
			if ((object)a == null || (object)b == null)
			{
				return (object)a == (object)b;
			}
			return a.value == b.value;
		}

		public static bool operator !=(BigInteger a, BigInteger b)
		{
			return !(a == b);
		}

		public static short ToInt16(BigInteger value)
		{
			return (short)value.value;
		}

		public override bool Equals(object obj)
		{
			BigInteger other = obj as BigInteger;
			return (object)other != null && value == other.value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
