// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes, where the game finds it): encrypted values kept in PlayerPrefs.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.Storage
{
	// a namespace exists in a referenced library only through a type
	class NamespaceMarker {}
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		// the game sets its key before any read or write
		static string cryptoKey;

		public static void SetNewCryptoKey(string newKey)
		{
			cryptoKey = newKey;
		}

		public static void SetInt(string key, int value) { Write(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Write(key, 'f', BitConverter.SingleToInt32Bits(value).ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Write(key, 's', value ?? ""); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			string s = Read(key, 'i');
			return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			int bits;
			string s = Read(key, 'f');
			return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out bits) ? BitConverter.Int32BitsToSingle(bits) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Read(key, 's') ?? defaultValue;
		}

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void Save() { PlayerPrefs.Save(); }

		// Stored text: base64 of (type tag + value) in UTF-8, xor-ed with the crypto key.
		static void Write(string key, char type, string value)
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(Crypt(Encoding.UTF8.GetBytes(type + value))));
		}

		static string Read(string key, char type)
		{
			if (!PlayerPrefs.HasKey(key)) return null;
			try
			{
				string s = Encoding.UTF8.GetString(Crypt(Convert.FromBase64String(PlayerPrefs.GetString(key))));
				return s.Length > 0 && s[0] == type ? s.Substring(1) : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		static byte[] Crypt(byte[] data)
		{
			byte[] k = Encoding.UTF8.GetBytes(cryptoKey);
			for (int i = 0; i < data.Length; i++)
				data[i] ^= k[i % k.Length];
			return data;
		}
	}
}
