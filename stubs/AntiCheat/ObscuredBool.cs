// Stand-in for Anti-Cheat Toolkit's ObscuredBool (CodeStage.AntiCheat.ObscuredTypes).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		static byte nextKey = 0xA7;

		byte currentCryptoKey;
		byte hiddenValue;

		ObscuredBool(bool value)
		{
			nextKey = (byte)(nextKey * 5 + 1);
			currentCryptoKey = nextKey;
			hiddenValue = (byte)((value ? 1 : 0) ^ currentCryptoKey);
		}

		public bool GetDecrypted()
		{
			return (hiddenValue ^ currentCryptoKey) != 0;
		}

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredBool other) { return GetDecrypted() == other.GetDecrypted(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted().ToString(); }
	}
}
