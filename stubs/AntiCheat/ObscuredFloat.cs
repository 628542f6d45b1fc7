// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		static int nextKey = 0x51A3C7;

		int currentCryptoKey;
		int hiddenValue;

		ObscuredFloat(float value)
		{
			nextKey = nextKey * 1103515245 + 12345;
			currentCryptoKey = nextKey;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
		}

		public float GetDecrypted()
		{
			return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.GetDecrypted(); }

		public static ObscuredFloat operator ++(ObscuredFloat input) { return new ObscuredFloat(input.GetDecrypted() + 1f); }
		public static ObscuredFloat operator --(ObscuredFloat input) { return new ObscuredFloat(input.GetDecrypted() - 1f); }

		public bool Equals(ObscuredFloat other) { return GetDecrypted().Equals(other.GetDecrypted()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return GetDecrypted().CompareTo(other.GetDecrypted()); }
		public int CompareTo(object obj) { return obj is ObscuredFloat ? CompareTo((ObscuredFloat)obj) : GetDecrypted().CompareTo(obj); }

		public override string ToString() { return GetDecrypted().ToString(); }
		public string ToString(string format) { return GetDecrypted().ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return GetDecrypted().ToString(format, provider); }
	}
}
