// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): holds the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		float value;

		ObscuredFloat(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// This stub keeps the float unencrypted, so GetDecrypted just returns it; the toolkit's
		/// ObscuredFloat decrypts a hidden value on each read.
		/// </summary>
		public float GetDecrypted()
		{
			return value;
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.GetDecrypted(); }

		public bool Equals(ObscuredFloat other) { return GetDecrypted().Equals(other.GetDecrypted()); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return GetDecrypted().CompareTo(other.GetDecrypted()); }
		public int CompareTo(object obj) { return obj is ObscuredFloat ? CompareTo((ObscuredFloat)obj) : GetDecrypted().CompareTo(obj); }

		public override string ToString() { return GetDecrypted().ToString(); }
		public string ToString(string format, IFormatProvider provider) { return GetDecrypted().ToString(format, provider); }
	}
}
